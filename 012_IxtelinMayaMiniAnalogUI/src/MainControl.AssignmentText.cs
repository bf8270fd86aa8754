/*
 * Converts the editable assignment models held in getSetObjIBaseModel into mapping data, decides
 * whether they differ from a saved ButtonModel, and builds the short label shown for a Mapping.
 * The models are addressed by slot index, and that same index selects the matching entry in
 * ButtonModel.AssignmentList, so the two lists must stay aligned and be at least as long as
 * ButtonAssignmentsVMList. Joystick button choices arrive as two-digit code strings and are
 * translated into JoystickButtonAssignment values, with every axis and movement field reset to
 * Invalid. Label text comes from localized lookups, application resources or fixed English
 * strings, depending on the mapping group.
 */
using System;
using System.Windows.Controls;
using Rzr = Synapse3.Macros.Common.Utilities;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonVMs;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.CommonVMs.Customize;
using System.Windows;
using Contract.MappingsLib;
using System.Globalization;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Writes the button chosen in the JoystickModel at mappingIndex into
        /// objMapping.JoystickGroup. The slot must hold a JoystickModel, or the cast throws
        /// InvalidCastException, and objMapping.JoystickGroup must be non-null. A code outside "01"
        /// to "24" leaves JoystickButtonAssignment at whatever value it already held, but the axis
        /// fields below are still cleared.
        /// </summary>
        private void SetJoyStickButtonModeProperties(Contract.MappingsLib.Mapping objMapping, int mappingIndex)
        {
            // The Function code is trimmed before each comparison, so " 03 " matches "03" and
            // yields Right. Codes 01 to 04 are the four straight directions and 05 to 08 are the
            // diagonals. Codes 09 to 24 map in order to Button1 through Button16, so code n gives
            // Button(n − 8); for example, "12" gives Button4.
            if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "01")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Left;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "02")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Down;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "03")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Right;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "04")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Up;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "05")
            {
                // The diagonal codes run UpLeft, UpRight, DownLeft, DownRight, which is a
                // different order from the straight codes (Left, Down, Right, Up). Any edit to the
                // table must keep this order.
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.UpLeft;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "06")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.UpRight;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "07")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.DownLeft;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "08")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.DownRight;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "09")
            {
                // Codes 09 to 24 are a continuous run, so any new button code slots in after "24"
                // and shifts nothing before it.
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button1;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "10")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button2;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "11")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button3;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "12")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button4;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "13")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button5;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "14")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button6;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "15")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button7;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "16")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button8;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "17")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button9;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "18")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button10;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "19")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button11;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "20")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button12;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "21")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button13;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "22")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button14;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "23")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button15;
            }
            else if (((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction.Function.Trim() == "24")
            {
                objMapping.JoystickGroup.JoystickButtonAssignment = JoystickButtonAssignment.Button16;
            }

            // This step runs for every code, matched or not. All three axis and movement pairs are
            // set to Invalid, so no axis or movement value from before the call stays on the
            // mapping.
            objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis = JoysticAxis.Invalid;
            objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement = JoysticMovement.Invalid;
            objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis2 = JoysticAxis.Invalid;
            objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement2 = JoysticMovement.Invalid;
            objMapping.JoystickGroup.JoystickAxisAssignment.JoysticAxis3 = JoysticAxis.Invalid;
            objMapping.JoystickGroup.JoystickAxisAssignment.JoysticMovement3 = JoysticMovement.Invalid;
        }

        /// <summary>
        /// Returns true as soon as any slot's editable model differs from what objButton records
        /// for that slot. Returns false when no slot differs or when objButton is null. Each index
        /// reads both getSetObjIBaseModel[i] and objButton.AssignmentList[i], so both must have at
        /// least ButtonAssignmentsVMList.Count entries.
        /// </summary>
        private bool ValidateChangeInAssignment(ButtonModel objButton)
        {
            // Stays false unless a branch below finds a difference. Once set, it ends the loop
            // through the break at the bottom.
            bool isChange = false;

            for (int i = 0; i < ButtonAssignmentsVMList.Count; i++)
            {
                // A null objButton skips every check, so the method returns false. A null model
                // skips only its own slot.
                if (objButton != null && getSetObjIBaseModel[i] != null)
                {
                    // Types are matched by exact runtime type, so a subclass of any listed model
                    // matches no branch and reads as unchanged. For DefaultModel, two things must
                    // match: the stored Assignment against the model's full type name, and the
                    // stored value against DefaultKey.
                    if (getSetObjIBaseModel[i].GetType() == typeof(DefaultModel))
                    {
                        if (objButton.AssignmentList[i].Assignment != getSetObjIBaseModel[i].GetType().ToString())
                        {
                            isChange = true;
                        }
                        if (objButton.AssignmentList[i].AssignmentValue != ((DefaultModel)getSetObjIBaseModel[i]).DefaultKey)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(MouseFunctionModel))
                    {
                        // Mouse and keyboard models count as changed whenever they are present,
                        // without any comparison.
                        isChange = true;
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(KeyboardFunctionModel))
                    {
                        isChange = true;
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(InterdeviceModel))
                    {
                        // Only a selected profile whose name differs from the stored value counts
                        // as a change. With no profile selected, the slot reads as unchanged.
                        if (((InterdeviceModel)getSetObjIBaseModel[i]).SelectedProfile != null &&
                            objButton.AssignmentList[i].AssignmentValue != ((InterdeviceModel)getSetObjIBaseModel[i]).SelectedProfile.Name)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(SensitivityModel))
                    {
                        // As with DefaultModel, both the type name and SelectedType.Type must
                        // match the stored entry.
                        if (objButton.AssignmentList[i].Assignment != getSetObjIBaseModel[i].GetType().ToString())
                        {
                            isChange = true;
                        }
                        if (objButton.AssignmentList[i].AssignmentValue != ((SensitivityModel)getSetObjIBaseModel[i]).SelectedType.Type)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(SwitchProfileModel))
                    {

                        // The stored value is compared with the localized form of
                        // SelectedProfileAction, not its raw value.
                        if (objButton.AssignmentList[i].AssignmentValue != UtilityFunctions.GetLocalizedValue(((SwitchProfileModel)getSetObjIBaseModel[i]).SelectedProfileAction))
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(MacrosConfigrationModel))
                    {
                        // Any selected macro counts as a change, whatever the stored value. With
                        // no selection, the slot reads as unchanged.
                        if (((MacrosConfigrationModel)getSetObjIBaseModel[i]).SelectedMacro != null)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(SwitchLightingModel))
                    {
                        // Lightpac and brightness slots follow the profile pattern: a null
                        // selection reads as unchanged, and only a differing name or function
                        // counts as a change.
                        if (((SwitchLightingModel)getSetObjIBaseModel[i]).SelectedLightpac != null &&
                            objButton.AssignmentList[i].AssignmentValue != ((SwitchLightingModel)getSetObjIBaseModel[i]).SelectedLightpac.Name)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(LightingBrightnessModel))
                    {
                        if (((LightingBrightnessModel)getSetObjIBaseModel[i]).SelectedLightingAssignment != null
                            && objButton.AssignmentList[i].AssignmentValue != ((LightingBrightnessModel)getSetObjIBaseModel[i]).SelectedLightingAssignment.Function)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(LaunchProgramsModel))
                    {
                        // The two tests are joined with OR, so the slot reads as unchanged only
                        // when the stored value equals both ProgramPath and SiteAddress.
                        if (objButton.AssignmentList[i].AssignmentValue != ((LaunchProgramsModel)getSetObjIBaseModel[i]).ProgramPath
                            || objButton.AssignmentList[i].AssignmentValue != ((LaunchProgramsModel)getSetObjIBaseModel[i]).SiteAddress)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(MultimediaModel))
                    {
                        // The multimedia, dial, charm and shortcut branches read their selection
                        // without a null check, so each expects a selection to exist; otherwise a
                        // NullReferenceException is thrown.
                        if (objButton.AssignmentList[i].AssignmentValue != ((MultimediaModel)getSetObjIBaseModel[i]).SelectedFunction.Function)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(DialMultiFunctionModel))
                    {
                        if (objButton.AssignmentList[i].AssignmentValue != ((DialMultiFunctionModel)getSetObjIBaseModel[i]).SelectedFunction.Function)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(Windows8CharmsModel))
                    {
                        if (objButton.AssignmentList[i].AssignmentValue != ((Windows8CharmsModel)getSetObjIBaseModel[i]).SelectedCharm.Name)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(WindowsShortcutsModel))
                    {
                        if (objButton.AssignmentList[i].AssignmentValue != ((WindowsShortcutsModel)getSetObjIBaseModel[i]).SelectedShortcut.Shourtcut)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(JoystickModel))
                    {
                        // Joystick slots, like mouse and keyboard ones, always count as changed.
                        isChange = true;
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(ControllerAssignmentModel))
                    {
                        // A controller slot counts as changed whenever its selection is anything
                        // other than ControllerAssignmentType.Invalid, compared by integer value.
                        if ((int)((ControllerAssignmentModel)getSetObjIBaseModel[i]).SelectedControllerAssignment != (int)ControllerAssignmentType.Invalid)
                        {
                            isChange = true;
                        }
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(DisableModel))
                    {
                        // Disable, text and Hypershift slots also count as changed
                        // unconditionally. A model type not listed in this chain reads as
                        // unchanged.
                        isChange = true;
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(TextFunctionModel))
                    {
                        isChange = true;
                    }
                    else if (getSetObjIBaseModel[i].GetType() == typeof(HypershiftModel))
                    {
                        isChange = true;
                    }
                }
                // Stops at the first changed slot, since one is enough for a true result; later
                // slots are not inspected.
                if (isChange) break;
            }
            return isChange;
        }

        /// <summary>
        /// Refreshes the customize view's assignment binding through
        /// m_MayaMiniAnalogCustomizeViewControl. Any exception from the refresh is caught and
        /// dropped, so the caller carries on and gets no signal that the refresh failed.
        /// </summary>
        private void UpdateAssignmentBinding(ButtonModel objButtonModel)
        {
            try
            {
                m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds the label shown for a mapping, choosing the text by MappingGroup. The result is
        /// an empty string for a null item, a null group object, the Gamepad group, both
        /// performance-mode groups, and any group not listed. Enum-valued groups go through
        /// GetLocalizedValue, names, ids and text are used as they stand, and a few groups return
        /// fixed English strings.
        /// </summary>
        public string GetAssignmentText(Mapping item)
        {
            string scrollingdisplaystring = string.Empty;
            if (item == null)
                return scrollingdisplaystring;
            // The TextInfo follows the application's configured culture rather than the thread
            // culture, and useUserOverride false makes it ignore the user's custom regional
            // settings. It is only used to title-case the toggle and backlight labels below.
            TextInfo objTextInfo = new CultureInfo(ApplicationSetting.GetApplicationSettingInstance().CurrentCulture, false).TextInfo;
            switch (item.MappingGroup)
            {
                case MappingGroup.Invalid:
                    // Invalid and Disabled groups return fixed English text, not localized
                    // strings.
                    scrollingdisplaystring = "Invalid Assigment";
                    break;
                case MappingGroup.Disabled:
                    scrollingdisplaystring = "Disabled";
                    break;
                case MappingGroup.Mouse:
                    if (item.MouseGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.MouseGroup.MouseAssignment);
                    }
                    break;
                case MappingGroup.Key:
                    if (item.KeyGroup != null)
                    {
                        // Key labels are the modifier name, a space, and the key helper's text for
                        // the whole mapping.
                        scrollingdisplaystring = Rzr.RzKeyConverter.GetRzModifierName((int)item.KeyGroup.KeyAssignment.Modifier);
                        scrollingdisplaystring = scrollingdisplaystring + " " + _keyHelper.GetAssignmentText(item);
                        // Because the space is always added, the result is whitespace only when
                        // both parts are empty; for example, an empty modifier plus empty key text
                        // gives " ". The method then returns the label of the first actuation
                        // mapping instead, so ActuationMappingList must have at least one entry.
                        // That entry goes through the same rules, including this fallback.
                        if (string.IsNullOrWhiteSpace(scrollingdisplaystring))
                        {
                            item = item.ActuationMappingList[0];
                            return GetAssignmentText(item);
                        }
                    }
                    break;
                case MappingGroup.Sensitivity:
                    if (item.SensitivityGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.SensitivityGroup.SensitivityAssignment);
                    }
                    break;
                case MappingGroup.Macro:
                    if (item.MacroGroup != null)
                    {
                        // Concatenating with "" turns the macro id into its string form for
                        // display.
                        scrollingdisplaystring = item.MacroGroup.Id + "";
                    }
                    break;
                case MappingGroup.Profile:
                    if (item.ProfileGroup != null)
                    {
                        scrollingdisplaystring = item.ProfileGroup.Name;
                    }
                    break;
                case MappingGroup.Launch:
                    // Launch mappings show a fixed label, not the program path or address.
                    scrollingdisplaystring = "Launch Program";
                    break;
                case MappingGroup.InterDeviceMapping:
                    if (item.InterDeviceGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.InterDeviceGroup.InterDeviceType);
                    }
                    break;
                case MappingGroup.Keymap:
                    if (item.KeymapGroup != null)
                    {
                        if (item.KeymapGroup.KeymapAssignmentType == KeymapAssignmentType.Keymap)
                        {
                            // Plain keymap assignments show the keymap id. Every other keymap
                            // assignment type shows the localized name of that type.
                            scrollingdisplaystring = item.KeymapGroup.Id + "";
                        }
                        else
                        {
                            scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.KeymapGroup.KeymapAssignmentType);
                        }
                    }
                    break;
                case MappingGroup.Joystick:
                    if (item.JoystickGroup != null)
                    {
                        // The label is whatever the joystick group's ToString returns.
                        scrollingdisplaystring = item.JoystickGroup + "";
                    }
                    break;
                case MappingGroup.Gamepad:
                    break;
                case MappingGroup.Multimedia:
                    if (item.MultimediaGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.MultimediaGroup.MultimediaAssignment);
                    }
                    break;
                case MappingGroup.Windows8Charms:
                    if (item.Windows8CharmsGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.Windows8CharmsGroup.Windows8CharmsAssignment);
                    }
                    break;
                case MappingGroup.WindowsShortcuts:
                    if (item.WindowsShortcutGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.WindowsShortcutGroup.WindowsShortcutAssignment);
                    }
                    break;
                case MappingGroup.TextBlock:
                    if (item.TextBlockGroup != null)
                    {
                        // Text block mappings show their stored text unchanged, which can be null
                        // if Text is null.
                        scrollingdisplaystring = item.TextBlockGroup.Text;
                    }
                    break;
                case MappingGroup.HyperShift:
                    scrollingdisplaystring = "HyperShift Key";
                    break;
                case MappingGroup.Lightpac:
                    if (item.LightpacGroup != null)
                    {
                        scrollingdisplaystring = item.LightpacGroup.Name;
                    }
                    break;
                case MappingGroup.ProfileNavigation:
                    if (item.ProfileNavigationGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.ProfileNavigationGroup.ProfileNavigationAssignment);
                    }
                    break;
                case MappingGroup.PerformanceMode:
                    break;
                case MappingGroup.PerformanceModeLegacy:
                    break;
                case MappingGroup.BrightnessLighting:
                    if (item.LightingGroup != null)
                    {
                        scrollingdisplaystring = UtilityFunctions.GetLocalizedValue(item.LightingGroup.LightingAssignment);
                    }
                    break;
                case MappingGroup.GamingMode:
                    // The resource text is lowercased before ToTitleCase because ToTitleCase
                    // leaves words that are entirely uppercase unchanged. For example, "TOGGLE
                    // MODE" would stay as it is, while "toggle mode" becomes "Toggle Mode".
                    // TryFindResource returns null for a missing key, so each of the four keys
                    // used here must exist in the application resources, or ToString throws.
                    scrollingdisplaystring = Application.Current.TryFindResource("TOGGLEGAMEMODE").ToString().ToLower();
                    scrollingdisplaystring = objTextInfo.ToTitleCase(scrollingdisplaystring);
                    break;
                case MappingGroup.MacroMode:
                    // The macro mode toggle uses the same lowercase-then-title-case step with its
                    // own resource key.
                    scrollingdisplaystring = Application.Current.TryFindResource("TOGGLEMACROMODE").ToString().ToLower();
                    scrollingdisplaystring = objTextInfo.ToTitleCase(scrollingdisplaystring);
                    break;
                case MappingGroup.BrightnessDown:
                    // The backlight down and up labels follow the same pattern, each with its own
                    // resource key.
                    scrollingdisplaystring = Application.Current.TryFindResource("BACKLIGHT-").ToString().ToLower();
                    scrollingdisplaystring = objTextInfo.ToTitleCase(scrollingdisplaystring);
                    break;
                case MappingGroup.BrightnessUp:
                    scrollingdisplaystring = Application.Current.TryFindResource("BACKLIGHT+").ToString().ToLower();
                    scrollingdisplaystring = objTextInfo.ToTitleCase(scrollingdisplaystring);
                    break;
                default:
                    // Groups not covered above get an empty label.
                    scrollingdisplaystring = string.Empty;
                    break;
            }
            return scrollingdisplaystring;
        }
    }
}
