/*
 * Loads the device's button-group layout as JSON text from a file beside the assembly, rebuilds
 * each button's per-slot assignment, turbo and actuation lists, and copies actuation values from a
 * mapping into the buttons and then into the assignment view models. It also drives the plugin
 * sub-menu tabs (Customize and Lighting): pressing, releasing and hovering over tab headers, and a
 * preview mouse-down that can ask to save unsaved remaps before switching. The number of entries
 * in ButtonAssignmentsVMList sets how many slots every per-button list holds, and SetActuation and
 * SetButtonAssignmentActuation index those slots directly. LoadButtonGroups must fill
 * btnGroupListJson before RefresButtonGroup can deserialize a fresh collection. The flags
 * isMouseDown and isMouseUp are shared by the tab handlers, selectedTabIndexInitialized blocks tab
 * handling while it is true, and bCustomizeTab and bLightingTab gate one-time work on a tab's
 * first visit.
 */
namespace Ixtelin.MayaMiniAnalog.UI {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using BrightnessUsercontrol;
    using Contract.Common;
    using Contract.Macro;
    using Contract.MappingState;
    using Contract.MappingsLib;
    using Newtonsoft.Json;
    using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
    using Ixtelin.Synapse3.ButtonAssignmentScreenInterface;
    using Ixtelin.Synapse3.ButtonModel;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.CommonModels;
    using Ixtelin.Synapse3.CommonResources.Common;
    using Ixtelin.Synapse3.CommonResources.DPIConverter;
    using Ixtelin.Synapse3.CommonVMs.Customize;
    using Ixtelin.Synapse3.Configurator.Plugins;
    using Ixtelin.Synapse3.CombinedLightingEffects;
    using Ixtelin.Synapse3.DisableModel;
    using Ixtelin.Synapse3.DynamicTabMenu;
    using Ixtelin.Synapse3.GamingModeControl;
    using Ixtelin.Synapse3.LightingBrightnessModel;
    using Ixtelin.Synapse3.Lighting;
    using Ixtelin.Synapse3.Logging;
    using Ixtelin.Synapse3.MayaMiniAnalogModel;
    using Ixtelin.Synapse3.MayaMiniAnalogViewModel;
    using Ixtelin.Synapse3.Model;
    using Ixtelin.Synapse3.ProfileControl;
    using Ixtelin.Synapse3.SaveRemappedButton;
    using Ixtelin.Synapse3.ViewModel;
    using global::Synapse3.Macros.Common.Utilities;
    using System.Windows.Markup;
    using System.Windows.Shapes;
    
    
    /// <summary>
    /// MainControl.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainControl: System.Windows.Controls.UserControl, Ixtelin.Synapse3.Common.CommonNavigationalPropertiesInterface, Ixtelin.Synapse3.Common.IMacro, System.Windows.Markup.IComponentConnector, System.Windows.Markup.IStyleConnector {

        #region Private Member
        /// <summary>
        /// SetDefaultAssignment
        /// </summary>
        /// <param name="buttonModel"></param>
        /// <param name="defaultValue"></param>
        /// <param name="mappingIndex"></param>
        private void SetDefaultAssignment(ButtonModel buttonModel, string defaultValue, int mappingIndex)
        {
            // A null or empty defaultValue falls back to the button's own DefaultValue, so with
            // DefaultValue "A" and defaultValue "" the slot value becomes "A"; the slot's action
            // model is then replaced with a new DefaultModel whatever it held before.
            buttonModel.AssignmentList[mappingIndex].AssignmentValue = string.IsNullOrEmpty(defaultValue) ? buttonModel.DefaultValue : defaultValue;
            buttonModel.ButtonAssignmentModelList[mappingIndex] = new DefaultModel();
            // The slot's Assignment is copied from the button-level Assignment, so the slot
            // mirrors the button.
            buttonModel.AssignmentList[mappingIndex].Assignment = buttonModel.Assignment;
            buttonModel.AssignmentValue = string.IsNullOrEmpty(defaultValue) ? buttonModel.DefaultValue : defaultValue;
            // DefaultValue changes only when a non-empty value is passed; an empty argument leaves
            // it as it was.
            buttonModel.DefaultValue = string.IsNullOrEmpty(defaultValue) ? buttonModel.DefaultValue : defaultValue;
        }

