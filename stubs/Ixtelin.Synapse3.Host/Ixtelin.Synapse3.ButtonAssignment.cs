// Stand-in for the configurator host: the editors of the button-assignment panel and their keyboard-function helper.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ButtonAssignment
{
    /// <summary>
    /// The keyboard-function helper of one panel: records keys while its editor's record control is on, and keeps
    /// the text of each key's keyboard assignment, by key and layer.
    /// </summary>
    public class KeyboardFunctionCommon
    {
        private readonly Dictionary<string, string> assignmentValues = new Dictionary<string, string>();

        public KeyboardFunctionCommon(Action enableCancelSaveButton, Action disableCancelSaveButton)
        {
        }

        public int MappingIndex { get; set; }

        public bool IsKeyRecordingSelected() { return KeyboardFunction.IsRecording(MappingIndex); }

        public string GetKeyboardFunctionAssignmentValue(Ixtelin.Synapse3.Model.ButtonKeyAssignment buttonKeyAssignment, int mappingIndex)
        {
            string value;
            return assignmentValues.TryGetValue(buttonKeyAssignment.ButtonKey + "|" + buttonKeyAssignment.IsHyperShift, out value) ? value : string.Empty;
        }

        public void SetKeyboardFunctionAssignmentValue(Contract.MappingsLib.Mapping mapping, string assignmentText, string buttonKey, int mappingIndex)
        {
            assignmentValues[buttonKey + "|" + mapping.IsHyperShift] = assignmentText;
        }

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

    public class DefaultButtonAssignment : UserControl, BtnAssignmentScreenInterface
    {
    }

    public class HypershiftControl : UserControl, BtnAssignmentScreenInterface
    {
    }

    public class DisableControl : UserControl, BtnAssignmentScreenInterface
    {
    }

    /// <summary>The mouse-function editor: a choice of the model's functions.</summary>
    public class MouseFunction : UserControl, BtnAssignmentScreenInterface
    {
        public MouseFunction()
        {
            Content = EditorControls.Choice("Functions", "SelectedFunction", "Function");
        }
    }

    /// <summary>The joystick editor: the mode (button or direction; fixed while the model's DisableDirection is set), the button function and the direction function.</summary>
    public class JoystickControl : UserControl, BtnAssignmentScreenInterface
    {
        public JoystickControl()
        {
            var mode = new ComboBox { ItemsSource = new[] { Contract.MappingsLib.JoystickMode.Buttons, Contract.MappingsLib.JoystickMode.Direction } };
            mode.SetBinding(Selector.SelectedItemProperty, new Binding("JoystickModeProp") { Mode = BindingMode.TwoWay });
            mode.Style = EditorControls.DisabledWhen("DisableDirection", typeof(ComboBox));
            Content = EditorControls.Stack(mode,
                EditorControls.Choice("JoystickButtonFunctions", "SelectedButtonFunction", "Function"),
                EditorControls.Choice("JoystickDirectionFunctions", "SelectedDirectionFunction", "Function"));
        }
    }

    /// <summary>The controller editor: a choice of the model's controller functions and its analog mode (fixed while the model's DisableAnalog is set).</summary>
    public class ControllerAssignmentUI : UserControl, BtnAssignmentScreenInterface
    {
        public ControllerAssignmentUI()
        {
            var analog = EditorControls.Check("IsAnalogMode", "Analog");
            analog.Style = EditorControls.DisabledWhen("DisableAnalog", typeof(CheckBox));
            Content = EditorControls.Stack(EditorControls.Choice("ControllerAssignments", "SelectedControllerAssignment"), analog);
        }
    }

    /// <summary>The multimedia editor: a choice of the model's functions.</summary>
    public class MultiMedia : UserControl, BtnAssignmentScreenInterface
    {
        public MultiMedia()
        {
            Content = EditorControls.Choice("MultimediaFunctions", "SelectedFunction", "Function");
        }
    }

    public class DialMultiFunctionControl : UserControl, BtnAssignmentScreenInterface
    {
    }

    public class Windows8Charms : UserControl, BtnAssignmentScreenInterface
    {
    }

    /// <summary>The Windows-shortcuts editor: a choice of the model's shortcuts.</summary>
    public class WindowsShortCuts : UserControl, BtnAssignmentScreenInterface
    {
        public WindowsShortCuts()
        {
            Content = EditorControls.Choice("ShortcutsList", "SelectedShortcut", "Shourtcut");
        }
    }

    /// <summary>
    /// The keyboard-function editor: a StackPanel holding the recorded key's text block, txtKeyCode (the model's
    /// RebindKeyTo), and the record control, on at first.
    /// </summary>
    public class KeyboardFunction : UserControl, BtnAssignmentScreenInterface
    {
        /// <summary>The editor shown last for each mapping index.</summary>
        private static readonly Dictionary<int, KeyboardFunction> shownEditors = new Dictionary<int, KeyboardFunction>();

        private readonly ToggleButton record = new ToggleButton { Content = "Record", IsChecked = true };
        private int mappingIndex;

        public KeyboardFunction()
        {
            var keyCode = new TextBlock { Name = "txtKeyCode" };
            keyCode.SetBinding(TextBlock.TextProperty, new Binding("RebindKeyTo") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
            NameScope.SetNameScope(this, new NameScope());
            RegisterName(keyCode.Name, keyCode);
            Content = EditorControls.Stack(keyCode, record);
        }

        public int MappingIndex
        {
            get { return mappingIndex; }
            set { mappingIndex = value; shownEditors[value] = this; }
        }

        /// <summary>Whether the record control of the editor shown for this mapping index is on.</summary>
        internal static bool IsRecording(int mappingIndex)
        {
            KeyboardFunction editor;
            return shownEditors.TryGetValue(mappingIndex, out editor) && editor.record.IsChecked == true;
        }

        /// <summary>Whether a keyboard-function editor on screen has its record control on.</summary>
        internal static bool IsAnyRecording()
        {
            return shownEditors.Values.Any(editor => editor.IsVisible && editor.record.IsChecked == true);
        }

        public void SetFocus() { }
    }

    /// <summary>The macro editor: a choice of the recorded macros, a choice of the playback options and the repeat count.</summary>
    public class AssignMacro : UserControl, BtnAssignmentScreenInterface
    {
        public AssignMacro()
        {
            Content = EditorControls.Stack(
                EditorControls.Choice("AvailableMacros", "SelectedMacro", "Name"),
                EditorControls.Choice("PlaybackOptions", "SelectedPlybackOption", "Option"),
                EditorControls.Text("RepeatCount"));
        }
    }

    /// <summary>The switch-profile editor: a choice of the model's actions and of its profiles.</summary>
    public class SwitchProfile : UserControl, BtnAssignmentScreenInterface
    {
        public SwitchProfile()
        {
            Content = EditorControls.Stack(EditorControls.Choice("ProfileActions", "SelectedProfileAction"), EditorControls.Choice("AllProfiles", "SelectedProfile", "Name"));
        }
    }

    /// <summary>The switch-lighting editor: a choice of the model's lightpacks.</summary>
    public class SwitchLighting : UserControl, BtnAssignmentScreenInterface
    {
        public SwitchLighting()
        {
            Content = EditorControls.Choice("AllLightpacs", "SelectedLightpac", "Name");
        }
    }

    /// <summary>The device-brightness editor: a choice of the model's brightness levels.</summary>
    public class LightingBrightness : UserControl, BtnAssignmentScreenInterface
    {
        public LightingBrightness()
        {
            Content = EditorControls.Choice("AllLightingAssignments", "SelectedLightingAssignment", "Function");
        }
    }

    /// <summary>
    /// The inter-device editor: choices of the connected device, the option, the option's action (switch to the
    /// chosen profile, next or previous profile; or switch to the chosen keymap), and the device's profile and keymap.
    /// </summary>
    public class InterDevice : UserControl, BtnAssignmentScreenInterface
    {
        public InterDevice()
        {
            var keymapOption = new DataTrigger { Binding = new Binding("SelectedOption.Option"), Value = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP") };
            keymapOption.Setters.Add(new Setter(ItemsControl.ItemsSourceProperty, new[] { InterDevice_ProfileNavigationAssignment.Switch_KeyMapping }));
            var actionStyle = new Style(typeof(ComboBox));
            actionStyle.Setters.Add(new Setter(ItemsControl.ItemsSourceProperty, new[]
            {
                InterDevice_ProfileNavigationAssignment.Switch_Profile, InterDevice_ProfileNavigationAssignment.Cycle_Next, InterDevice_ProfileNavigationAssignment.Cycle_Previous
            }));
            actionStyle.Triggers.Add(keymapOption);
            var action = new ComboBox { Style = actionStyle };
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

    /// <summary>
    /// The launch-program editor: a program with the path of the file to launch, or a website with its address.
    /// The path the user types is handed to the model as the file to launch as well, as the host's file picker hands
    /// the file it picks; a path only shown (read back from a stored mapping) is not.
    /// </summary>
    public class LaunchProgram : UserControl, BtnAssignmentScreenInterface
    {
        public LaunchProgram()
        {
            var programPath = new TextBox();
            programPath.SetBinding(TextBox.TextProperty, new Binding("ProgramPath") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged, NotifyOnSourceUpdated = true });
            programPath.SourceUpdated += (sender, e) => ((Ixtelin.Synapse3.Model.LaunchProgramsModel)programPath.DataContext).FileName = programPath.Text;
            Content = EditorControls.Stack(Option("Program", "SelectedProgram"), programPath, Option("Website", "SelectedWebsite"), EditorControls.Text("SiteAddress"));
        }

        /// <summary>One of the two options, checked while the model's flag is set.</summary>
        private static RadioButton Option(string label, string path)
        {
            var option = new RadioButton { Content = label };
            option.SetBinding(ToggleButton.IsCheckedProperty, new Binding(path) { Mode = BindingMode.TwoWay });
            return option;
        }
    }

    /// <summary>The text-function editor: the text the key types.</summary>
    public class TextFunction : UserControl, BtnAssignmentScreenInterface
    {
        public TextFunction()
        {
            Content = EditorControls.Text("TextValue");
        }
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

        /// <summary>A flag of the model the user sets on or off.</summary>
        public static CheckBox Check(string path, string content)
        {
            var check = new CheckBox { Content = content };
            check.SetBinding(ToggleButton.IsCheckedProperty, new Binding(path) { Mode = BindingMode.TwoWay });
            return check;
        }

        /// <summary>A style that disables a control of the given type while the model's flag is set.</summary>
        public static Style DisabledWhen(string flagPath, Type controlType)
        {
            var disabled = new DataTrigger { Binding = new Binding(flagPath), Value = true };
            disabled.Setters.Add(new Setter(UIElement.IsEnabledProperty, false));
            var style = new Style(controlType);
            style.Triggers.Add(disabled);
            return style;
        }
    }
}
