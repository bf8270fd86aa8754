/*
 * Saves the assignment edited for the focused button of the selected profile: each slot model in
 * getSetObjIBaseModel is turned into a Mapping, the result is sent through objMappingClient.Set,
 * and the cached objKeyMappingList is reloaded for the current device. Control first finds and
 * validates the focused ButtonModel. A dial-key save may then fan out into one awaited recursive
 * save per dial button. After that the code picks the key's existing mapping and builds one slot
 * mapping per entry of ButtonAssignmentsVMList. Keys accepted by ButtonAssignmentHelper.IsDKMKeys
 * end up with a single flat mapping, while other keys get a Range mapping whose
 * ActuationMappingList gains one entry per processed slot after CalculateActuation. After the main
 * save, outside dual mode, the key's HyperShift-layer entry is restored to its default or paired
 * with a new HyperShift assignment, each change sent and reloaded in turn, and key status is
 * refreshed with LoadKeysStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.MayaMiniAnalogViewModel;
using Ixtelin.Synapse3.Common;
using Contract.Common;
using Ixtelin.Synapse3.ButtonAssignment;
using Contract.MappingsLib;
using System.Threading.Tasks;
using System.Windows.Controls;


namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// isForAllDailKey is false for a normal save. The dial fan-out below calls this method
        /// again with true, so each nested call saves only the button it focused and cannot start a
        /// second fan-out. The returned task completes once the service has been updated and key
        /// status reloaded. It also completes early when validation fails or a dial function has no
        /// entry for the key.
        /// </summary>
        public async Task SaveNewAssignments(bool isForAllDailKey)
        {
            // Runs before validation, so it happens even on the paths that return early below.
            DisableCancelSaveButton();
            // Stays null when no button in any group is focused; everything below treats it as the
            // button being saved.
            ButtonModel objButtonModel = null;
            // Groups are scanned in order and the first focused button wins. This is why the dial
            // fan-out unfocuses the original button before each recursive call: otherwise the
            // nested call would find the original again.
            foreach (var obj in objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup)
            {
                objButtonModel = obj.ButtonList.Where(o => o.IsFocused).FirstOrDefault();
                if (null != objButtonModel)
                {
                    // Stops at the first group holding a focused button; later groups are not
                    // checked, so a second focused button elsewhere is ignored.
                    break;
                }
            }

            // A false result ends the save before the busy animation or the processing-profile set
            // are touched, so nothing has to be undone on this path.
            if (ValidateChangeInAssignment(objButtonModel) == false)
            {
                return;
            }

            // The animation and the profile id are only set when the busy animation control
            // exists; without it the profile is never added to OBMProcessingProfilesIds here.
            if (customizeTabBusyAnimation != null)
            {
                // The profile id added next stays in OBMProcessingProfilesIds until the
                // all-default check after the slot loop removes it; other exits leave it in place.
                customizeTabBusyAnimation.Visibility = Visibility.Visible;
                // APPSDK-1624 :Adding,removing profiles to Switch Keymap and Switch Profile.
                UtilityFunctions.OBMProcessingProfilesIds.Add(objMayaMiniAnalogVM.SelectedProfile.DeviceProfile.ProfileId);
            }

           


            #region Dialtype keys as of now ... Scroll Click Left,Right & Scroll Click

            // Button keys treated as dial keys. Saving any of them while a slot holds a dial
            // multi-function model repeats the save for every button whose ButtonKey is one of
            // these strings.
            List<string> dialKeyDetails =new List<string>() { 
                UtilityFunctions.GetStringValue(Ixtelin.Synapse3.Common.ButtonKeyType.ScrollClickLeft),
                UtilityFunctions.GetStringValue(Ixtelin.Synapse3.Common.ButtonKeyType.ScrollClickRight),
                UtilityFunctions.GetStringValue(Ixtelin.Synapse3.Common.ButtonKeyType.ScrollClick)
            };

            // Runs once per slot. The fan-out triggers for each slot whose model is exactly
            // DialMultiFunctionModel, because the check compares GetType with typeof, so two such
            // slots repeat the whole fan-out twice.
            for (int index = 0; index < ButtonAssignmentsVMList.Count; index++)
            {
                // Only the outer call fans out, because nested calls pass true. Example: the
                // focused key is ScrollClick and slot 0 holds a dial model, so each dial-key
                // button is saved through its own recursive call.
                if (isForAllDailKey == false && dialKeyDetails.Contains(objButtonModel.ButtonKey) &&
                     getSetObjIBaseModel[index].GetType() == typeof(DialMultiFunctionModel))
                {
                    // Unfocused first so that the nested call's first-focused lookup lands on the
                    // dial button being saved rather than on the original.
                    objButtonModel.IsFocused = false;
                    // ToList takes a snapshot of the dial buttons before any focus flags change.
                    // The snapshot includes the original button, since its key is one of the dial
                    // keys.
                    foreach (var dialModel in objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).Where(p => dialKeyDetails.Contains(p.ButtonKey)).ToList())
                    {
                        // Looks the button up again by key. When several buttons share a key, the
                        // first one carrying it is focused and saved.
                        objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).Where(b => b.ButtonKey == dialModel.ButtonKey).FirstOrDefault().IsFocused = true;
                        // Awaited one button at a time, so each nested save finishes its service
                        // calls and key-status reload before the next dial button is focused.
                        await SaveNewAssignments(true);
                        // Clearing focus again leaves only the next dial button focused for the
                        // next iteration's nested call.
                        objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).Where(b => b.ButtonKey == dialModel.ButtonKey).FirstOrDefault().IsFocused = false;
                        // Keeps the original button unfocused, including when the dial button just
                        // saved was the original itself.
                        objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup.SelectMany(x => x.ButtonList).Where(b => b.ButtonKey == objButtonModel.ButtonKey).FirstOrDefault().IsFocused = false;
                    }
                    // Restores the original focus. Execution then falls through to the normal
                    // mapping below, which handles the original button once more with the outer
                    // call's slot models.
                    objButtonModel.IsFocused = true;
                

                }
            }

            #endregion


            #region  Normal Assignments Mapping
            // A button lacking either an HID or a page id gets no mapping. The method ends here
            // with the busy animation and processing-profile id still as set above, and key status
            // is not reloaded.
            if (!string.IsNullOrEmpty(objButtonModel.HID) && !string.IsNullOrEmpty(objButtonModel.PageID))
            {
                // Will hold the existing mappings for this physical key. Most keys match by
                // numeric HID and page; the special buttons below are matched through a fixed
                // hardware key string instead.
                IEnumerable<Mapping> matchCollection = new List<Mapping>();
                // MousePreAnglePlus and MousePreAngleMinus match DKMInput against a hardware key
                // value. The same key-to-hardware pairing is repeated for the default-preset
                // lookup further down, and the two must stay in step.
                if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MousePreAnglePlus))
                {
                    // DKMInput is compared through ToString, so the match depends on the string
                    // form of that field equalling GetStringValue's text.
                    matchCollection = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ScrollClickLeftMM));
                }
                else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MousePreAngleMinus))
                {
                    matchCollection = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ScrollClickRightMM));

                }
                else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ClickButton))
                {
                    // ClickButton and ScrollClickRight pair with the combined left and right
                    // hardware keys respectively.
                    matchCollection = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.COMBINED_LEFT_KEY));
                }
                else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollClickRight))
                {
                    matchCollection = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.COMBINED_RIGHT_KEY));
                }
                else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollClick))
                {
                    // ScrollClick and ScrollClickLeft may be stored with the hardware key in
                    // either MouseInput or DKMInput, so both fields are tested.
                    var tempAngleButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.PreAngleMMLeft);
                    matchCollection = objKeyMappingList.MappingList.Where(p => p.MouseInput.ToString().Equals(tempAngleButtonKey) || p.DKMInput.ToString().Equals(tempAngleButtonKey));
                }
                else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollClickLeft))
                {
                    // ScrollClickLeft uses a different hardware key from ScrollClick but the same
                    // two-field test.
                    var tempAngleButtonKey = UtilityFunctions.GetStringValue(HardwareKeyType.PostAngleMMRight);
                    matchCollection = objKeyMappingList.MappingList.Where(p => p.MouseInput.ToString().Equals(tempAngleButtonKey) || p.DKMInput.ToString().Equals(tempAngleButtonKey));
                }
                else
                {
                    // Convert.ToInt32 parses the HID and page strings inside the lambda. A
                    // non-numeric value throws a FormatException when the query is first
                    // enumerated, not on this line.
                    matchCollection = objKeyMappingList.MappingList.Where(p => p.HIDInput == Convert.ToInt32(objButtonModel.HID) && p.PageInput == Convert.ToInt32(objButtonModel.PageID));
                }

                // Null when nothing matches. The query is lazy, so this call and the checks below
                // each run it again against the current objKeyMappingList.
                Mapping mapping = matchCollection.FirstOrDefault();
                // In dual mode the HyperShift-layer entry for the key is preferred, falling back
                // to the first match when the key has none. Example: entries [normal, HyperShift]
                // give the second in dual mode and the first otherwise.
                if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                {
                    if (matchCollection.Where(p => p.IsHyperShift).Count() > 0)
                    {
                        mapping = matchCollection.Where(p => p.IsHyperShift).FirstOrDefault();
                    }
                }
                // Envelope for objMappingClient.Set: the current device converted for the service
                // plus the selected profile. The key's mapping is added after the slot loop.
                Mappings objMapping = new Mappings();
                // ApplicationSetting.GetApplicationSettingInstance supplies the current device
                // used here and for every reload of objKeyMappingList below.
                objMapping.Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                objMapping.Profile = objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile;
                // Wrapper used for non-DKM keys: it is built from the matched mapping, typed as a
                // Range input, and its ActuationMappingList starts empty so each slot contributes
                // one entry. For DKM keys it is replaced by a slot mapping.
                Mapping objMain = new Mapping(mapping);
                objMain.InputType = Contract.MappingsLib.InputType.Range;
                objMain.ActuationMappingList = new List<Mapping>();



                // One pass per assignment slot. index pairs the slot's view model with
                // getSetObjIBaseModel, oldButtonActionBaseModel, the key arrays and
                // _keyboardFunctionCommon. Each slot starts from GetNewMapping with the matched
                // mapping, which can be null.
                for (int index = 0; index < ButtonAssignmentsVMList.Count; index++)
                {
                    // to know assignmentfor actuation
                    Mapping mapping1 = GetNewMapping(mapping, index);

                    // DKM keys never process their last slot: with three slots, indices 0 and 1
                    // are handled and the loop stops at 2. Other keys get Level index + 1, so slot
                    // 0 becomes level 1 and slot 2 level 3.
                    if (ButtonAssignmentHelper.IsDKMKeys(objButtonModel, _keysofNotSupportedForTurbo))
                    {
                        if (index == (ButtonAssignmentsVMList.Count - 1))
                            break;
                    }
                    else
                        mapping1.Level = mapping1.Level = (uint)index + 1;

                    // Cleared up front. Most branches set it false again, but the Default branch
                    // may replace mapping1 with a preset copy carrying its own flag, and the dial
                    // branch can set it true.
                    mapping1.IsDefault = false;
                    // Type checks are exact GetType comparisons, so a subclass of any model below
                    // matches no branch and leaves mapping1 as GetNewMapping built it, apart from
                    // Level and IsDefault.
                    if (getSetObjIBaseModel[index].GetType() == typeof(DefaultModel))
                    {

                        // A Default model in the last slot ends the loop for every key, so that
                        // slot adds no actuation entry.
                        if (index == (ButtonAssignmentsVMList.Count - 1))
                            break;
                        // The UI state is updated before the mapping. IsMapped is per button, so
                        // the last processed slot decides it: a Default slot clears it, and a
                        // later slot in most other branches sets it true again.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Default);
                        objButtonModel.IsMapped = false;
                        // The slot shows the model's DefaultKey as its value.
                        objButtonModel.AssignmentList[index].AssignmentValue = ((DefaultModel)getSetObjIBaseModel[index]).DefaultKey;
                        UpdateAssignmentBinding(objButtonModel);
                        // -1 means no preset was found, and mapping1 then keeps what GetNewMapping
                        // returned. The key matching mirrors matchCollection above but searches
                        // _defaultMappings.
                        int defaultPresetIndex = -1;
                        if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MousePreAnglePlus))
                        {
                            // Same hardware pairing as the matchCollection lookup for
                            // MousePreAnglePlus.
                            defaultPresetIndex = _defaultMappings.MappingList.FindIndex(x => x.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ScrollClickLeftMM));
                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MousePreAngleMinus))
                        {
                            defaultPresetIndex = _defaultMappings.MappingList.FindIndex(x => x.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ScrollClickRightMM));

                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ClickButton))
                        {
                            // ClickButton again pairs with the combined left key, as above.
                            defaultPresetIndex = _defaultMappings.MappingList.FindIndex(x => x.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.COMBINED_LEFT_KEY));
                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollClickRight))
                        {
                            defaultPresetIndex = _defaultMappings.MappingList.FindIndex(x => x.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.COMBINED_RIGHT_KEY));
                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollClickLeft))
                        {
                            // For ScrollClickLeft and ScrollClick either DKMInput or MouseInput
                            // may carry the hardware key, matching the earlier lookup.
                            defaultPresetIndex = _defaultMappings.MappingList.FindIndex(x => x.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.PostAngleMMRight) || x.MouseInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.PostAngleMMRight));
                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.ScrollClick))
                        {
                            defaultPresetIndex = _defaultMappings.MappingList.FindIndex(x => x.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.PreAngleMMLeft) || x.MouseInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.PreAngleMMLeft));
                        }
                        else
                        {
                            // FindIndex is evaluated at once and returns the first match, so when
                            // a key has several preset entries only the first is used.
                            defaultPresetIndex = _defaultMappings.MappingList.FindIndex(x => x.HIDInput == Convert.ToInt32(objButtonModel.HID) && x.PageInput == Convert.ToInt32(objButtonModel.PageID));
                        }
                        if (defaultPresetIndex >= 0)
                        {
                            // A preset with no actuation list is copied whole. Otherwise only its
                            // first actuation entry is copied, whichever slot is being reset.
                            mapping1 = _defaultMappings.MappingList[defaultPresetIndex].ActuationMappingList.Count == 0 ? _defaultMappings.MappingList[defaultPresetIndex].Copy() : _defaultMappings.MappingList[defaultPresetIndex].ActuationMappingList.FirstOrDefault().Copy();
                            // The copied preset carries its own level, so non-DKM keys get Level
                            // index + 1 again; DKM keys keep the preset's level.
                            if (!ButtonAssignmentHelper.IsDKMKeys(objButtonModel, _keysofNotSupportedForTurbo))
                            {
                                mapping1.Level = (uint)index + 1;
                            }
                        }
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(ControllerAssignmentModel))
                    {
                        // The stored value is the localized name of the selected controller
                        // assignment; the ?. yields null when localization returns null.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.ControllerAssignment);
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = UtilityFunctions.GetLocalizedValue(((ControllerAssignmentModel)getSetObjIBaseModel[index]).SelectedControllerAssignment)?.ToString();
                        UpdateAssignmentBinding(objButtonModel);

                        // IsDefault is cleared again after the group is set.
                        mapping1.MappingGroup = MappingGroup.Controller;
                        mapping1.IsDefault = false;


                        // The sensitivity type is taken from the model only in analog mode;
                        // non-analog assignments store Slow.
                        ControllerGroup objControllerGroup = new ControllerGroup()
                        {
                            AnalogMode = new AnalogMode() { IsAnalog = ((ControllerAssignmentModel)getSetObjIBaseModel[index]).IsAnalogMode },
                            ControllerAssignment = (Contract.MappingsLib.ControllerAssignment)((ControllerAssignmentModel)getSetObjIBaseModel[index]).SelectedControllerAssignment,
                            AnalogSensitivityType = ((ControllerAssignmentModel)getSetObjIBaseModel[index]).IsAnalogMode ? ((ControllerAssignmentModel)getSetObjIBaseModel[index]).SelectedAnalogSensitivity : AnalogSensitivityType.Slow,
                            AnalogSensitivityList = new List<AnalogSensitivityAssignment>()
                        };
                        // The four curve points are appended in order, Point1 to Point4, so list
                        // position encodes which point is which.
                        mapping1.ControllerGroup = objControllerGroup;


                        // Each point is converted from UI coordinates by AnalogInputPointConverter
                        // before storage. If the converted coordinates are floating-point,
                        // Convert.ToInt32 rounds half to even (2.5 becomes 2, 3.5 becomes 4)
                        // rather than truncating.
                        mapping1.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment()
                        {
                            x = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point1).X),
                            y = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point1).Y)
                        });

                        // Second curve point, converted the same way.
                        mapping1.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment()
                        {
                            x = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point2).X),
                            y = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point2).Y)
                        });

                        // Third curve point.
                        mapping1.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment()
                        {
                            x = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point3).X),
                            y = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point3).Y)

                        });

                        // Fourth and last curve point.
                        mapping1.ControllerGroup.AnalogSensitivityList.Add(new AnalogSensitivityAssignment()
                        {
                            x = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point4).X),
                            y = Convert.ToInt32(Ixtelin.Synapse3.ControllerAssignmentModel.AnalogInputPointConverter.ConvertFromUIPoints(((ControllerAssignmentModel)getSetObjIBaseModel[index]).Point4).Y)

                        });

                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(JoystickModel))
                    {
                        // The display value depends on the joystick mode: button mode shows the
                        // selected button function and direction mode the selected direction
                        // function. Any other mode leaves the previous value.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Joystick);
                        objButtonModel.IsMapped = true;
                        if (((JoystickModel)getSetObjIBaseModel[index]).JoystickModeProp == JoystickMode.ButtonMapping)
                        {
                            objButtonModel.AssignmentList[index].AssignmentValue = ((JoystickModel)getSetObjIBaseModel[index]).SelectedButtonFunction.Function;
                        }
                        else if (((JoystickModel)getSetObjIBaseModel[index]).JoystickModeProp == JoystickMode.DirectionMapping)
                        {
                            objButtonModel.AssignmentList[index].AssignmentValue = ((JoystickModel)getSetObjIBaseModel[index]).SelectedDirectionFunction.Function;
                        }
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;

                        // Set the Mapping Group Type

                        mapping1.MappingGroup = MappingGroup.Joystick;
                        // A new JoystickGroup replaces whatever mapping1 held. The helper for the
                        // chosen mode then fills it from the slot at the same index; any other
                        // mode leaves the group with only its defaults.
                        mapping1.JoystickGroup = new JoystickGroup();

                        // Set the Joystick Group
                        if (((JoystickModel)getSetObjIBaseModel[index]).JoystickModeProp == JoystickMode.ButtonMapping)
                        {

                            mapping1.JoystickGroup.JoystickMode = JoystickMode.ButtonMapping;
                            // Called after JoystickMode is set, so the helper sees the group in
                            // button mode.
                            SetJoyStickButtonModeProperties(mapping1, index);
                        }
                        else if (((JoystickModel)getSetObjIBaseModel[index]).JoystickModeProp == JoystickMode.DirectionMapping)
                        {
                            mapping1.JoystickGroup.JoystickMode = JoystickMode.DirectionMapping;
                            // Direction counterpart of the helper above, called after the mode is
                            // set.
                            SetJoyStickModeDirection(mapping1, index);
                        }



                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(SwitchProfileModel))
                    {
                        // This branch sets no AssignmentValue and makes no UpdateAssignmentBinding
                        // call; the final UpdateAssignmentBinding after the loop is the only
                        // refresh it gets.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.ProfileNavigation);
                        objButtonModel.IsMapped = true;
                        // ProfileNavigation is the starting group. Only Switch_Profile overrides
                        // it, with ProfileActivation, or ProfileLightpacActivation when lightpacs
                        // switch as well.
                        mapping1.MappingGroup = MappingGroup.ProfileNavigation;
                        mapping1.IsDefault = false;

                        switch (((SwitchProfileModel)getSetObjIBaseModel[index]).SelectedProfileAction)
                        {
                            case InterDevice_ProfileNavigationAssignment.Switch_Profile:
                                mapping1.MappingGroup = MappingGroup.ProfileActivation;
                                mapping1.ProfileNavigationGroup = new ProfileNavigationGroup();
                                // The selected profile itself is stored as the target of the
                                // activation.
                                mapping1.ProfileGroup = ((SwitchProfileModel)getSetObjIBaseModel[index]).SelectedProfile;
                                if (((SwitchProfileModel)getSetObjIBaseModel[index]).SwitchLightpacsProfile == true)
                                {
                                    // The lightpac variant keeps ProfileGroup and adds the
                                    // selected lightpac.
                                    mapping1.MappingGroup = MappingGroup.ProfileLightpacActivation;
                                    mapping1.LightpacGroup = ((SwitchProfileModel)getSetObjIBaseModel[index]).SelectedLightPac;
                                }
                                break;
                            // The cycle actions keep the ProfileNavigation group and only set the
                            // direction in a new ProfileNavigationGroup. An action outside the
                            // listed cases leaves mapping1 without a navigation group set here.
                            case InterDevice_ProfileNavigationAssignment.Cycle_Next:
                                mapping1.ProfileNavigationGroup = new ProfileNavigationGroup();
                                mapping1.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Next;
                                break;
                            case InterDevice_ProfileNavigationAssignment.Cycle_Previous:
                                mapping1.ProfileNavigationGroup = new ProfileNavigationGroup();
                                mapping1.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Previous;
                                break;
                            case InterDevice_ProfileNavigationAssignment.Cycle_Loop:
                                mapping1.ProfileNavigationGroup = new ProfileNavigationGroup();
                                mapping1.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Loop;
                                break;
                            case InterDevice_ProfileNavigationAssignment.Cycle_Reverse:
                                mapping1.ProfileNavigationGroup = new ProfileNavigationGroup();
                                mapping1.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Reverse;
                                break;
                        }
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(SwitchLightingModel))
                    {
                        // Lighting switch: the selected lightpac supplies both the label, through
                        // its Name, and the LightpacGroup.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.ProfileLighting);
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = ((SwitchLightingModel)getSetObjIBaseModel[index]).SelectedLightpac.Name;
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.MappingGroup = MappingGroup.LightpacActivation;
                        mapping1.IsDefault = false;
                        mapping1.LightpacGroup = ((SwitchLightingModel)getSetObjIBaseModel[index]).SelectedLightpac;
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(LightingBrightnessModel))
                    {
                        // Brightness: the label is the function text and the mapping gets the
                        // assignment's Key.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.LightingBrightness);
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = ((LightingBrightnessModel)getSetObjIBaseModel[index]).SelectedLightingAssignment.Function.ToString();
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.MappingGroup = MappingGroup.LightingBrightness;
                        mapping1.IsDefault = false;
                        // Writes into the LightingGroup that mapping1 already holds rather than
                        // creating a new one, unlike most other branches.
                        mapping1.LightingGroup.LightingAssignment = ((LightingBrightnessModel)getSetObjIBaseModel[index]).SelectedLightingAssignment.Key;
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(TextFunctionModel))
                    {
                        // Text assignment: the typed text becomes the slot's value.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.TextKeyMapping);
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = ((TextFunctionModel)getSetObjIBaseModel[index]).TextValue;

                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.MappingGroup = MappingGroup.TextBlockMapping;
                        // The text is read back from the AssignmentValue just set. TextBlockGroup
                        // is written in place and receives a new Guid on each save.
                        mapping1.TextBlockGroup.Text = objButtonModel.AssignmentList[index].AssignmentValue;
                        mapping1.TextBlockGroup.Id = Guid.NewGuid();
                        mapping1.IsDefault = false;

                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(KeyboardFunctionModel))
                    {
                        // Keyboard assignment. The key comes from the per-slot scanCode,
                        // virtualKey, extendedKey and modifier arrays.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Keyboard);
                        objButtonModel.IsMapped = true;
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.MappingGroup = MappingGroup.KeyboardFunction;
                        mapping1.IsDefault = false;
                        // All four per-slot values at zero or None means nothing new was recorded
                        // for this slot, so the key already in mapping1 is reused. Otherwise the
                        // recorded key replaces it.
                        if (scanCode[index] == 0 && virtualKey[index] == 0 && extendedKey[index] == ExtendedKey.None && modifier[index] == Modifier.None)
                        {
                            scanCode[index] = mapping1.KeyGroup.KeyAssignment.Scancode;
                            virtualKey[index] = mapping1.KeyGroup.KeyAssignment.VirtualKey;
                            extendedKey[index] = mapping1.KeyGroup.KeyAssignment.ExtendedKey;
                            modifier[index] = mapping1.KeyGroup.KeyAssignment.Modifier;
                        }

                        // A new KeyGroup drops everything else the previous group held. The slot's
                        // _keyboardFunctionCommon entry receives mapping1 only after the key
                        // fields are filled.
                        mapping1.KeyGroup = new KeyGroup();
                        mapping1.KeyGroup.KeyAssignment = new KeyAssignment();
                        mapping1.KeyGroup.KeyAssignment.Scancode = scanCode[index];
                        mapping1.KeyGroup.KeyAssignment.ExtendedKey = extendedKey[index];
                        mapping1.KeyGroup.KeyAssignment.Modifier = modifier[index];
                        mapping1.KeyGroup.KeyAssignment.VirtualKey = virtualKey[index];
                        _keyboardFunctionCommon[index].UpdateKeyboardFunctionMapping(mapping1);

                        // Turbo settings are copied from the slot's turbo view model only when
                        // IsTurboToBeApplied returns true; otherwise the new KeyGroup keeps its
                        // own turbo values.
                        if (IsTurboToBeApplied())
                        {
                            mapping1.KeyGroup.TurboMode.IsTurbo = ButtonAssignmentsVMList[index].TurboModeDataContext.IsEnabled;
                            mapping1.KeyGroup.TurboMode.KeysPerSecond = ButtonAssignmentsVMList[index].TurboModeDataContext.TurboSpeed;
                        }

                        ((KeyboardFunctionModel)oldButtonActionBaseModel[index]).RebindKeyTo = ((KeyboardFunctionModel)GetSetObjIBaseModel[index]).RebindKeyTo;

                        //create model
                        objLocalKeyboardModel = new TurboModeModel();
                        // Just above, RebindKeyTo is copied into the oldButtonActionBaseModel
                        // snapshot, because keyboard models are skipped by the wholesale snapshot
                        // after the branches. Here the live model's TurboMode is replaced by a new
                        // model mirroring the slot's turbo view model, whether or not turbo went
                        // into the mapping.
                        objLocalKeyboardModel.TurboSpeed = ButtonAssignmentsVMList[index].TurboModeDataContext.TurboSpeed;
                        objLocalKeyboardModel.IsEnabled = ButtonAssignmentsVMList[index].TurboModeDataContext.IsEnabled;
                        //apply changes
                        ((KeyboardFunctionModel)(GetSetObjIBaseModel[index])).TurboMode = new TurboModeModel();
                        ((KeyboardFunctionModel)(GetSetObjIBaseModel[index])).TurboMode.IsEnabled = objLocalKeyboardModel.IsEnabled;
                        ((KeyboardFunctionModel)(GetSetObjIBaseModel[index])).TurboMode.TurboSpeed = objLocalKeyboardModel.TurboSpeed;


                        // Resetting the recorded key makes the next save of this slot reuse the
                        // stored key unless a new one is recorded first.
                        scanCode[index] = 0;
                        extendedKey[index] = ExtendedKey.None;
                        modifier[index] = Modifier.None;
                        virtualKey[index] = 0;
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(MouseFunctionModel))
                    {
                        // The label is the selected function text. The MouseAssignment is then
                        // picked by comparing that text, upper-cased, with each localized mouse
                        // function name.
                        objButtonModel.AssignmentList[index].AssignmentValue = ((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function;
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Mouse);
                        objButtonModel.IsMapped = true;
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;
                        // Unlike the keyboard branch, mouse turbo settings are copied from the
                        // slot's turbo view model with no IsTurboToBeApplied check.
                        mapping1.MouseGroup = new MouseGroup();
                        mapping1.MappingGroup = MappingGroup.MouseFunction;

                        mapping1.MouseGroup.TurboMode.IsTurbo = ButtonAssignmentsVMList[index].TurboModeDataContext.IsEnabled;
                        mapping1.MouseGroup.TurboMode.KeysPerSecond = ButtonAssignmentsVMList[index].TurboModeDataContext.TurboSpeed;

                        ((MouseFunctionModel)oldButtonActionBaseModel[index]).SelectedFunction.Function = ((MouseFunctionModel)GetSetObjIBaseModel[index]).SelectedFunction.Function;

                        //create model
                        objLocalMouseModel = new TurboModeModel();
                        // Mouse snapshots are likewise kept field by field: the selected function
                        // was copied into oldButtonActionBaseModel just above, and the live model
                        // gets a new TurboMode built from the slot's turbo view model.
                        objLocalMouseModel.TurboSpeed = ButtonAssignmentsVMList[index].TurboModeDataContext.TurboSpeed;
                        objLocalMouseModel.IsEnabled = ButtonAssignmentsVMList[index].TurboModeDataContext.IsEnabled;
                        //apply changes
                        ((MouseFunctionModel)(GetSetObjIBaseModel[index])).TurboMode = new TurboModeModel();
                        ((MouseFunctionModel)(GetSetObjIBaseModel[index])).TurboMode.IsEnabled = objLocalMouseModel.IsEnabled;
                        ((MouseFunctionModel)(GetSetObjIBaseModel[index])).TurboMode.TurboSpeed = objLocalMouseModel.TurboSpeed;

                        // Comparison ignores case through ToUpper but does not trim. Text that
                        // matches none of these names leaves the new MouseGroup's default
                        // assignment.
                        if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.LeftClick).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.Left;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.RightClick).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.Right;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollDown).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.ScrollDown;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollUp).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.ScrollUp;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Middle).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.Middle;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Back).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.Back;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.Forward).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.Forward;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollLeft).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.ScrollLeft;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.ScrollRight).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.ScrollRight;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.DPIDown).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.DPIDown;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.WheelUp).ToUpper())
                        {
                            // Wheel Up and Wheel Down map to the same ScrollUp and ScrollDown
                            // values as the scroll entries.
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.ScrollUp;
                        }
                        else if (((MouseFunctionModel)getSetObjIBaseModel[index]).SelectedFunction.Function.ToUpper() == UtilityFunctions.GetLocalizedValue(MouseAssignmentType.WheelDown).ToUpper())
                        {
                            mapping1.MouseGroup.MouseAssignment = MouseAssignment.ScrollDown;
                        }

                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(SensitivityModel))
                    {

                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Sensitivity);
                        objButtonModel.IsMapped = true;
                        // The label is the raw type text. Matching trims it and compares it
                        // upper-cased with each localized name, and an unmatched type leaves the
                        // new SensitivityGroup at its defaults.
                        objButtonModel.AssignmentList[index].AssignmentValue = ((SensitivityModel)getSetObjIBaseModel[index]).SelectedType.Type;
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.Sensitivity;
                        mapping1.SensitivityGroup = new SensitivityGroup();
                        if (((SensitivityModel)getSetObjIBaseModel[index]).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Direct).ToUpper())
                        {
                            mapping1.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Direct;
                        }
                        else if (((SensitivityModel)getSetObjIBaseModel[index]).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.HighSensitivity).ToUpper())
                        {
                            // High sensitivity is one of the six recognised types, alongside
                            // Direct, Low, Normal, Precision and Scroll.
                            mapping1.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.HighSensitivity;// Enhanced
                        }
                        else if (((SensitivityModel)getSetObjIBaseModel[index]).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.LowSensitivity).ToUpper())
                        {
                            mapping1.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.LowSensitivity;
                        }
                        else if (((SensitivityModel)getSetObjIBaseModel[index]).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.NormalSensitivity).ToUpper())
                        {
                            mapping1.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.NormalSensitivity;
                        }
                        else if (((SensitivityModel)getSetObjIBaseModel[index]).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Precision).ToUpper())
                        {
                            mapping1.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Precision;
                        }
                        else if (((SensitivityModel)getSetObjIBaseModel[index]).SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Scroll).ToUpper())
                        {
                            mapping1.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Scroll;
                        }

                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(InterdeviceModel))
                    {
                        // Inter-device assignment. The target's product and edition ids come from
                        // the selected device, and the option text is compared with localized
                        // resources to choose sensitivity, keymap or profile behaviour. This
                        // branch also marks the model's IsSelectedDeviceMapped flag.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.InterDevice);
                        objButtonModel.IsMapped = true;
                        mapping1.IsDefault = false;

                        mapping1.MappingGroup = MappingGroup.InterDevice;
                        mapping1.InterDeviceGroup.PID = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedDevice.Device.Product_ID;
                        mapping1.InterDeviceGroup.EID = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedDevice.Device.Edition_ID;
                        ((InterdeviceModel)getSetObjIBaseModel[index]).IsSelectedDeviceMapped = true;

                        // The option is matched by exact text equality with the resource string,
                        // so it must come from the same localized resources.
                        if (((InterdeviceModel)getSetObjIBaseModel[index]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                        {

                            // Only the sensitivity option labels the slot from the model's
                            // sensitivity type.
                            objButtonModel.AssignmentList[index].AssignmentValue = ((InterdeviceModel)getSetObjIBaseModel[index]).ObjSensitivityModel.SelectedType.Type;

                            mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Sensitivity;
                            // Set the appropriate Sensitivity
                            mapping1.InterDeviceGroup.SensitivityGroup = new SensitivityGroup();
                            // Only Direct carries explicit DPI: Independent, X and Y are read from
                            // the slot's InterDevice content and stored as unsigned integers. The
                            // other types store just the type.
                            if (((InterdeviceModel)getSetObjIBaseModel[index]).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Direct).ToUpper())
                            {
                                mapping1.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Direct;
                                mapping1.InterDeviceGroup.SensitivityGroup.Independent = ((InterDevice)ButtonAssignmentsVMList[index].AssignmentContent).GetMouseDPIModel.IsXYSensitivity;
                                mapping1.InterDeviceGroup.SensitivityGroup.X = Convert.ToUInt32(((InterDevice)ButtonAssignmentsVMList[index].AssignmentContent).GetMouseDPIModel.X); ;
                                mapping1.InterDeviceGroup.SensitivityGroup.Y = Convert.ToUInt32(((InterDevice)ButtonAssignmentsVMList[index].AssignmentContent).GetMouseDPIModel.Y);
                            }
                            else if (((InterdeviceModel)getSetObjIBaseModel[index]).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.HighSensitivity).ToUpper())
                            {
                                mapping1.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.HighSensitivity;// Enhanced
                            }
                            else if (((InterdeviceModel)getSetObjIBaseModel[index]).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.LowSensitivity).ToUpper())
                            {
                                mapping1.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.LowSensitivity;
                            }
                            else if (((InterdeviceModel)getSetObjIBaseModel[index]).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.NormalSensitivity).ToUpper())
                            {
                                mapping1.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.NormalSensitivity;
                            }
                            else if (((InterdeviceModel)getSetObjIBaseModel[index]).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Precision).ToUpper())
                            {
                                mapping1.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Precision;
                            }
                            else if (((InterdeviceModel)getSetObjIBaseModel[index]).ObjSensitivityModel.SelectedType.Type.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Scroll).ToUpper())
                            {
                                mapping1.InterDeviceGroup.SensitivityGroup.SensitivityAssignment = SensitivityAssignment.Scroll;
                            }
                        }
                        else if (((InterdeviceModel)getSetObjIBaseModel[index]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                        {


                            // The keymap target is tied to the profile currently active on the
                            // selected device. When the profile controller returns null, Guid is
                            // not set here.
                            mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Keymap;
                            mapping1.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                            Profile profileLocal = objProfileControllerClient.GetActiveProfileByDeviceHandle(((InterdeviceModel)getSetObjIBaseModel[index]).SelectedDevice.Device.Handle);
                            if (profileLocal != null)
                            {
                                mapping1.InterDeviceGroup.Guid = profileLocal.ProfileId;
                            }

                            // Switch_KeyMapping records the keymap id and name, with
                            // KeymapActivationLightpac and a lightpac Guid when lightpacs switch
                            // too. The cycle actions replace KeymapGroup with a new one and set
                            // only the direction.
                            switch (((InterdeviceModel)getSetObjIBaseModel[index]).SelectedProfileAction)
                            {
                                case InterDevice_ProfileNavigationAssignment.Switch_KeyMapping:
                                    mapping1.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.KeymapActivation;
                                    mapping1.InterDeviceGroup.KeymapGroup.Id = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedKeyMappingProfile.Id;
                                    mapping1.InterDeviceGroup.KeymapGroup.Name = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedKeyMappingProfile.Name;
                                    if (((InterdeviceModel)getSetObjIBaseModel[index]).SwitchLightpacsKeymap == true)
                                    {
                                        mapping1.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.KeymapActivationLightpac;
                                        mapping1.InterDeviceGroup.KeymapGroup.LightpackGuid = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedLightPac.Guid;
                                    }
                                    // Only the switch action relabels the slot; the cycle actions
                                    // keep the previous label.
                                    objButtonModel.AssignmentList[index].AssignmentValue = "Switch Keymap " + ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedKeyMappingProfile.Name;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.Cycle_KeyMapping_Next:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Keymap;
                                    mapping1.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                                    mapping1.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.CycleKeymapNext;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.Cycle_KeyMapping_Previous:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Keymap;
                                    mapping1.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                                    mapping1.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.CycleKeymapPrevious;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.Cycle_KeyMapping_Loop:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Keymap;
                                    mapping1.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                                    mapping1.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.CycleKeymapLoop;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.Cycle_KeyMapping_Reverse:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Keymap;
                                    mapping1.InterDeviceGroup.KeymapGroup = new KeymapGroup();
                                    mapping1.InterDeviceGroup.KeymapGroup.KeymapAssignmentType = KeymapAssignmentType.CycleKeymapReverse;
                                    break;

                            }
                        }
                        else if (((InterdeviceModel)getSetObjIBaseModel[index]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString() == true)
                        {

                            // Activation, Guid and ProfileGroup are set before the switch, so an
                            // action outside the listed cases still targets the selected profile.
                            // Switch_Profile sets the same values again and may change the type to
                            // ActivationLightpac.
                            mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Activation;
                            mapping1.InterDeviceGroup.Guid = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedProfile.ProfileId;
                            mapping1.InterDeviceGroup.ProfileGroup = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedProfile;

                            switch (((InterdeviceModel)getSetObjIBaseModel[index]).SelectedProfileAction)
                            {
                                case InterDevice_ProfileNavigationAssignment.Switch_Profile:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.Activation;
                                    mapping1.InterDeviceGroup.Guid = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedProfile.ProfileId;
                                    mapping1.InterDeviceGroup.ProfileGroup = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedProfile;
                                    if (((InterdeviceModel)getSetObjIBaseModel[index]).SwitchLightpacsProfile == true)
                                    {
                                        mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.ActivationLightpac;
                                        mapping1.InterDeviceGroup.LightpackGuid = ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedLightPac.Guid;
                                    }
                                    // The label is "Switch Profile " followed by the profile name.
                                    objButtonModel.AssignmentList[index].AssignmentValue = "Switch Profile " + ((InterdeviceModel)getSetObjIBaseModel[index]).SelectedProfile.Name;
                                    break;
                                // The cycle actions change the type to ProfileNavigation but keep
                                // the Guid and ProfileGroup assigned before the switch.
                                case InterDevice_ProfileNavigationAssignment.Cycle_Next:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.ProfileNavigation;
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Next;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.Cycle_Previous:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.ProfileNavigation;
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Previous;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.Cycle_Loop:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.ProfileNavigation;
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Loop;
                                    break;
                                case InterDevice_ProfileNavigationAssignment.Cycle_Reverse:
                                    mapping1.InterDeviceGroup.InterDeviceType = InterDeviceType.ProfileNavigation;
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup = new ProfileNavigationGroup();
                                    mapping1.InterDeviceGroup.ProfileNavigationGroup.ProfileNavigationAssignment = ProfileNavigationAssignment.Reverse;
                                    break;
                            }

                        }



                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(MacrosConfigrationModel))
                    {
                        // Macros update only the mapping: the slot's AssignmentList entry and
                        // IsMapped stay as they were, and this branch makes no
                        // UpdateAssignmentBinding call.
                        MacrosConfigrationModel _macroConfigrationModel = getSetObjIBaseModel[index] as MacrosConfigrationModel;

                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.MacroHotKey;
                        mapping1.MacroGroup = new MacroGroup();
                        // The macro is referenced by its Guid, and RepeatCount is stored for every
                        // playback option, not only RepeatCount.
                        mapping1.MacroGroup.Id = _macroConfigrationModel.SelectedMacro.Guid;
                        mapping1.MacroGroup.RepeatCount = _macroConfigrationModel.RepeatCount;
                        // The playback option is chosen by exact comparison with localized option
                        // names; an unmatched option leaves MacroPlaybackOption at the new
                        // MacroGroup's default.
                        if (_macroConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UntilKeyUpOption))
                        {
                            mapping1.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.UntilKeyUp;
                        }
                        else if (_macroConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.ContinuousOption))
                        {
                            mapping1.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.Continuous;
                        }
                        else if (_macroConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.RepeatCountOption))
                        {
                            mapping1.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.RepeatCount;
                        }
                        else if (_macroConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UntilKeyDownOption))
                        {
                            mapping1.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.UntilKeyDown;
                        }

                        else if (_macroConfigrationModel.SelectedPlybackOption.Option == UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.RepeatWhileHeldOption))
                        {
                            mapping1.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.RepeatWhileHeld;
                        }
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(LaunchProgramsModel))
                    {

                        // The label shows the program path or the website address, whichever
                        // option is selected and non-empty; otherwise the previous label stays.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.LaunchPrograms);
                        objButtonModel.IsMapped = true;
                        if (((LaunchProgramsModel)getSetObjIBaseModel[index]).SelectedProgram == true)
                        {
                            if (((LaunchProgramsModel)getSetObjIBaseModel[index]).ProgramPath != "")
                            {
                                objButtonModel.AssignmentList[index].AssignmentValue = ((LaunchProgramsModel)getSetObjIBaseModel[index]).ProgramPath;
                            }
                        }
                        else if (((LaunchProgramsModel)getSetObjIBaseModel[index]).SelectedWebsite == true)
                        {
                            if (((LaunchProgramsModel)getSetObjIBaseModel[index]).SiteAddress != "")
                            {
                                objButtonModel.AssignmentList[index].AssignmentValue = ((LaunchProgramsModel)getSetObjIBaseModel[index]).SiteAddress;
                            }
                        }
                        UpdateAssignmentBinding(objButtonModel);

                        // Must run before LaunchGroup is replaced below. An empty FileName is
                        // seeded from the path already in mapping1, so an unchanged program keeps
                        // its stored path.
                        if (((LaunchProgramsModel)getSetObjIBaseModel[index]).FileName == null || ((LaunchProgramsModel)getSetObjIBaseModel[index]).FileName == "")
                        {
                            ((LaunchProgramsModel)getSetObjIBaseModel[index]).FileName = mapping1.LaunchGroup.Path;
                        }

                        DisableCancelSaveButton();
                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.Launch;
                        // Each save creates a new LaunchGroup with a new Id.
                        mapping1.LaunchGroup = new LaunchGroup();
                        mapping1.LaunchGroup.Id = Guid.NewGuid();
                        // For programs, Path is set from FileName rather than ProgramPath, and
                        // only when ProgramPath is non-empty; Url is cleared. For websites only
                        // Url is set, and Path is cleared.
                        if (((LaunchProgramsModel)getSetObjIBaseModel[index]).SelectedProgram == true)
                        {
                            if (((LaunchProgramsModel)getSetObjIBaseModel[index]).ProgramPath != "")
                            {
                                mapping1.LaunchGroup.Path = ((LaunchProgramsModel)getSetObjIBaseModel[index]).FileName;
                            }
                            mapping1.LaunchGroup.Url = string.Empty;
                        }
                        else if (((LaunchProgramsModel)getSetObjIBaseModel[index]).SelectedWebsite == true)
                        {
                            if (((LaunchProgramsModel)getSetObjIBaseModel[index]).SiteAddress != "")
                            {
                                mapping1.LaunchGroup.Url = ((LaunchProgramsModel)getSetObjIBaseModel[index]).SiteAddress;
                            }
                            mapping1.LaunchGroup.Path = string.Empty;
                        }
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(DialMultiFunctionModel))
                    {
                        // The dial function list is indexed by SelectedFunction.Id and then
                        // narrowed to the entry whose DialType matches this button's dial type.
                        var _dialMultiFunction = (DialMultiFunctionModel)getSetObjIBaseModel[index];
                        List<IDialMultiFunctionModel> dialMultiFunction = _dialMultiFunction.DialMultiFunctionsDetails[_dialMultiFunction.SelectedFunction.Id];
                        var mmObjBaseModel = dialMultiFunction.Where(p => p.DialType == UtilityFunctions.GetDialType(objButtonModel.ButtonKey)).FirstOrDefault();
                        // The matching entry supplies the assignment type, label and MappingGroup.
                        // The mapping group object is built by the entry's GetGroupType and then
                        // given the entry's DialAssignment.
                        if (mmObjBaseModel != null)
                        {
                            objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(mmObjBaseModel.AssignmentType);
                            objButtonModel.IsMapped = true;
                            objButtonModel.AssignmentList[index].AssignmentValue = mmObjBaseModel.DialFunctionName;
                            UpdateAssignmentBinding(objButtonModel);
                            mapping1.IsDefault = false;
                            mapping1.MappingGroup = mmObjBaseModel.MappingGroup;
                            if (mmObjBaseModel is MultiMediaFunctionMappingDetails)
                            {
                                var multiMediaFunctionMappingDetails = (mmObjBaseModel as MultiMediaFunctionMappingDetails);

                                switch (multiMediaFunctionMappingDetails.DialAssignment)
                                {
                                    // Volume up, volume down and mute on a dial are stored with
                                    // IsDefault true, which also counts toward the all-default
                                    // check after the loop.
                                    case MultimediaAssignment.VolumeDown:
                                    case MultimediaAssignment.VoulmeUp:
                                    case MultimediaAssignment.Mute:
                                        mapping1.IsDefault = true;
                                        break;
                                    default: break;
                                }
                                mapping1.MultimediaGroup = multiMediaFunctionMappingDetails.GetGroupType();
                                mapping1.MultimediaGroup.MultimediaAssignment = multiMediaFunctionMappingDetails.DialAssignment;

                            }
                            else if (mmObjBaseModel is MouseFunctionMappingDetails)
                            {
                                // Mouse dial entries fill MouseGroup the same way.
                                var multiMediaFunctionMappingDetails = (mmObjBaseModel as MouseFunctionMappingDetails);
                                mapping1.MouseGroup = multiMediaFunctionMappingDetails.GetGroupType();
                                mapping1.MouseGroup.MouseAssignment = multiMediaFunctionMappingDetails.DialAssignment;

                            }
                            else if (mmObjBaseModel is WindowsShortcutFunctionMappingDetails)
                            {
                                // Windows shortcut dial entries fill WindowsShortcutGroup.
                                var windowsShortcutFunctionMappingDetails = (mmObjBaseModel as WindowsShortcutFunctionMappingDetails);
                                mapping1.WindowsShortcutGroup = windowsShortcutFunctionMappingDetails.GetGroupType();
                                mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = windowsShortcutFunctionMappingDetails.DialAssignment;

                            }
                            else if (mmObjBaseModel is BrightnessFunctionMappingDetails)
                            {
                                // Brightness dial entries fill LightingGroup.
                                var brightnessFunctionMappingDetails = (mmObjBaseModel as BrightnessFunctionMappingDetails);
                                mapping1.LightingGroup = brightnessFunctionMappingDetails.GetGroupType();
                                mapping1.LightingGroup.LightingAssignment = brightnessFunctionMappingDetails.DialAssignment;
                            }

                        }
                        else
                        {
                            // No entry for this dial type: key status is reloaded for the current
                            // mode and the whole save stops. No mapping for this button is sent,
                            // and the busy animation and processing-profile id are not cleared
                            // here.
                            if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                            {
                                LoadKeysStatus(true);
                            }
                            else
                            {
                                LoadKeysStatus(false);
                            }
                            return;
                        }


                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(MultimediaModel))
                    {
                        // Matching trims the function text and compares it ignoring case, using
                        // the invariant culture, with each localized multimedia name.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Multimedia);
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = ((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function;
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.MultimediaFunction;
                        mapping1.MultimediaGroup = new MultimediaGroup();
                        if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.VolumeUp), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.VoulmeUp;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.VolumeDown), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.VolumeDown;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Next), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.TrackNext;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Previous), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.TrackPrevious;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Pause), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Pause;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Stop), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Stop;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Mute), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Mute;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.AudioEnable_Disable), StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Audio enable/disable toggles against the value held by the
                            // MultimediaGroup just created: Disable becomes Enable, and any other
                            // value becomes Disable.
                            if (mapping1.MultimediaGroup != null)
                            {
                                if (mapping1.MultimediaGroup.MultimediaAssignment == MultimediaAssignment.Disable)
                                {
                                    mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Enable;
                                }
                                else
                                {
                                    mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Disable;
                                }
                            }
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.PlayPause), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.PlayOrPause;
                        }
                        else if (((MultimediaModel)getSetObjIBaseModel[index]).SelectedFunction.Function.Trim().Equals(UtilityFunctions.GetLocalizedValue(MultimediaAssignmentType.Eep), StringComparison.InvariantCultureIgnoreCase))
                        {
                            mapping1.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Eep;
                        }
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(Windows8CharmsModel))
                    {
                        //Enable Charms Model  Mappings for UP

                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Windows8Charms);
                        // Charm names are trimmed and compared case-sensitively. The checks are
                        // independent ifs, so if several localized names are equal the last match
                        // wins; no match leaves the group's default.
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = ((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name;
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.Windows8Charms;
                        mapping1.Windows8CharmsGroup = new Windows8CharmsGroup();
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Search))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Search;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Share))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Share;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Devices))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Devices;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Settings))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Settings;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.Connect))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Connect;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.PrivateMode))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.PrivateMode;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.OpenWindowsSwitchingMenu))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.OpenWindowsSwitchingMenu;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.OpenWindowsSwitchingMenuOnLeft))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.OpenWindowsSwitchingMenuOnLeft;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.OpenWindowsSwitchingMenuOnRight))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.OpenWindowsSwitchingMenuOnRight;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.StartMenu))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.StartMenu;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.AppCommands))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.AppCommands;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.SwitchApps))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.SwitchApps;
                        }
                        if (((Windows8CharmsModel)getSetObjIBaseModel[index]).SelectedCharm.Name.Trim() == UtilityFunctions.GetLocalizedValue(Windows8CharmsAssignmentType.CloseApp))
                        {
                            mapping1.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.CloseApp;
                        }
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(WindowsShortcutsModel))
                    {
                        //Enable Charms WindowsShortcuts Model  Mappings for UP

                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.WindowsShortcuts);
                        // Shortcut text is trimmed and upper-cased before comparison with each
                        // upper-cased localized name. The first match wins, and no match leaves
                        // the new group's default.
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = ((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut;
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.WindowsShortcuts;
                        mapping1.WindowsShortcutGroup = new WindowsShortcutGroup();
                        if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.AccessBrowserBackButton).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Back; // Init Specific MappingGroupTye and AssignmentGroup
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.AccessBrowserForwardButton).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Forward;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.AppsKeyMenu).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.AppsKeyMenu;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.BrowserSearch).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.BrowserSearch;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.BrowserHome).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.BrowserHome;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.BrowserRefresh).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Refresh;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.CalculatorApplication).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.CalculatorApplication;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ClosedCurrentWindow).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Close;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.CloseMenusOrDialog).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.CloseMenusOrDialog;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Copy).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Copy;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.CapsLock).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.CapsLock;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Cut).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Cut;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.CycleThroughAllOpenWindows).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.CycleThroughAllOpenWindows;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.DecreaseBrightness).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.DecreaseBrightness;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.DisplaySwitchingMenu).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.DisplaySwitchingMenu;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.DuplicateDesktop).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.DuplicateDesktop;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ExtendDesktop).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.ExtendDesktop;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ExternalDisplayOnly).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.ExternalDisplayOnly;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Find).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Find;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.Help).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Help;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.IncreaseBrightness).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.IncreaseBrightness;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.ItemProperties).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.ItemProperties;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.LockWindows).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.LockWindows;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.MagnifyZoomIn).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.MagnifyZoomIn;
                        }
                        else if (((WindowsShortcutsModel)getSetObjIBaseModel[index]).SelectedShortcut.Shourtcut.Trim().ToUpper() == UtilityFunctions.GetLocalizedValue(WindowsShortcutAssignmentType.MagnifyZoomOut).ToUpper())
                        {
                            mapping1.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.MagnifyZoomOut;
                        }
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(DisableModel))
                    {
                        // Disable marks the button both mapped and disabled.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.Disable);
                        objButtonModel.IsMapped = true;
                        objButtonModel.IsDisabled = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = UtilityFunctions.GetLocalizedValue(DisableAssignmentType.Disable);
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.Disable;
                    }
                    else if (getSetObjIBaseModel[index].GetType() == typeof(HypershiftModel))
                    {
                        // Choosing HyperShift here only stores the HyperShift group; pairing it
                        // with the key's HyperShift-layer entry happens after the mapping is sent.
                        objButtonModel.AssignmentList[index].Assignment = UtilityFunctions.GetStringValue(AssignmentType.HyperShift);
                        objButtonModel.IsMapped = true;
                        objButtonModel.AssignmentList[index].AssignmentValue = UtilityFunctions.GetStringValue(HyperShiftAssignmentType.HyperShift);
                        UpdateAssignmentBinding(objButtonModel);
                        mapping1.IsDefault = false;
                        mapping1.MappingGroup = MappingGroup.HyperShift;
                    }

                    // The dirty-changes popup is closed for each processed slot.
                    if (popButtonAssignmentDirtyChanges != null)
                    {
                        popButtonAssignmentDirtyChanges.IsOpen = false;
                    }
                    // The other assignment models are copied into oldButtonActionBaseModel as the
                    // new baseline. Keyboard and mouse models are left out because their branches
                    // updated the snapshot field by field.
                    if (getSetObjIBaseModel[index].GetType() != typeof(KeyboardFunctionModel) && getSetObjIBaseModel[index].GetType() != typeof(MouseFunctionModel))
                    {
                        oldButtonActionBaseModel[index] = getSetObjIBaseModel[index].Copy();
                    }
                    // Every slot mapping goes to the HyperShift layer in dual mode and to the
                    // normal layer otherwise.
                    if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                    {
                        mapping1.IsHyperShift = true;
                    }
                    else
                    {
                        mapping1.IsHyperShift = false;
                    }
                    // For DKM keys the latest processed slot mapping becomes the main mapping. For
                    // other keys CalculateActuation adjusts the wrapper for this slot before the
                    // slot mapping is appended as the next actuation level.
                    if (ButtonAssignmentHelper.IsDKMKeys(objButtonModel, _keysofNotSupportedForTurbo))
                    {
                        objMain = mapping1;
                    }
                    else
                    {
                        CalculateActuation(objMain, objButtonModel, index);
                        objMain.ActuationMappingList.Add(mapping1);
                    }

                }





                // The main mapping gets the same layer flag as its slot mappings.
                if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                {
                    objMain.IsHyperShift = true;
                }
                else
                {
                    objMain.IsHyperShift = false;
                }
                // The envelope carries exactly one mapping: the key being saved.
                objMapping.MappingList.Add(objMain); // set the Mapping group other than default value changing

                // The busy animation and processing-profile id are cleared only when every
                // actuation entry is default (All on an empty list is true). Otherwise both stay
                // as set at the start, since this method clears them nowhere else.
                if (objMain.ActuationMappingList.All(p => p.IsDefault))
                {
                    if (customizeTabBusyAnimation != null)
                    {
                        customizeTabBusyAnimation.Visibility = Visibility.Collapsed;
                    }
                    UtilityFunctions.OBMProcessingProfilesIds.Remove(objMayaMiniAnalogVM.SelectedProfile.DeviceProfile.ProfileId);
                }

                #region whenNoMapKeyForProfile


                // Sends the new mapping, then reloads the cached list for the current device so
                // the HyperShift lookups below see the stored state, including the entry just
                // saved.
                objMappingClient.Set(objMapping);

                objKeyMappingList = objMappingClient.GetByDeviceHandle(((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);
                #endregion
                #region to set Hypershift Button to none after using the HypershiftButton for some other Assignment
                // Outside dual mode, when the button's first assignment model is HyperShift, the
                // key's HyperShift-layer entry is restored to its default key. Special buttons are
                // found by DKMInput and set to Disable; other buttons are matched by MouseInput
                // against the HID and set to KeyboardFunction.
                if ( objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode == false && objButtonModel.ButtonAssignmentModelList != null && objButtonModel.ButtonAssignmentModelList[0].GetType() == typeof(HypershiftModel))
                {
                    IEnumerable<Mapping> objMappinglocal = new System.Collections.Generic.List<Mapping>();
                    if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MouseDPI))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.CombinedDpiKey) && p.IsHyperShift == true);
                        // Each FirstOrDefault call runs the query again. It keeps returning the
                        // same entry because the changes below touch neither the input fields the
                        // filter tests nor IsHyperShift, which stays true.
                        objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.Disable;

                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MouseRatchet))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.CombinedScrollWheel) && p.IsHyperShift == true);
                        objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.Disable;
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.CPI))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.DpiKey2) && p.IsHyperShift == true);
                        objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.Disable;
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Button6))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ThumbKey4) && p.IsHyperShift == true);
                        objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.Disable;
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Button7))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ThumbKey5) && p.IsHyperShift == true);
                        objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.Disable;
                    }
                    else
                    {

                        // Convert.ToUInt16 parses the HID string as a 16-bit value for the
                        // comparison with MouseInput.
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.MouseInput == Convert.ToUInt16(objButtonModel.HID) && p.IsHyperShift == true);
                        objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.KeyboardFunction;
                    }


                   
                    // The default key comes from the _defaultMappings entry that IsSameKey
                    // matches; with no such entry the ?. leaves KeyGroup null. DKM keys reset the
                    // entry itself, other keys its first actuation entry, which must exist.
                    if (ButtonAssignmentHelper.IsDKMKeys(objButtonModel, _keysofNotSupportedForTurbo))
                    {
                        Mapping defaultKeyHyperShiftMapping = _defaultMappings.MappingList.FirstOrDefault(p => p.IsSameKey(objMappinglocal.FirstOrDefault()));

                        objMappinglocal.FirstOrDefault().KeyGroup = defaultKeyHyperShiftMapping?.KeyGroup;

                        objMappinglocal.FirstOrDefault().IsDefault = true;
                        objMappinglocal.FirstOrDefault().IsHyperShift = true;
                    }
                    else
                    {
                        Mapping defaultKeyHyperShiftMapping = _defaultMappings.MappingList.FirstOrDefault(p => p.IsSameKey(objMappinglocal.FirstOrDefault()));

                        objMappinglocal.FirstOrDefault().ActuationMappingList[0].KeyGroup = defaultKeyHyperShiftMapping?.ActuationMappingList[0].KeyGroup;
                        objMappinglocal.FirstOrDefault().ActuationMappingList[0].IsDefault = true;
                        objMappinglocal.FirstOrDefault().ActuationMappingList[0].IsHyperShift = true;
                    }
                    // Only the restored HyperShift entry is sent, and the cache is reloaded
                    // afterwards.
                    Mappings objMappingsForHypershiftButton = new Mappings();
                    objMappingsForHypershiftButton.Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                    objMappingsForHypershiftButton.Profile = objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile;
                    objMappingsForHypershiftButton.MappingList.Add(objMappinglocal.FirstOrDefault());
                    objMappingClient.Set(objMappingsForHypershiftButton);
                    objKeyMappingList = objMappingClient.GetByDeviceHandle(((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);
                }
                #endregion

                // Detects whether the new assignment is itself HyperShift: DKM keys check the main
                // mapping, others its first actuation entry, which exists only if at least one
                // slot was appended.
                Boolean isHypershift = false;
                if (ButtonAssignmentHelper.IsDKMKeys(objButtonModel, _keysofNotSupportedForTurbo))
                {
                    isHypershift = objMain.MappingGroup == MappingGroup.HyperShift;
                }
                else
                {
                    isHypershift = objMain.ActuationMappingList[0].MappingGroup == MappingGroup.HyperShift;
                }
                // Outside dual mode, a HyperShift assignment must also appear on the HyperShift
                // layer of the same key. That entry is found with the same key rules as the
                // restore block above.
                if (!objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode && isHypershift)
                {
                    IEnumerable<Mapping> objMappinglocal = new System.Collections.Generic.List<Mapping>();
                    if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MouseDPI))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.CombinedDpiKey) && p.IsHyperShift == true);
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.MouseRatchet))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.CombinedScrollWheel) && p.IsHyperShift == true);
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.CPI))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.DpiKey2) && p.IsHyperShift == true);
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Button6))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ThumbKey4) && p.IsHyperShift == true);
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.Button7))
                    {
                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.DKMInput.ToString() == UtilityFunctions.GetStringValue(HardwareKeyType.ThumbKey5) && p.IsHyperShift == true);
                    }
                    else
                    {

                        objMappinglocal = objKeyMappingList.MappingList.Where(p => p.MouseInput == Convert.ToUInt16(objButtonModel.HID) && p.IsHyperShift == true);
                    }
                    // No HyperShift-layer entry yet: the saved mapping is flagged as HyperShift
                    // and the whole envelope is sent a second time. DKM keys flag the main
                    // mapping, other keys only the first actuation entry.
                    if (objMappinglocal.Count() == 0)
                    {
                        if (ButtonAssignmentHelper.IsDKMKeys(objButtonModel, _keysofNotSupportedForTurbo))
                        {
                            objMain.IsHyperShift = true;
                        }
                        else
                        {
                            objMain.ActuationMappingList[0].IsHyperShift = true;
                        }

                        objMappingClient.Set(objMapping);
                        objKeyMappingList = objMappingClient.GetByDeviceHandle(((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);
                    }
                    else
                    {
                        // An entry already exists: it becomes a non-default HyperShift mapping and
                        // is sent on its own. Both paths reload the cache afterwards.
                        if (ButtonAssignmentHelper.IsDKMKeys(objButtonModel, _keysofNotSupportedForTurbo))
                        {
                            objMappinglocal.FirstOrDefault().IsDefault = false;
                            objMappinglocal.FirstOrDefault().MappingGroup = MappingGroup.HyperShift;
                        }
                        else
                        {
                            objMappinglocal.FirstOrDefault().ActuationMappingList[0].IsDefault = false;
                            objMappinglocal.FirstOrDefault().ActuationMappingList[0].MappingGroup = MappingGroup.HyperShift;
                        }
                        Mappings objMappingsToCleardHyperShiftAssignment = new Mappings();
                        objMappingsToCleardHyperShiftAssignment.Device = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                        objMappingsToCleardHyperShiftAssignment.Profile = objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile;
                        objMappingsToCleardHyperShiftAssignment.MappingList.Add(objMappinglocal.FirstOrDefault());
                        objMappingClient.Set(objMappingsToCleardHyperShiftAssignment);
                        objKeyMappingList = objMappingClient.GetByDeviceHandle(((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);
                    }

                }

                // Key status is reloaded for the current mode on every path that reaches the end
                // of the normal mapping.
                if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                {
                    LoadKeysStatus(true);
                }
                else
                {
                    LoadKeysStatus(false);
                }

                // A final UpdateAssignmentBinding for the button; the SwitchProfile, InterDevice
                // and macro branches make no such call themselves.
                UpdateAssignmentBinding(objButtonModel);
            }


            #endregion
        }
    }
}