        /// <summary>
        /// SetActuation
        /// </summary>
        /// <param name="objButton"></param>
        /// <param name="objMapping"></param>
        private void SetActuation(ButtonModel objButton, Mapping objMapping)
        {
            // One entry is written per assignment view model, so ActuationPointList must already
            // hold at least that many entries, as RefresButtonGroup builds it.
            for (var i = 0; i < this.ButtonAssignmentsVMList.Count; i++)
            {
                // With no actuations in the mapping the level defaults to 1.5 when
                // IsPrimaryIndex(i) is true and 2.5 otherwise; otherwise the actuation whose Level
                // equals i + 1 is taken and converted with ConvertToUIActuationPoints, since
                // levels count from 1 while slots count from 0 (slot 0 reads Level 1).
                objButton.ActuationPointList[i].PrimaryActuationLevel = objMapping.KeyInputAnalog.Actuations.Count == 0
                    ? (IsPrimaryIndex(i) ? 1.5 : 2.5)
                    : UtilityFunctions.ConvertToUIActuationPoints(objMapping.KeyInputAnalog.Actuations.FirstOrDefault(a => (int)a.Level == i + 1).Value);
                // An empty release list turns custom release on; otherwise it is on unless the
                // release for level i + 1 has State 0.
                objButton.ActuationPointList[i].CustomReleaseEnabled = objMapping.KeyInputAnalog.ActuationReleases.Count == 0 ? true : (objMapping.KeyInputAnalog.ActuationReleases.FirstOrDefault(b => (int)b.Level == i + 1).State == 0 ? false : true);
                // The release level uses the same defaults and the same level lookup as the
                // primary level above.
                objButton.ActuationPointList[i].CustomReleaseLevel = objMapping.KeyInputAnalog.ActuationReleases.Count == 0
                    ? (IsPrimaryIndex(i) ? 1.5 : 2.5)
                    : UtilityFunctions.ConvertToUIActuationPoints(objMapping.KeyInputAnalog.ActuationReleases.FirstOrDefault(b => (int)b.Level == i + 1).Value);
            }
        }

        /// <summary>
        /// SetButtonAssignmentActuation
        /// </summary>
        /// <param name="mappingIndex"></param>
        /// <param name="objButtonModel"></param>
        private void SetButtonAssignmentActuation(int mappingIndex, ButtonModel objButtonModel)
        {
            // The static AllowSyncUp flag is false while the three actuation properties are
            // written and is set back to true right after them.
            Ixtelin.Synapse3.MayaMiniAnalogViewModel.ButtonAssignmentObserver.AllowSyncUp = false;
            // The same mappingIndex selects both the view model and the button's actuation entry,
            // so button slot i always feeds view model i.
            ButtonAssignmentsVMList[mappingIndex].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel = objButtonModel.ActuationPointList[mappingIndex].PrimaryActuationLevel;
            ButtonAssignmentsVMList[mappingIndex].ActuationPointDataContext.ActuationPoint.CustomReleaseEnabled = objButtonModel.ActuationPointList[mappingIndex].CustomReleaseEnabled;
            ButtonAssignmentsVMList[mappingIndex].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel = objButtonModel.ActuationPointList[mappingIndex].CustomReleaseLevel;
            Ixtelin.Synapse3.MayaMiniAnalogViewModel.ButtonAssignmentObserver.AllowSyncUp = true;
        }

