// Stand-in for the configurator host: the editors of the button-assignment panel and their keyboard-function helper.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ButtonAssignment
{
    public class KeyboardFunctionCommon
    {
        public KeyboardFunctionCommon(Action enableCancelSaveButton, Action disableCancelSaveButton)
        {
        }

        public int MappingIndex { get; set; }

        public bool IsKeyRecordingSelected() { return false; }

        public string GetKeyboardFunctionAssignmentValue(Ixtelin.Synapse3.Model.ButtonKeyAssignment buttonKeyAssignment, int mappingIndex) { return string.Empty; }

        public void SetKeyboardFunctionAssignmentValue(Contract.MappingsLib.Mapping mapping, string assignmentText, string buttonKey, int mappingIndex) { }

        public void UpdateKeyboardFunctionMapping(Contract.MappingsLib.Mapping mapping) { }

        public void SetTextBoxKey(string key) { }
    }

    public static class ButtonAssignmentFactory
    {
        /// <summary>The editor of the function with this name (as the host's Function_* strings give it), or null for an unknown one.</summary>
        public static BtnAssignmentScreenInterface CreateandReturnObj(string selectedType)
        {
            switch (selectedType?.ToUpper())
            {
                case "DEFAULT": return new DefaultButtonAssignment();
                case "KEYBOARD FUNCTION": return new KeyboardFunction();
                case "MOUSE FUNCTION": return new MouseFunction();
                case "CONTROLLER (ANALOG)": return new ControllerAssignmentUI();
                case "JOYSTICK (ANALOG)": return new JoystickControl();
                case "IXTELIN HYPERSHIFT": return new HypershiftControl();
                case "INTER-DEVICE": return new InterDevice();
                case "MACRO": return new AssignMacro();
                case "SWITCH PROFILE": return new SwitchProfile();
                case "SWITCH LIGHTING": return new SwitchLighting();
                case "LAUNCH PROGRAM": return new LaunchProgram();
                case "MULTIMEDIA": return new MultiMedia();
                case "WINDOWS SHORTCUTS": return new WindowsShortCuts();
                case "WINDOWS 8 CHARMS": return new Windows8Charms();
                case "TEXT FUNCTION": return new TextFunction();
                case "DISABLE": return new DisableControl();
                case "DEVICE BRIGHTNESS": return new LightingBrightness();
                case "DIAL MULTI FUNCTION": return new DialMultiFunctionControl();
                default: return null;
            }
        }
    }

    public class DefaultButtonAssignment : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class HypershiftControl : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class DisableControl : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    /// <summary>The mouse-function editor: a choice of the model's functions.</summary>
    public class MouseFunction : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
        public MouseFunction()
        {
            Content = EditorControls.Choice("Functions", "SelectedFunction", "Function");
        }
    }

    public class JoystickControl : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class ControllerAssignmentUI : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class MultiMedia : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class DialMultiFunctionControl : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class Windows8Charms : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class WindowsShortCuts : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    /// <summary>The keyboard-function editor: a StackPanel holding the recorded key's text block, txtKeyCode.</summary>
    public class KeyboardFunction : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
        public KeyboardFunction()
        {
            var panel = new System.Windows.Controls.StackPanel();
            var keyCode = new System.Windows.Controls.TextBlock { Name = "txtKeyCode" };
            panel.Children.Add(keyCode);
            System.Windows.NameScope.SetNameScope(this, new System.Windows.NameScope());
            RegisterName(keyCode.Name, keyCode);
            Content = panel;
        }

        public int MappingIndex { get; set; }

        public void SetFocus() { }
    }

    /// <summary>The macro editor: a choice of the recorded macros, a choice of the playback options and the repeat count.</summary>
    public class AssignMacro : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
        public AssignMacro()
        {
            Content = EditorControls.Stack(
                EditorControls.Choice("AvailableMacros", "SelectedMacro", "Name"),
                EditorControls.Choice("PlaybackOptions", "SelectedPlybackOption", "Option"),
                EditorControls.Text("RepeatCount"));
        }
    }

    public class SwitchProfile : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class SwitchLighting : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class LightingBrightness : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    /// <summary>
    /// The inter-device editor: choices of the connected device, the option, the action (switch to the chosen
    /// profile, next or previous profile, switch to the chosen keymap), and the device's profile and keymap.
    /// </summary>
    public class InterDevice : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
        public InterDevice()
        {
            var action = new ComboBox
            {
                ItemsSource = new[]
                {
                    InterDevice_ProfileNavigationAssignment.Switch_Profile, InterDevice_ProfileNavigationAssignment.Cycle_Next,
                    InterDevice_ProfileNavigationAssignment.Cycle_Previous, InterDevice_ProfileNavigationAssignment.Switch_KeyMapping
                }
            };
            action.SetBinding(Selector.SelectedItemProperty, new Binding("SelectedProfileAction") { Mode = BindingMode.TwoWay });
            Content = EditorControls.Stack(
                EditorControls.Choice("ConnectedDevices", "SelectedDevice", "Device.Name"),
                EditorControls.Choice("Options", "SelectedOption", "Option"),
                action,
                EditorControls.Choice("DeviceProfiles", "SelectedProfile", "Name"),
                EditorControls.Choice("KeyMappingProfiles", "SelectedKeyMappingProfile", "Name"));
        }

        public MouseDPIModel GetMouseDPIModel { get; set; } = new MouseDPIModel();
    }

    public class LaunchProgram : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    public class TextFunction : System.Windows.Controls.UserControl, BtnAssignmentScreenInterface
    {
    }

    /// <summary>The sensitivity an inter-device assignment sets.</summary>
    public class MouseDPIModel
    {
        public bool IsXYSensitivity { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    /// <summary>The plain controls the editors are made of, each bound to a member of the model the editor edits (its DataContext).</summary>
    internal static class EditorControls
    {
        /// <summary>A choice of one item of the model's list, shown by the given member of the items.</summary>
        public static ComboBox Choice(string itemsPath, string selectedPath, string displayMemberPath = null)
        {
            var choice = new ComboBox { DisplayMemberPath = displayMemberPath };
            choice.SetBinding(ItemsControl.ItemsSourceProperty, itemsPath);
            choice.SetBinding(Selector.SelectedItemProperty, new Binding(selectedPath) { Mode = BindingMode.TwoWay });
            return choice;
        }

        /// <summary>A text the user types, handed to the model as it is typed.</summary>
        public static TextBox Text(string path)
        {
            var text = new TextBox();
            text.SetBinding(TextBox.TextProperty, new Binding(path) { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            return text;
        }

        /// <summary>The given controls, one below the other.</summary>
        public static StackPanel Stack(params UIElement[] controls)
        {
            var panel = new StackPanel();
            foreach (var control in controls) panel.Children.Add(control);
            return panel;
        }
    }
}
