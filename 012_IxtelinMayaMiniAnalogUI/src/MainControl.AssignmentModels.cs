/*
 * Builds and keeps the assignment models behind MainControl's two button-assignment panels, one
 * per mapping index, stored in getSetObjIBaseModel and shown through ButtonAssignmentsVMList.
 * getBaseModel rebuilds an incoming IBaseModel into the slot for an index by its exact runtime
 * type. For a controller assignment it also fills the joystick exclusion list through
 * GetMappedJoystickDirectionFunctions, then publishes the result as that panel's content.
 * SetActuationPanelVisibility reads the model in slot 0 to decide whether the second panel's
 * actuation is limited, and may raise that panel's levels. The PropertyChanged handlers come in
 * pairs that fix the index at 0 or 1 and forward to shared logic, which enables saving and checks
 * the new selection with UtilityFunctions.IsValid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Ixtelin.Synapse3.Defines;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ViewModel;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.CommonModels;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.MayaMiniAnalogViewModel;
using Contract.MappingsLib;
using RSy3_MapCtrlRecorder;


namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Fetches all assigned joystick functions for exclusion from available joystick functions for either the OBM or the Paint Palette button
        /// </summary>
        public List<string> GetMappedJoystickDirectionFunctions(int mappingIndex)
        {
            // Results from every button group are appended in group order. Duplicates are kept,
            // and an empty list is returned when no button holds a joystick assignment at this
            // index.
            List<string> assignedJoystickDirections = new List<String>();

            // Only the currently selected profile's groups are searched, so SelectedProfile and
            // its GetSetButtonGroup must be non-null.
            foreach (ButtonGroup btngroup in this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup)
            {
                // Each button's AssignmentList must have an entry at mappingIndex, or indexing
                // throws when the query runs. The query is deferred and executes inside AddRange.
                // It collects AssignmentValue for entries whose Assignment equals the joystick
                // string from UtilityFunctions.GetStringValue.
                IEnumerable<string> assigned = from obj in btngroup.ButtonList
                                               where obj.AssignmentList[mappingIndex].Assignment == UtilityFunctions.GetStringValue(AssignmentType.JOYSTICK)
                                               select obj.AssignmentList[mappingIndex].AssignmentValue;

                if (assigned != null)
                    assignedJoystickDirections.AddRange(assigned);
            }

            // A new list is built on each call, so the caller can keep or change it without
            // affecting later calls.
            return assignedJoystickDirections;
        }

        /// <summary>
        /// Sets the actuation panels visibility for OBM or the Paint Palette button
        /// </summary>
        /// <param name="visibility"></param>
        /// <param name="mappingIndex"></param>
        private void SetActuationPanelVisibility(Visibility visibility, int mappingIndex)
        {
            //limit the secondary actuation unless the primary mapping is an analog controller assignment;
            //when limited and the second panel is shown, raise its actuation points to the minimum primary level
            if (this.getSetObjIBaseModel[0] != null)
            {
                // Exact type equality is used, so a subclass of ControllerAssignmentModel takes
                // the limited branch. Only slot 0 decides the limit, whatever mappingIndex is
                // being shown. When slot 0 is null, neither branch runs and
                // LimitSecondaryActuation keeps its earlier value.
                if (this.getSetObjIBaseModel[0].GetType() == typeof(ControllerAssignmentModel) && ((ControllerAssignmentModel)this.getSetObjIBaseModel[0]).IsAnalogMode)
                {
                    // An analog controller assignment in the primary slot leaves the secondary
                    // actuation unlimited, and the second panel's levels are not touched.
                    ButtonAssignmentObserver.LimitSecondaryActuation = false;
                }
                else
                {
                    // Every other primary model turns the limit on, including a controller
                    // assignment that is not in analog mode.
                    ButtonAssignmentObserver.LimitSecondaryActuation = true;
                    // Levels change only when the second panel is on screen and its primary level
                    // is below the 2.5 floor. For example, 1.5 is raised to 2.5, while 3.0 is left
                    // alone. ButtonAssignmentsVMList must hold at least two entries here.
                    if (this.pnlButtonAssignments1.Visibility == Visibility.Visible && ButtonAssignmentsVMList[1].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel < 2.5)
                    {
                        // Sync-up is switched off while the three values below are written. It is
                        // set back to true afterward, not restored to whatever value it had
                        // before.
                        ButtonAssignmentObserver.AllowSyncUp = false;
                        ButtonAssignmentsVMList[1].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel = 2.5;
                        // Custom release is turned off and its level set to the same 2.5 floor, so
                        // the release point matches the raised actuation point.
                        ButtonAssignmentsVMList[1].ActuationPointDataContext.ActuationPoint.CustomReleaseEnabled = false;
                        ButtonAssignmentsVMList[1].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel = 2.5;
                        ButtonAssignmentObserver.AllowSyncUp = true;
                    }
                }
            }

            // This runs in every case, after any limit adjustment. It targets the panel at
            // mappingIndex, not slot 1.
            ButtonAssignmentsVMList[mappingIndex].ActuationVisibilty = visibility;
        }

        #region IBaseModel

        /// <summary>
        /// Replaces the model in getSetObjIBaseModel[mappingIndex] with one built from value, then
        /// returns it. Dispatch compares exact runtime types, so a subclass of a listed model
        /// matches no branch. In that case the slot keeps its previous model, and that model is
        /// published and returned. A null value throws at the first GetType call.
        /// </summary>
        private IBaseModel getBaseModel(IBaseModel value, int mappingIndex)
        {
            if (value.GetType() == typeof(DefaultModel))
            {
                // DefaultModel is rebuilt with only DefaultKey carried over.
                getSetObjIBaseModel[mappingIndex] = new DefaultModel();
                ((DefaultModel)getSetObjIBaseModel[mappingIndex]).DefaultKey = ((DefaultModel)value).DefaultKey;
            }
            else if (value.GetType() == typeof(KeyboardFunctionModel))
            {
                // Unlike the other branches, the keyboard model is stored as the very instance
                // passed in. Later edits through the slot therefore change value itself.
                getSetObjIBaseModel[mappingIndex] = value as KeyboardFunctionModel;
            }
            else if (value.GetType() == typeof(ControllerAssignmentModel))
            {
                // A fresh controller model gets the selected assignment, analog mode, sensitivity
                // and Point1 to Point4 from value.
                getSetObjIBaseModel[mappingIndex] = new ControllerAssignmentModel();

                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).SelectedControllerAssignment = ((ControllerAssignmentModel)value).SelectedControllerAssignment;
                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).IsAnalogMode = ((ControllerAssignmentModel)value).IsAnalogMode;
                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).SelectedAnalogSensitivity = ((ControllerAssignmentModel)value).SelectedAnalogSensitivity;
                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).Point1 = ((ControllerAssignmentModel)value).Point1;
                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).Point2 = ((ControllerAssignmentModel)value).Point2;
                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).Point3 = ((ControllerAssignmentModel)value).Point3;
                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).Point4 = ((ControllerAssignmentModel)value).Point4;

                //Note: MappedJoystickFunctions (Joystick direction exclusion list) is calculated through MainControl, because it accesses the other buttongroups to get this data
                ((ControllerAssignmentModel)getSetObjIBaseModel[mappingIndex]).MappedJoystickFunctions =  GetMappedJoystickDirectionFunctions(mappingIndex);
            }
            else if (value.GetType() == typeof(JoystickModel))
            {
                // A fresh joystick model gets both function lists, both selections and the
                // joystick mode from value.
                getSetObjIBaseModel[mappingIndex] = new JoystickModel();

                ((JoystickModel)getSetObjIBaseModel[mappingIndex]).JoystickButtonFunctions = ((JoystickModel)value).JoystickButtonFunctions;
                ((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedButtonFunction = ((JoystickModel)value).SelectedButtonFunction;
                ((JoystickModel)getSetObjIBaseModel[mappingIndex]).JoystickDirectionFunctions = ((JoystickModel)value).JoystickDirectionFunctions;
                ((JoystickModel)getSetObjIBaseModel[mappingIndex]).SelectedDirectionFunction = ((JoystickModel)value).SelectedDirectionFunction;
                ((JoystickModel)getSetObjIBaseModel[mappingIndex]).JoystickModeProp = ((JoystickModel)value).JoystickModeProp;
            }
            else if (value.GetType() == typeof(TextFunctionModel))
            {
                // Only TextValue is carried to the new text model.
                getSetObjIBaseModel[mappingIndex] = new TextFunctionModel();
                ((TextFunctionModel)getSetObjIBaseModel[mappingIndex]).TextValue = ((TextFunctionModel)value).TextValue;
            }
            else if (value.GetType() == typeof(MouseFunctionModel))
            {
                // Only the function list and the selected function are carried to the new mouse
                // model.
                getSetObjIBaseModel[mappingIndex] = new MouseFunctionModel();

                ((MouseFunctionModel)getSetObjIBaseModel[mappingIndex]).Functions = ((MouseFunctionModel)value).Functions;
                ((MouseFunctionModel)getSetObjIBaseModel[mappingIndex]).SelectedFunction = ((MouseFunctionModel)value).SelectedFunction;

            }
            else if (value.GetType() == typeof(SensitivityModel))
            {
                // The type and stage lists are assigned as whole properties. The nested Stage
                // values are written one by one onto the new instance's own Stage, so that Stage
                // must exist once the constructor has run.
                getSetObjIBaseModel[mappingIndex] = new SensitivityModel(false);

                ((SensitivityModel)getSetObjIBaseModel[mappingIndex]).SensitivityTypes = ((SensitivityModel)value).SensitivityTypes;
                ((SensitivityModel)getSetObjIBaseModel[mappingIndex]).SelectedType = ((SensitivityModel)value).SelectedType;

                ((SensitivityModel)getSetObjIBaseModel[mappingIndex]).Stage.IsXYSensitivityEnabled = ((SensitivityModel)value).Stage.IsXYSensitivityEnabled;
                ((SensitivityModel)getSetObjIBaseModel[mappingIndex]).Stage.XValue = ((SensitivityModel)value).Stage.XValue;
                ((SensitivityModel)getSetObjIBaseModel[mappingIndex]).Stage.YValue = ((SensitivityModel)value).Stage.YValue;

                ((SensitivityModel)getSetObjIBaseModel[mappingIndex]).SensitivityStages = ((SensitivityModel)value).SensitivityStages;

            }
            else if (value.GetType() == typeof(MacrosConfigrationModel))
            {
                // The macro handler for this index is subscribed to the new instance after all
                // properties are copied, so these initial assignments do not raise it. Every call adds a
                // handler to a new object, and the replaced model keeps its earlier subscription.
                getSetObjIBaseModel[mappingIndex] = new MacrosConfigrationModel();

                ((MacrosConfigrationModel)getSetObjIBaseModel[mappingIndex]).PlaybackOptions = ((MacrosConfigrationModel)value).PlaybackOptions;
                ((MacrosConfigrationModel)getSetObjIBaseModel[mappingIndex]).SelectedPlybackOption = ((MacrosConfigrationModel)value).SelectedPlybackOption;
                ((MacrosConfigrationModel)getSetObjIBaseModel[mappingIndex]).SelectedMacro = ((MacrosConfigrationModel)value).SelectedMacro;
                ((MacrosConfigrationModel)getSetObjIBaseModel[mappingIndex]).AvailableMacros = ((MacrosConfigrationModel)value).AvailableMacros;
                ((MacrosConfigrationModel)getSetObjIBaseModel[mappingIndex]).RepeatCount = ((MacrosConfigrationModel)value).RepeatCount;

                ((MacrosConfigrationModel)getSetObjIBaseModel[mappingIndex]).PropertyChanged += IsPrimaryIndex(mappingIndex)
                    ? new System.ComponentModel.PropertyChangedEventHandler(MacrosConfigurationModel_PropertyChanged)
                    : new System.ComponentModel.PropertyChangedEventHandler(MacrosConfigurationModel_PropertyChanged1);
            }
            else if (value.GetType() == typeof(LaunchProgramsModel))
            {
                // Program path and site address are both carried over, whichever of them is set.
                getSetObjIBaseModel[mappingIndex] = new LaunchProgramsModel();

                ((LaunchProgramsModel)getSetObjIBaseModel[mappingIndex]).ProgramPath = ((LaunchProgramsModel)value).ProgramPath;
                ((LaunchProgramsModel)getSetObjIBaseModel[mappingIndex]).SiteAddress = ((LaunchProgramsModel)value).SiteAddress;
            }
            else if (value.GetType() == typeof(MultimediaModel))
            {
                getSetObjIBaseModel[mappingIndex] = new MultimediaModel();

                ((MultimediaModel)getSetObjIBaseModel[mappingIndex]).MultimediaFunctions = ((MultimediaModel)value).MultimediaFunctions;
                ((MultimediaModel)getSetObjIBaseModel[mappingIndex]).SelectedFunction = ((MultimediaModel)value).SelectedFunction;
            }
            else if (value.GetType() == typeof(Windows8CharmsModel))
            {
                getSetObjIBaseModel[mappingIndex] = new Windows8CharmsModel();
                ((Windows8CharmsModel)getSetObjIBaseModel[mappingIndex]).CharmsList = ((Windows8CharmsModel)value).CharmsList;
                ((Windows8CharmsModel)getSetObjIBaseModel[mappingIndex]).SelectedCharm = ((Windows8CharmsModel)value).SelectedCharm;
            }
            else if (value.GetType() == typeof(WindowsShortcutsModel))
            {
                getSetObjIBaseModel[mappingIndex] = new WindowsShortcutsModel();

                // AddMoreWindowsShortCut runs on the new instance before ShortcutsList and
                // SelectedShortcut are assigned from value, so those two assignments land after
                // whatever it sets.
                AddMoreWindowsShortCut((WindowsShortcutsModel)getSetObjIBaseModel[mappingIndex]);
                ((WindowsShortcutsModel)getSetObjIBaseModel[mappingIndex]).ShortcutsList = ((WindowsShortcutsModel)value).ShortcutsList;
                ((WindowsShortcutsModel)getSetObjIBaseModel[mappingIndex]).SelectedShortcut = ((WindowsShortcutsModel)value).SelectedShortcut;
            }
            else if (value.GetType() == typeof(SwitchProfileModel))
            {
                // The profile list, selected profile and action, and the lighting-pack choice and
                // switch flag are carried to the new model.
                getSetObjIBaseModel[mappingIndex] = new SwitchProfileModel();

                ((SwitchProfileModel)getSetObjIBaseModel[mappingIndex]).AllProfiles = ((SwitchProfileModel)value).AllProfiles;
                ((SwitchProfileModel)getSetObjIBaseModel[mappingIndex]).SelectedProfile = ((SwitchProfileModel)value).SelectedProfile;
                ((SwitchProfileModel)getSetObjIBaseModel[mappingIndex]).SelectedProfileAction = ((SwitchProfileModel)value).SelectedProfileAction;
                ((SwitchProfileModel)getSetObjIBaseModel[mappingIndex]).SelectedLightPac = ((SwitchProfileModel)value).SelectedLightPac;
                ((SwitchProfileModel)getSetObjIBaseModel[mappingIndex]).SwitchLightpacsProfile = ((SwitchProfileModel)value).SwitchLightpacsProfile;

            }
            else if (value.GetType() == typeof(SwitchLightingModel))
            {
                // The lightpack list and the selected lightpack are carried to the new
                // switch-lighting model.
                getSetObjIBaseModel[mappingIndex] = new SwitchLightingModel();

                ((SwitchLightingModel)getSetObjIBaseModel[mappingIndex]).AllLightpacs = ((SwitchLightingModel)value).AllLightpacs;
                ((SwitchLightingModel)getSetObjIBaseModel[mappingIndex]).SelectedLightpac = ((SwitchLightingModel)value).SelectedLightpac;

            }
            else if (value.GetType() == typeof(LightingBrightnessModel))
            {
                // The lighting assignment list and its selection are carried to the new brightness
                // model.
                getSetObjIBaseModel[mappingIndex] = new LightingBrightnessModel();

                ((LightingBrightnessModel)getSetObjIBaseModel[mappingIndex]).AllLightingAssignments = ((LightingBrightnessModel)value).AllLightingAssignments;
                ((LightingBrightnessModel)getSetObjIBaseModel[mappingIndex]).SelectedLightingAssignment = ((LightingBrightnessModel)value).SelectedLightingAssignment;
            }
            else if (value.GetType() == typeof(DisableModel))
            {
                // DisableModel and HypershiftModel copy no properties, so a new empty instance is
                // stored in the slot.
                getSetObjIBaseModel[mappingIndex] = new DisableModel();
            }
            else if (value.GetType() == typeof(HypershiftModel))
            {
                getSetObjIBaseModel[mappingIndex] = new HypershiftModel();
            }

            else if (value.GetType() == typeof(InterdeviceModel))
            {
                // Constructed with false, the same way as SensitivityModel. Every property listed
                // below, including ObjSensitivityModel and the loaded values, is assigned from
                // value.
                getSetObjIBaseModel[mappingIndex] = new InterdeviceModel(false);

                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).ConnectedDevices = ((InterdeviceModel)value).ConnectedDevices;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SelectedDevice = ((InterdeviceModel)value).SelectedDevice;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).IsSelectedDeviceMapped = ((InterdeviceModel)value).IsSelectedDeviceMapped;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SelectedProfile = ((InterdeviceModel)value).SelectedProfile;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).DeviceProfiles = ((InterdeviceModel)value).DeviceProfiles;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).KeyMappingProfiles = ((InterdeviceModel)value).KeyMappingProfiles;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SelectedKeyMappingProfile = ((InterdeviceModel)value).SelectedKeyMappingProfile;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).ObjSensitivityModel = ((InterdeviceModel)value).ObjSensitivityModel;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SelectedOption = ((InterdeviceModel)value).SelectedOption;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).ValuesToBeLoaded = ((InterdeviceModel)value).ValuesToBeLoaded;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SelectedProfileAction = ((InterdeviceModel)value).SelectedProfileAction;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SelectedLightPac = ((InterdeviceModel)value).SelectedLightPac;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).ShowKeymaps = ((InterdeviceModel)value).ShowKeymaps;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SwitchLightpacsProfile = ((InterdeviceModel)value).SwitchLightpacsProfile;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).SwitchLightpacsKeymap = ((InterdeviceModel)value).SwitchLightpacsKeymap;
                ((InterdeviceModel)getSetObjIBaseModel[mappingIndex]).Options = ((InterdeviceModel)value).Options;
            }
            else if (value.GetType() == typeof(DialMultiFunctionModel))
            {
                // Only the DialMultiFunctions list is carried to the new dial model.
                getSetObjIBaseModel[mappingIndex] = new DialMultiFunctionModel();
                ((DialMultiFunctionModel)getSetObjIBaseModel[mappingIndex]).DialMultiFunctions = ((DialMultiFunctionModel)value).DialMultiFunctions;
            }

            // The panel's content data context is updated only when the panel at mappingIndex has
            // a ButtonAssignmentContent control. Otherwise the slot is still replaced and
            // returned, but not shown.
            if ((this.GetButtonAssignmentsControl("ButtonAssignmentContent", mappingIndex) != null))
            {
                ButtonAssignmentsVMList[mappingIndex].AssignmentContentDC = getSetObjIBaseModel[mappingIndex];
            }
            // The slot is returned rather than a local, so an unmatched type returns the model
            // already stored there.
            return getSetObjIBaseModel[mappingIndex];
        }

        /// <summary>
        /// Forwards changes from the primary mapping's mouse model with index 0.
        /// </summary>
        private void MouseModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            MouseModel_PropertyChanged(0, e);
        }

        /// <summary>
        /// Forwards changes from the secondary mapping's mouse model with index 1.
        /// </summary>
        private void MouseModel_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            MouseModel_PropertyChanged(1, e);
        }

        /// <summary>
        /// Reacts only to SelectedFunction; any other property name does nothing. The new selection
        /// is checked by building a standalone mouse Mapping and passing it to
        /// UtilityFunctions.IsValid.
        /// </summary>
        private void MouseModel_PropertyChanged(int mappingIndex, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFunction")
            {
                // The warning is hidden first, so a valid choice clears a message left by an
                // earlier invalid one. It is shown again below only if validation fails.
                EnableCancelSaveButton();
                ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;

                Mapping customMapping = new Mapping { MappingGroup = MappingGroup.Mouse };
                // Turbo state is taken from the panel's turbo data context, so validation sees the
                // selection together with the current turbo setting.
                customMapping.MouseGroup.TurboMode.IsTurbo = ButtonAssignmentsVMList[mappingIndex].TurboModeDataContext.IsEnabled;

                // The slot must hold a MouseFunctionModel with a non-null SelectedFunction, or the
                // cast or the Id read throws. Ids are matched against MouseAssignment values cast
                // to int. An Id matching none leaves MouseAssignment at whatever the new Mapping
                // holds by default.
                if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseLeftButton)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseLeftButton;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseRightButton)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseRightButton;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseMiddleButton)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseMiddleButton;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseMisc01Button)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseMisc01Button;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseMisc02Button)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseMisc02Button;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseScrollUp)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseScrollUp;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseScrollDown)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseScrollDown;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == (int)MouseAssignment.MouseAfterMouseScroll)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseAfterMouseScroll;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == 8)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseRightDiagDown;
                }
                else if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == 9)
                {
                    customMapping.MouseGroup.MouseAssignment = MouseAssignment.MouseLeftDiagDown;
                }
                
                // Validation only sets the warning's visibility; the selection stays in the model
                // either way.
                if (!UtilityFunctions.IsValid(customMapping))
                {
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Forwards changes from the primary mapping's brightness model with index 0.
        /// </summary>
        private void LightingBrightnessModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            LightingBrightnessModel_PropertyChanged(0, e);
        }

        /// <summary>
        /// Forwards changes from the secondary mapping's brightness model with index 1.
        /// </summary>
        private void LightingBrightnessModel_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            LightingBrightnessModel_PropertyChanged(1, e);
        }

        /// <summary>
        /// Reacts only to SelectedLightingAssignment. The selection's Key becomes the assignment of
        /// a standalone Lighting mapping, which IsValid then checks.
        /// </summary>
        private void LightingBrightnessModel_PropertyChanged(int mappingIndex, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedLightingAssignment")
            {
                // Saving is enabled before validation, so an invalid choice still enables the
                // cancel and save buttons.
                EnableCancelSaveButton();

                Mapping customMapping = new Mapping { MappingGroup = MappingGroup.Lighting };
                // The slot must hold a LightingBrightnessModel whose SelectedLightingAssignment is
                // non-null, or this line throws.
                customMapping.LightingGroup.LightingAssignment = ((LightingBrightnessModel)GetSetObjIBaseModel[mappingIndex]).SelectedLightingAssignment.Key;
                if (!UtilityFunctions.IsValid(customMapping))
                {
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Forwards changes from the primary mapping's switch-lighting model with index 0.
        /// </summary>
        private void SwitchLightingModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SwitchLightingModel_PropertyChanged(0, e);
        }

        /// <summary>
        /// Forwards changes from the secondary mapping's switch-lighting model with index 1.
        /// </summary>
        private void SwitchLightingModel_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SwitchLightingModel_PropertyChanged(1, e);
        }
        #endregion
    }
}