        /// <summary>
        /// Only the eight D-pad directions are handled; when the mapping's joystick axis, cast to
        /// JoystickAnalogDPAD, is None, the slot value and the button's DefaultValue are both set
        /// to the string for DPADAssignmentTypeEnum.Default. Other keys, and D-pad keys that have
        /// an axis set, are left unchanged.
        /// </summary>
        private void SetDefaultMappingForPrevProfiles(Mapping objMapping, ButtonModel objbtn, int mappingIndex)
        {
            switch (objbtn.ButtonKey)
            {
                case "BUTTON_UP":
                case "BUTTON_RIGHT":
                case "BUTTON_DOWN":
                case "BUTTON_LEFT":
                case "BUTTON_UPLEFT":
                case "BUTTON_UPRIGHT":
                case "BUTTON_DOWNLEFT":
                case "BUTTON_DOWNRIGHT":
                    if ((JoystickAnalogDPAD)objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis == JoystickAnalogDPAD.None)
                    {
                        objbtn.AssignmentList[mappingIndex].AssignmentValue = objbtn.DefaultValue = UtilityFunctions.GetStringValue(DPADAssignmentTypeEnum.Default);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// LoadButtonGroups
        /// </summary>
        private void LoadButtonGroups()
        {
            // The path is the assembly's directory plus "/ButtonAssignmentList_MayaMiniAnalog_",
            // the current device's Layout and ".txt"; a layout value "US" would read
            // ButtonAssignmentList_MayaMiniAnalog_US.txt. The whole file is kept as raw JSON text
            // for RefresButtonGroup.
            using (StreamReader r = new StreamReader(System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/ButtonAssignmentList_MayaMiniAnalog_" + ApplicationSetting._instance.CurrentDevice.Layout + ".txt"))
            {
                this.btnGroupListJson = r.ReadToEnd();
            }
        }

        /// <summary>
        /// RefresButtonGroup
        /// </summary>
        private void RefresButtonGroup(bool isHyperShift)
        {
            // Deserializing again creates a new ButtonGroup collection, dropping any per-button
            // state held by the old one; when no JSON was loaded, the existing collection is kept
            // and reset below.
            if (this.btnGroupListJson != null)
            {
                this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup = JsonConvert.DeserializeObject<ObservableCollection<ButtonGroup>>(this.btnGroupListJson);
            }

            // Every button in every group gets six new lists, each filled with one entry per
            // assignment view model, and each AssignmentList entry starts from the button's own
            // Assignment and AssignmentValue.
            this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).ToList().ForEach(buttonModel =>
            {
                buttonModel.ButtonAssignmentModelList = new List<IBaseModel>();
                buttonModel.TurboModeList = new List<TurboModeModel>();
                buttonModel.TurboModeMouseList = new List<TurboModeModel>();
                buttonModel.TurboModeKeyboardList = new List<TurboModeModel>();
                buttonModel.ActuationPointList = new List<ActuationPointModel>();
                buttonModel.AssignmentList = new List<AssignmentModel>();
                for (var i = 0; i < this.ButtonAssignmentsVMList.Count; i++)
                {
                    buttonModel.ButtonAssignmentModelList.Add(new DefaultModel());
                    buttonModel.TurboModeList.Add(new TurboModeModel());
                    buttonModel.TurboModeMouseList.Add(new TurboModeModel());
                    buttonModel.TurboModeKeyboardList.Add(new TurboModeModel());
                    buttonModel.ActuationPointList.Add(new ActuationPointModel());
                    buttonModel.AssignmentList.Add(new AssignmentModel(new AssignmentDataAssembler()) { Assignment = buttonModel.Assignment, AssignmentValue = buttonModel.AssignmentValue });
                }
            });

            // The helper receives the collection only after every button's per-slot lists exist.
            ButtonAssignmentFunctionHelper.HideFunctionBasedOnModulesInstalledSecondary(this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup);

            // In Hypershift mode the function whose name matches the HyperShift assignment string,
            // compared in upper case, is disabled, and buttons listed in the product's
            // KeyDisabledOnHypershift set are hidden.
            if (isHyperShift)
            {
                var keyDisabled = KeyDisabledOnHypershiftGetter.GetKeyDisabledOnHypershiftInstance(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID);
                this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).ToList().ForEach(buttonModel =>
                {
                    var assignmentFunction = buttonModel.FunctionList.Where(r => r.FunctionName.ToUpper().ToString() == UtilityFunctions.GetStringValue(HyperShiftAssignmentType.HyperShift).ToUpper()).FirstOrDefault();
                    if (assignmentFunction != null)
                    {
                        assignmentFunction.IsDisabled = true;
                    }

                    // This can only hide a button that is visible; a hidden button is never made
                    // visible here.
                    if(buttonModel.IsVisible) buttonModel.IsVisible = !keyDisabled.KeyDisabledOnHypershift.Contains(buttonModel.ButtonKey);
                });
            }
        }
        #endregion

        #region Event Handler

        /// <summary>
        /// HandlePluginSelectionChange
        /// </summary>
        private void PluginMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged from child selectors also bubbles up to this handler, so only
            // changes raised by the TabControl itself are handled, and only while
            // selectedTabIndexInitialized is false.
            try
            {
                if (e.Source is TabControl && !this.selectedTabIndexInitialized)
                {
                    if (!IsMouseDown)
                    {   
                        // With no press in progress the change is recorded in the plugin
                        // navigation history.
                        UpdatePluginHistory();
                    }
                    else
                    {
                    
                        e.Handled = false;
                        // During a press the selection is pushed back to the SubMenuItemIndex of
                        // the current history entry; TabItem_MouseLeftButtonUp selects the tab
                        // itself once the button is released and no mapping change is pending.
                        this.tbPluginSubMenu.SelectedIndex = UserNavigationHistory.GetInstance().UserNavigation.Where(p => p.IsCurrent.Equals(true)).FirstOrDefault().SubMenuItemIndex;
                    }

                }
            }
            catch (Exception exc)
            {
                // Exceptions are written to the log with the device name and are not rethrown.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + exc.ToString());
            }
        }

        /// <summary>
        /// Being async void, exceptions after the awaited dispatcher call are still caught by this
        /// handler's own catch block.
        /// </summary>
        private async void PluginMenu_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                string strLbl = string.Empty;

                // Clicks on anything other than a Label or an RzTabItem are ignored.
                if (!(e.Source is Label || e.Source is RzTabItem))
                    return;

                if (e.Source is Label)
                {
                    // Header text is upper-cased with the invariant culture so it matches the same
                    // comparison used in the tab search below.
                    strLbl = ((Label)e.Source).Content.ToString().ToUpper(CultureInfo.InvariantCulture);
                }
                else if (e.Source is RzTabItem)
                {
                     strLbl = ((ContentControl)((RzTabItem)e.Source).Header).Content.ToString().ToUpper(CultureInfo.InvariantCulture);
                }

                int tabIndex = 0;
                // Linear search for the first tab whose header Label text equals the clicked text,
                // ignoring case through the upper-casing.
                for (; tabIndex < this.tbPluginSubMenu.Items.Count; tabIndex++)
                {
                    if (string.Equals((((this.tbPluginSubMenu.Items[tabIndex] as RzTabItem).Header as Label).Content.ToString().ToUpper(CultureInfo.InvariantCulture)), strLbl))
                    {
                        break;
                    }
                }

                TabItem sti = this.tbPluginSubMenu.Items[tabIndex] as TabItem;

                // Clicking the tab that is already selected does nothing.
                if (sti == tbPluginSubMenu.SelectedItem as TabItem) return;

                var remappingResult = string.Empty;

                if (!selectedTabIndexInitialized)
                {

                    // For each slot, when old and current action models both exist, the change did
                    // not come from a remap and the models differ, the save prompt appears;
                    // "Cancel" sets isCancelRemap, marks the click handled so the tab is not
                    // switched, and returns. The remaining steps sit inside this loop and so run
                    // once per assignment slot.
                    for (int i = 0; i < this.ButtonAssignmentsVMList.Count; i++)
                    {
                        if (oldButtonActionBaseModel[i] != null && GetSetObjIBaseModel[i] != null &&
                            !IsFromRemap && !GetSetObjIBaseModel[i].Compare(oldButtonActionBaseModel[i]))
                        {
                            remappingResult = ShowSaveRemappedWindow();
                            if (remappingResult == "Cancel")
                            {
                                isCancelRemap = true;
                                e.Handled = true;
                                return;
                            }
                        }

                        // IsFromRemap is cleared after the first slot, so the following slots are
                        // compared normally.
                        IsFromRemap = false;

                        // Only without a press in progress are styles, panels and content
                        // switched; otherwise the selection is reverted to history in the else
                        // branch.
                        if (!IsMouseDown)
                        {
                            if (!IsMouseUp)
                            {
                                // When isMouseUp is still false, the first tab's style is reset as
                                // well as the clicked tab's.
                                TabItem sti1 = this.tbPluginSubMenu.Items[0] as TabItem;
                                this.updateTabStyle(sti1, false);
                            }
                            this.updateTabStyle(sti, false);
                            this.isMouseUp = true;

                            // Hide OBM Button Panel
                            if (((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible)
                            {
                                ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible = false;
                                // The button list panel is closed and the view-model flag cleared
                                // before ShowHideButtonMapping gets the new visibility pair.
                                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, null);
                            }

                            // Hide OBM Button Action Panel
                            if (((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible)
                            {
                                ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible = false;
                                // The button action panel is closed the same way, passing the
                                // already-updated list visibility.
                                UtilityFunctions.ShowHideButtonMapping(ButtonAssignmentsDoublePanels, false, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, null);
                            }

                            // Switching tabs closes the Hypershift popup and its animation, clears
                            // IsHypershiftFirstLoad and stores the setting through UpdateSetting.
                            if (this.popUpIxtelinHypershift.Visibility == Visibility.Visible)
                            {
                                this.popUpIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                                this.animationIxtelinHypershift.Visibility = System.Windows.Visibility.Hidden;
                                ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                                UtilityFunctions.UpdateSetting();
                            }

                            // When this control is not hosted in a window, the application's main
                            // window is used to find the "pluginContent" element.
                            var mainWindow = Window.GetWindow(this);
                            if (mainWindow == null)
                            {
                                mainWindow = Application.Current.MainWindow;
                            }
                            ContentControl pluginContent = (ContentControl)mainWindow.FindName("pluginContent");
                            // Thickness is a value type, so setting mg.Bottom later does not
                            // change the margin already assigned; mg has to be assigned again, as
                            // the Lighting case does.
                            Thickness mg = new Thickness(0, 0, 0, 0);
                            pluginContent.Margin = mg;

                            //Close OBM Panel here
                            CloseOBMPanel();
                            // Choosing "DontSave" clears the focus flag on every button in every
                            // group.
                            if (remappingResult == "DontSave")
                            {
                                if (this.objMayaMiniAnalogVM?.SelectedProfile?.GetSetButtonGroup != null)
                                {
                                    foreach (var item in this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup)
                                    {
                                        item.ButtonList.ToList().ForEach(c => { c.IsFocused = false; });
                                    }
                                }
                            }

                            // Only the Customize and Lighting tab names get extra handling; any
                            // other tab receives just the shared steps above.
                            switch (sti.Name)
                            {
                                case "tabCustomize":
                                    this.tbPluginSubMenu.SelectedItem = this.tabCustomize;
                                    if (this.bCustomizeTab)
                                    {
                                        // On the first Customize visit while bCustomizeTab is
                                        // true, CustomizeScreenActionOnProfileChanged is queued on
                                        // the dispatcher and awaited, and the flag is cleared only
                                        // after it has run.
                                        await Dispatcher.BeginInvoke(new Action(() =>
                                        {
                                            this.CustomizeScreenActionOnProfileChanged(sender);
                                        }));
                                        bCustomizeTab = false;
                                    }
                                    break;

                                case "tabLighting":
                                    this.tbPluginSubMenu.SelectedItem = this.tabLighting;
                                    // Lighting clears the last selected button, and the three
                                    // lighting controls load only while bLightingTab is still
                                    // true.
                                    lastSelectedButtonModel = null;

                                    if (this.bLightingTab)
                                    {
                                        this.BrightnessControl.OnLoad();
                                        this.LightingControl.OnLoad();
                                        this.LightingEffects.OnLoad();
                                        this.bLightingTab = false;
                                    }

                                    // Lighting gives the plugin content a bottom margin of 25
                                    // while every other tab keeps 0.
                                    mg.Bottom = 25;
                                    // Removing the handler before adding it keeps one
                                    // ReloadProfiles subscription however often the tab is opened;
                                    // removing a handler that is not subscribed does nothing.
                                    this.profileDropdownLighting.ReloadProfiles -= this.ReloadProfiles;
                                    this.profileDropdownLighting.ReloadProfiles += this.ReloadProfiles;
                                    pluginContent.Margin = mg;
                                    break;
                            }

                            // Update product name position
                            if (sti.Name != "tabCustomize")
                            {
                                // Tabs other than Customize reset the product cover margin to
                                // zero; Customize recomputes the position from the two panel
                                // visibility flags.
                                UtilityFunctions.FindElementByName<Grid>(Application.Current.MainWindow, "bottomProductCover").Margin = new Thickness(0, 0, 0, 0);
                            }
                            else
                                UtilityFunctions.UpdateProductNamePosition(((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible);
                        }
                        else
                        {
                            // While a press is in progress the selection is sent back to the
                            // current navigation history entry.
                            e.Handled = false;
                            this.tbPluginSubMenu.SelectedIndex = UserNavigationHistory.GetInstance().UserNavigation.Where(p => p.IsCurrent.Equals(true)).FirstOrDefault().SubMenuItemIndex;
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Exceptions are logged with the device name and are not rethrown.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + exc.ToString());
            }
        }

        /// <summary>
        /// Tab Item Mouse Left Button Up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only runs after TabItem_MouseLeftButtonDown has set isMouseDown.
            if (this.isMouseDown)
            {
                for (int i = 0; i < this.ButtonAssignmentsVMList.Count; i++)
                {
                    // At the first slot with a changed mapping the save prompt appears; "Cancel"
                    // clears the press, sets isMouseUp and selects the first tab, and for any
                    // result the handler returns at that slot.
                    if (this.IsMappingChanged(i))
                    {
                        var remappingResult = this.ShowSaveRemappedWindow();
                        if (remappingResult == "Cancel")
                        {
                            this.isMouseDown = false;
                            this.isMouseUp = true;
                            var cul = this.tbPluginSubMenu.Items[0] as TabItem;
                            cul.IsSelected = true;
                        }

                        e.Handled = false;
                        return;
                    }
                    else
                    {
                        // For an unchanged slot a TabItem sender is selected, restored to full
                        // opacity and its press flags reset; a Label sender only has its opacity
                        // restored.
                        if (sender is TabItem)
                        {
                            this.isMouseDown = false;
                            this.isMouseUp = true;
                            TabItem objTab = (TabItem)(sender);
                            ((Label)objTab.Header).Opacity = 1.0;
                            this.updateTabStyle(objTab, false);
                            ((TabItem)(sender)).IsSelected = true;
                            this.tbPluginSubMenu.SelectedItem = (TabItem)(sender);
                        }
                        else if (sender is Label)
                        {
                            ((Label)sender).Opacity = 1.0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tab Item Mouse Left Button Down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TabItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marks a press for the release handler; a header other than the selected tab's,
            // compared by Name, is dimmed to half opacity after being found through FindName on
            // the tab control.
            this.isMouseDown = true;
          
            Label objInterfaceName = ((Label)(this.tbPluginSubMenu.SelectedItem as TabItem).Header);
            Label objInterfaceNameTemp = (Label)sender;
            if (!objInterfaceNameTemp.Name.ToString().Equals(objInterfaceName.Name.ToString()))
            {
                var objTemp = (Control)this.tbPluginSubMenu.FindName(objInterfaceNameTemp.Name.ToString());
                if (objTemp != null)
                {
                    objTemp.Opacity = 0.5;
                }
            }
        }

        private void TabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            // The sender is cast straight to Label, and the control with the same Name found on
            // the tab control gets the hover foreground brush.
            Label objLbl = (Label)sender;
            var objTemp = (Control)this.tbPluginSubMenu.FindName(objLbl.Name.ToString());
            if (objTemp != null)
            {
                objTemp.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
        }

        private void TabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            // Headers other than the selected tab's, compared by Name, get a different foreground
            // brush from the hover one and full opacity, which undoes the dimming from a press.
            Label objInterfaceName = ((Label)(this.tbPluginSubMenu.SelectedItem as TabItem).Header);
            Label objInterfaceNameTemp = (Label)sender;
            if (!objInterfaceNameTemp.Name.ToString().Equals(objInterfaceName.Name.ToString()))
            {
                var objTemp = (Control)this.tbPluginSubMenu.FindName(objInterfaceNameTemp.Name.ToString());
                if (objTemp != null)
                {
                    objTemp.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4CFFFFFF"));
                    objTemp.Opacity = 1.0;
                }
            }
        }

        /// <summary>
        /// btnLeftMenuShow_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLeftMenuShow_Click(object sender, RoutedEventArgs e)
        {
            // Show OBM Button Panel
            if (!((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible)
            {
                ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible = true;
                // Toggles IsButtonListVisible and passes the new value with the current
                // action-panel flag to ShowHideButtonMapping for pnlButtonListing; the action
                // panel itself is left unchanged.
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, true, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, null);
            }
            // Hide OBM Button Panel
            else
            {
                ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible = false;
                // Hiding passes false for the list and keeps the current action-panel flag,
                // mirroring the show branch.
                UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, null);
            }
        }
        #endregion Event Handler

    }
}
