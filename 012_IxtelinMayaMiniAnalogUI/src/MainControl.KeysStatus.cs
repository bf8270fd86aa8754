/*
 * Rebuilds what the key-assignment screen shows for one layer, normal or HyperShift, from the
 * stored key mappings. LoadKeysStatus pairs each mapping of that layer with each assignment slot
 * in ButtonAssignmentsVMList. For each slot it takes either the plain mapping or the actuation
 * mapping whose press value matches that slot's trigger, then finds the mapped button in the
 * selected profile's button groups. For that button and slot it writes the display text, the
 * selected function, the assignment model and flags such as mapped, disabled, macro and turbo.
 * Afterwards it refocuses the last selected key and restores its function choice, then refreshes
 * disabled keys and WASD state.
 */
using CommonDialogPlugin;
using Contract.CommonViews;
using MayaMiniAnalog;
using Ixtelin.Synapse3.AdvancedLightingEffectsModel;
using Ixtelin.Synapse3.ButtonAssignmentBaseModel;
using Ixtelin.Synapse3.ButtonAssignmentScreenInterface;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonModels;

using Ixtelin.Synapse3.CombinedLightingEffects;


using Ixtelin.Synapse3.GamingMode;
using Ixtelin.Synapse3.GamingModeModel;
using Ixtelin.Synapse3.Lighting;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.MayaMiniAnalogModel;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.RSy3_MapCtrlRecorder;
using Ixtelin.Synapse3.SaveRemappedButton;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Rectangle = System.Windows.Shapes.Rectangle;
using System.Windows.Shapes;
using Contract.DefaultMappingsLib;
using Contract.KeymappingsLib;
using Contract.LightingEffectsLib;
using Contract.MacroLib;
using Contract.MappingsLib;
using Contract.MappingState;
using Contract.Common;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Threading;
using System.Xml.Linq;
using Synapse3.Macros.Common.Utilities;
using Gma.System.MouseKeyHook;
using System.Windows.Forms;
using Ixtelin.Synapse3.DialMultiFunction;
using Process = System.Diagnostics.Process;
using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using MouseButtons = System.Windows.Forms.MouseButtons;
using Point = System.Windows.Point;
using RadioButton = System.Windows.Controls.RadioButton;
using UserControl = System.Windows.Controls.UserControl;

namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region "Primitive Types"
        /// <summary>
        /// The slot index mappingIndex ties several lists together. ButtonAssignmentsVMList gives
        /// the slot count, ButtonTriggerList gives each slot's actuation press value, and each
        /// button's AssignmentList, ButtonAssignmentModelList, TurboModeMouseList and
        /// TurboModeKeyboardList, as well as _keyboardFunctionCommon, are written at that same
        /// index. Every one of them therefore needs at least as many entries as
        /// ButtonAssignmentsVMList, or the indexing throws ArgumentOutOfRangeException. The method
        /// writes into the shared button models of the selected profile in place.
        /// </summary>
        public void LoadKeysStatus(bool isHyperShift)
        {
            // Called with the same layer flag before the mapping pass starts, so whatever it does
            // to the button groups happens ahead of the values written below and cannot overwrite
            // them.
            RefresButtonGroup(isHyperShift);
            // Only the mappings of the layer asked for pass this filter, by the layer flag of the
            // key's mapping, which SaveNewAssignments and the quick mapping set and look up.
            foreach (var mapping in objKeyMappingList.MappingList.Where(m => m.IsHyperShift == isHyperShift))
            {
                // The slot loop runs for every mapping of the layer. A mapping with several
                // actuation points can therefore fill several slots of one button, one slot per
                // matching trigger value, each through a separate trip through the group search
                // below.
                for (int mappingIndex = 0; mappingIndex < ButtonAssignmentsVMList.Count; mappingIndex++)
                {
                    Mapping objMapping = null;
                    // A mapping without actuation points fills every slot but the last. With three
                    // slots, indices 0 and 1 get the mapping itself and index 2 ends the slot loop
                    // through the break. With a single slot the loop breaks at index 0, and such a
                    // mapping fills nothing at all.
                    if (mapping.ActuationMappingList.Count == 0)
                    {
                        if (mappingIndex != ButtonAssignmentsVMList.Count - 1)
                            objMapping = mapping;
                        else break;
                    }
                    else
                    {
                        // With actuation points, the slot takes the first actuation mapping whose
                        // ActuationXValue equals this slot's trigger press value converted to int.
                        // For example, a trigger value of 20 picks the actuation mapping with
                        // ActuationXValue 20. If none matches, Find returns null and the slot is
                        // skipped. The key lookup, the default lookup and SetActuation below still
                        // read the parent mapping, while the assignment itself comes from the
                        // actuation mapping.
                        objMapping = mapping.ActuationMappingList.Find(am => am.ActuationXValue == Convert.ToInt32(ButtonTriggerList[mappingIndex].ButtonTriggerPressValue));
                    }
                    // A slot that got no mapping is left exactly as it was; nothing below runs for
                    // it.
                    if (objMapping != null)
                    {
                        // Every button group of the selected profile is searched. A custom mapping
                        // stops the search at the first group that holds its button, through the
                        // break at the end of the custom branch. A default mapping has no such
                        // break, so a matching button in a later group is updated as well.
                        foreach (var group in objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.GetSetButtonGroup)
                        {
                            List<ButtonModel> objButton = new List<ButtonModel>();
                            // Dial rotation mappings are passed over. The continue fires in every
                            // group, so a dial mapping writes nothing to any button.
                            if (objMapping.DKMInput.ToString() == HardwareKeyType.Dial_Clockwise.GetStringValue() || objMapping.DKMInput.ToString() == HardwareKeyType.Dial_CounterClockwise.GetStringValue())
                                continue;
                            // Joystick and mouse inputs are found by their fixed ButtonKey rather
                            // than by HID usage and page.
                            if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Option_A.GetStringValue())
                            {
                                objButton = group.ButtonList.Where(j => j.ButtonKey == "Joystick_Option_A").ToList();
                            }
                            else if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Option_B.GetStringValue())
                            {
                                objButton = group.ButtonList.Where(j => j.ButtonKey == "Joystick_Option_B").ToList();
                            }
                            else if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Push.GetStringValue())
                            {
                                objButton = group.ButtonList.Where(j => j.ButtonKey == "Joystick_Push").ToList();
                            }
                            else if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Hold.GetStringValue())
                            {
                                objButton = group.ButtonList.Where(j => j.ButtonKey == "Joystick_Hold").ToList();
                            }
                            else if (objMapping.MouseInput.ToString() == HardwareKeyType.LeftButtonPress.GetStringValue())
                            {
                                // Mouse buttons are told apart by MouseInput rather than DKMInput,
                                // and this test is reached only once none of the joystick DKMInput
                                // cases matched.
                                objButton = group.ButtonList.Where(j => j.ButtonKey == "MouseLeft").ToList();
                            }
                            else if (objMapping.MouseInput.ToString() == HardwareKeyType.RightButtonPress.GetStringValue())
                            {
                                objButton = group.ButtonList.Where(j => j.ButtonKey == "MouseRight").ToList();
                            }
                            else
                            {
                                // All other inputs are keys, looked up by HID usage and page as
                                // SaveNewAssignments matches them.
                                objButton = group.ButtonList.Where(v => v.HID == mapping.HIDInput.ToString() && v.PageID == mapping.PageInput.ToString()).ToList();
                            }

                            // A group that holds no matching button falls through to the next
                            // group. When there are matches, only the first one is used from here
                            // on; every later step reads it again through FirstOrDefault.
                            if (objButton.Count() > 0)
                            {
                                // The default mapping for the same input is looked up so that the
                                // button can carry its default text in DefaultValue. Joystick and
                                // mouse inputs are matched on the same fixed input tested above.
                                // The value stays -1 when no default exists, and DefaultValue is
                                // then left untouched.
                                int defaultMapIndex = -1;
                                if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Option_A.GetStringValue())
                                {
                                    // FindIndex returns the first match, so when several default
                                    // mappings share an input, the earliest one in
                                    // _defaultMappings.MappingList supplies the text.
                                    defaultMapIndex = _defaultMappings.MappingList.FindIndex(l => l.DKMInput.ToString() == HardwareKeyType.Joystick_Option_A.GetStringValue());
                                }
                                else if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Option_B.GetStringValue())
                                {
                                    defaultMapIndex = _defaultMappings.MappingList.FindIndex(l => l.DKMInput.ToString() == HardwareKeyType.Joystick_Option_B.GetStringValue());
                                }
                                else if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Push.GetStringValue())
                                {
                                    defaultMapIndex = _defaultMappings.MappingList.FindIndex(l => l.DKMInput.ToString() == HardwareKeyType.Joystick_Push.GetStringValue());
                                }
                                else if (objMapping.DKMInput.ToString() == HardwareKeyType.Joystick_Hold.GetStringValue())
                                {
                                    defaultMapIndex = _defaultMappings.MappingList.FindIndex(l => l.DKMInput.ToString() == HardwareKeyType.Joystick_Hold.GetStringValue());
                                }
                                else if (objMapping.MouseInput.ToString() == HardwareKeyType.LeftButtonPress.GetStringValue())
                                {
                                    defaultMapIndex = _defaultMappings.MappingList.FindIndex(l => l.MouseInput.ToString() == HardwareKeyType.LeftButtonPress.GetStringValue());
                                }
                                else if (objMapping.MouseInput.ToString() == HardwareKeyType.RightButtonPress.GetStringValue())
                                {
                                    defaultMapIndex = _defaultMappings.MappingList.FindIndex(l => l.MouseInput.ToString() == HardwareKeyType.RightButtonPress.GetStringValue());
                                }
                                else
                                {
                                    // For keys, only a default mapping without actuation points
                                    // and with an equal DKMInput counts. The comparison uses the
                                    // parent mapping's DKMInput, so every slot of the same key
                                    // finds the same default.
                                    defaultMapIndex = _defaultMappings.MappingList.FindIndex(l => l.ActuationMappingList.Count == 0 && l.DKMInput.Equals(mapping.DKMInput));
                                }
                                if (defaultMapIndex >= 0)
                                {
                                    var objButtonModel = objButton.FirstOrDefault();
                                    string assignmentText = GetAssignmentText(_defaultMappings.MappingList[defaultMapIndex]);
                                    // DefaultValue is replaced only when the default mapping
                                    // yields non-empty text. An empty or null result from
                                    // GetAssignmentText keeps whatever the model already held.
                                    if (!string.IsNullOrEmpty(assignmentText))
                                        objButtonModel.DefaultValue = assignmentText;
                                }
                                // IsMacro is cleared on every match and set again only in the
                                // Macro branch. A key whose mapping is no longer a macro therefore
                                // loses the flag on reload.
                                objButton.FirstOrDefault().IsMacro = false;
                                // IsInvalidForOBM is true when the mapping fails
                                // UtilityFunctions.IsValid. Keys G, H, R and Z keep the flag off
                                // while their mapping is the default one. Every other key, and
                                // these four once remapped, take the IsValid result. The Macro
                                // branch computes the flag again and replaces this value.
                                if (new List<string> { "Key_G", "Key_H", "Key_R", "Key_Z" }.Contains(objButton.FirstOrDefault().ButtonKey) && objMapping.IsDefault)
                                {
                                    objButton.FirstOrDefault().IsInvalidForOBM = false;
                                }
                                else
                                {
                                    objButton.FirstOrDefault().IsInvalidForOBM = (!UtilityFunctions.IsValid(objMapping));
                                }
                                // The query is deferred. Its Count and FirstOrDefault below run
                                // only after SetActuation and SetDefaultMappingForPrevProfiles, so
                                // they see the selections as those calls leave them.
                                var assignmentList = objButton.FirstOrDefault().FunctionList.Where(a => a.IsSelected == true);
                                // SetActuation receives the parent mapping, so it is handed the
                                // key's whole ActuationMappingList rather than only the actuation
                                // mapping picked for this slot.
                                SetActuation(objButton.FirstOrDefault(), mapping);
                                // Default mappings are filled through
                                // SetDefaultMappingForPrevProfiles and SetDefaultAssignment.
                                // Custom mappings are filled branch by branch below. Default
                                // mappings don't reach the IsMapped update or the break at the end
                                // of the custom branch, so they neither mark the button mapped nor
                                // stop the group search.
                                if (objMapping.IsDefault)
                                {
                                    SetDefaultMappingForPrevProfiles(objMapping, objButton.FirstOrDefault(), mappingIndex);
                                    // The default slot is only written when some function on the
                                    // button is already selected. With none selected, the default
                                    // branch leaves the slot's text and model as they were.
                                    if (assignmentList.Count() > 0)
                                    {
                                        // A default Disable mapping shows the Disable label but
                                        // stores a DefaultModel and does not set IsDisabled. A
                                        // custom Disable mapping, further down, stores a
                                        // DisableModel and marks the button disabled.
                                        if (objMapping.MappingGroup == MappingGroup.Disable)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = DisableAssignmentType.Disable.GetLocalizedValue();
                                            assignmentList.FirstOrDefault().IsSelected = true;
                                            objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new DefaultModel();
                                        }
                                        else
                                        {
                                            assignmentList.FirstOrDefault().IsSelected = true;
                                            // Other default mappings take their label from
                                            // GetAssignmentText on the slot's mapping, and
                                            // SetDefaultAssignment places it at this slot index.
                                            string assignmentText = GetAssignmentText(objMapping);
                                            var ObjectButtonModel = objButton.FirstOrDefault();
                                            SetDefaultAssignment(ObjectButtonModel, assignmentText, mappingIndex);
                                        }
                                    }
                                }
                                else
                                {
                                    // In each custom branch, the slot at mappingIndex gets display
                                    // text in AssignmentList, an Assignment type string and a
                                    // model in ButtonAssignmentModelList. The branch also selects
                                    // the FunctionList entries with one FunctionKey and deselects
                                    // the rest. When a sub-assignment matches none of a branch's
                                    // listed cases, the display text keeps its earlier value while
                                    // the rest is still written.
                                    if (objMapping.MappingGroup == MappingGroup.Sensitivity)
                                    {
                                        // Each SensitivityAssignment is shown by its localized
                                        // label; HoldToSwitch uses the Hold_To_Swamp_Mode label.
                                        if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.HoldToSwitch)
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Hold_To_Swamp_Mode.GetLocalizedValue();
                                        else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Increment)
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Increment.GetLocalizedValue();
                                        else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Toggle)
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Toggle.GetLocalizedValue();
                                        else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.Decrement)
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Decrement.GetLocalizedValue();
                                        else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.IncrementDecrement)
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.IncrementDecrement.GetLocalizedValue();
                                        else if (objMapping.SensitivityGroup.SensitivityAssignment == SensitivityAssignment.DecrementIncrement)
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.DecrementIncrement.GetLocalizedValue();

                                        // A single pass over FunctionList both selects the
                                        // sensitivity function and clears every other one, so the
                                        // button never shows two chosen functions from an earlier
                                        // load.
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "SENSITIVITY" ? true : false;
                                        }
                                        // The stage is rebuilt from the mapping. Independent
                                        // drives IsXYSensitivityEnabled, and Convert.ToInt32 turns
                                        // the stored X and Y into the whole numbers the stage
                                        // holds. A value outside the int range makes
                                        // Convert.ToInt32 throw OverflowException, which ends the
                                        // whole load.
                                        var SeensitivityModel = new SensitivityModel(false);
                                        SeensitivityModel.Stage.IsXYSensitivityEnabled = objMapping.SensitivityGroup.Independent;
                                        SeensitivityModel.Stage.XValue = Convert.ToInt32(objMapping.SensitivityGroup.X);
                                        SeensitivityModel.Stage.YValue = Convert.ToInt32(objMapping.SensitivityGroup.Y);
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = SeensitivityModel;

                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.Sensitivity.GetStringValue();
                                        // ToTitleCase with the current thread culture capitalises
                                        // the first letter of each word and lowers the rest, but
                                        // leaves words written entirely in capitals unchanged. For
                                        // example, a label such as "scroll up" becomes "Scroll
                                        // Up".
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue);
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Mouse)
                                    {

                                        // The mouse function is selected before the label is
                                        // chosen. The two touch different lists, so their order
                                        // does not change the result.
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "MOUSE FUNCTION" ? true : false;
                                        }

                                        if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Left_Button_Press)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Left_Click.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Right_Button_Press)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Right_Click.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Forward_Button_Press)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Forward.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Back_Button_Press)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Back.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Scroll_Up)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Scroll_Up.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Scroll_Down)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Scroll_Down.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Scroll_Left)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Scroll_Left.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.Scroll_Right)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.Scroll_Right.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.DPI_Loop)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.DPI_Loop.GetLocalizedValue();
                                        }
                                        else if (objMapping.MouseGroup.MouseAssignment == MouseAssignment.DPI_Up)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MouseAssignmentType.DPIUP.GetLocalizedValue();
                                        }
                                        // The Assignment type, the turbo values and the title
                                        // casing are applied to every mouse mapping, including a
                                        // MouseAssignment that the chain above does not list.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.MouseFunction.GetStringValue();
                                        // Turbo state for this slot is copied from the mapping's
                                        // TurboMode: IsTurbo switches it on and KeysPerSecond is
                                        // the rate. TurboMode is read without a null check, so
                                        // this branch requires it to be present.
                                        objButton.FirstOrDefault().TurboModeMouseList[mappingIndex].IsEnabled = objMapping.MouseGroup.TurboMode.IsTurbo;
                                        objButton.FirstOrDefault().TurboModeMouseList[mappingIndex].TurboSpeed = objMapping.MouseGroup.TurboMode.KeysPerSecond;
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue);
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.WindowsShortcuts)
                                    {
                                        // Each shortcut value is shown by its localized label. A
                                        // few member names differ between the two enums; for
                                        // example, File_Explorer shows the FileExplorer label and
                                        // Minimize_All the MinimizeAll label.
                                        if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.AlwaysOnTop)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.AlwaysOnTop.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Calculator)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.Calculator.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.ClearFocus)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.ClearFocus.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.ClipboardHistory)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.ClipboardHistory.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.CopyHotkey)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.CopyHotkey.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.ControlPanel)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.ControlPanel.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Cortana)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.Cortana.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.CutHotkey)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.CutHotkey.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.DesktopNavigation)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.DesktopNavigation.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.DesktopSwitch)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.DesktopSwitch.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.SynapseToggle)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.SynapseToggle.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.DisplaySwitch)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.DisplaySwitch.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Emoji)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.Emoji.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.File_Explorer)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.FileExplorer.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Game_Bar)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.GameBar.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Granularundo)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.Granularundo.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Logoff)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.Logoff.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.MagnifyShortcuts)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.MagnifyShortcuts.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Minimize)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.Minimize.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Minimize_All)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.MinimizeAll.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.Mouse_Keys)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.MouseKeys.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.MoveFocusDown)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.MoveFocusDown.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.MoveFocusUp)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.MoveFocusUp.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.NarratorToggle)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.NarratorToggle.GetLocalizedValue();
                                        }
                                        else if (objMapping.WindowsShortcutGroup.WindowsShortcutAssignment == WindowsShortcutAssignment.OpenSettings)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = WindowsShortcutAssignmentType.OpenSettings.GetLocalizedValue();
                                        }

                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "WINDOWS SHORTCUTS" ? true : false;
                                        }
                                        // The slot gets a fresh WindowsShortcutsModel. Here the
                                        // chosen shortcut is carried only by the slot's display
                                        // text and Assignment type.
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new WindowsShortcutsModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.WindowsShortcut.GetStringValue();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = Thread.CurrentThread.CurrentCulture.TextInfo.ToTitleCase(objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue);
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Interdevice)
                                    {
                                        // An inter-device mapping targets another device. The
                                        // model records that device by Product_ID and Edition_ID
                                        // and is flagged as mapped to it.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.InterDevice.GetStringValue();
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "INTER-DEVICE" ? true : false;
                                        }
                                        var ObjModel = new InterdeviceModel(false);
                                        ObjModel.SelectedDevice.Device.Product_ID = objMapping.InterDeviceGroup.PID;
                                        ObjModel.SelectedDevice.Device.Edition_ID = objMapping.InterDeviceGroup.EID;
                                        ObjModel.IsSelectedDeviceMapped = true;
                                        // IsInterDeviceNotConnected is raised when no plugged
                                        // device matches both the Product_ID and the Edition_ID.
                                        // This code only ever sets it to true, so when the device
                                        // is present the flag keeps its earlier value.
                                        if (ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Where(o => o.Product_ID == objMapping.InterDeviceGroup.PID && o.Edition_ID == objMapping.InterDeviceGroup.EID).Count() == 0)
                                        {
                                            objButton.FirstOrDefault().IsInterDeviceNotConnected = true;
                                        }

                                        // The inter-device type picks the option the model shows
                                        // and the slot's label. A type not listed keeps the
                                        // model's default option and the earlier label, and the
                                        // model is still stored after the switch.
                                        switch (objMapping.InterDeviceGroup.InterDeviceType)
                                        {

                                            case InterDeviceType.Sensitivity:
                                                // Option names come from application resources by
                                                // key. Of the sensitivity kinds, only HoldToSwitch
                                                // copies Independent, X and Y into the model's
                                                // sensitivity stage; the others set only the label.
                                                ObjModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString() };
                                                switch (objMapping.InterDeviceGroup.SensitivityGroup.SensitivityAssignment)
                                                {
                                                    case SensitivityAssignment.HoldToSwitch:
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Hold_To_Swamp_Mode.GetLocalizedValue();
                                                        ObjModel.ObjSensitivityModel.Stage.IsXYSensitivityEnabled = objMapping.InterDeviceGroup.SensitivityGroup.Independent;
                                                        ObjModel.ObjSensitivityModel.Stage.XValue = Convert.ToInt32(objMapping.InterDeviceGroup.SensitivityGroup.X);
                                                        ObjModel.ObjSensitivityModel.Stage.YValue = Convert.ToInt32(objMapping.InterDeviceGroup.SensitivityGroup.Y);
                                                        break;
                                                    case SensitivityAssignment.Increment:
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Increment.GetLocalizedValue();
                                                        break;
                                                    case SensitivityAssignment.Decrement:
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Decrement.GetLocalizedValue();
                                                        break;
                                                    case SensitivityAssignment.Toggle:
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.Toggle.GetLocalizedValue();
                                                        break;
                                                    case SensitivityAssignment.IncrementDecrement:
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.IncrementDecrement.GetLocalizedValue();
                                                        break;
                                                    case SensitivityAssignment.DecrementIncrement:
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = SensitivityAssignmentType.DecrementIncrement.GetLocalizedValue();
                                                        break;


                                                }
                                                break;
                                            // The model holds the target profile and the
                                            // SwitchProfile action. The label is the literal
                                            // English prefix "Switch Profile " followed by the
                                            // profile name; the prefix is not a localized
                                            // resource.
                                            case InterDeviceType.SwitchProfile:
                                                ObjModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString() };
                                                ObjModel.SelectedProfile = objMapping.InterDeviceGroup.ProfileGroup;
                                                ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchProfile;
                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = "Switch Profile " + objMapping.InterDeviceGroup.ProfileGroup.Name;
                                                // A lightpack is appended only when its GUID is
                                                // non-empty and found in objLightPacks. For a
                                                // profile named P and a lightpack named L the label
                                                // reads "Switch Profile P , L". A GUID that is set
                                                // but not found leaves the label without a lightpack
                                                // and the model without SelectedLightPac.
                                                if (objMapping.InterDeviceGroup.LightpackGuid != Guid.Empty)
                                                {
                                                    if (objLightPacks.Where(l => l.Guid == objMapping.InterDeviceGroup.LightpackGuid).Count() > 0)
                                                    {
                                                        ObjModel.SelectedLightPac = objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.LightpackGuid).FirstOrDefault();
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue + " , " + objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.LightpackGuid).FirstOrDefault().Name;
                                                    }
                                                }
                                                break;
                                            // Lighting is filled exactly like SwitchProfile, with
                                            // the same option, action, label and lightpack
                                            // handling.
                                            case InterDeviceType.Lighting:
                                                ObjModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString() };
                                                ObjModel.SelectedProfile = objMapping.InterDeviceGroup.ProfileGroup;
                                                ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchProfile;
                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = "Switch Profile " + objMapping.InterDeviceGroup.ProfileGroup.Name;
                                                if (objMapping.InterDeviceGroup.LightpackGuid != Guid.Empty)
                                                {
                                                    if (objLightPacks.Where(l => l.Guid == objMapping.InterDeviceGroup.LightpackGuid).Count() > 0)
                                                    {
                                                        ObjModel.SelectedLightPac = objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.LightpackGuid).FirstOrDefault();
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue + " , " + objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.LightpackGuid).FirstOrDefault().Name;
                                                    }
                                                }
                                                break;
                                            // Profile navigation is shown under the Switch Profile
                                            // option. Each of the four directions sets a matching
                                            // action and its localized label, and any other
                                            // navigation value leaves both unset.
                                            case InterDeviceType.ProfileNavigation:
                                                ObjModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString() };
                                                switch (objMapping.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment)
                                                {
                                                    case ProfileNavigationAssignment.PreviousProfile:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Previousprofile;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.Previousprofile.GetLocalizedValue();
                                                        break;
                                                    case ProfileNavigationAssignment.NextProfile:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Nextprofile;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.Nextprofile.GetLocalizedValue();
                                                        break;
                                                    case ProfileNavigationAssignment.DirectionalUp:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.DirectionalUp;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.DirectionalUp.GetLocalizedValue();
                                                        break;
                                                    case ProfileNavigationAssignment.DirectionalDown:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.DirectionalDown;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.DirectionalDown.GetLocalizedValue();
                                                        break;
                                                }

                                                break;
                                            case InterDeviceType.Keymapping:
                                                // Keymap mappings are shown under the Switch Keymap
                                                // option; the inner switch picks the action.
                                                ObjModel.SelectedOption = new InterdeviceOptions() { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString() };
                                                switch (objMapping.InterDeviceGroup.KeymapGroup.KeymapAssignmentType)
                                                {
                                                    // The model receives a new Keymapping that holds
                                                    // only the target Id, plus the SwitchKeymap action.
                                                    // The label is "Switch Keymap " followed by the
                                                    // keymap name, and the keymap's own lightpack is
                                                    // appended when it is set and found.
                                                    case KeymapAssignmentType._Switch:
                                                        ObjModel.SelectedKeyMappingProfile = new Keymapping();
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchKeymap;
                                                        ObjModel.SelectedKeyMappingProfile.Id = objMapping.InterDeviceGroup.KeymapGroup.Id;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = "Switch Keymap " + objMapping.InterDeviceGroup.KeymapGroup.Name;
                                                        if (objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid != Guid.Empty)
                                                        {
                                                            if (objLightPacks.Where(l => l.Guid == objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid).Count() > 0)
                                                            {
                                                                ObjModel.SelectedLightPac = objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault();
                                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue + " , " + objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault().Name;
                                                            }
                                                        }
                                                        break;
                                                    // Reset_Mappings is filled with the same fields and
                                                    // label as _Switch: a Keymapping holding the Id, the
                                                    // SwitchKeymap action and the "Switch Keymap " label
                                                    // with an optional lightpack.
                                                    case KeymapAssignmentType.Reset_Mappings:
                                                        ObjModel.SelectedKeyMappingProfile = new Keymapping();
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchKeymap;
                                                        ObjModel.SelectedKeyMappingProfile.Id = objMapping.InterDeviceGroup.KeymapGroup.Id;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = "Switch Keymap " + objMapping.InterDeviceGroup.KeymapGroup.Name;
                                                        if (objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid != Guid.Empty)
                                                        {
                                                            if (objLightPacks.Where(l => l.Guid == objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid).Count() > 0)
                                                            {
                                                                ObjModel.SelectedLightPac = objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault();
                                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue + " , " + objLightPacks.Where(k => k.Guid == objMapping.InterDeviceGroup.KeymapGroup.LightpackGuid).FirstOrDefault().Name;
                                                            }
                                                        }
                                                        break;
                                                    // The media actions set only an action and its
                                                    // localized label; SelectedKeyMappingProfile and
                                                    // SelectedLightPac stay unset for them.
                                                    case KeymapAssignmentType.Play_Pause:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.PlayPause;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.PlayPause.GetLocalizedValue();
                                                        break;
                                                    case KeymapAssignmentType.Mute:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Mute;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.Mute.GetLocalizedValue();
                                                        break;
                                                    case KeymapAssignmentType.Volume_Up:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.VolumeUp;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.VolumeUp.GetLocalizedValue();
                                                        break;
                                                    case KeymapAssignmentType.Volume_Down:
                                                        ObjModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.VolumeDown;
                                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.VolumeDown.GetLocalizedValue();
                                                        break;


                                                }
                                                break;
                                        }


                                        // The model is stored after the switch, so every
                                        // inter-device type, listed or not, ends with its
                                        // InterdeviceModel in this slot.
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = ObjModel;
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Text)
                                    {
                                        // A text mapping shows its stored text as is, without
                                        // title casing, and the slot gets a new TextFunctionModel.
                                        var ObjModel = new TextFunctionModel();

                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "TEXT FUNCTION" ? true : false;
                                        }
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objMapping.TextBlockGroup.Text;
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new TextFunctionModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.TextFunction.GetStringValue();
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.ProfileControl || objMapping.MappingGroup == MappingGroup.DPI || objMapping.MappingGroup == MappingGroup.Poll_Rate)
                                    {
                                        // ProfileControl, DPI and Poll_Rate mappings all use the
                                        // generic profile function type, the Switch Profile
                                        // function and a SwitchProfileModel.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.GenericProfileFunction.GetStringValue();
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "SWITCH PROFILE" ? true : false;
                                        }
                                        var objModel = new SwitchProfileModel();
                                        objModel.SelectedProfile = objMapping.ProfileGroup;
                                        // A non-empty ProfileId makes this a direct switch
                                        // labelled with the profile's name. The navigation switch
                                        // that follows runs either way, so any of its four values
                                        // replaces both the action and the label. With neither,
                                        // the label keeps its earlier text.
                                        if (objModel.SelectedProfile.ProfileId != Guid.Empty)
                                        {
                                            objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.SwitchProfile;
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objModel.SelectedProfile.Name;
                                        }
                                        switch (objMapping.ProfileNavigationGroup.ProfileNavigationAssignment)
                                        {
                                            case ProfileNavigationAssignment.PreviousProfile:
                                                objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Previousprofile;
                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.Previousprofile.GetLocalizedValue();
                                                break;
                                            case ProfileNavigationAssignment.NextProfile:
                                                objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Nextprofile;
                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.Nextprofile.GetLocalizedValue();
                                                break;
                                            case ProfileNavigationAssignment.DirectionalUp:
                                                objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.DirectionalUp;
                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.DirectionalUp.GetLocalizedValue();
                                                break;
                                            case ProfileNavigationAssignment.DirectionalDown:
                                                objModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.DirectionalDown;
                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = InterDevice_ProfileNavigationAssignment.DirectionalDown.GetLocalizedValue();
                                                break;
                                        }
                                        // The lightpack is appended last, after the label is
                                        // settled, and it also turns on SwitchLightpacsProfile.
                                        // For a direct switch to profile P with lightpack L, the
                                        // label reads "P , L". A GUID that is set but missing from
                                        // objLightPacks changes nothing.
                                        if (objMapping.LightpacGroup.Guid != Guid.Empty)
                                        {
                                            if (objLightPacks.Where(l => l.Guid == objMapping.LightpacGroup.Guid).Count() > 0)
                                            {
                                                objModel.SwitchLightpacsProfile = true;
                                                objModel.SelectedLightPac = objLightPacks.Where(k => k.Guid == objMapping.LightpacGroup.Guid).FirstOrDefault();
                                                objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue + " , " + objLightPacks.Where(k => k.Guid == objMapping.LightpacGroup.Guid).FirstOrDefault().Name;
                                            }
                                        }
                                        // The model is stored whether or not a profile, a
                                        // navigation value or a lightpack was found.
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = objModel;
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Lightpack)
                                    {
                                        // The label is the lightpack name stored in the mapping
                                        // itself; objLightPacks is not consulted, so the name
                                        // shows even if that lightpack is no longer listed.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objMapping.LightpacGroup.Name;

                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "SWITCH LIGHTING" ? true : false;
                                        }

                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new SwitchLightingModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.SwitchLighting.GetStringValue();
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.LightingBrightness)
                                    {
                                        // The brightness label is the enum member's name from
                                        // ToString, not a localized string.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objMapping.LightingGroup.LightingAssignment.ToString();

                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "DEVICE BRIGHTNESS" ? true : false;
                                        }
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new LightingBrightnessModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.LightingBrightness.GetStringValue();

                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Macro)
                                    {
                                        // The mapping holds only the macro's Id. The macro object
                                        // is fetched through objMacroClient to get the name shown
                                        // in the slot and to check its validity below.
                                        Macro selMacro = objMacroClient.Get(objMapping.MacroGroup.Id);
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = selMacro.Name;
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "MACRO" ? true : false;
                                        }

                                        // The playback option keeps the enum's integer value as Id
                                        // and its display string as Option. An option not listed
                                        // in the switch gets the Id but keeps whatever Option the
                                        // model started with.
                                        var ObjModel = new MacrosConfigrationModel();
                                        ObjModel.RepeatCount = objMapping.MacroGroup.RepeatCount;
                                        ObjModel.SelectedPlybackOption.Id = (int)objMapping.MacroGroup.MacroPlaybackOption;
                                        switch (objMapping.MacroGroup.MacroPlaybackOption)
                                        {
                                            case MacroPlaybackOption.UntilKeyIsReleased:
                                                ObjModel.SelectedPlybackOption.Option = PlayBackOptionsEnum.UntilKeyIsReleased.GetStringValue();
                                                break;
                                            case MacroPlaybackOption.UntilKeyIsPressedAgain:
                                                ObjModel.SelectedPlybackOption.Option = PlayBackOptionsEnum.UntilKeyIsPressedAgain.GetStringValue();
                                                break;
                                            case MacroPlaybackOption.RepeatWhileHeld:
                                                ObjModel.SelectedPlybackOption.Option = PlayBackOptionsEnum.RepeatWhileHeld.GetStringValue();
                                                break;
                                            case MacroPlaybackOption.PlayABC:
                                                ObjModel.SelectedPlybackOption.Option = PlayBackOptionsEnum.PlayABC.GetStringValue();
                                                break;
                                            case MacroPlaybackOption.ToggleOnOff:
                                                ObjModel.SelectedPlybackOption.Option = PlayBackOptionsEnum.ToggleOnOff.GetStringValue();
                                                break;

                                        }

                                        var device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.ConvertDevice();
                                        // IsMacro is set back on, undoing the reset above.
                                        // IsInvalidForOBM is recomputed: it is true when the macro
                                        // fails IsValid, and only when the macro passes is the
                                        // mapping itself checked. A failure of either raises the
                                        // flag, replacing the value set before the branch.
                                        objButton.FirstOrDefault().IsMacro = true;
                                        objButton.FirstOrDefault().IsInvalidForOBM = !UtilityFunctions.IsValid(selMacro);
                                        if (!objButton.FirstOrDefault().IsInvalidForOBM)
                                            objButton.FirstOrDefault().IsInvalidForOBM = !UtilityFunctions.IsValid(objMapping);
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = ObjModel;
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.Macro.GetStringValue();
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Multimedia)
                                    {
                                        // Volume_Down and Volume_Up show the Volume_Decrement and
                                        // Volume_Increment labels, and Stop and
                                        // Lauch_Window_Media_Player share the Stop label. Values
                                        // not listed keep the earlier label.
                                        if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Volume_Mute)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Volume_Mute.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Volume_Down)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Volume_Decrement.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Volume_Up)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Volume_Increment.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Play_Pause)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Play_Pause.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Next_Track)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Next_Track.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Previous_Track)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Previous_Track.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Stop || objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Lauch_Window_Media_Player)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Stop.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Wake_Mac)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Wake_Mac.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Sleep_Mac)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Sleep_Mac.GetLocalizedValue();
                                        }
                                        else if (objMapping.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Launch_Safari)
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = MultimediaAssignmentType.Launch_Safari.GetLocalizedValue();
                                        }
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "MULTIMEDIA" ? true : false;
                                        }
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new MultimediaModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.Multimedia.GetStringValue();
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Joystick)
                                    {
                                        // Button mode gets the two-digit code label. Analog mode
                                        // is labelled by SetAssignmentBasedOnJoyStickAxis, which
                                        // gets the mapping, the whole match list and the slot
                                        // index. Any other mode keeps the earlier label. In every
                                        // mode the analog joystick function is selected and a
                                        // JoystickModel is stored.
                                        if (objMapping.JoystickGroup.JoystickMode == JoystickMode.Button)
                                        {
                                            // The label is the button's two-digit code, the one
                                            // SetJoyStickButtonModeProperties maps to it; for
                                            // example, Button1 shows "09".
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = ((int)objMapping.JoystickGroup.JoystickButtonAssignment).ToString("00");
                                        }
                                        else if (objMapping.JoystickGroup.JoystickMode == JoystickMode.Analog)
                                        {
                                            SetAssignmentBasedOnJoyStickAxis(objMapping, objButton, mappingIndex);
                                        }
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "JOYSTICK (ANALOG)" ? true : false;
                                        }
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new JoystickModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.JoystickAnalog.GetStringValue();
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Controller)
                                    {
                                        // When ControllerGroup is null, the selected assignment is
                                        // -1 cast to the controller assignment enum and analog
                                        // mode is off. The analog sensitivity type and curve
                                        // points are copied only when the group exists.
                                        ControllerAssignmentModel controllerAssignmentModel = new ControllerAssignmentModel
                                        {
                                            SelectedControllerAssignment = (Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment)(objMapping.ControllerGroup == null ? -1 : (int)objMapping.ControllerGroup.ControllerAssignment),
                                        };
                                        controllerAssignmentModel.IsAnalogMode = objMapping.ControllerGroup?.AnalogMode?.IsAnalog ?? false;
                                        if (objMapping.ControllerGroup != null)
                                        {
                                            controllerAssignmentModel.SelectedAnalogSensitivity = objMapping.ControllerGroup.AnalogSensitivityType;
                                            controllerAssignmentModel.SetPointsFromBE(objMapping.ControllerGroup.AnalogSensitivityList);
                                        }
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "CONTROLLER (ANALOG)" ? true : false;
                                        }
                                        // The ?. operators keep a null ControllerGroup from
                                        // throwing at this line. When the localized value comes
                                        // back null, the slot text becomes null as well.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = (UtilityFunctions.GetLocalizedValue(objMapping.ControllerGroup?.ControllerAssignment))?.ToString();
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = controllerAssignmentModel;
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.ControllerAnalog.GetStringValue();
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Key)
                                    {
                                        // The label is the modifier's name followed by the key
                                        // name for the scancode. The key name is chosen using the
                                        // Extended bit of the modifier and the current device's
                                        // layout. Without a KeyGroup the label stays empty and the
                                        // turbo values are left as they were.
                                        String assignmentText = string.Empty;
                                        if (objMapping.KeyGroup != null)
                                        {
                                            assignmentText = RzKeyConverter.GetRzModifierName((int)objMapping.KeyGroup.KeyAssignment.Modifier);
                                            assignmentText += _keyLib.GetKeyName(objMapping.KeyGroup.KeyAssignment.Scancode,
                                                objMapping.KeyGroup.KeyAssignment.Modifier.HasFlag(Contract.MappingsLib.Modifier.Extended),
                                                ApplicationSetting._instance.CurrentDevice.Layout);
                                        }
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = assignmentText;
                                        
                                        // The keyboard-function helper for the same slot index
                                        // receives the mapping, the label and the button key, so
                                        // _keyboardFunctionCommon needs one entry per slot as
                                        // well.
                                        _keyboardFunctionCommon[mappingIndex].SetKeyboardFunctionAssignmentValue(objMapping, assignmentText, objButton.FirstOrDefault().ButtonKey, mappingIndex);                                        
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "KEYBOARD FUNCTION" ? true : false;
                                        }
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new KeyboardFunctionModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.Keyboard.GetStringValue();
                                        if (objMapping.KeyGroup != null)
                                        {
                                            // Keyboard turbo mirrors the mouse branch: IsTurbo
                                            // switches it on and KeysPerSecond sets the rate, this
                                            // time in TurboModeKeyboardList for the slot.
                                            objButton.FirstOrDefault().TurboModeKeyboardList[mappingIndex].IsEnabled = objMapping.KeyGroup.TurboMode.IsTurbo;
                                            objButton.FirstOrDefault().TurboModeKeyboardList[mappingIndex].TurboSpeed = objMapping.KeyGroup.TurboMode.KeysPerSecond;
                                        }
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Disable)
                                    {
                                        // A custom Disable shows the Disable label, stores a
                                        // DisableModel and, unlike the default Disable path, marks
                                        // the whole button as disabled.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = DisableAssignmentType.Disable.GetLocalizedValue();

                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "DISABLE" ? true : false;
                                        }
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new DisableModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.Disable.GetStringValue();
                                        objButton.FirstOrDefault().IsDisabled = true;
                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.Launch)
                                    {
                                        // A program path takes precedence over a URL. The label is
                                        // the last backslash-separated segment, so
                                        // C:\Apps\tool.exe shows tool.exe, and a path without a
                                        // backslash is shown whole. With both empty, the label is
                                        // unchanged and neither SelectedProgram nor
                                        // SelectedWebsite is set.
                                        LaunchProgramsModel objSelectedModelType = new LaunchProgramsModel();
                                        if (objMapping.LaunchGroup.Path != "")
                                        {
                                            string[] portPath = objMapping.LaunchGroup.Path.Split('\\');
                                            string programName = portPath[portPath.Length - 1];
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = programName;
                                            objSelectedModelType.SelectedProgram = true;
                                        }
                                        else if (objMapping.LaunchGroup.Url != "")
                                        {
                                            objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = objMapping.LaunchGroup.Url;
                                            objSelectedModelType.SelectedWebsite = true;
                                        }

                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            assignment.IsSelected = assignment.FunctionKey == "LAUNCH PROGRAM" ? true : false;
                                        }

                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = objSelectedModelType;
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.Launch.GetStringValue();

                                    }
                                    else if (objMapping.MappingGroup == MappingGroup.HyperShift)
                                    {
                                        // The HyperShift key shows the fixed HyperShift label and
                                        // selects only the HyperShift function. When the selected
                                        // profile is in dual mode, the button is also marked
                                        // disabled, both inside the loop and after it.
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue = HyperShiftAssignmentType.HyperShiftAssignment.GetStringValue();
                                        foreach (var assignment in objButton.FirstOrDefault().FunctionList)
                                        {
                                            if (assignment.FunctionKey != "IXTELIN HYPERSHIFT")
                                            {
                                                assignment.IsSelected = false;
                                            }
                                            else
                                            {
                                                if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                                                {
                                                    objButton.FirstOrDefault().IsDisabled = true;
                                                }
                                                assignment.IsSelected = true;
                                            }
                                        }
                                        if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                                        {
                                            objButton.FirstOrDefault().IsDisabled = true;
                                        }
                                        objButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex] = new HypershiftModel();
                                        objButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment = AssignmentType.HypershiftModel.GetStringValue();
                                    }
                                    // IsMapped is set for every custom mapping except the
                                    // Windows8Charms group. Default mappings never reach this
                                    // line, so they don't set it.
                                    if (objMapping.MappingGroup != MappingGroup.Windows8Charms)
                                    {
                                        objButton.FirstOrDefault().IsMapped = true;
                                    }
                                    // The break leaves the group loop. A custom mapping therefore
                                    // updates only the first group holding its button, and the
                                    // slot loop moves on to the next slot.
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //For restoring ButtonModel next to last selected Key
            if (lastSelectedButtonModel != null)
            {
                // The key is matched by ButtonKey rather than by reference. Every group holding a
                // button with that key gets it focused and its function lists restored.
                foreach (var buttonGroup in objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.GetSetButtonGroup)
                {
                    var currentButtonModel = buttonGroup.ButtonList.Where(b => b.ButtonKey == lastSelectedButtonModel.ButtonKey).FirstOrDefault();
                    if (currentButtonModel != null)
                    {
                        currentButtonModel.IsFocused = true;
                        // Each slot's view model is pointed at the focused button's function list,
                        // so the slots offer that button's functions.
                        for (int i = 0; i < ButtonAssignmentsVMList.Count; i++)
                        {
                            // The slot's current selection is read before AssignmentFunctions is
                            // replaced. When the slot had none, the first function of the copied
                            // list stands in as the fallback.
                            var assignmentFunctionsSelectedItem = ButtonAssignmentsVMList[i].AssignmentFunctionsSelectedItem;
                            ButtonAssignmentsVMList[i].AssignmentFunctions = currentButtonModel.FunctionList;
                            var tempItemLst = currentButtonModel.FunctionList.Copy();
                            if (assignmentFunctionsSelectedItem == null)
                            {
                                assignmentFunctionsSelectedItem = tempItemLst.FirstOrDefault();
                            }
                            // The saved selection is looked up by FunctionName in the copy. Only
                            // when its name is missing does the slot get the copied list as its
                            // items and that list's first entry as its selection. Otherwise the
                            // slot's items and selection stay as they were.
                            var tempSelectedItem = tempItemLst.FirstOrDefault(o => o.FunctionName == assignmentFunctionsSelectedItem.FunctionName);
                            if (tempSelectedItem == null)
                            {
                                ButtonAssignmentsVMList[i].AssignmentFunctionsItemsSource = tempItemLst;
                                ButtonAssignmentsVMList[i].AssignmentFunctionsSelectedItem = tempItemLst.FirstOrDefault();
                            }
                        }
                        // The function that was selected on the last selected model is selected
                        // again on the current button by FunctionKey, overriding the choice made
                        // in the mapping pass. If that model had nothing selected, the mapping
                        // pass's choice stays.
                        var selectedAssignment = lastSelectedButtonModel.FunctionList.FirstOrDefault(s => s.IsSelected == true);
                        if (selectedAssignment != null)
                        {
                            foreach (var assignment in currentButtonModel.FunctionList)
                            {
                                assignment.IsSelected = assignment.FunctionKey == selectedAssignment.FunctionKey ? true : false;
                            }
                        }
                    }
                }
            }
            // UpdateDisabledKeys and SetIsWASDMapped run once, after every mapping has been
            // applied and the focus has been restored.
            UpdateDisabledKeys(false);

            SetIsWASDMapped();
}
#endregion
}
}
