/*
 * Reacts when the user picks a function in one of the button editor's assignment lists, where
 * mappingIndex selects the list: 0 is the primary mapping and 1 is the secondary.
 * ButtonAssignmentSubList_SelectionChanged first adjusts the secondary mapping panel, the
 * actuation panel and the add-secondary button. It then finds the focused button in the selected
 * profile's button groups and hands DisplayUI a function name plus a value string built from that
 * button's stored assignment model, with fields joined by '|'. The Default function takes the
 * SetDefaultMapping path instead, and both paths store the focused button in
 * lastSelectedButtonModel. The two InterdeviceModel handlers forward to a shared overload with the
 * mapping index fixed at 0 or 1.
 */
using Ixtelin.MayaMiniAnalog.UI.BinderControls;
using Ixtelin.MayaMiniAnalog.UI.Common;
using Ixtelin.Synapse3.ButtonAssignmentBaseModel;
using Ixtelin.Synapse3.CombinedLightingEffects;
using Ixtelin.Synapse3.CommonModels.Macros;
using Ixtelin.Synapse3.CommonResources;
using Ixtelin.Synapse3.CommonResources.UIComponents.Controls;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.ControllerAssignmentModel;
using Ixtelin.Synapse3.Interfaces.Package;
using Ixtelin.Synapse3.MayaMiniAnalogModel;
using Ixtelin.Synapse3.MayaMiniAnalogViewModel;
using RSy3_MapCtrlRecorder;
using Synapse3.Macros.Common.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.ViewModel;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.SaveRemappedButton;
using Ixtelin.Synapse3.TurboMode;
using Ixtelin.Synapse3.Common;
using Contract.LightingEffects;
using Contract.DefaultMappings;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Runs after the selected function of list mappingIndex changes, and does nothing when
        /// that list has no selected item. The same mappingIndex indexes ButtonAssignmentsVMList,
        /// the focused button's AssignmentList and its ButtonAssignmentModelList, so each of these
        /// must have at least mappingIndex + 1 entries.
        /// </summary>
        private void ButtonAssignmentSubList_SelectionChanged(int mappingIndex)
        {
            if (this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem != null)
            {
                //if switching between the functions which support sescondary assignment then just remove the secondary mapping and show the first mapping
                if (mappingIndex < 1)
                {
                    // Only a change in the primary list (index 0) can tear down the secondary
                    // mapping, and only while the secondary panel pnlButtonAssignments1 is
                    // actually shown.
                    if (pnlButtonAssignments1.IsVisible)
                    {
                       // _currentSecondaryMappingFunctionKey holds the last primary function key
                       // that allowed a secondary mapping. While it is empty, no secondary mapping
                       // has been offered yet, so there is nothing to remove.
                       if (!string.IsNullOrEmpty(_currentSecondaryMappingFunctionKey))
                       {
                            // The secondary is dropped when the new primary key differs from the
                            // remembered one or does not allow a secondary. For example, with X
                            // remembered, picking Y collapses the panel even if Y also allows a
                            // secondary, because Y differs from X.
                            if (this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem.FunctionKey != _currentSecondaryMappingFunctionKey
                            || !_allowsecondaryMappingFunctions.Contains(this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem.FunctionKey))
                            {
                                // The panel is hidden first, then mapping index 1 is reset to its
                                // default, so no stale secondary assignment outlives its panel.
                                SetSecondaryFunctionPanelVisibility(Visibility.Collapsed);
                                this.SetSecondaryAssignmentToDefault(mappingIndex + 1);
                            }
                        }
                    }

                    // The key is recorded only for functions that allow a secondary mapping. For
                    // any other function the previous key is kept, and the check above compares
                    // against that kept key on the next change.
                    if (_allowsecondaryMappingFunctions.Contains(this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem.FunctionKey))
                    {
                        _currentSecondaryMappingFunctionKey = this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem.FunctionKey;
                    }
                }

                // The actuation panel for this index is hidden when the function is in
                // _notAllowActuationSettingsForFunctions, or when IsDKMKeys matches the current
                // button model against _keysofNotSupportedForTurbo. In every other case it is
                // shown.
                if (_notAllowActuationSettingsForFunctions.Contains(this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem.FunctionKey)
                    || ButtonAssignmentHelper.IsDKMKeys(GetButtonModel(), _keysofNotSupportedForTurbo))
                {
                    this.SetActuationPanelVisibility(Visibility.Collapsed, mappingIndex);
                }
                else
                {
                    this.SetActuationPanelVisibility(Visibility.Visible, mappingIndex);
                }

                // This runs after the secondary panel may have been collapsed, so the
                // add-secondary button sees the panel's current visibility.
                SetAddSecondaryMappingButtonVisibility(mappingIndex);

                AssignmentFunctions objAssignmentFunction = this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem;

                // On-the-fly visibility is reset to Hidden on every change. Only the Y-sensitivity
                // case below sets it back to Visible, so every other function leaves it hidden.
                this.ButtonAssignmentsVMList[mappingIndex].OntheflyVisibility = Visibility.Hidden;

                // The Default entry is recognised by comparing FunctionName with the upper-cased
                // "Function_DEFAULT" resource text. The comparison is case-sensitive, so
                // FunctionName has to be in upper case to match.
                if (objAssignmentFunction.FunctionName == Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper())
                {
                    this.SetDefaultMapping(objAssignmentFunction, mappingIndex);
                }
                else
                {
                    // Groups are scanned in order. The first group that contains a focused button
                    // is handled and the loop breaks, so later groups are never examined. If no
                    // button is focused, this branch calls DisplayUI not at all.
                    foreach (ButtonGroup objButtonGroup in (objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup))
                    {
                        // The LINQ query is deferred, so Count and every FirstOrDefault below
                        // re-run it over ButtonList. They all resolve to the first focused button
                        // in this group.
                        IEnumerable<ButtonModel> ListofFocusedButton = from P in objButtonGroup.ButtonList where P.IsFocused == true select P;

                        if (ListofFocusedButton.Count() > 0)
                        {
                            lastSelectedButtonModel = ListofFocusedButton.FirstOrDefault();

                            string function = objAssignmentFunction.FunctionName;
                            // The list shows CONTROLLER and JOYSTICK under display labels, but the
                            // button stores the Function_ resource names. Mapping the label to the
                            // Function_ name lets the comparison below match.
                            if (function == Application.Current.TryFindResource("CONTROLLER").ToString().ToUpper())
                            {
                                function = Application.Current.TryFindResource("Function_CONTROLLER").ToString().ToUpper();
                            }

                            if (function == Application.Current.TryFindResource("JOYSTICK").ToString().ToUpper())
                            {
                                function = Application.Current.TryFindResource("Function_JOYSTICK").ToString().ToUpper();
                            }

                            // The comparison ignores case. The stored value is shown only when the
                            // picked function equals what the button already holds at this index.
                            // Otherwise the fallback at the end of this block shows the function
                            // with an empty value, so the editor starts fresh.
                            if (function.ToLower() == ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment.ToLower())
                            {
                                // Without a model list, the serialisation branches are skipped and
                                // the raw stored AssignmentValue is shown.
                                if (ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList != null)
                                {
                                    // These branches match the exact runtime type through GetType.
                                    // A subclass of one of these models matches none of them and
                                    // falls through to the generic display of the raw
                                    // AssignmentValue.
                                    if (ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex].GetType() == typeof(SensitivityModel))
                                    {
                                        // A Y-sensitivity value makes the on-the-fly control
                                        // visible. This comparison is case-sensitive, unlike the
                                        // ENABLE check below. Execution then continues to the
                                        // generic display of the raw value.
                                        if (ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.ENABLE_YSENSITIVITY))
                                        {
                                            this.ButtonAssignmentsVMList[mappingIndex].OntheflyVisibility = Visibility.Visible;
                                        }

                                        if (ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex].GetType() == typeof(SensitivityModel))
                                        {
                                            // An ENABLE sensitivity is serialised as
                                            // "value|IsXYSensitivityEnabled|XValue|YValue", for
                                            // example "<enable text>|True|800|400". A sensitivity
                                            // value that is not ENABLE reaches the generic
                                            // raw-value display instead.
                                            if (ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.ENABLE).ToUpper())
                                            {
                                                string sensitivityValue = ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue;

                                                sensitivityValue = sensitivityValue
                                                    + "|" + ((SensitivityModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Stage.IsXYSensitivityEnabled.ToString()
                                                    + "|" + ((SensitivityModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Stage.XValue.ToString()
                                                    + "|" + ((SensitivityModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Stage.YValue.ToString();

                                                this.DisplayUI(function, sensitivityValue, mappingIndex);
                                                break;
                                            }
                                        }
                                    }
                                    else if (ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex].GetType() == typeof(SwitchProfileModel))
                                    {
                                        // SwitchProfileHelper builds the value string from the
                                        // button for this index. The stored Assignment, not the
                                        // normalised function name, is passed as the function.
                                        string switchProfileValue = Synapse3.SwitchProfile.SwitchProfileHelper.GetAssignmentFromSwitchProfileSecondaryButtonModel(ListofFocusedButton.FirstOrDefault(), mappingIndex);

                                        this.DisplayUI(ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment, switchProfileValue, mappingIndex);
                                        break;
                                    }
                                    else if (ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex].GetType() == typeof(MacrosConfigrationModel))
                                    {
                                        // A macro is serialised as "AssignmentValue|playback
                                        // Id|playback Option|RepeatCount". With a repeat count of
                                        // 3, the string ends in "|3".
                                        string function1 = ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue;
                                        function1 = function1 + "|" + ((MacrosConfigrationModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedPlybackOption.Id;
                                        function1 = function1 + "|" + ((MacrosConfigrationModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedPlybackOption.Option;
                                        function1 = function1 + "|" + ((MacrosConfigrationModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).RepeatCount.ToString();

                                        this.DisplayUI(ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment, function1, mappingIndex);
                                        break;
                                    }
                                    else if (ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex].GetType() == typeof(InterdeviceModel))
                                    {
                                        // Every interdevice value starts with
                                        // "Product_ID|Edition_ID|Option", taken from the selected
                                        // device and option. The option-specific branches below
                                        // append further fields.
                                        string interdeviceAssignmentvalue = ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedDevice.Device.Product_ID.ToString();
                                        interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedDevice.Device.Edition_ID.ToString();
                                        interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedOption.Option;

                                        #region Controller mapping to Sensitivity
                                        // The sensitivity option appends the stored assignment
                                        // value. When that value is ENABLE, it also appends the XY
                                        // flag, X and Y, following the SensitivityModel layout
                                        // above but taken from ObjSensitivityModel.
                                        if (((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                                        {
                                            interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|" + ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue;

                                            if (ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.ENABLE).ToUpper())
                                            {
                                                interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).ObjSensitivityModel.Stage.IsXYSensitivityEnabled.ToString()
                                                    + "|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).ObjSensitivityModel.Stage.XValue.ToString()
                                                    + "|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).ObjSensitivityModel.Stage.YValue.ToString();
                                            }
                                        }
                                        #endregion

                                        //if the interdevice sesstting is for KeyMap switching setting as selected by user
                                        else if (((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                                        {
                                            // Same, next, previous and device-specific keymap
                                            // actions append "KEYMAPNAVIGATION" and the stored
                                            // value. An explicit keymap switch appends
                                            // "SWITCHKEYMAP" and the keymap Id. Any other action
                                            // adds nothing after the three base fields.
                                            InterDevice_ProfileNavigationAssignment profileAction = ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedProfileAction;

                                            if (profileAction == InterDevice_ProfileNavigationAssignment.Assignment_SameKeyMap
                                                 || profileAction == InterDevice_ProfileNavigationAssignment.Assignment_NextKeyMap
                                                 || profileAction == InterDevice_ProfileNavigationAssignment.Assignment_PreviousKeyMap
                                                 || profileAction == InterDevice_ProfileNavigationAssignment.Assignment_DeviceSpecificKeyMap)
                                            {
                                                interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|KEYMAPNAVIGATION|" + ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue;
                                            }
                                            else if (profileAction == InterDevice_ProfileNavigationAssignment.Assignment_SwitchKeyMap)
                                            {
                                                // The lighting-pack Guid is appended only when a
                                                // pack is selected and its Guid is not empty. A
                                                // SWITCHKEYMAP string can therefore end after the
                                                // keymap Id or carry one more field.
                                                if (((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedLightPac != null
                                                    && ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedLightPac.Guid != Guid.Empty)
                                                {
                                                    interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|SWITCHKEYMAP|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedLightPac.Guid;
                                                }
                                                else
                                                {
                                                    interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|SWITCHKEYMAP|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedKeyMappingProfile.Id;
                                                }
                                            }
                                        }

                                        //if the interdevice sesstting is for Profile switching setting as selected by user
                                        else if (((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                                        {
                                            // The profile option mirrors the keymap option.
                                            // Navigation actions append "PROFILENAVIGATION" and
                                            // the stored value, and an explicit switch appends
                                            // "SWITCHPROFILE" and the ProfileId.
                                            InterDevice_ProfileNavigationAssignment profileAction = ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedProfileAction;

                                            if (profileAction == InterDevice_ProfileNavigationAssignment.Assignment_Same
                                                || profileAction == InterDevice_ProfileNavigationAssignment.Assignment_NextProfile
                                                || profileAction == InterDevice_ProfileNavigationAssignment.Assignment_PreviousProfile
                                                || profileAction == InterDevice_ProfileNavigationAssignment.Assignment_DeviceSpecificProfile)
                                            {
                                                interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|PROFILENAVIGATION|" + ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue;
                                            }
                                            else if (profileAction == InterDevice_ProfileNavigationAssignment.Assignment_SwitchProfile)
                                            {
                                                // As with keymaps, the Guid field appears only for a
                                                // selected pack with a non-empty Guid. A
                                                // SWITCHPROFILE string can therefore end after the
                                                // ProfileId or carry one more field.
                                                if (((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedLightPac != null
                                                    && ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedLightPac.Guid != Guid.Empty)
                                                {
                                                    interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|SWITCHPROFILE|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedLightPac.Guid;
                                                }
                                                else
                                                {
                                                    interdeviceAssignmentvalue = interdeviceAssignmentvalue + "|SWITCHPROFILE|" + ((InterdeviceModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedProfile.ProfileId;
                                                }
                                            }
                                        }

                                        // An option that matches none of the three resource texts
                                        // is displayed with only the Product_ID|Edition_ID|Option
                                        // fields.
                                        this.DisplayUI(ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment, interdeviceAssignmentvalue, mappingIndex);
                                        break;
                                    }
                                    else if (ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex].GetType() == typeof(ControllerAssignmentModel))
                                    {
                                        // A controller assignment is serialised as
                                        // "SelectedControllerAssignment|IsAnalogMode|SelectedAnalogSensitivity|x1,y1|x2,y2|x3,y3|x4,y4".
                                        // Commas separate the coordinates within a point, and '|'
                                        // separates the fields.
                                        string assignmentvalue = ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedControllerAssignment.ToString();

                                        assignmentvalue = assignmentvalue + "|" + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).IsAnalogMode.ToString();
                                        assignmentvalue = assignmentvalue + "|" + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).SelectedAnalogSensitivity.ToString();
                                        assignmentvalue = assignmentvalue + "|" + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point1.X + "," + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point1.Y;
                                        assignmentvalue = assignmentvalue + "|" + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point2.X + "," + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point2.Y;
                                        assignmentvalue = assignmentvalue + "|" + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point3.X + "," + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point3.Y;
                                        assignmentvalue = assignmentvalue + "|" + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point4.X + "," + ((ControllerAssignmentModel)ListofFocusedButton.FirstOrDefault().ButtonAssignmentModelList[mappingIndex]).Point4.Y;
                                        this.DisplayUI(ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].Assignment, assignmentvalue, mappingIndex);
                                        break;
                                    }
                                }
                                // This is the generic display of the stored AssignmentValue. It is
                                // reached when the model list is null, when the model type matches
                                // no branch, or when a sensitivity value is not ENABLE.
                                this.DisplayUI(function, ListofFocusedButton.FirstOrDefault().AssignmentList[mappingIndex].AssignmentValue, mappingIndex);
                                break;
                            }
                            // The picked function differs from the stored assignment, so the
                            // function is shown with an empty value.
                            this.DisplayUI(function, string.Empty, mappingIndex);
                            break;
                        }
                    }
                }

                // After the display update on both paths, IsSelected is set on each item whose
                // FunctionName equals the chosen one and cleared on all others. On the Default
                // path this loop runs over the list SetDefaultMapping has just assigned to
                // AssignmentFunctionsItemsSource.
                foreach (AssignmentFunctions function in this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsItemsSource)
                {
                    if (function.FunctionName == objAssignmentFunction.FunctionName)
                    {
                        function.IsSelected = true;
                    }
                    else
                    {
                        function.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// The add-secondary button is visible only for the primary list, only when its function
        /// allows a secondary mapping, and only while the secondary panel is not yet shown. For any
        /// other index, the &amp;&amp; short-circuits before the selected item is read.
        /// </summary>
        private void SetAddSecondaryMappingButtonVisibility(int mappingIndex)
        {
            if (mappingIndex == 0
                && _allowsecondaryMappingFunctions.Contains(ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem.FunctionKey)
                && !pnlButtonAssignments1.IsVisible)
            {
                ButtonAssignmentsVMList[mappingIndex].AddSecondaryFunctionVisiblity = Visibility.Visible;
            }
            else
            {
                ButtonAssignmentsVMList[mappingIndex].AddSecondaryFunctionVisiblity = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Shows the default value of the first focused button, reading the profile through
        /// DataContext cast to MayaMiniAnalogVM. It then refreshes this index's function lists from
        /// that button and, like the caller, stops after the first group with a focused button.
        /// </summary>
        private void SetDefaultMapping(AssignmentFunctions objAssignmentFunction, int mappingIndex)
        {
            foreach (ButtonGroup objButtonGroup in (((this.DataContext) as MayaMiniAnalogVM).GetMayaMiniAnalog.SelectedProfile.GetSetButtonGroup))
            {
                IEnumerable<ButtonModel> ListofFocusedButton = from P in objButtonGroup.ButtonList where P.IsFocused == true select P;

                if (ListofFocusedButton.Count() > 0)
                {
                    // The local variable shadows the field of the same name, and the next line
                    // stores the same button in the field for later use.
                    var lastSelectedButtonModel = ListofFocusedButton.FirstOrDefault();
                    this.lastSelectedButtonModel = lastSelectedButtonModel;

                    // The movement keys and the joystick key all show the disabled-joystick text
                    // as their default, whatever the profile mode.
                    if ((lastSelectedButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MOVEUP))
                        || (lastSelectedButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MOVEDOWN))
                        || (lastSelectedButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MOVEINLEFT))
                        || (lastSelectedButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MOVEINRIGHT)
                        || (lastSelectedButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.JOYSTICK))))
                        {
                        this.DisplayUI(objAssignmentFunction.FunctionName, UtilityFunctions.GetLocalizedValue(DisableAssignmentType.JOYSTICK), mappingIndex);
                    }
                    else if (objMayaMiniAnalogVM.SelectedProfile.IsDualMode) // dualmode
                    {
                        // In dual mode, a non-empty secondary value is title-cased in the
                        // application's culture, so "LEFT CLICK" becomes "left click" and then
                        // "Left Click". An empty one falls back to DefaultValue, the same as
                        // single mode.
                        if (!string.IsNullOrEmpty(lastSelectedButtonModel.SecondaryAssignmentValue))
                        {
                            // Passing false for useUserOverride makes title-casing follow the
                            // culture's built-in rules, not the user's local overrides.
                            TextInfo textInfo = new CultureInfo(ApplicationSetting.GetApplicationSettingInstance().CurrentCulture, false).TextInfo;

                            this.DisplayUI(objAssignmentFunction.FunctionName, textInfo.ToTitleCase(lastSelectedButtonModel.SecondaryAssignmentValue.ToLower()), mappingIndex);
                        }
                        else
                        {
                            this.DisplayUI(objAssignmentFunction.FunctionName, lastSelectedButtonModel.DefaultValue, mappingIndex);
                        }

                    }
                    else
                    {
                        this.DisplayUI(objAssignmentFunction.FunctionName, lastSelectedButtonModel.DefaultValue, mappingIndex);
                    }


                    // AssignmentFunctions receives the button's FunctionList itself, while
                    // AssignmentFunctionsItemsSource receives the result of Copy. The caller's
                    // IsSelected loop then iterates that copied list.
                    this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctions = lastSelectedButtonModel.FunctionList;

                    List<AssignmentFunctions> objList = lastSelectedButtonModel.FunctionList.Copy();

                    this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsItemsSource = objList;

                    // Only the first focused button is used, so later groups are not examined.
                    break;
                }
            }
        }

        /// <summary>
        /// Handler for the primary mapping's interdevice model. It forwards with index 0 to the
        /// three-argument overload.
        /// </summary>
        private void InterdeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            InterdeviceModel_PropertyChanged(sender, e, 0);
        }

        /// <summary>
        /// Handler for the secondary mapping's interdevice model. It forwards with index 1, so each
        /// handler must be attached to the model of its own index.
        /// </summary>
        private void InterdeviceModel_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            InterdeviceModel_PropertyChanged(sender, e, 1);
        }
    }
}
