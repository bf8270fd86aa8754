/*
 * Shows the mapping state of each key on a keyboard layout drawn on a canvas, and routes hovers
 * and clicks on those keys to the rest of the application. On Loaded, AssignmentBinding walks
 * every button of the selected profile in the JamieChromaVM DataContext and restyles the canvas
 * element of the same name: three hot keys go to the dial styling, Key_Enter to a Path, and every
 * other key to a Border. Tooltip openings fill shared resource panels from the ButtonModel whose
 * ButtonKey matches the hovered element's name. Clicks either toggle the dial assignment grid or
 * open the main window's assignment panel by writing ButtonActionName on the view model. Almost
 * every method casts the DataContext, or a passed data context, to JamieChromaVM, so that type
 * must be in place before they run.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Contract.Common;
using System.Windows.Media.Animation;

namespace Ixtelin.Synapse3.JamieChromaCustomizeView
{
    /// <summary>
    /// Interaction logic for JamieChromaCustomizeViewEUR.xaml
    /// </summary>
    public partial class JamieChromaCustomizeViewEUR : UserControl, ICustomizeView
    {
        BrushConverter converter;

        public JamieChromaCustomizeViewEUR()
        {
            InitializeComponent();
            converter = new BrushConverter();
            // Styling waits for Loaded so that the DataContext given through SetDataContext and
            // the named canvas children exist. Loaded can fire again when the control is re-added
            // to a visual tree, and each time the full styling pass runs again.
            this.Loaded += JamieChromaCustomizeView_Loaded;
            this.Unloaded += JamieChromaCustomizeView_Unloaded;
        }

        void JamieChromaCustomizeView_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        void JamieChromaCustomizeView_Loaded(object sender, RoutedEventArgs e)
        {
            AssignmentBinding();
        }

        public void AssignmentBinding()
        {
            // Precondition: DataContext must be a JamieChromaVM, or the cast throws. A null
            // DataContext gives a null vm, and the next line throws.
            JamieChromaVM vm = (JamieChromaVM)this.DataContext;
            if (vm.GetJamieChroma.SelectedProfile != null)
            {
                JamieChromaProfile TempProfile = vm.GetJamieChroma.SelectedProfile;
                // Dual mode is read once and passed to every styling call in this pass, so all
                // keys are drawn for the same mode.
                bool isDualMode = TempProfile.IsDualMode;
                // SelectMany flattens all button groups. A key listed in more than one group is
                // styled once per listing, and the last listing decides its final look.
                foreach (var item in TempProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList))
                {
                    // Hot_Key_40, 41 and 42 all style the single DIAL_KEY element, so the last of
                    // the three in list order decides its final look.
                    if (new List<string> { UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_40), UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_41), UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_42) }.Contains(item.ButtonKey))
                    {
                        UpdateMappedKeyStyleForDialMultiFunction(item, isDualMode);
                    }
                    else if (item.ButtonKey == "Key_Enter")
                    {
                        Path rect = null;
                        // The foreach casts every canvas child to FrameworkElement. Only an exact
                        // Path type with the key's name is taken; if several match, the last one
                        // wins, and if none match, null is passed on.
                        foreach (FrameworkElement child in mainCanvas.Children)
                        {
                            if (child.GetType() == typeof(Path) && ((Path)child).Name == item.ButtonKey)
                                rect = (Path)child;
                        }
                        // Key_Enter is drawn as a Path rather than a Border, so it needs its own
                        // styling routine. The Alt+F4 and Alt+Tab gaming-mode flags are passed
                        // along with the key's own state.
                        UtilityFunctions.UpdateMappedKeyStyleForEUEnterKey(rect, isDualMode, item.IsMapped, item.IsFocused, item.IsDisabled, vm.GameModeVm.GamingModeModel.IsDisableAltF4, vm.GameModeVm.GamingModeModel.IsDisableAltTab, item.IsInterDeviceNotConnected);
                    }
                    else
                    {
                        // The same name scan as above, restricted to Border children. A key
                        // without a Border of that name reaches UpdateMappedKeyStyle with a null
                        // element.
                        Border rect = null;
                        foreach (FrameworkElement child in mainCanvas.Children)
                        {
                            if (child.GetType() == typeof(Border) && ((Border)child).Name == item.ButtonKey)
                                rect = (Border)child;
                        }

                        UtilityFunctions.UpdateMappedKeyStyle(rect, isDualMode, item.IsMapped, item.IsFocused, item.IsDisabled, vm.GameModeVm.GamingModeModel.IsDisableAltF4, vm.GameModeVm.GamingModeModel.IsDisableAltTab, item.IsInterDeviceNotConnected);
                    }
                }
            }
        }

        /// <summary>
        /// Runs when a key's tooltip is about to open and rewrites a shared tooltip panel from
        /// resources before it is shown. The dial uses its own panel, which lists all three dial
        /// functions. Every other key fills the general panel from the ButtonModel whose ButtonKey
        /// equals the element's Name.
        /// </summary>
        private void OpenTooltip(object sender, ToolTipEventArgs e)
        {
            FrameworkElement Object = (FrameworkElement)sender;
            JamieChromaVM vm = (JamieChromaVM)this.DataContext;
            if (vm.GetJamieChroma.SelectedProfile != null)
            {
                if (Object.Name == "DIAL_KEY")
                {
                    // The multimedia group is matched by the current localized text of the
                    // MULTIMEDIA resource, so the group name must equal that text exactly.
                    ButtonGroup group = vm.GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.GroupName == Application.Current.TryFindResource("MULTIMEDIA").ToString()).FirstOrDefault();
                    if (group != null)
                    {
                        List<ButtonModel> ButtonlistItem = group.ButtonList.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_40) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_41) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_42)).ToList();
                        StackPanel SimpleMouseStackPanel = (StackPanel)this.FindResource("KeyToolTipPanelForDialWheel");
                        if (SimpleMouseStackPanel != null)
                        {
                            // Hot_Key_40 fills the VolumeUp pair, 41 the DialClick pair and 42 the
                            // VolumeDown pair. A hot key missing from the group gives a null
                            // ButtonModel, and AssignMappingstoTextBlocks then leaves that pair
                            // untouched.
                            AssignMappingstoTextBlocks(GetTextBLock(SimpleMouseStackPanel, "KeyValueSVolumeUp"), GetTextBLock(SimpleMouseStackPanel, "KeyAssignmentSVolumeUp"), ButtonlistItem.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_40)).FirstOrDefault());

                            AssignMappingstoTextBlocks(GetTextBLock(SimpleMouseStackPanel, "KeyValueSDialClick"), GetTextBLock(SimpleMouseStackPanel, "KeyAssignmentSDialClick"), ButtonlistItem.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_41)).FirstOrDefault());

                            AssignMappingstoTextBlocks(GetTextBLock(SimpleMouseStackPanel, "KeyValueSVolumeDown"), GetTextBLock(SimpleMouseStackPanel, "KeyAssignmentSVolumeDown"), ButtonlistItem.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_42)).FirstOrDefault());

                            // If any of the three dial functions is mapped, the description border
                            // is shown with the macro message. Otherwise the border is collapsed
                            // and its text is not rewritten.
                            var v = ButtonlistItem.Any(x => x.IsMapped);
                            var infoMessage = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyDialAssignementDescription");
                            ((Border)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyDialAssignementDescriptionBorder")).Visibility = v ? Visibility.Visible : Visibility.Collapsed;
                            if (v)
                            {
                                infoMessage.Text = (string)Application.Current.TryFindResource("MacroInvalidMessage");
                            }

                        }
                    }
                }
                else
                {
                    // Every group is scanned in full, so a key listed in several groups rewrites
                    // the panel once per listing and the last listing is what the tooltip shows.
                    foreach (var items in ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup)
                    {
                        foreach (var item in items.ButtonList)
                        {
                            if (item.ButtonKey == Object.Name)
                            {
                                StackPanel SimpleMouseStackPanel = (StackPanel)this.FindResource("KeyToolTipPanel");
                                if (SimpleMouseStackPanel != null)
                                {
                                    // Enabled keys go through the full set of cases below.
                                    // Disabled keys only get text for Key_Window and for
                                    // Hypershift or Disable assignments.
                                    if (!item.IsDisabled)
                                    {
                                        TextBlock Value = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyValue");
                                        TextBlock Assignment = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyAssignment");
                                        TextBlock AssignmentValue = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyAssignmentValue");
                                        TextBlock infoMSg = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "InfoMsg");
                                        TextBlock infoMSg1 = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "InterDeviceName");
                                        TextBlock ErrorMsg = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "ErrorMsg");
                                        // All six blocks are hidden first because the panel is
                                        // shared between keys. The branches below show only the
                                        // blocks the hovered key needs.
                                        Value.Visibility = Visibility.Hidden;
                                        Assignment.Visibility = Visibility.Hidden;
                                        AssignmentValue.Visibility = Visibility.Hidden;
                                        infoMSg.Visibility = Visibility.Hidden;
                                        infoMSg1.Visibility = Visibility.Hidden;
                                        ErrorMsg.Visibility = Visibility.Hidden;
                                        // For inter-device assignments, the device name is looked
                                        // up under a resource key built as Product_ID + "_" +
                                        // Edition_ID; for example, Product_ID 5 and Edition_ID 2
                                        // give the key "5_2".
                                        if (item.ButtonAssignmentModel is InterdeviceModel)
                                        {
                                            infoMSg1.Visibility = Visibility.Visible;
                                            var Device = ((InterdeviceModel)(item.ButtonAssignmentModel)).SelectedDevice.Device;
                                            // When no such resource exists yet and Product_ID is
                                            // not zero, the device resources are registered and
                                            // the lookup runs again. With Product_ID 0, the
                                            // tooltip shows DeviceNotFound unless that key already
                                            // exists.
                                            if (Application.Current.TryFindResource(Device.Product_ID + "_" + Device.Edition_ID)?.ToString() == null && Device.Product_ID != 0)
                                            {
                                                UtilityFunctions.AddDeviceResources(Device);
                                            }
                                            if (!String.IsNullOrEmpty(Application.Current.TryFindResource(Device.Product_ID + "_" + Device.Edition_ID)?.ToString()))
                                            {
                                                infoMSg1.Text = Application.Current.TryFindResource(Device.Product_ID + "_" + Device.Edition_ID)?.ToString();
                                            }
                                            else
                                            {
                                                infoMSg1.Text = Application.Current.FindResource("DeviceNotFound").ToString();
                                            }
                                            // A negative vertical offset moves the tooltip up from
                                            // its placement point, which leaves room for the extra
                                            // device-name line.
                                            ToolTipService.SetVerticalOffset(Object, -60);
                                        }
                                        if (Value != null && Assignment != null && AssignmentValue != null && infoMSg != null)
                                        {
                                            Value.Visibility = Visibility.Visible;
                                            Assignment.Visibility = Visibility.Visible;
                                            AssignmentValue.Visibility = Visibility.Visible;
                                            bool IsButtonMappedInMacro = false;

                                            // For the previous-track, play/pause and next-track
                                            // keys, being mapped is treated the same as being
                                            // invalid for on-board memory, and both show the macro
                                            // message.
                                            if (item.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Multimedia_Previous_Track) || item.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Multimedia_Play_Pause) || item.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Multimedia_Next_Track))
                                            {
                                                IsButtonMappedInMacro = item.IsMapped;
                                            }

                                            // Both operands are plain bools, so the
                                            // non-short-circuit | gives the same result as ||.
                                            if (item.IsInvalidForOBM | IsButtonMappedInMacro)
                                            {
                                                infoMSg.Visibility = item.IsInvalidForOBM | IsButtonMappedInMacro ? Visibility.Visible : Visibility.Collapsed;

                                                infoMSg.Text = string.Empty;
                                                infoMSg.Text = (string)Application.Current.TryFindResource("MacroInvalidMessage");
                                            }

                                            // The branches from here on overwrite infoMSg.Text.
                                            // For Key_Window, Key_Function and hidden keys, the
                                            // cannot-remap message therefore replaces any macro
                                            // message set just above.
                                            if (item.ButtonKey == "Key_Window")
                                            {
                                                infoMSg.Visibility = Visibility.Visible;
                                                Value.Text = item.DefaultValue?.ToUpper();
                                                Assignment.Text = item.Assignment;
                                                AssignmentValue.Text = item.DefaultValue;
                                                infoMSg.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                                            }
                                            else if (item.ButtonKey == "Key_Function")
                                            {
                                                infoMSg.Visibility = Visibility.Visible;
                                                Value.Text = item.DefaultValue?.ToUpper();
                                                // Key_Function always shows the Hypershift label as
                                                // both its assignment and its value, whatever its
                                                // model holds.
                                                Assignment.Text = Application.Current.FindResource("IXTELIN_HYPERSHIFT")?.ToString();
                                                AssignmentValue.Text = Application.Current.FindResource("IXTELIN_HYPERSHIFT")?.ToString();
                                                infoMSg.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                                            }
                                            else if (!item.IsVisible)
                                            {
                                                // Keys with IsVisible false cannot be remapped from
                                                // this view. They show their default name and the
                                                // cannot-remap note.
                                                infoMSg.Visibility = Visibility.Visible;
                                                Value.Text = item.DefaultValue?.ToUpper();
                                                Assignment.Text = item.Assignment.ToUpper();
                                                // The comparison ignores the stored case: Assignment
                                                // "Default" shows AssignmentValue, while any other
                                                // assignment falls back to DefaultValue.
                                                if (item.Assignment.ToUpper() == "DEFAULT")
                                                    AssignmentValue.Text = item.AssignmentValue;
                                                else
                                                    AssignmentValue.Text = item.DefaultValue;
                                                infoMSg.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                                            }
                                            else if (item.IsInterDeviceNotConnected)
                                            {
                                                // A key assigned to an inter-device that is not
                                                // connected shows the error line instead of the info
                                                // line, and the tooltip is raised further than in
                                                // the device-name case.
                                                ErrorMsg.Visibility = Visibility.Visible;
                                                Value.Text = item.DefaultValue?.ToUpper();
                                                Assignment.Text = item.Assignment;
                                                AssignmentValue.Text = item.AssignmentValue;
                                                ErrorMsg.Text = Application.Current.FindResource("DeviceNotConnected")?.ToString();
                                                ToolTipService.SetVerticalOffset(Object, -70);
                                            }
                                            else
                                            {
                                                // Normal path: the key label is always the default
                                                // value in upper case, and only the assignment lines
                                                // vary.
                                                Value.Text = item.DefaultValue?.ToUpper();
                                                if (item.IsMapped)
                                                {
                                                    // When the assignment and its value match ignoring
                                                    // case, the stored casing is kept. For example,
                                                    // Assignment "Launch" with value "launch" shows
                                                    // "Launch", while Assignment "Keyboard" with value
                                                    // "A" shows "KEYBOARD" above "A".
                                                    if (item.AssignmentValue.ToLower() == item.Assignment.ToLower())
                                                    {
                                                        Assignment.Text = item.Assignment;
                                                        AssignmentValue.Text = item.AssignmentValue;
                                                    }
                                                    else
                                                    {
                                                        Assignment.Text = item.Assignment.ToUpper();
                                                        AssignmentValue.Text = item.AssignmentValue;
                                                    }
                                                }
                                                else
                                                {
                                                    // Unmapped keys use the same DEFAULT rule as hidden
                                                    // keys: "DEFAULT" shows AssignmentValue, and
                                                    // anything else shows DefaultValue.
                                                    Assignment.Text = item.Assignment.ToUpper();
                                                    if (item.Assignment.ToUpper() == "DEFAULT")
                                                        AssignmentValue.Text = item.AssignmentValue;
                                                    else
                                                        AssignmentValue.Text = item.DefaultValue;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Disabled keys fetch only four blocks, so InterDeviceName
                                        // and ErrorMsg keep whatever visibility the previous
                                        // opening gave them.
                                        TextBlock Value = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyValue");
                                        TextBlock Assignment = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyAssignment");
                                        TextBlock AssignmentValue = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "KeyAssignmentValue");
                                        TextBlock infoMSg = (TextBlock)UtilityFunctions.FindChild(SimpleMouseStackPanel, "InfoMsg");
                                        Value.Visibility = Visibility.Hidden;
                                        Assignment.Visibility = Visibility.Hidden;
                                        AssignmentValue.Visibility = Visibility.Hidden;
                                        infoMSg.Visibility = Visibility.Hidden;
                                        if (Value != null && Assignment != null && AssignmentValue != null && infoMSg != null)
                                        {
                                            Value.Visibility = Visibility.Visible;
                                            Assignment.Visibility = Visibility.Visible;
                                            AssignmentValue.Visibility = Visibility.Visible;
                                            if (item.ButtonKey == "Key_Window")
                                            {
                                                // Only when gaming mode disables the Windows key
                                                // does this branch write text, showing the
                                                // gaming-mode message. Otherwise it only makes the
                                                // three blocks visible.
                                                if (vm.GameModeVm.GamingModeModel.IsDisableWindowsKey)
                                                {
                                                    infoMSg.Visibility = Visibility.Visible;
                                                    Value.Text = item.DefaultValue?.ToUpper();
                                                    Assignment.Text = item.Assignment;
                                                    AssignmentValue.Text = item.DefaultValue;
                                                    infoMSg.Text = (string)Application.Current.TryFindResource("WinKeyGamingModeOn");
                                                }
                                            }
                                            else if (item.ButtonAssignmentModel is HypershiftModel || item.ButtonAssignmentModel is DisableModel)
                                            {
                                                // Disabled keys with a Hypershift or Disable model
                                                // use the same case rule as mapped enabled keys.
                                                Value.Text = item.DefaultValue?.ToUpper();
                                                if (item.AssignmentValue.ToLower() == item.Assignment.ToLower())
                                                {
                                                    Assignment.Text = item.Assignment;
                                                    AssignmentValue.Text = item.AssignmentValue;
                                                }
                                                else
                                                {
                                                    Assignment.Text = item.Assignment.ToUpper();
                                                    AssignmentValue.Text = item.AssignmentValue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Casts whatever FindChild returns for the name to TextBlock, so a child of another type
        /// with that name makes the cast throw.
        /// </summary>
        private static TextBlock GetTextBLock(Panel panel, string textBName)
        {
            return (TextBlock)UtilityFunctions.FindChild(panel, textBName);
        }
        /// <summary>
        /// Fills one value/assignment pair of a dial panel. Hidden buttons show their default value
        /// and the cannot-remap text; mapped buttons show AssignmentValue and Assignment; unmapped
        /// buttons show AssignmentValue and either the multimedia label or the disabled label. A
        /// null KeyValue or Btn leaves the pair untouched.
        /// </summary>
        private static void AssignMappingstoTextBlocks(TextBlock KeyValue, TextBlock KeyAssignment, ButtonModel Btn)
        {
            if (KeyValue != null && Btn != null)
            {
                if (!Btn.IsVisible)
                {
                    KeyValue.Text = Btn.DefaultValue;
                    KeyAssignment.Text = Application.Current.FindResource("cannotRemapped")?.ToString();
                }
                else if (Btn.IsMapped)
                {
                    KeyValue.Text = Btn.AssignmentValue;
                    if (KeyAssignment != null)
                        AssignFunctionValue(Btn, KeyAssignment);
                }
                else
                {
                    KeyValue.Text = Btn.AssignmentValue;
                    if (KeyAssignment != null)
                    {
                        // The stored Assignment is compared, case-sensitively, against the
                        // upper-cased Function_MULTIMEDIA text. For example, a resource text
                        // "Multimedia" matches only an Assignment of "MULTIMEDIA".
                        if (Btn.Assignment == Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper())
                        {
                            KeyAssignment.Text = Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper();
                        }
                        else
                        {
                            KeyAssignment.Text = Application.Current.TryFindResource("DisabledAssignmentType").ToString().ToUpper();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Copies the button's Assignment into the assignment text block for mapped dial functions.
        /// </summary>
        private static void AssignFunctionValue(ButtonModel btnDetails, TextBlock KeyAssignment)
        {
            KeyAssignment.Text = btnDetails.Assignment;
        }
        /// <summary>
        /// Handles a click on a key element. It first checks that a profile with at least one
        /// button group is selected.
        /// </summary>
        private void MouseClick(object sender, MouseButtonEventArgs e)
        {
            JamieChromaVM vm = (JamieChromaVM)this.DataContext;
            if (vm.GetJamieChroma.SelectedProfile != null && vm.GetJamieChroma.SelectedProfile.GetSetButtonGroup.Count > 0)
            {
                FrameworkElement ButtonAction = (FrameworkElement)sender;

                // Key_Window and Key_Function cannot be remapped, so their clicks are marked
                // handled and go no further.
                if (new List<string> { "Key_Window", "Key_Function" }.Contains(ButtonAction.Name))
                {
                    e.Handled = true;
                    return;
                }
                var TempProfile = vm?.GetJamieChroma?.SelectedProfile;
                if (TempProfile == null)
                    return;
                // The key is found across all groups by a case-insensitive name match; the first
                // match wins.
                var tempButtonModel = vm.GetJamieChroma.SelectedProfile.GetSetButtonGroup.SelectMany(b => b.ButtonList).Where(u => u.ButtonKey.ToLower() == ButtonAction.Name.ToLower()).FirstOrDefault();
                // && binds tighter than ||, so the click is dropped in two cases: a hidden key
                // while in dual mode or macro mode, or the dial while in macro mode. For example,
                // in dual mode a hidden key returns here, while a visible key goes on.
                if ((TempProfile.IsDualMode || vm.GetJamieChroma.IsFromMacro) && (tempButtonModel != null && !tempButtonModel.IsVisible) || (ButtonAction.Name == "DIAL_KEY" && vm.GetJamieChroma.IsFromMacro))
                    return;
                if (ButtonAction.Name == "DIAL_KEY")
                {
                    // Each dial click toggles the grid between visible and collapsed, and the
                    // grid's text is refilled on both toggles.
                    DialKeyAssignmentGrid.Visibility = DialKeyAssignmentGrid.Visibility== Visibility.Visible? Visibility.Collapsed : Visibility.Visible;
                    AssignMappingvaluetoDialWheelGrid();
                }
                else
                {
                    ShowButtonAssignmentPanels(ButtonAction.Name, ButtonAction);
                }
            }
        }

        /// <summary>
        /// Fills the on-canvas dial grid from the three dial hot keys. Hot_Key_40 fills the
        /// LeftRotation pair, 41 DialClick and 42 RightRotation, and they are matched by the
        /// localized MULTIMEDIA group name as in the tooltip.
        /// </summary>
        private void AssignMappingvaluetoDialWheelGrid()
        {
            ButtonGroup group = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.GroupName == Application.Current.TryFindResource("MULTIMEDIA").ToString()).FirstOrDefault();
            if (group != null)
            {
                List<ButtonModel> ButtonlistItem = group.ButtonList.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_40) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_41) || p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_42)).ToList();
                Grid SimpleMouseStackPanel = DialKeyAssignmentGrid;
                if (SimpleMouseStackPanel != null)
                {
                    AssignMappingstoTextBlocks(GetTextBLock(SimpleMouseStackPanel, "KeyValueLeftRotation"), GetTextBLock(SimpleMouseStackPanel, "KeyAssignmentLeftRotation"), ButtonlistItem.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_40)).FirstOrDefault());

                    AssignMappingstoTextBlocks(GetTextBLock(SimpleMouseStackPanel, "KeyValueDialClick"), GetTextBLock(SimpleMouseStackPanel, "KeyAssignmentDialClick"), ButtonlistItem.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_41)).FirstOrDefault());

                    AssignMappingstoTextBlocks(GetTextBLock(SimpleMouseStackPanel, "KeyValueRightRotation"), GetTextBLock(SimpleMouseStackPanel, "KeyAssignmentRightRotation"), ButtonlistItem.Where(p => p.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Hot_Key_42)).FirstOrDefault());

                }
            }
        }

        /// <summary>
        /// Opens the assignment side panel for a clicked key. It looks up the main window's panel
        /// and list by name, scrolls the button list to the key, and publishes the key through
        /// ButtonActionName.
        /// </summary>
        private void ShowButtonAssignmentPanels(string ButtonAction, FrameworkElement CurrentElement)
        {
            StackPanel GridButtonAssignments = UtilityFunctions.FindElementByName<StackPanel>(Application.Current.MainWindow, "pnlButtonAssignments");
            ListBox ButtonAssignmentFunctions = UtilityFunctions.FindElementByName<ListBox>(Application.Current.MainWindow, "ButtonAssignmentFunctions");
            ListBox LeftPanelButtonList = UtilityFunctions.FindElementByName<ListBox>(Application.Current.MainWindow, "lstButtonList");
            // The group is chosen by an exact, case-sensitive key match, and the button inside it
            // by a case-insensitive one. A key whose case differs from every ButtonKey therefore
            // finds nothing, and the method returns without effect.
            var btnModel = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.ButtonList.Any(q => q.ButtonKey == ButtonAction)).FirstOrDefault()?.ButtonList.Where(u => u.ButtonKey.ToLower() == ButtonAction.ToLower()).FirstOrDefault();
            if (btnModel != null)
            {
                // In dual mode, Hypershift keys return here before the list scrolls or the panel
                // opens.
                if (btnModel.ButtonAssignmentModel is HypershiftModel && ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.IsDualMode)
                    return;
                if (LeftPanelButtonList != null)
                    LeftPanelButtonList.ScrollIntoView(btnModel);

                // A disabled left Alt key only closes the action panel, and only if it is open.
                // The flag is updated before ShowHideButtonMapping so the call receives the new
                // state.
                if (btnModel.IsDisabled && btnModel.ButtonKey == "Key_Left_ALT")
                {
                    if (((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible)
                    {
                        ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible = false;
                        UtilityFunctions.ShowHideButtonMapping(GridButtonAssignments, false, ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonListVisible,
                        ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible, null, 227);
                    }
                }
                else
                {
                    // For other keys the panel is opened if it is closed. ButtonActionName is then
                    // set to a placeholder and then to the key, so the final assignment is a
                    // change of value even when the same key is clicked twice in a row.
                    if (!((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible)
                    {
                        ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible = true;
                        UtilityFunctions.ShowHideButtonMapping(GridButtonAssignments, true, ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonListVisible,
                        ((JamieChromaVM)this.DataContext).GetJamieChroma.IsButtonActionVisible, null, 227);
                    }
                    ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = "dummy";
                    ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = ButtonAction;
                }
            }
        }

        /// <summary>
        /// Writes the macro flag on the passed data context rather than this control's DataContext.
        /// MouseClick reads this flag to block hidden keys and the dial.
        /// </summary>
        public void SetIsFromMacro(bool isFromMacro, object datacontext)
        {
            ((JamieChromaVM)datacontext).GetJamieChroma.IsFromMacro = isFromMacro;
        }

        public void SetMacroName(string macroName)
        {

        }

        public UserControl GetUserContrl()
        {
            return this;
        }

        /// <summary>
        /// Clears the view model's own GetProfileList, which is a different member from the
        /// GetJamieChroma.GetProfileList that AddProfileInProfileList fills.
        /// </summary>
        public void ClearProfileList()
        {
            ((JamieChromaVM)this.DataContext).GetProfileList.Clear();
        }

        /// <summary>
        /// Wraps the Profile in a new JamieChromaProfile and assigns that one instance to both
        /// SelectedProfile members. Later changes through either member, such as SetIsDual,
        /// therefore reach the same object.
        /// </summary>
        public void SetSelectedProfile(Profile objProfile, object datacontext)
        {
            var tempProfile = new JamieChromaProfile() { DeviceProfile = objProfile, ProfileNameLocal = objProfile.Name };
            ((JamieChromaVM)datacontext).GetJamieChroma.SelectedProfile = tempProfile;
            ((JamieChromaVM)datacontext).SelectedProfile = tempProfile;
        }

        public void SetDataContext(object objDataContext)
        {
            this.DataContext = objDataContext;
        }

        /// <summary>
        /// Throws when no profile is selected, because SelectedProfile is read without a null
        /// check.
        /// </summary>
        public Profile GetSelectedProfile()
        {
            return ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.DeviceProfile;
        }

        public object GetDeviceObject()
        {
            return ((JamieChromaVM)this.DataContext).GetJamieChroma;
        }

        /// <summary>
        /// Each call wraps the Profile in a new JamieChromaProfile, so adding the same Profile
        /// twice gives two list entries.
        /// </summary>
        public void AddProfileInProfileList(Profile objProfile, object datacontext)
        {
            var tempProfile = new JamieChromaProfile() { DeviceProfile = objProfile, ProfileNameLocal = objProfile.Name };
            ((JamieChromaVM)datacontext).GetJamieChroma.GetProfileList.Add(tempProfile);
        }

        public bool GetIsFromMacro(object datacontext)
        {
            return ((JamieChromaVM)datacontext).GetJamieChroma.IsFromMacro;
        }

        /// <summary>
        /// Adopts the passed data context only when none is set yet. The value is always read from
        /// the argument.
        /// </summary>
        public string GetButtonActionName(object datacontext)
        {
            if(this.DataContext == null)
                this.DataContext = datacontext;
            return ((JamieChromaVM)datacontext).GetJamieChroma.ButtonActionName;
        }

        /// <summary>
        /// Reads the groups of the selected profile from this control's own DataContext.
        /// </summary>
        public object GetSetButtonGroup(object datacontext)
        {
            return ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup;
        }

        /// <summary>
        /// Sets the mode on the view model's SelectedProfile. AssignmentBinding reads IsDualMode
        /// from GetJamieChroma.SelectedProfile, so it sees the change only when both hold the same
        /// instance, as SetSelectedProfile arranges.
        /// </summary>
        public void SetIsDual(bool isDual, object datacontext)
        {
            ((JamieChromaVM)datacontext).SelectedProfile.IsDualMode = isDual;
        }

        private void GetKeyMappings(ObservableCollection<ButtonGroup> objGroups, bool isHyperShift)
        {
            return;
        }

        /// <summary>
        /// Dispatcher.Invoke runs the switch synchronously on the UI thread, so callers on other
        /// threads block until the new profile is assigned.
        /// </summary>
        public void SetProfileOnProfileChangeMapping(Guid profileID, object datacontext)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                // The id must be in GetJamieChroma.GetProfileList: FirstOrDefault gives null for
                // an unknown id, and the next line then throws inside the Invoke. The search uses
                // this control's DataContext, while the result goes to the passed data context.
                var profile = ((JamieChromaVM)this.DataContext).GetJamieChroma.GetProfileList.Where(p => p.DeviceProfile.ProfileId == profileID).FirstOrDefault();
                var tempProfile = new JamieChromaProfile() { DeviceProfile = profile.DeviceProfile, ProfileNameLocal = profile.DeviceProfile.Name };
                ((JamieChromaVM)datacontext).GetJamieChroma.SelectedProfile = tempProfile;
                ((JamieChromaVM)datacontext).SelectedProfile = tempProfile;
            });
        }
        /// <summary>
        /// Closes the confirmation popup without changing any key.
        /// </summary>
        private void btnCacelConfirmation_Click(object sender, RoutedEventArgs e)
        {
            popupConfirmation.IsOpen = false;
        }
        /// <summary>
        /// Confirms the popup for the key it was placed on. That key gets the focus, and
        /// ButtonActionName is set to it so the assignment panel follows.
        /// </summary>
        private void btnSaveConfirmation_Click(object sender, RoutedEventArgs e)
        {
            popupConfirmation.IsOpen = false;
            // The popup's PlacementTarget must be a Path, or this cast throws.
            Path CurrentElement = (Path)popupConfirmation.PlacementTarget;
            string actionName= CurrentElement.Name;
            ButtonGroup group = ((JamieChromaVM)this.DataContext).GetJamieChroma.SelectedProfile.GetSetButtonGroup.Where(p => p.ButtonList.Any(q => q.ButtonKey == actionName)).FirstOrDefault();
            if (group == null)
                return;
            ButtonModel btnModel = group.ButtonList.Where(u => u.ButtonKey.ToLower() == actionName.ToLower()).FirstOrDefault();
            if (btnModel != null)
            {
                // Focus is cleared on every button of the view model's SelectedProfile before one
                // is set, so at most one button in that profile stays focused.
                foreach (var item in ((JamieChromaVM)this.DataContext).SelectedProfile.GetSetButtonGroup)
                {
                    // ToList takes a copy so that ForEach can be used on the button collection.
                    item.ButtonList.ToList().ForEach(c => c.IsFocused = false);
                }
                btnModel.IsFocused = true;
                ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = "dummy";
                ((JamieChromaVM)this.DataContext).GetJamieChroma.ButtonActionName = actionName;
            }
        }
        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A left click released on the canvas hides the dial grid and clears the view model's
            // ConsolViewChecked flag.
            DialKeyAssignmentGrid.Visibility = Visibility.Hidden;
            ((JamieChromaVM)this.DataContext).ConsolViewChecked = false;
        }
        /// <summary>
        /// Shows the dial grid and refreshes its text in the same step, so it never appears with
        /// stale values.
        /// </summary>
        public void ShowPanels()
        {
            DialKeyAssignmentGrid.Visibility = Visibility.Visible;
            AssignMappingvaluetoDialWheelGrid();
        }
        public void HidePanels()
        {
            // Hidden, unlike Collapsed, keeps the grid's layout space reserved.
            DialKeyAssignmentGrid.Visibility = Visibility.Hidden;
        }
        /// <summary>
        /// Styles the shared DIAL_KEY border, plus the StackPanel named after the hot key, whose
        /// Tag names a Path to colour. AssignmentBinding calls it once for each of the three hot
        /// keys, so the last call decides the dial border's look; each call also refreshes the dial
        /// grid text.
        /// </summary>
        private void UpdateMappedKeyStyleForDialMultiFunction(ButtonModel buttonModel, bool dualMode)
        {
            BrushConverter bc = new BrushConverter();
            Border rect;
            StackPanel textBlock = null;
            Path border = null;
            // A Disable assignment is detected by comparing AssignmentValue with the localized
            // Disable text, and it takes the disable colour instead of the mapped colour.
            bool IsDisableAssignment = buttonModel.AssignmentValue == UtilityFunctions.GetLocalizedValue(DisableAssignmentType.Disable);

            AssignMappingvaluetoDialWheelGrid();
            // Both elements are looked up by name in the main window, so this styling works only
            // when this view is part of it.
            rect = UtilityFunctions.FindElementByName<Border>(Application.Current.MainWindow, "DIAL_KEY");
            textBlock = UtilityFunctions.FindElementByName<StackPanel>(Application.Current.MainWindow, buttonModel.ButtonKey);
            if (textBlock != null)
                border = UtilityFunctions.FindElementByName<Path>(Application.Current.MainWindow, textBlock.Tag.ToString());
            if (rect != null)
            {
                // Mapped and enabled keys first reset the border to transparent and then set a
                // background. The background is the disable colour for Disable assignments and the
                // mapped colour otherwise.
                if (buttonModel.IsMapped)
                {
                    if (!buttonModel.IsDisabled)
                    {
                        rect.Background = Brushes.Transparent;
                        rect.BorderBrush = Brushes.Transparent;
                        if (IsDisableAssignment)
                        {
                            rect.Background = (bc.ConvertFromString("#8E0E0E") as Brush);

                        }
                        else
                        {
                            rect.Background = (bc.ConvertFromString("#7F44D62C") as Brush);
                        }
                        rect.Opacity = 0.8;
                        if (textBlock != null)
                        {
                            // First() throws if the panel has no TextBlock whose name contains
                            // "Value".
                            var textBlockValue = UtilityFunctions.FindVisualChildren<TextBlock>(textBlock).Where(p => p.Name.Contains("Value")).First();
                            if (IsDisableAssignment)
                                textBlockValue.Foreground = (bc.ConvertFromString("#8E0E0E") as Brush);
                            else
                            {
                                textBlockValue.Foreground = dualMode ? (bc.ConvertFromString("#e59400") as Brush) : (bc.ConvertFromString("#FF44D62C") as Brush);
                            }
                            textBlock.Background = new SolidColorBrush(Colors.Transparent);
                            if (border != null)
                                border.Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidDeviceBorder").ToString()));
                        }

                        // Dual mode replaces the background chosen above with the dual-mode
                        // colour, except for Disable assignments.
                        if (dualMode)
                        {
                            if (IsDisableAssignment)
                            {
                                rect.Background = (bc.ConvertFromString("#8E0E0E") as Brush);
                            }
                            else
                            {
                                rect.Background = (bc.ConvertFromString("#e59400") as Brush);
                            }
                        }

                        // Focus adds a border and highlights the panel and its Path, using the
                        // dual-mode colour in dual mode and the normal colour otherwise.
                        if (buttonModel.IsFocused)
                        {
                            rect.BorderBrush = dualMode ? (bc.ConvertFromString("#e59400") as Brush) : (bc.ConvertFromString("#FF44D62C") as Brush);
                            if (textBlock != null)
                            {
                                textBlock.Background = new SolidColorBrush(UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidButttonAssignmentPanel").ToString()));
                                if (border != null)
                                    border.Fill = dualMode ? (bc.ConvertFromString("#e59400") as Brush) : (bc.ConvertFromString("#7F44D62C") as Brush);
                            }
                        }
                    }
                    else
                    {
                        // A mapped but disabled key is drawn in the disable colour throughout, at
                        // lower opacity.
                        rect.BorderBrush = bc.ConvertFromString("#8E0E0E") as Brush;
                        rect.Background = bc.ConvertFromString("#8E0E0E") as Brush;
                        rect.Opacity = 0.7;
                        if (textBlock != null)
                        {
                            var tempTextBlock = UtilityFunctions.FindVisualChildren<TextBlock>(textBlock).Where(p => p.Name.Contains("Value")).First();
                            tempTextBlock.Foreground = bc.ConvertFromString("#8E0E0E") as Brush;
                            textBlock.Background = new SolidColorBrush(Colors.Transparent);
                            if (border != null)
                                border.Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidDeviceBorder").ToString()));
                        }
                    }
                }
                else
                {
                    // Unmapped enabled keys are reset to transparent and the secondary text
                    // colour. No branch handles an unmapped disabled key, so its previous styling
                    // stays.
                    if (!buttonModel.IsDisabled)
                    {
                        rect.Background = Brushes.Transparent;
                        rect.BorderBrush = Brushes.Transparent;
                        rect.Opacity = 0.9;
                        if (textBlock != null)
                        {
                            textBlock.Background = new SolidColorBrush(Colors.Transparent);
                            var textBlockValue = UtilityFunctions.FindVisualChildren<TextBlock>(textBlock).Where(p => p.Name.Contains("Value")).First();
                            textBlockValue.Foreground = new SolidColorBrush(UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidSecondaryText").ToString()));
                            if (border != null)
                                border.Fill = new SolidColorBrush(UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("colorDeviceBlockBorder").ToString()));
                            
                        }

                        if (buttonModel.IsFocused)
                        {
                            rect.BorderBrush = dualMode ? (bc.ConvertFromString("#e59400") as Brush) : (bc.ConvertFromString("#FF44D62C") as Brush);
                            rect.Opacity = 3;
                            if (textBlock != null)
                            {
                                textBlock.Background = new SolidColorBrush(UtilityFunctions.ConvertStringToColor(Application.Current.TryFindResource("solidButttonAssignmentPanel").ToString()));
                                if (border != null)
                                    border.Fill = dualMode ? (bc.ConvertFromString("#e59400") as Brush) : (bc.ConvertFromString("#7F44D62C") as Brush);
                            }
                        }
                    }
                }

            }
        }
        private void popupIxtelinPowerUnderglowLED_MouseLeftButonDown(object sender, MouseButtonEventArgs e)
        {

        }
        /// <summary>
        /// Starts or stops the storyboard whose resource key is in the element's Tag, following the
        /// element's visibility. A Tag with no matching BeginStoryboard resource returns without
        /// effect.
        /// </summary>
        private void animationIxtelin_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            FrameworkElement CurrentElement = sender as FrameworkElement;
            if (CurrentElement != null)
            {
                var VisualEffects = ((BeginStoryboard)this.TryFindResource(CurrentElement.Tag.ToString()));
                if (VisualEffects == null)
                    return;
                // Begin is called with isControllable true, which WPF requires for the later Stop
                // call on the same element to take effect.
                if ((bool)e.NewValue == true)
                    VisualEffects.Storyboard.Begin(CurrentElement, true);
                else
                    VisualEffects.Storyboard.Stop(CurrentElement);
            }
        }
    }
}
