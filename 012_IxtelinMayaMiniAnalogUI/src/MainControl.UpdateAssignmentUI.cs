/*
 * Turns a stored button assignment, given as a function-type name plus an encoded value string,
 * into the editable model for one mapping slot of this control. UpdateAssignmentUI finds the
 * branch whose localized Function_ resource text matches the choice. That branch builds the
 * matching model, parses the value string into it and stores the result of getBaseModel in
 * GetSetObjIBaseModel at the slot index. A separate copy goes into oldButtonActionBaseModel. Many
 * branches then attach a PropertyChanged handler pair selected by IsPrimaryIndex to the stored
 * model. Some also build a Mapping, and its IsValid result decides whether the slot's entry in
 * ButtonAssignmentsVMList shows the invalid-function message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Contract.Common;
using Contract.MappingsLib;
using Microsoft.Win32;
using Ixtelin.MayaMiniAnalog.UI.Helpers;
using Ixtelin.MayaMiniAnalog.UI.ViewModels;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.ButtonAssignmentBaseModel;
using Ixtelin.Synapse3.ButtonAssignmentScreenInterface;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ControllerAssignmentModel;
using Ixtelin.Synapse3.InterdeviceControl;
using Ixtelin.Synapse3.KeyboardFunctionModel;
using Ixtelin.Synapse3.KeysAssignmentModel;
using Ixtelin.Synapse3.LightingStudio;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Macro;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.MouseActions;
using Ixtelin.Synapse3.MouseFunctionModel;
using Ixtelin.Synapse3.RecordModel;
using Ixtelin.Synapse3.SaveRemappedButtonModel;
using Ixtelin.Synapse3.ViewModel;
using Ixtelin.Synapse3.ViewModels.Lighting;
using Synapse3.Macros.Common.Utilities;
using Synapse3.Macros.Common.Objects;
using Contract.MacroLib;
using System.Windows.Input;
using Contract.LightingEffectsLib;
using Contract.KeymappingsLib;
using Ixtelin.Synapse3.CommonVMs;
using Ixtelin.Synapse3.CommonResources;
using Gma.System.MouseKeyHook;


namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {

        #region Assignment Actions
        /// <summary>
        /// Rebuilds the slot at mappingIndex from cChoice, a localized function-type name, and
        /// assignment, that type's encoded value. GetSetObjIBaseModel, oldButtonActionBaseModel and
        /// ButtonAssignmentsVMList are all indexed by mappingIndex, so it must be a valid slot for
        /// each of them. An empty assignment generally leaves each model with its own defaults. The
        /// Joystick and Multimedia branches are exceptions, because they compare or upper-case the
        /// value instead of checking it for emptiness first.
        /// </summary>
        public void UpdateAssignmentUI(string cChoice, string assignment, int mappingIndex)
        {
            // Every call starts from the same baseline: the availability tag is Visible and the
            // invalid-function message is hidden. Of the branches written here, only
            // switch-profile and switch-lighting change the tag again. A branch shows the message
            // either unconditionally or when its Mapping fails IsValid.
            ButtonAssignmentsVMList[mappingIndex].CanSwitchProfilesTag = CanSwitchProfilesMessage.Visible;
            ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;
            // Both cChoice and the resource text are upper-cased, so matching ignores case.
            // cChoice must not be null, and every Function_ key must resolve, because
            // TryFindResource yields null for a missing key and ToString is then called on it. The
            // branches are tried top to bottom and the first match wins. Text that matches none of
            // them falls through to the final else.
            if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper()))
            {
                // The default model carries only the key it was given; without a value it keeps
                // whatever key its constructor chose.
                var objDefaultModel = new DefaultModel();
                if (assignment != string.Empty)
                {
                    objDefaultModel.DefaultKey = assignment;
                }

                // getBaseModel's return value, not the local object, is what gets stored. This
                // branch attaches no handler and builds no Mapping.
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objDefaultModel, mappingIndex);


                //Defect 424 - Override PropertyChanged
                oldButtonActionBaseModel[mappingIndex] = objDefaultModel.Copy() as IBaseModel;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MOUSE_FUNCTION").ToString().ToUpper()))
            {

                // The value is the function's display name, compared ignoring case under the
                // invariant culture.
                MouseFunctionModel objMouseModel = new MouseFunctionModel();
                if (assignment != string.Empty)
                {
                    // If no function matches, the model's own default selection is kept, so the
                    // Id checks further down still have a function to read.
                    objMouseModel.SelectedFunction = objMouseModel.Functions.Find(a => a.Function.Equals(assignment, StringComparison.InvariantCultureIgnoreCase)) ?? objMouseModel.SelectedFunction;
                }
                // Handlers and the snapshot are taken after storing, so the snapshot reflects the
                // selection made above rather than any later edit.
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objMouseModel, mappingIndex);

                //Defect 424 - Override PropertyChanged
                oldButtonActionBaseModel[mappingIndex] = objMouseModel.Copy() as IBaseModel;

                // IsPrimaryIndex chooses which of two handlers listens to the stored model; the
                // handler whose name ends in 1 serves every index for which IsPrimaryIndex is
                // false.
                if (IsPrimaryIndex(mappingIndex) == true)
                {
                    ((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new PropertyChangedEventHandler(MouseModel_PropertyChanged);
                }
                else
                {
                    ((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new PropertyChangedEventHandler(MouseModel_PropertyChanged1);
                }

                //Defect 4195 - Changes for fixing mappings restrictions for Hypershift mapping - Start
                Mapping objMapping = new Mapping() { MappingGroup = MappingGroup.MouseGroup };
                // The selected function's Id is translated to a MouseAssignment so the Mapping can
                // be validated. For example, Id 3 yields Left_Click and Id 8 yields
                // Mouse_Backward. An Id outside 0 to 9 leaves MouseAssignment at whatever the new
                // Mapping starts with. IsValid then decides the outcome for that value.
                if (objMouseModel.SelectedFunction.Id == 0)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Left_Button;
                }
                else if (objMouseModel.SelectedFunction.Id == 1)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Right_Button;
                }
                else if (objMouseModel.SelectedFunction.Id == 2)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Middle_Button;
                }
                else if (objMouseModel.SelectedFunction.Id == 3)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Left_Click;
                }
                else if (objMouseModel.SelectedFunction.Id == 4)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Right_Click;
                }
                else if (objMouseModel.SelectedFunction.Id == 5)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Scroll_Up;
                }
                else if (objMouseModel.SelectedFunction.Id == 6)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Scroll_Down;
                }
                else if (objMouseModel.SelectedFunction.Id == 7)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Double_Click;
                }
                else if (objMouseModel.SelectedFunction.Id == 8)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Mouse_Backward;
                }
                else if (objMouseModel.SelectedFunction.Id == 9)
                {
                    objMapping.MouseGroup.MouseAssignment = MouseAssignment.Mouse_Forward;
                }

                // A mouse assignment that the Mapping rules reject is kept in the model but
                // flagged on screen through the invalid-function message.
                if (!objMapping.IsValid())
                {
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
                //Defect 4195 - Changes for fixing mappings restrictions for Hypershift mapping - End
            }

            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_KEYBOARD_FUNCTION").ToString().ToUpper()))
            {

                // The value string is not read here. The rebinding key is instead computed by the
                // slot's keyboard-function helper.
                var objKeyboardFunctionModel = new KeyboardFunctionModel();
                // The helper is keyed by the current button action name and by whether the
                // selected profile is in dual mode, so the same slot can yield different keys per
                // profile mode.
                objKeyboardFunctionModel.RebindKeyTo = _keyboardFunctionCommon[mappingIndex].GetKeyboardFunctionAssignmentValue(new ButtonKeyAssignment
                {
                    ButtonKey = objMayaMiniAnalogVM.GetMayaMiniAnalog.ButtonActionName,
                    IsHyperShift = objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode
                }, mappingIndex);
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objKeyboardFunctionModel, mappingIndex);

                //Defect 424 - Override PropertyChanged
                oldButtonActionBaseModel[mappingIndex] = objKeyboardFunctionModel.Copy() as IBaseModel;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_CONTROLLER").ToString().ToUpper()))
            {
                // The value is '|'-separated: [0] controller assignment enum name, [1] analog-mode
                // flag, [2] analog sensitivity enum name, [3] to [6] curve points written as
                // "x,y". Trailing fields may be omitted, and each missing one leaves the model's
                // default.
                var objContollerAssignmentModel = new ControllerAssignmentModel();
                if (assignment != string.Empty)
                {
                    string[] controllerParameters = assignment.Split('|');
                    // Split always returns at least one element, so field 0 is parsed for any
                    // non-empty value. Enum.Parse here is case-sensitive and throws
                    // ArgumentException when the name is not an enum member.
                    if (controllerParameters.Length >= 1)
                    {
                        objContollerAssignmentModel.SelectedControllerAssignment =
                            (Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment)Enum.Parse(typeof(Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment), controllerParameters[0]);
                    }

                    if (controllerParameters.Length >= 2)
                    {
                        // Convert.ToBoolean accepts "True" or "False" in any letter case and
                        // throws FormatException for other text.
                        objContollerAssignmentModel.IsAnalogMode = Convert.ToBoolean(controllerParameters[1]);
                    }

                    if (controllerParameters.Length >= 3)
                    {
                        objContollerAssignmentModel.SelectedAnalogSensitivity =
                          (AnalogSensitivityType)Enum.Parse(typeof(AnalogSensitivityType), controllerParameters[2]);
                    }

                    if (controllerParameters.Length >= 4)
                    {
                        // Each point field is split on the comma and both halves go through
                        // Convert.ToInt32, so "10,20" becomes Point(10, 20). A field without a
                        // comma throws IndexOutOfRangeException, and non-integer halves throw
                        // FormatException.
                        objContollerAssignmentModel.Point1 =
                            new System.Windows.Point(Convert.ToInt32(controllerParameters[3].Split(',')[0]),
                                Convert.ToInt32(controllerParameters[3].Split(',')[1]));
                    }

                    if (controllerParameters.Length >= 5)
                    {
                        objContollerAssignmentModel.Point2 =
                            new System.Windows.Point(Convert.ToInt32(controllerParameters[4].Split(',')[0]),
                                Convert.ToInt32(controllerParameters[4].Split(',')[1]));
                    }

                    if (controllerParameters.Length >= 6)
                    {
                        objContollerAssignmentModel.Point3 =
                            new System.Windows.Point(Convert.ToInt32(controllerParameters[5].Split(',')[0]),
                                Convert.ToInt32(controllerParameters[5].Split(',')[1]));
                    }

                    if (controllerParameters.Length >= 7)
                    {
                        objContollerAssignmentModel.Point4 =
                            new System.Windows.Point(Convert.ToInt32(controllerParameters[6].Split(',')[0]),
                                Convert.ToInt32(controllerParameters[6].Split(',')[1]));
                    }
                }

                // The actuation panel is sized to the assignment parsed above. With an empty
                // value, the model's default assignment decides the panel instead.
                SetActuationPanelVisibilityforController(
                    objContollerAssignmentModel.SelectedControllerAssignment, mappingIndex);
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objContollerAssignmentModel, mappingIndex);

                //Defect 424 - Override PropertyChanged
                oldButtonActionBaseModel[mappingIndex] = objContollerAssignmentModel.Copy() as IBaseModel;
                // Controller assignments show the invalid-function message unconditionally, with
                // no Mapping check.
                ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_JOYSTICK").ToString().ToUpper()))
            {
                // Joystick functions come in two lists, and the list that contains the value
                // decides the mode.
                var objJoystickModel = new JoystickModel();

                if (assignment != string.Empty)
                {
                    // Button functions are checked first, using exact, case-sensitive equality. A
                    // name present in both lists is therefore treated as a button function.
                    if (
                        objJoystickModel.JoystickButtonFunctions.Any(
                            p => p.Function == assignment))
                    {
                        objJoystickModel.JoystickModeProp = JoystickMode.Mouse_Mode_Button;
                        objJoystickModel.SelectedButtonFunction =
                            objJoystickModel.JoystickButtonFunctions.Where(p => p.Function == assignment)
                                .FirstOrDefault();
                        // Button mode keeps the actuation panel visible.
                        SetActuationPanelVisibility(Visibility.Visible, mappingIndex);
                    }
                    else if (
                        objJoystickModel.JoystickDirectionFunctions.Any(
                            p => p.Function == assignment))
                    {
                        objJoystickModel.JoystickModeProp = JoystickMode.Mouse_Mode_Directional;
                        objJoystickModel.SelectedDirectionFunction =
                            objJoystickModel.JoystickDirectionFunctions.Where(p => p.Function == assignment)
                                .FirstOrDefault();
                        // Directional mode hides the actuation panel. When the value matches
                        // neither list, the panel visibility is left as it was before this call.
                        SetActuationPanelVisibility(Visibility.Collapsed, mappingIndex);
                    }
                }

                // Like the controller branch, joystick assignments show the invalid-function
                // message unconditionally.
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objJoystickModel, mappingIndex);

                //Defect 424 - Override PropertyChanged
                oldButtonActionBaseModel[mappingIndex] = objJoystickModel.Copy() as IBaseModel;
                ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_Text").ToString().ToUpper()))
            {
                // The value string is taken as the text itself, with no parsing or splitting.
                var objTextFunctionModel = new TextFunctionModel();

                if (assignment != string.Empty)
                {
                    objTextFunctionModel.TextValue = assignment;
                }
                // No handler is attached for text, but the invalid-function message is always
                // shown.
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objTextFunctionModel, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objTextFunctionModel.Copy() as IBaseModel;
                this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_INTERDEVICE").ToString().ToUpper()))
            {
                // The dual-mode flag of the selected profile is passed to the model's constructor.
                InterdeviceModel objInterdeviceModel =
                    new InterdeviceModel(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode);
                // The device list is loaded before any parsing, because the device lookup below
                // searches it.
                objInterdeviceModel.ConnectedDevices = InterdeviceHelper.GetConnectedDevices();
                // Both lightpac switches start off; only the SWITCHKEYMAP and SWITCHPROFILE cases
                // with a sixth field turn one back on.
                objInterdeviceModel.SwitchLightpacsKeymap = objInterdeviceModel.SwitchLightpacsProfile = false;
                if (assignment != string.Empty)
                {
                    // The value is '|'-separated: [0] Product_ID and [1] Edition_ID, both parsed
                    // with Convert.ToUInt16, then [2] the option text and, from [3] on, fields
                    // specific to that option.
                    objInterdeviceModel.ValuesToBeLoaded = true;
                    string[] assignmentValue = assignment.Split('|');

                    //Task 27 Fix - Start
                    if (!objInterdeviceModel.ConnectedDevices.Any(p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1])))
                    {
                        // When the mapped device is not connected, an entry is built from the two
                        // ids so the mapping can still be displayed. A non-numeric id, or one
                        // outside 0 to 65535, throws before this point.
                        var dummyDevice = new Contract.Common.Device { Product_ID = Convert.ToUInt16(assignmentValue[0]), Edition_ID = Convert.ToUInt16(assignmentValue[1]), Name = string.Empty };
                        // Device resources are registered first, because the name lookup on the
                        // next line reads them by the key "ProductId_EditionId". For example,
                        // Product_ID 5 and Edition_ID 2 give the key "5_2".
                        UtilityFunctions.AddDeviceResources(dummyDevice);
                        dummyDevice.Name = Application.Current.TryFindResource($"{dummyDevice.Product_ID}_{dummyDevice.Edition_ID}")?.ToString();
                        // If no resource supplies a name, the localized DeviceNotFound text is
                        // used. FindResource, unlike TryFindResource, throws when that key is
                        // missing.
                        if (string.IsNullOrEmpty(dummyDevice.Name))
                        {
                            dummyDevice.Name =
                                Application.Current.FindResource("DeviceNotFound").ToString();
                        }
                        // The added entry is disabled and then sorted into place with the entries'
                        // own CompareTo. Because of this, the lookup below finds a device for any
                        // parseable id pair.
                        objInterdeviceModel.ConnectedDevices.Add(new ConnectedDevice { Device = dummyDevice, Enabled = false });
                        objInterdeviceModel.ConnectedDevices.Sort((a, b) => a.CompareTo(b));
                    }
                    //Task 27 Fix - End

                    objInterdeviceModel.SelectedDevice =
                       objInterdeviceModel.ConnectedDevices.FirstOrDefault(
                           p => p.Device.Product_ID == Convert.ToUInt16(assignmentValue[0]) && p.Device.Edition_ID == Convert.ToUInt16(assignmentValue[1]));            
                    // Marks the model as restored from a stored mapping, unlike the empty-value
                    // path, which clears this flag.
                    objInterdeviceModel.IsSelectedDeviceMapped = true;
                    // The option is matched below against localized resource texts, so it is
                    // stored as raw text.
                    objInterdeviceModel.SelectedOption = new InterdeviceOptions() { Option = assignmentValue[2].ToString() };
                    // Sensitivity option: [3] is the sensitivity type name, compared ignoring
                    // case. Find returns null when no type has that name.
                    if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                    {
                        objInterdeviceModel.ObjSensitivityModel.SelectedType = objInterdeviceModel.ObjSensitivityModel.SensitivityTypes.Find(a => a.Type.ToUpper() == assignmentValue[3].ToUpper());
                        // Only the Clutch type reads three more fields: [4] the XY-enabled flag,
                        // [5] the X value and [6] the Y value.
                        if (assignmentValue[3].ToUpper() == Application.Current.TryFindResource("Sensitivity_Clutch").ToString().ToUpper())
                        {
                            objInterdeviceModel.ObjSensitivityModel.Stage.IsXYSensitivityEnabled = Convert.ToBoolean(assignmentValue[4]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.XValue = Convert.ToInt32(assignmentValue[5]);
                            objInterdeviceModel.ObjSensitivityModel.Stage.YValue = Convert.ToInt32(assignmentValue[6]);
                        }
                    }
                    else if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString())
                    {
                        // [3] names the sub-action. Text other than the two literal cases falls
                        // through and leaves the profile action as the constructor set it.
                        switch (assignmentValue[3])
                        {
                            // Field [4] holds the keymapping Guid. The Keymapping created carries
                            // only that Id.
                            case "SWITCHKEYMAP":

                                // new Guid throws FormatException on malformed text.
                                Guid id = new Guid(assignmentValue[4]);
                                objInterdeviceModel.SelectedKeyMappingProfile = new Keymapping() { Id = id };
                                objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Key_Mapping;
                                // A sixth field carries the lightpac Guid, and its presence alone
                                // turns on lightpac switching for the keymap.
                                if (assignmentValue.Length == 6)
                                {
                                    Guid lightpackId = new Guid(assignmentValue[5]);
                                    objInterdeviceModel.SelectedLightPac = new LightingEffects() { Guid = lightpackId };
                                    objInterdeviceModel.SwitchLightpacsKeymap = true;
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Key_Mapping;
                                }
                                break;

                            case "KEYMAPNAVIGATION":
                                // [4] is compared with the localized text of each navigation value
                                // in turn. Text matching none of them leaves SelectedProfileAction
                                // unchanged.
                                if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Previous_Key_Mapping))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Previous_Key_Mapping;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Next_Key_Mapping))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Next_Key_Mapping;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Cycle_Key_Mapping))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Cycle_Key_Mapping;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Cycle_Key_Mapping_Reverse))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Cycle_Key_Mapping_Reverse;
                                }
                                break;
                        }
                    }
                    else if (objInterdeviceModel.SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString())
                    {
                        // Profile switching uses the same [3]/[4] layout as keymap switching, with
                        // profile navigation values and a profile Guid instead.
                        switch (assignmentValue[3])
                        {
                            case "PROFILENAVIGATION":
                                if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Previous_Profile))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Previous_Profile;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Next_Profile))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Next_Profile;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Cycle_Profile))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Cycle_Profile;
                                }
                                else if (assignmentValue[4] == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Cycle_Profile_Reverse))
                                {
                                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Cycle_Profile_Reverse;
                                }
                                break;

                            // A specific profile is referred to only by the ProfileId parsed from
                            // [4]. An optional [5] adds a lightpac Guid and turns on
                            // SwitchLightpacsProfile.
                            case "SWITCHPROFILE":
                                Guid id = new Guid(assignmentValue[4]);
                                objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Specific_Profile;
                                objInterdeviceModel.SelectedProfile = new Contract.Common.Profile() { ProfileId = id };
                                if (assignmentValue.Length == 6)
                                {
                                    Guid lightpackId = new Guid(assignmentValue[5]);
                                    objInterdeviceModel.SelectedLightPac = new LightingEffects() { Guid = lightpackId };
                                    objInterdeviceModel.SwitchLightpacsProfile = true;
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // With no stored value, the first connected device is preselected, or null
                    // when none is connected, and the device is marked as not mapped.
                    objInterdeviceModel.SelectedDevice = objInterdeviceModel.ConnectedDevices.FirstOrDefault();
                    objInterdeviceModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Default;
                    objInterdeviceModel.IsSelectedDeviceMapped = false;
                }
                // The stored model and the snapshot are two separate Copy results, so handlers
                // attached below see edits to the stored one while the snapshot keeps the state
                // parsed here.
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objInterdeviceModel.Copy() as InterdeviceModel, mappingIndex);

                //Defect 424 - Override PropertyChanged
                oldButtonActionBaseModel[mappingIndex] = objInterdeviceModel.Copy() as IBaseModel;

                // Handlers are attached to the stored copy, not to the local objInterdeviceModel,
                // which is not kept after this method returns.
                if (IsPrimaryIndex(mappingIndex) == true)
                {
                    ((InterdeviceModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new PropertyChangedEventHandler(InterdeviceModel_PropertyChanged);
                }
                else
                {
                    ((InterdeviceModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new PropertyChangedEventHandler(InterdeviceModel_PropertyChanged1);
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MACRO").ToString().ToUpper()))
            {
                // Macro assignments are parsed and stored entirely by UpdateMacroSettings, which
                // receives the same value and slot index.
                UpdateMacroSettings(assignment, mappingIndex);
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_SWITCH_PROFILE").ToString().ToUpper()))
            {
                var objSwitchProfileModel = new SwitchProfileModel();
                // The candidate profiles are the ones returned for the handle of the application's
                // current device.
                objSwitchProfileModel.AllProfiles = objProfileControllerClient.GetProfilesByDeviceHandle
                                (((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);
                // The profile being edited is removed so a button cannot switch to its own
                // profile.
                objSwitchProfileModel.AllProfiles.Remove(objCurrentSelectedProfile);
                objSwitchProfileModel.SwitchLightpacsProfile = false;
                // Profiles are ordered by name, and the first one is preselected. This default
                // survives the navigation cases below, which set only the action.
                if (objSwitchProfileModel.AllProfiles.Count > 0)
                {
                    objSwitchProfileModel.AllProfiles = objSwitchProfileModel.AllProfiles.OrderBy(q => q.Name).ToList();
                    objSwitchProfileModel.SelectedProfile = objSwitchProfileModel.AllProfiles[0];
                }
                // Navigation values are stored as the localized text of the navigation value and
                // are matched against the same texts here, each compared exactly.
                if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Previous_Profile))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Previous_Profile;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Next_Profile))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Next_Profile;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Cycle_Profile))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Cycle_Profile;
                }
                else if (assignment == UtilityFunctions.GetLocalizedValue(InterDevice_ProfileNavigationAssignment.Cycle_Profile_Reverse))
                {
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Cycle_Profile_Reverse;
                }
                else if (!string.IsNullOrEmpty(assignment))
                {
                    // Any other non-empty value is '|'-separated: [1] is the profile Guid and the
                    // optional [2] is a lightpac Guid. Field [0] is not read here.
                    string[] assignmentValue = assignment.Split('|');
                    // FirstOrDefault yields null when the Guid is not in the list, and this
                    // includes the current profile, which was removed above. A null selection
                    // skips the handlers and the message below.
                    objSwitchProfileModel.SelectedProfile = objSwitchProfileModel.AllProfiles.FirstOrDefault(P => P.ProfileId == new Guid(assignmentValue[1]));
                    objSwitchProfileModel.SelectedProfileAction = InterDevice_ProfileNavigationAssignment.Specific_Profile;
                    // A third field switches lightpacs as well; FirstOrDefault leaves
                    // SelectedLightPac null when no lightpac in LightPacs has that Guid.
                    if (assignmentValue.Count() > 2)
                    {
                        objSwitchProfileModel.SwitchLightpacsProfile = true;
                        objSwitchProfileModel.SelectedLightPac = objSwitchProfileModel.LightPacs.FirstOrDefault(x => x.Guid == new Guid(assignmentValue[2]));
                    }
                }
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objSwitchProfileModel, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objSwitchProfileModel.Copy() as IBaseModel;
                // With no other profile available, the tag switches to NoProfile so the slot shows
                // that message instead.
                ButtonAssignmentsVMList[mappingIndex].CanSwitchProfilesTag = objSwitchProfileModel.AllProfiles.Count > 0 ? CanSwitchProfilesMessage.Visible : CanSwitchProfilesMessage.NoProfile;
                // Handlers are attached and the invalid-function message shown only when a profile
                // ended up selected.
                if (objSwitchProfileModel.SelectedProfile != null)
                {
                    if (IsPrimaryIndex(mappingIndex) == true)
                    {
                        ((SwitchProfileModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                            new PropertyChangedEventHandler(SwitchProfileModel_PropertyChanged);
                    }
                    else
                    {
                        ((SwitchProfileModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                            new PropertyChangedEventHandler(SwitchProfileModel_PropertyChanged1);
                    }
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_Switch").ToString().ToUpper()))
            {
                SwitchLightingModel objSwitchLightingModel = new SwitchLightingModel();
                // The list is the control's lightpac collection, and it may be null; the null
                // checks below guard that case.
                objSwitchLightingModel.AllLightpacs = objLightPacks;
                if (objSwitchLightingModel.AllLightpacs != null && objSwitchLightingModel.AllLightpacs.Count > 0)
                {
                    // Without a stored name, the active lightpac is preselected, and only when the
                    // list is non-empty.
                    objSwitchLightingModel.SelectedLightpac = effectsClient.GetActiveLightPacSync();
                }
                // A stored name overrides the active lightpac. A name that matches nothing makes
                // the selection null, which skips the handlers and the Mapping check below.
                if (assignment != string.Empty && objLightPacks != null)
                {
                    var lightPack =
                        from P in objLightPacks
                        where P.Name == assignment
                        select P;
                    objSwitchLightingModel.SelectedLightpac = lightPack.FirstOrDefault();
                }
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objSwitchLightingModel, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objSwitchLightingModel.Copy() as IBaseModel;
                // A null or empty lightpac list shows the "no lightpac" message.
                this.ButtonAssignmentsVMList[mappingIndex].CanSwitchProfilesTag = objSwitchLightingModel.AllLightpacs != null && objSwitchLightingModel.AllLightpacs.Count > 0 ? CanSwitchProfilesMessage.Visible : CanSwitchProfilesMessage.NoLightPac;
                if (objSwitchLightingModel.SelectedLightpac != null)
                {
                    if (IsPrimaryIndex(mappingIndex) == true)
                    {
                        ((SwitchLightingModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                            new PropertyChangedEventHandler(SwitchLightingModel_PropertyChanged);
                    }
                    else
                    {
                        ((SwitchLightingModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                            new PropertyChangedEventHandler(SwitchLightingModel_PropertyChanged1);
                    }

                    // The selected lightpac is validated as a lighting-change Mapping; a rejected
                    // lightpac stays selected but shows the invalid-function message.
                    Mapping mapping = new Mapping
                    {
                        MappingGroup = MappingGroup.ChangeLightinggGroup,
                        LightpacGroup = objSwitchLightingModel.SelectedLightpac
                    };
                    if (!mapping.IsValid())
                    {
                        this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                    }
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_BRIGHTNESS").ToString().ToUpper()))
            {

                LightingBrightnessModel objBrightness = new LightingBrightnessModel();

                // The value is matched exactly against each assignment's Function. When nothing
                // matches, including an empty value, the first assignment is used. The selection
                // is null only when the list itself is empty.
                objBrightness.SelectedLightingAssignment = objBrightness.AllLightingAssignments.
                    FirstOrDefault(x => x.Function == assignment) ?? objBrightness.AllLightingAssignments.FirstOrDefault();
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objBrightness, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objBrightness.Copy() as IBaseModel;
                if (objBrightness.SelectedLightingAssignment != null)
                {
                    if (IsPrimaryIndex(mappingIndex) == true)
                    {
                        ((LightingBrightnessModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                            new PropertyChangedEventHandler(LightingBrightnessModel_PropertyChanged);
                    }
                    else
                    {
                        ((LightingBrightnessModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                            new PropertyChangedEventHandler(LightingBrightnessModel_PropertyChanged1);
                    }

                    // The nested initializer sets LightingAssignment on the LightingGroup object
                    // the Mapping already holds, rather than assigning a new group.
                    Mapping mapping = new Mapping
                    {
                        MappingGroup = MappingGroup.BrightnessGroup,
                        LightingGroup = { LightingAssignment = objBrightness.SelectedLightingAssignment.Key }
                    };
                    if (!mapping.IsValid())
                    {
                        this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                    }
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_LAUNCH_PROGRAM").ToString().ToUpper()))
            {
                LaunchProgramsModel objLaunchProgramsModel = new LaunchProgramsModel();
                // A value ending in ".exe", checked case-insensitively, is a program path; for
                // example "Tool.EXE" lower-cases to "tool.exe" and qualifies.
                if (assignment != string.Empty && assignment.ToLower().EndsWith(".exe"))
                {
                    objLaunchProgramsModel.ProgramPath = assignment;
                    objLaunchProgramsModel.SelectedProgram = true;
                    objLaunchProgramsModel.SelectedWebsite = false;
                }
                else if (assignment != string.Empty)
                {
                    //It is considered as a web address
                    objLaunchProgramsModel.SiteAddress = assignment;
                    objLaunchProgramsModel.SelectedProgram = false;
                    objLaunchProgramsModel.SelectedWebsite = true;
                }
                // A fresh model goes through getBaseModel, and the four parsed values are then
                // written onto the object it returns. Whatever getBaseModel does to a new model
                // therefore happens before these values are applied.
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(new LaunchProgramsModel(), mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = new LaunchProgramsModel();
                ((LaunchProgramsModel)GetSetObjIBaseModel[mappingIndex]).ProgramPath = objLaunchProgramsModel.ProgramPath;
                ((LaunchProgramsModel)GetSetObjIBaseModel[mappingIndex]).SelectedProgram =
                    objLaunchProgramsModel.SelectedProgram;
                ((LaunchProgramsModel)GetSetObjIBaseModel[mappingIndex]).SiteAddress =
                    objLaunchProgramsModel.SiteAddress;
                ((LaunchProgramsModel)GetSetObjIBaseModel[mappingIndex]).SelectedWebsite = objLaunchProgramsModel.SelectedWebsite;
                // The snapshot is finally replaced with a copy of the parsed local model, so it
                // holds the same four values as the stored one.
                oldButtonActionBaseModel[mappingIndex] = objLaunchProgramsModel.Copy() as IBaseModel;
                // Launch assignments always show the invalid-function message.
                this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_MULTIMEDIA").ToString().ToUpper()))
            {
                MultimediaModel objMultimediModel = new MultimediaModel();
                if (assignment != string.Empty)
                {
                    // The value is matched ignoring case. The Id check below reads
                    // SelectedFunction directly, so the match must succeed.
                    objMultimediModel.SelectedFunction =
                        objMultimediModel.MultimediaFunctions.Find(a => a.Function.ToUpper() == assignment.ToUpper());
                }

                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objMultimediModel, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objMultimediModel.Copy() as IBaseModel;

                if (IsPrimaryIndex(mappingIndex) == true)
                {
                    ((MultimediaModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new
                        PropertyChangedEventHandler(MultimediaModel_PropertyChanged);
                }
                else
                {
                    ((MultimediaModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new
                        PropertyChangedEventHandler(MultimediaModel_PropertyChanged1);
                }

                // Multimedia Ids 0 to 9 are translated to MultimediaAssignment values; for
                // example, Id 4 yields Next_Track. Any other Id leaves the Mapping's starting
                // value for IsValid to judge.
                Mapping mapping = new Mapping { MappingGroup = MappingGroup.MultimediaGroup };
                if (objMultimediModel.SelectedFunction.Id == 0)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Play_or_Pause_Song;
                }
                else if (objMultimediModel.SelectedFunction.Id == 1)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Mute;
                }
                else if (objMultimediModel.SelectedFunction.Id == 2)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Show_Media_Player;
                }
                else if (objMultimediModel.SelectedFunction.Id == 3)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Stop;
                }
                else if (objMultimediModel.SelectedFunction.Id == 4)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Next_Track;
                }
                else if (objMultimediModel.SelectedFunction.Id == 5)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Previous_Track;
                }
                else if (objMultimediModel.SelectedFunction.Id == 6)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Volume_Up;
                }
                else if (objMultimediModel.SelectedFunction.Id == 7)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Volume_Down;
                }
                else if (objMultimediModel.SelectedFunction.Id == 8)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Save;
                }
                else if (objMultimediModel.SelectedFunction.Id == 9)
                {
                    mapping.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.Copy;
                }

                // A multimedia function rejected by the Mapping rules stays selected but shows the
                // invalid-function message.
                if (!mapping.IsValid())
                {
                    this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_8_CHARMS").ToString().ToUpper()))
            {
                Windows8CharmsModel objWindows8ChamrsModel = new Windows8CharmsModel();
                if (assignment != string.Empty)
                {
                    // Charms are matched by name, ignoring case. The Id checks below read
                    // SelectedCharm directly.
                    objWindows8ChamrsModel.SelectedCharm =
                        objWindows8ChamrsModel.CharmsList.Find(a => a.Name.ToUpper() == assignment.ToUpper());
                }

                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objWindows8ChamrsModel, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objWindows8ChamrsModel.Copy() as IBaseModel;

                if (IsPrimaryIndex(mappingIndex) == true)
                {
                    ((Windows8CharmsModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new
                        PropertyChangedEventHandler(Window8CharmsModel_PropertyChanged);
                }
                else
                {
                    ((Windows8CharmsModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new
                        PropertyChangedEventHandler(Window8CharmsModel_PropertyChanged1);
                }

                // Charm Ids 0 to 10, 12 and 13 each have a branch; for example, Id 12 yields
                // Hot_Corner_Bottom_Right. An Id without a branch leaves the Mapping's starting
                // value for IsValid to judge.
                Mapping mapping = new Mapping { MappingGroup = MappingGroup.Windows8CharmsGroup };
                if (objWindows8ChamrsModel.SelectedCharm.Id == 0)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Search;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 1)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Share;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 2)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Start;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 3)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Devices;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 4)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Setting;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 5)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Full_Screen;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 6)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Lock_Screen;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 7)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Hot_Corner_Top_Left;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 8)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Hot_Corner_Top_Right;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 9)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Hot_Corner_Bottom_Left;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 10)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Switch_Apps;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 12)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Hot_Corner_Bottom_Right;
                }
                else if (objWindows8ChamrsModel.SelectedCharm.Id == 13)
                {
                    mapping.Windows8CharmsGroup.Windows8CharmsAssignment = Windows8CharmsAssignment.Mandatory_AppClose;
                }

                if (!mapping.IsValid())
                {
                    this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_WINDOWS_SHORTCUTS").ToString().ToUpper()))
            {
                WindowsShortcutsModel objWindowsShortcutsModel = new WindowsShortcutsModel();
                // Extra shortcuts are added before the lookup, so stored values naming one of
                // those entries can still be found.
                AddMoreWindowsShortCut(objWindowsShortcutsModel);
                if (assignment != string.Empty)
                {
                    // Shortcuts are matched on the Shourtcut text, ignoring case. The Id checks
                    // below read SelectedShortcut directly.
                    objWindowsShortcutsModel.SelectedShortcut =
                        objWindowsShortcutsModel.ShortcutsList.Find(a => a.Shourtcut.ToUpper() == assignment.ToUpper());
                }

                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objWindowsShortcutsModel, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objWindowsShortcutsModel.Copy() as IBaseModel;

                if (IsPrimaryIndex(mappingIndex) == true)
                {
                    ((WindowsShortcutsModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new
                        PropertyChangedEventHandler(WindowShortcutsModel_PropertyChanged);
                }
                else
                {
                    ((WindowsShortcutsModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new
                        PropertyChangedEventHandler(WindowShortcutsModel_PropertyChanged1);
                }

                // Shortcut Ids 1 to 18 are translated to WindowsShortcutAssignment values; for
                // example, Id 5 yields Mandatory_Windows_Lock. Id 0 or any other unlisted Id
                // leaves the Mapping's starting value for IsValid to judge.
                Mapping mapping = new Mapping { MappingGroup = MappingGroup.WindowsShortcutGroup };
                if (objWindowsShortcutsModel.SelectedShortcut.Id == 1)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Aero_Peek;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 2)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Desktop;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 3)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Run;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 4)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Switch_Windows;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 5)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Mandatory_Windows_Lock;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 6)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Task_Manager;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 7)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.View_As_Tiles;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 8)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.View_As_Cascading_Windows;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 9)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.View_As_Stack;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 10)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Switch_Virtual_Side;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 11)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Move_Left;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 12)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Move_Right;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 13)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Switch_Window_Up;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 14)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Switch_Window_Down;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 15)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Turn_Off_Display;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 16)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Start_Dictation;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 17)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.Open_PowerShell_Prompt;
                }
                else if (objWindowsShortcutsModel.SelectedShortcut.Id == 18)
                {
                    mapping.WindowsShortcutGroup.WindowsShortcutAssignment = WindowsShortcutAssignment.Next_PowerShell_Tab;
                }

                // A rejected shortcut stays selected but shows the invalid-function message.
                if (!mapping.IsValid())
                {
                    this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_DISABLE").ToString().ToUpper()))
            {
                // Disable carries no value; the value string is not read.
                var objDisable = new DisableModel();
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objDisable, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objDisable.Copy() as IBaseModel;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_IXTELIN_HYPERSHIFT").ToString().ToUpper()))
            {
                // Hypershift carries no value; besides storing the model, it reveals the
                // hypershift element of the slot's view model.
                var objHyperShift = new HypershiftModel();
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objHyperShift, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objHyperShift.Copy() as IBaseModel;
                ButtonAssignmentsVMList[mappingIndex].RazerhypershiftVisibility = Visibility.Visible;
            }
            else if (cChoice.ToUpper().Equals(Application.Current.TryFindResource("Function_DIAL_MULTI_FUNCTION").ToString().ToUpper()))
            {
                // The dial multi-function model is built with its defaults; the value string is
                // not read, and only the handler pair is attached.
                var objDialMultiFunction = new DialMultiFunctionModel();
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(objDialMultiFunction, mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = objDialMultiFunction.Copy() as IBaseModel;
                if (IsPrimaryIndex(mappingIndex) == true)
                {
                    ((DialMultiFunctionModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                        new PropertyChangedEventHandler(DialMultiFunctionChanged_PropertyChanged);
                }
                else
                {
                    ((DialMultiFunctionModel)GetSetObjIBaseModel[mappingIndex]).PropertyChanged +=
                        new PropertyChangedEventHandler(DialMultiFunctionChanged_PropertyChanged1);
                }
            }
            else
            {
                // An unrecognised choice resets the slot to a default model. Its snapshot is a
                // second new DefaultModel rather than a Copy of the stored one.
                GetSetObjIBaseModel[mappingIndex] = getBaseModel(new DefaultModel(), mappingIndex);
                oldButtonActionBaseModel[mappingIndex] = (IBaseModel)new DefaultModel();
            }
        }
        #endregion
    }
}
