using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Contract.Common;
using Contract.MappingsLib;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonControls.MacroRecorder;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.DynamicTabMenuControl;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.SaveRemappedButton;
using Ixtelin.Synapse3.ViewModel;

namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Button Assignments

        /// <summary>
        /// The button-assignment panels' view models: index 0 is the primary function, index 1
        /// the secondary function on the second actuation level.
        /// </summary>
        public List<ButtonAssignmentsVM> ButtonAssignmentsVMList { get; set; }

        /// <summary>
        /// The model each panel edits, by mapping index. oldButtonActionBaseModel holds the same
        /// models as they were loaded, so the two can be compared for unsaved changes.
        /// </summary>
        public Dictionary<int, IBaseModel> GetSetObjIBaseModel
        {
            get
            {
                return this.getSetObjIBaseModel;
            }
            set
            {
                this.getSetObjIBaseModel = value;
            }
        }

        /// <summary>
        /// The press value of each actuation level, by mapping index: the level (1, 2) that
        /// SaveNewAssignments writes to a key's actuation entries and LoadKeysStatus reads back.
        /// </summary>
        private readonly List<ButtonTrigger> ButtonTriggerList = new List<ButtonTrigger>
        {
            new ButtonTrigger { ButtonTriggerPressValue = "1" },
            new ButtonTrigger { ButtonTriggerPressValue = "2" }
        };

        private class ButtonTrigger
        {
            public string ButtonTriggerPressValue { get; set; }
        }

        /// <summary>
        /// The key selected in the button list, as the groups shown now hold it (a reload of the
        /// key status rebuilds the groups and focuses the selected key's new model). Before any key
        /// is selected, and once the action panel is closed, an empty key: its values are read (the
        /// language refresh rebuilds the panels' default text from its DefaultValue) and it matches
        /// no key of the device.
        /// </summary>
        private ButtonModel GetButtonModel()
        {
            return this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup.SelectMany(g => g.ButtonList).FirstOrDefault(b => b.IsFocused) ?? new ButtonModel();
        }

        private bool IsPrimaryIndex(int mappingIndex)
        {
            return mappingIndex == 0;
        }

        private bool IsSecondaryIndex(int mappingIndex)
        {
            return mappingIndex == 1;
        }

        /// <summary>
        /// Opens the secondary panel for a key whose second actuation level holds an assignment of
        /// its own, and closes it for any other key.
        /// </summary>
        private void SetSecondaryPanelParameters(ButtonModel obButtonModel, int mappingIndex)
        {
            if (this.IsSecondaryIndex(mappingIndex))
            {
                var hasSecondaryFunction = !(obButtonModel.ButtonAssignmentModelList[mappingIndex] is DefaultModel);
                this.SetSavePanelVisibility(hasSecondaryFunction ? Visibility.Collapsed : Visibility.Visible);
                this.SetSecondaryFunctionPanelVisibility(hasSecondaryFunction ? Visibility.Visible : Visibility.Collapsed);
            }
        }

        private async void btnSave_Click(int mappingIndex)
        {
            await SaveNewAssignments();
        }

        /// <summary>
        /// Puts every panel back to the models as they were loaded for the selected key, and its
        /// actuation settings back to the key's stored ones, and shows the stored assignment's
        /// editor again, as selecting the key does.
        /// </summary>
        private void btnButtonAssignmentCancel_Click(int mappingIndex)
        {
            for (int index = 0; index < this.ButtonAssignmentsVMList.Count; index++)
            {
                if (this.oldButtonActionBaseModel[index] != null)
                {
                    this.GetSetObjIBaseModel[index] = this.getBaseModel(this.oldButtonActionBaseModel[index].Copy(), index);
                }
                if (this.lastSelectedButtonModel != null)
                {
                    this.SetButtonAssignmentActuation(index, this.GetButtonModel());
                    this.ButtonAssignmentsVMList[index].AssignmentFunctionsSelectedItem = null;
                    this.DisplayStoredAssignment(this.GetButtonModel(), index);
                }
            }
            this.DisableCancelSaveButton();
        }

        /// <summary>
        /// A controller assignment as UpdateAssignmentUI reads it:
        /// "assignment|analog|sensitivity|x1,y1|x2,y2|x3,y3|x4,y4".
        /// </summary>
        private static string GetControllerAssignmentDetails(ControllerAssignmentModel model)
        {
            return string.Join("|", model.SelectedControllerAssignment, model.IsAnalogMode, model.SelectedAnalogSensitivity,
                model.Point1.X + "," + model.Point1.Y, model.Point2.X + "," + model.Point2.Y, model.Point3.X + "," + model.Point3.Y, model.Point4.X + "," + model.Point4.Y);
        }

        /// <summary>
        /// Closes the action panel. Unsaved changes are offered for saving first; choosing Cancel
        /// keeps the panel open.
        /// </summary>
        private void btnCloseActionPanel_Click(int mappingIndex)
        {
            for (int index = 0; index < this.ButtonAssignmentsVMList.Count; index++)
            {
                if (this.IsMappingChanged(index))
                {
                    if (this.ShowSaveRemappedWindow() == "Cancel")
                    {
                        return;
                    }
                    break;
                }
            }

            isCancelRemap = false;
            ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsButtonActionVisible = false;
            UtilityFunctions.ShowHideButtonMapping(ButtonAssignmentsDoublePanels, false, ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsButtonActionVisible, this.rectDummyButtonList, 227);
            foreach (ButtonGroup buttonGroup in this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup)
            {
                buttonGroup.ButtonList.ToList().ForEach(i => i.IsFocused = false);
            }
            this.lastSelectedButtonModel = null;
            this.RemoveHooks();
        }

        private void configureMacros_Click(int mappingIndex)
        {
            ((TabMenuVM)(Window.GetWindow(this).FindName("MainTabMenu") as TabMenu).DataContext).CurentPlugin = new PluginModel { Name = Application.Current.TryFindResource(Constants.IXTELIN_MACRO_MODULE).ToString().ToUpper(), PluginCode = Constants.IXTELIN_MACRO_MODULE, Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 21).Select(p => p.Key).FirstOrDefault() };
        }

        private void configureLightpacs_Click(int mappingIndex)
        {
            ((TabMenuVM)(Window.GetWindow(this).FindName("MainTabMenu") as TabMenu).DataContext).CurentPlugin = new PluginModel { Name = Application.Current.TryFindResource(Constants.IXTELIN_CHROMA_MODULE).ToString().ToUpper(), PluginCode = Constants.IXTELIN_CHROMA_MODULE, Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 21).Select(p => p.Key).FirstOrDefault() };
        }

        private void launchCharacterMap_Click(int mappingIndex)
        {
            Process.Start("charmap.exe");
        }

        /// <summary>
        /// While a keyboard key is being recorded the global hook takes the key, so the panel
        /// itself must not act on it.
        /// </summary>
        private void pnlButtonAssignments_KeyDown(int mappingIndex, KeyEventArgs e)
        {
            if (this.ButtonAssignmentsVMList[mappingIndex].AssignmentContent is KeyboardFunction && this._keyboardFunctionCommon[mappingIndex].IsKeyRecordingSelected())
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A press on a panel's assignment content moves key capture to that panel.
        /// </summary>
        private void ButtonAssignmentContent_PreviewMouseDown(int mappingIndex, MouseButtonEventArgs e)
        {
            this.RemoveHooks();
            this.HookUpKeys(mappingIndex);
        }

        /// <summary>
        /// Fills a macro panel from the stored macro, as UpdateAssignmentUI does for the other
        /// functions. The assignment is "name|playbackId|playbackOption|repeatCount", as
        /// DisplayStoredAssignment builds it for a key holding a macro, or the macro name alone. A new
        /// macro assignment starts with the first macro and playback option.
        /// </summary>
        private void UpdateMacroSettings(string assignment, int mappingIndex)
        {
            var macroModel = this.objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.MacroModel;
            MacrosConfigrationModel objMacrosConfigrationModel = new MacrosConfigrationModel
            {
                AvailableMacros = macroModel.AvailableMacros,
                SelectedMacro = macroModel.AvailableMacros.FirstOrDefault(),
                PlaybackOptions = macroModel.PlaybackOptions,
                SelectedPlybackOption = macroModel.PlaybackOptions.FirstOrDefault(),
                RepeatCount = macroModel.RepeatCount
            };
            if (assignment != string.Empty)
            {
                string[] macroDetails = assignment.Split('|');
                objMacrosConfigrationModel.SelectedMacro = objMacrosConfigrationModel.AvailableMacros.FirstOrDefault(m => m.Name == macroDetails[0]);
                if (macroDetails.Length > 3)
                {
                    int playbackId = Convert.ToInt32(macroDetails[1]);
                    objMacrosConfigrationModel.SelectedPlybackOption = objMacrosConfigrationModel.PlaybackOptions.FirstOrDefault(o => o.Id == playbackId)
                        ?? new PlaybackOptionDetails { Id = playbackId, Option = macroDetails[2] };
                    objMacrosConfigrationModel.RepeatCount = Convert.ToUInt32(macroDetails[3]);
                }
            }
            GetSetObjIBaseModel[mappingIndex] = getBaseModel(objMacrosConfigrationModel, mappingIndex);
            oldButtonActionBaseModel[mappingIndex] = objMacrosConfigrationModel.Copy() as IBaseModel;
        }

        /// <summary>
        /// Adds to the shortcut list the Windows shortcuts it does not offer yet that go through a
        /// save and back: those whose name SaveNewAssignments maps to a shortcut and whose shortcut
        /// LoadKeysStatus names again, by the names LoadKeysStatus gives them, so a stored value
        /// naming one of them is found. A shortcut only one of the two knows is not offered: the
        /// save would store the group's first shortcut for it and the key would read back as its
        /// default text.
        /// </summary>
        private void AddMoreWindowsShortCut(WindowsShortcutsModel objWindowsShortcutsModel)
        {
            WindowsShortcutAssignmentType[] shortcuts =
            {
                WindowsShortcutAssignmentType.Calculator, WindowsShortcutAssignmentType.CopyHotkey, WindowsShortcutAssignmentType.CutHotkey
            };
            foreach (WindowsShortcutAssignmentType shortcut in shortcuts)
            {
                string name = shortcut.GetLocalizedValue();
                if (!objWindowsShortcutsModel.ShortcutsList.Any(s => s.Shourtcut == name))
                {
                    objWindowsShortcutsModel.ShortcutsList.Add(new ShortcutDetails { Shourtcut = name });
                }
            }
        }

        /// <summary>
        /// Asks whether to save the changed assignment: "Save" saves it, "DontSave" puts the panels
        /// back, and "Cancel" leaves everything as it is for the caller to stay put.
        /// </summary>
        private string ShowSaveRemappedWindow()
        {
            var saveRemappedWindow = new SaveRemappedButtonWindow { Owner = Application.Current.MainWindow };
            saveRemappedWindow.ShowDialog();
            string result = saveRemappedWindow.Result;
            if (result == "Save")
            {
                SaveNewAssignments();
            }
            else if (result == "DontSave")
            {
                btnButtonAssignmentCancel_Click(0);
            }
            return result;
        }

        #endregion

        #region Tabs

        private void UpdatePluginHistory()
        {
            try
            {
                TabItem tabselected = this.tbPluginSubMenu.SelectedItem as TabItem;
                UserNavigationModel objUserNavigationModel = new UserNavigationModel
                {
                    MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 3).Select(p => p.Key).FirstOrDefault(),
                    SubMenuItem = ((Label)tabselected.Header).Content.ToString(),
                    SubMenuItemIndex = this.tbPluginSubMenu.SelectedIndex,
                    IsCurrent = true,
                    DeviceName = PluginModelObject.Name
                };
                objUserNavigationHistory.IsHistoryUpdate = false;
                objUserNavigationModel.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                // After each history update the direction flag goes back to -1, so the next plain
                // tab change is not treated as back/forward navigation.
                UtilityFunctions.TraceAndUpdateUserNavigationHistory(objUserNavigationModel, IsBackForward);
                IsBackForward = -1;
            }
            catch (Exception eMenu)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + eMenu.ToString());
            }
        }

        private void updateTabStyle(TabItem ti, bool IsFirstTab)
        {
        }

        /// <summary>
        /// Reloads profiles, mappings and key status for the customize tab after the profile
        /// changed while another tab was shown.
        /// </summary>
        private void CustomizeScreenActionOnProfileChanged(object sender)
        {
            if (!this.worker.IsBusy)
            {
                this.customizeTabBusyAnimation.Visibility = Visibility.Visible;
                this.worker.RunWorkerAsync();
            }
        }

        private void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The tab grid follows the main panel's height less 48 units, as on load. The macro-mode
            // control subscribes too but builds no view, so it has no grid to size.
            if (TabMainGrid != null)
            {
                TabMainGrid.Height = MainPanel.ActualHeight - 48;
            }
        }

        /// <summary>
        /// A profile switch: one chosen in the profile picker is set on the device first; one the
        /// device reported (IsCallFromUI false) is only applied here. The tab shown reloads at
        /// once, the other one on its next visit.
        /// </summary>
        private void GetMayaMiniAnalog_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                var mayaMiniAnalog = objMayaMiniAnalogVM.GetMayaMiniAnalog;
                // The comparison with objCurrentSelectedProfile keeps the profile LoadProfiles
                // selects, and repeated notifications for one profile, from reloading the screen.
                if (e.PropertyName == "SelectedProfile" && mayaMiniAnalog.SelectedProfile != null && objCurrentSelectedProfile != mayaMiniAnalog.SelectedProfile.DeviceProfile)
                {
                    Profile profile = mayaMiniAnalog.SelectedProfile.DeviceProfile;
                    if (!mayaMiniAnalog.IsCallFromUI || objProfileControllerClient.Set(profile))
                    {
                        ApplicationSetting._instance.ActiveProfile = profile;
                        objCurrentSelectedProfile = profile;
                        if (((TabItem)this.tbPluginSubMenu.SelectedItem)?.Name == "tabLighting")
                        {
                            if (!this.workerLighting.IsBusy)
                            {
                                this.workerLighting.RunWorkerAsync();
                            }
                            this.bCustomizeTab = true;
                        }
                        else
                        {
                            this.CustomizeScreenActionOnProfileChanged(sender);
                            this.bLightingTab = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLine("exception:" + ex);
            }
        }

        /// <summary>
        /// The hypershift switch: its binding has set the profile's dual mode, so the keys are
        /// reloaded for the layer now shown, as on every other change of the mappings.
        /// </summary>
        private void btnDualModeToggle_Click(object sender, RoutedEventArgs e)
        {
            this.LoadKeysStatus(this.objMayaMiniAnalogVM.SelectedProfile.IsDualMode);
            this.m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
        }

        #endregion

        #region Gaming Mode

        /// <summary>
        /// Marks the keys that gaming mode turns off (Windows, Tab for Alt+Tab, F4 for Alt+F4) as
        /// disabled while gaming mode is on or a game is running; a key its own assignment
        /// disables stays disabled.
        /// </summary>
        private void UpdateDisabledKeys(bool isGameRunning)
        {
            var gamingMode = this.objMayaMiniAnalogVM.SelectedProfile.GetGamingMode;
            bool isGamingModeOn = gamingMode.GamingModeState == 1 || isGameRunning;
            foreach (ButtonGroup buttonGroup in this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup)
            {
                foreach (ButtonModel button in buttonGroup.ButtonList)
                {
                    bool isAssignedDisable = button.AssignmentList.Any(a => a.Assignment == AssignmentType.Disable.GetStringValue());
                    if (button.ButtonKey == "Key_LWin" || button.ButtonKey == "Key_RWin")
                    {
                        button.IsDisabled = isAssignedDisable || (isGamingModeOn && gamingMode.IsDisableWindowsKey);
                    }
                    else if (button.ButtonKey == "Key_Tab")
                    {
                        button.IsDisabled = isAssignedDisable || (isGamingModeOn && gamingMode.IsDisableAltTab);
                    }
                    else if (button.ButtonKey == "Key_F4")
                    {
                        button.IsDisabled = isAssignedDisable || (isGamingModeOn && gamingMode.IsDisableAltF4);
                    }
                }
            }
        }

        #endregion

        #region On-board memory

        /// <summary>
        /// Shows the error icon on the customize tab for a memory slot whose save failed.
        /// </summary>
        private void ShowOBMErrorTooltip(int index)
        {
            UpdateOBMErrorTooltip();
        }

        /// <summary>
        /// Lists the memory slots whose save failed in the error icon's tooltip, and hides the icon
        /// once no failure is left.
        /// </summary>
        private void UpdateOBMErrorTooltip()
        {
            if (UtilityFunctions.OBMErrorsInfoList.Count == 0)
            {
                this.customizeTabErrorIcon.ToolTip = null;
                this.customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                return;
            }
            this.customizeTabErrorIcon.ToolTip = string.Join(Environment.NewLine,
                UtilityFunctions.OBMErrorsInfoList.Distinct().OrderBy(i => i).Select(i => string.Format(Application.Current.TryFindResource("OBMSlotSaveFailed").ToString(), i + 1)));
            this.customizeTabErrorIcon.Visibility = Visibility.Visible;
        }

        #endregion

        #region Dial

        private MasterVM masterVM = new MasterVM();
        private IDialMultiFunctionInterface objDialMultiFunctionInterface;
        private MappingHelper objMappingHelper = new MappingHelper();
        private SelectedDevice _selectedDevice = new SelectedDevice();
        private string OldKey;
        private ButtonModel button_DialLeft;
        private ButtonModel button_DialRight;
        private ButtonModel button_DialClockwise;
        private ButtonModel button_DialCounterClockwise;

        private bool IsValid(object mapping)
        {
            return UtilityFunctions.IsValid(mapping);
        }

        #endregion
    }
}
