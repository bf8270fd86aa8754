/*
 * Sets up a partial user control that hosts two button-assignment panels and an analog key
 * recorder. InitializePlugin is the entry point: it builds the view model, subscribes to device,
 * window, language, theme and session events, and creates the service clients. It then calls
 * InitButtonAssignmentsPanel, which creates two ButtonAssignmentsVM instances, wires their events,
 * fills the per-panel lists and binds the panels. Panels are addressed by index, with 0 the
 * primary and 1 the secondary, and the actuation handlers keep panel 1's save, cancel and
 * actuation controls in step with panel 0's primary level, using 2.5 as the cut-off. Session lock
 * and unlock stop and restart the recorder, whose analog callbacks drive the controller animation
 * and the peak meters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows.Interop;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;
using System.ComponentModel;
using Ixtelin.Synapse3.LightingEffects;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.MayaMiniAnalogViewModel;
using Ixtelin.Synapse3.Logging;
using Microsoft.Win32;

namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region Central Point of Entry

        /// <summary>
        /// Initializes the view model, clients and event subscriptions.
        /// </summary>
        public void InitializePlugin()
        {
            // Everything below runs in one try block, so an exception part way leaves the fields
            // set so far in place and the rest unset; it is only logged and never rethrown.
            try
            {
                RzLogger.WriteLogs("InitializePlugin - Device Name: " + ((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Name + " Start");
                // Resets the per-load state so that a repeated call starts from the same flags:
                // isBackForward goes to -1 and lastSelectedButtonModel to null.
                selectedTabIndexInitialized = false;
                this.isBackForward = -1;
                isMouseUp = false;
                lastSelectedButtonModel = null;
                converter = new BrushConverter();
                objLightPacks = new List<Contract.LightingEffectsLib.LightingEffects>();

                // The view model receives the busy animation, this control and the memory icon,
                // and becomes the DataContext of both this control and the top view created below.
                objMayaMiniAnalogVM = new Ixtelin.Synapse3.ViewModel.MayaMiniAnalogVM(customizeTabBusyAnimation, this, memoryIcon);
  

                this.DataContext = objMayaMiniAnalogVM;
                // Handlers are added with +=, so each call to InitializePlugin adds another
                // subscription on the instance returned by getInstance.
                dec = DeviceEventsClient.getInstance();
                dec.OnProfileChanged += Dec_OnProfileChanged;
                Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;
                dec.OnMappingsChanged += Dec_OnMappingsChanged;
                dec.OnEventResetOnboardMemChanged += Dec_OnEventResetOnboardMemChanged;
                dec.OnEventLoadingOnboardMemCompleted += Dec_OnEventLoadingOnboardMemCompleted;
                dec.OnEventSetProfileChanged += Dec_OnEventSetProfileChanged;
                dec.OnEventRenameProfileChanged += Dec_OnEventRenameProfileChanged;
                dec.OnEventDeleteProfileChanged += Dec_OnEventDeleteProfileChanged;
                dec.OnEventAddProfileChanged += Dec_OnEventAddProfileChanged;
                dec.OnEventSetMappingsChanged += Dec_OnEventSetMappingsChanged;
                dec.OnGameModeStateChanged += Dec_OnGameModeStateChanged;


                objUserNavigationHistory = UserNavigationHistory.GetInstance();
                objProfileControllerClient = new ProfileControllerClient();
                objMappingClient = new MappingClient();
                objKeyMappingList = new Contract.MappingsLib.Mappings();
                objCurrentSelectedProfile = new Contract.Common.Profile();
                objMacroClient = new MacroClient();
                selectedTabIndexInitialized = false;
                IsFromRemap = false;
                objLocalMouseModel = new TurboModeModel();
                objLocalKeyboardModel = new TurboModeModel();
                _keyHelper = new KeyHelper();
                _defaultMappingsClient = new DefaultMappingClient();
                effectsClient = new LightingEffectsClient();
                _mappingStateClient = new MappingStateClient();
                _keyLib = new KeyboardKeysClient();

               
                // The factory chooses the top view from the current device; LoadButtonGroups runs
                // before that view's DataContext is set.
                m_MayaMiniAnalogCustomizeViewControl = TopViewFactory.GetObject(ApplicationSetting._instance.CurrentDevice);
               

                LoadButtonGroups();
                m_MayaMiniAnalogCustomizeViewControl.DataContext = objMayaMiniAnalogVM;
                UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;

                ((ObservableObjectModel)objMayaMiniAnalogVM.GetMayaMiniAnalog).PropertyChanged += GetMayaMiniAnalog_PropertyChanged;

                // Sets every side of the margin of the main window's element named
                // bottomProductCover to zero.
                UtilityFunctions.FindElementByName<Grid>(Application.Current.MainWindow, "bottomProductCover").Margin = new System.Windows.Thickness(0, 0, 0, 0);

                UtilityFunctions.ThemeChange += UtilityFunctions_ThemeChange;
                // Starts the worker's background work, then shows the busy animation.
                worker.RunWorkerAsync();
                customizeTabBusyAnimation.Visibility = Visibility.Visible;

                #region Button Assignments

                // Registers a callback the host can invoke as CheckForDirtyChange; the lambda
                // ignores its argument and returns whatever CheckForDirtyChange returns.
                UtilityFunctions.SetCurrentPluginCallBack(CallBackType.CheckForDirtyChange, new Func<object, object>((func) => { return this.CheckForDirtyChange(); }));

                // Session lock and unlock stop and restart the analog recorder through
                // SystemEvents_SessionSwitch.
                SystemEvents.SessionSwitch += SystemEvents_SessionSwitch;

                // _device is read later by the recorder methods, which fetch it again if it is
                // still null.
                _device = GetCurrentDevice();
                InitButtonAssignmentsPanel();

                #endregion

            }
            catch (Exception Ex)
            {
                // The catch writes three log entries: the exception text, its stack trace, and the
                // inner exception, which becomes empty text when there is none.
                RzLogger.WriteLogs("Device Name: " + ((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Name + Environment.NewLine + "Exception: " + Environment.NewLine + Ex.ToString());
                RzLogger.WriteLogs("Device Name: " + ((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Name + Environment.NewLine + "Exception Statck trace: " + Environment.NewLine + Ex.StackTrace.ToString());
                RzLogger.WriteLogs("Device Name: " + ((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Name + Environment.NewLine + "Exception Inner Exception: " + Environment.NewLine + Ex.InnerException?.ToString());
            }
        }

        private Contract.Common.Device GetCurrentDevice()
        {
            // Returns null when the conversion yields null, because of the null-conditional call;
            // otherwise returns the result of Clone on the converted device.
            return UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice)?.Clone();
        }

        #region Map Ctrl Recorder

        private void InitializeMapCtrlRecorder()
        {
            // The null check makes repeated unlocks harmless: a recorder that already exists is
            // neither recreated nor subscribed again.
            if (_mapCtrlRecorder == null)
            {
                _mapCtrlRecorder = new CMapCtrlRecorder();
                _mapCtrlRecorder.OnAnalogKey += MapCtrlRecorder_OnAnalogKey;

                // Fetches the device again if it was never set, because StartAnalogCallback is
                // given _device.
                if (_device == null)
                {
                    RzLogger.WriteLogs("Device is null inside InitializeMapCtrlRecorder of Jamie T1 Analog, setting Again");
                    _device = this.GetCurrentDevice();
                }

                // A failed start is only logged and the recorder stays assigned, so later calls
                // here do nothing until DisposeMapCtrlRecorder clears it.
                if (!(_mapCtrlRecorder.StartAnalogCallback(_device, 0)))
                {
                    RzLogger.WriteLogs("StartAnalogCallback failed inside InitializeMapCtrlRecorder of Jamie T1 Analog");
                }
            }
        }

        private void DisposeMapCtrlRecorder()
        {
          RzLogger.WriteLogs("Calling DisposeMapCtrlRecorder of Jamie T1 Analog, setting Again");

            // StopAnalogCallback needs the device, so with no device only a log line is written,
            // but the recorder is still disposed below.
            if (_device == null)
            {
               
                RzLogger.WriteLogs("Device is null inside DisposeMapCtrlRecorder of Jamie T1 Analog, setting Again");
            }
            else
            {
                _mapCtrlRecorder?.StopAnalogCallback(_device);
            }
            

            _mapCtrlRecorder?.Dispose();
            // Clearing the field lets the next InitializeMapCtrlRecorder create a new recorder.
            _mapCtrlRecorder = null;
        }

        private void SystemEvents_SessionSwitch(object sender, SessionSwitchEventArgs e)
        {
            // Only lock and unlock are handled; every other switch reason is ignored.
            switch (e.Reason)
            {
                case SessionSwitchReason.SessionLock:
                    DisposeMapCtrlRecorder();
                    break;
                case SessionSwitchReason.SessionUnlock:
                    InitializeMapCtrlRecorder();
                    break;
            }          
        }

        private void MapCtrlRecorder_OnAnalogKey(Contract.Common.Device pDevice, Contract.MappingsLib.KeyInput pKeyInput, byte level)
        {
            // Reacts only when the selected button's HID and page ID, converted to UInt16, match
            // the incoming key input; otherwise the level is dropped.
            var buttonModel = GetButtonModel();
            if (buttonModel != null && Convert.ToUInt16(buttonModel.HID) == pKeyInput.HID_Id && Convert.ToUInt16(buttonModel.PageID) == pKeyInput.HID_Page)
            {
                for (var count = 0; count < ButtonAssignmentsVMList.Count; count++)
                {
                    if (GetSetObjIBaseModel[count] is ControllerAssignmentModel)
                    {
                        var controllerAssignmentModel = GetSetObjIBaseModel[count] as ControllerAssignmentModel;
                        // AnimationValue is written through Dispatcher.Invoke, which runs the
                        // assignment on the control's dispatcher thread and waits for it to
                        // finish.
                        this.Dispatcher.Invoke(() => controllerAssignmentModel.AnimationValue = level);
                    }

                    // Maps the UI actuation value from the range 1.5 to 3.6 onto 0 to 100, the
                    // same two numbers passed to each ButtonAssignmentsVM. A converted value of
                    // 2.55 gives (1.05 / 2.1) * 100 = 50, 1.5 gives 0, and 3.6 gives 100.
                    var peakPercentage = ((UtilityFunctions.ConvertToUIActuationPoints(level) - 1.5) / 2.1) * 100;
                    ButtonAssignmentsVMList[count].ActuationPointDataContext.PeakMeter = peakPercentage;
                }
            }
        }
        #endregion
        #endregion

        #region Toggle Buttons

        /// <summary>
        /// Order matters. InitButtonAssignments creates the view model list, both dictionaries and
        /// _keyboardFunctionCommon. BindButtonAssignmentsActions fills the dictionaries,
        /// InitLocalVariables appends to _keyboardFunctionCommon, and the panels are bound last.
        /// </summary>
        private void InitButtonAssignmentsPanel()
        {
            InitButtonAssignments();
            BindButtonAssignmentsActions();
            InitLocalVariables();
            SetButtonAssignmentsDataContext();
        }

        private void InitLocalVariables()
        {
            // Adds one entry per panel to each per-panel list, so index N in these lists belongs
            // to ButtonAssignmentsVMList[N].
            for (var mappingIndex = 0; mappingIndex < ButtonAssignmentsVMList.Count; mappingIndex++)
            {
                scanCode.Add(0);
                virtualKey.Add(0);
                extendedKey.Add(Contract.MappingsLib.ExtendedKey.NONE);
                modifier.Add(Contract.MappingsLib.Modifier.NONE);
                pressedKeyName.Add(string.Empty);
                originalCombination.Add(string.Empty);
                // Each KeyboardFunctionCommon records its panel in MappingIndex and receives the
                // callbacks that enable and disable the cancel and save buttons.
                _keyboardFunctionCommon.Add(new KeyboardFunctionCommon(EnableCancelSaveButton, DisableCancelSaveButton) { MappingIndex = mappingIndex });

            }
        }

        private void SetButtonAssignmentsDataContext()
        {
            // A null panel is skipped; indexes 0 and 1 must both exist in ButtonAssignmentsVMList,
            // which InitButtonAssignments provides.
            if (pnlButtonAssignments0 != null)
            {
                pnlButtonAssignments0.DataContext = ButtonAssignmentsVMList[0];
            }
            if (pnlButtonAssignments1 != null)
              {
                pnlButtonAssignments1.DataContext = ButtonAssignmentsVMList[1];
            }
        }

        private void InitButtonAssignments()
        {
            var currentDevice = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            var mappingClient = new MappingClient();
            // One mapping client and one actuation assembler are shared by both panels.
            var actuationPointAssembler = new Ixtelin.Synapse3.CommonVMs.Actuationpoint.ActuationPointAssembler(mappingClient);

            ButtonAssignmentsVMList = new List<ButtonAssignmentsVM>();

            // A single observer instance is attached to both panels.
            var customizeObserver = new ButtonAssignmentObserver();

            // The second argument is 0 here and 1 for the secondary panel, matching each view
            // model's position in the list; 3.6 and 1.5 are the same numbers used in the
            // peak-meter formula.
            var primaryAssignment = new ButtonAssignmentsVM(currentDevice, 0, 3.6, 1.5, mappingClient, new AssignmentFunctionsAssembler(), actuationPointAssembler);
            primaryAssignment.AttachButtonAssignmentSubject(customizeObserver);
            ButtonAssignmentsVMList.Add(primaryAssignment);

            // The secondary panel's assignment functions are narrowed by
            // _secondaryPanelFilterCriteria.
            var secondaryAssignment = new ButtonAssignmentsVM(currentDevice, 1, 3.6, 1.5, mappingClient, new AssignmentFunctionsAssembler() { FilterCriteria = _secondaryPanelFilterCriteria }, actuationPointAssembler);
            secondaryAssignment.AttachButtonAssignmentSubject(customizeObserver);
            ButtonAssignmentsVMList.Add(secondaryAssignment);

            // The secondary panel hides its actuation sync and its add-secondary button, the
            // primary panel hides remove-secondary, and both secondary levels start at 2.5.
            ButtonAssignmentsVMList[1].ActuationPointDataContext.SyncActuationVisibility = Visibility.Collapsed;
            ButtonAssignmentsVMList[1].AddSecondaryFunctionVisiblity = Visibility.Collapsed;
            ButtonAssignmentsVMList[0].RemoveSecondaryFunctionVisiblity = Visibility.Collapsed;
            ButtonAssignmentsVMList[1].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel = 2.5;
            ButtonAssignmentsVMList[1].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel = 2.5;

            GetSetObjIBaseModel = new Dictionary<int, IBaseModel>();
            oldButtonActionBaseModel = new Dictionary<int, IBaseModel>();

            // Replaces the list with an empty one; InitLocalVariables fills it afterwards.
            _keyboardFunctionCommon = new List<KeyboardFunctionCommon>();
        }

        private void PnlButtonAssignments1_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // While the secondary panel is visible, the save panel and every panel's turbo-mode
            // control are hidden; they reappear when the secondary panel is hidden.
            if ((bool)e.NewValue)
            {
                SetSavePanelVisibility(Visibility.Collapsed);
                SetTurboModeVisibility(Visibility.Collapsed);
            }
            else
            {
                SetSavePanelVisibility(Visibility.Visible);
                SetTurboModeVisibility(Visibility.Visible);
            }

            // Panel 1's visibility feeds the sync flag, so the flag is recomputed here before the
            // primary levels are written again.
            EnableSecondaryAcutationSyncUp();
            ResetActuationPoints();
        }

        private void SetTurboModeVisibility(Visibility visibility)
        {
            for (int index = 0; index < ButtonAssignmentsVMList.Count; index++)
            {
                ButtonAssignmentsVMList[index].TurboModeControlVisibility = visibility;
            }
        }

        private void ResetActuationPoints()
        {
            // Saves panel 0's two levels, writes 1.5 to each and then restores the saved value.
            // The net values are unchanged, and the final write differs from the value just before
            // it unless the saved level is itself 1.5.
            var primaryActuationLevel = ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel;
            var customReleaseLevel = ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel;
            ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel = 1.5;
            ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel = primaryActuationLevel;
            ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel = 1.5;
            ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel = customReleaseLevel;
        }

        private void PnlButtonAssignments0_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void BindButtonAssignmentsActions()
        {
            // Both panels get the same handlers, and each gets a DefaultModel in both dictionaries
            // under its index; Dictionary.Add throws on an existing key, so this loop needs
            // freshly created dictionaries.
            for (int count = 0; count < ButtonAssignmentsVMList.Count; count++)
            {
                ButtonAssignmentsVMList[count].AssignmentsKeyDown += pnlButtonAssignments_KeyDown;
                ButtonAssignmentsVMList[count].AssignmentFunctionsSelectionChanged += ButtonAssignmentSubList_SelectionChanged;
                ButtonAssignmentsVMList[count].CloseActionPanelClick += btnCloseActionPanel_Click;
                ButtonAssignmentsVMList[count].AssignmentCancelClick += btnButtonAssignmentCancel_Click;
                ButtonAssignmentsVMList[count].SaveClick += btnSave_Click;
                ButtonAssignmentsVMList[count].ConfigureMacrosClick += configureMacros_Click;
                ButtonAssignmentsVMList[count].ConfigureLightpacsClick += configureLightpacs_Click;
                ButtonAssignmentsVMList[count].LaunchCharacterMapClick += launchCharacterMap_Click;
                ButtonAssignmentsVMList[count].AssignmentContentPreviewMouseDown += ButtonAssignmentContent_PreviewMouseDown;
                ButtonAssignmentsVMList[count].AddSecondaryFunction += ButtonAssignments_AddSecondaryFunction;
                ButtonAssignmentsVMList[count].RemoveSecondaryFunction += ButtonAssignments_RemoveSecondaryFunction;

                ((ObservableObjectModel)ButtonAssignmentsVMList[count].ActuationPointDataContext).PropertyChanged += ActuationPointDataContext_PropertyChanged;
                ButtonAssignmentsVMList[count].ActuationPointDataContext.CustomReleaseStateChanged += ActuationPointDataContext_CustomReleaseStateChanged;
                ButtonAssignmentsVMList[count].ActuationPointDataContext.PrimaryActuationLevelChanged += ActuationPointDataContext_PrimaryActuationLevelChanged;
              

                ButtonAssignmentsVMList[count].ActuationPointDataContext.ActuationSynced += ActuationPointDataContext_ActuationSynced;
                ButtonAssignmentsVMList[count].ActuationPointDataContext.CustomReleaseLevelChanged += ActuationPointDataContext_CustomReleaseLevelChanged;

                GetSetObjIBaseModel.Add(count, new DefaultModel());
                oldButtonActionBaseModel.Add(count, new DefaultModel());
            }
        }

        #endregion

        private void ActuationPointDataContext_ActuationSynced(int mappingIndex, bool result)
        {
            // Only a successful sync reloads the mappings for the current device's handle and
            // refreshes the key status, passing the selected profile's dual-mode flag.
            if (result)
            {
                DeviceInfo currentDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                objKeyMappingList = objMappingClient.GetByDeviceHandle(((Contract.Common.Device)currentDevice).Handle);

                if (objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode)
                {
                    LoadKeysStatus(true);
                }
                else
                {
                    LoadKeysStatus(false);
                }
            }
        }

        private void ActuationPointDataContext_CustomReleaseStateChanged(int mappingIndex, bool arg2)
        {
            // A change to the custom release state or level only re-evaluates the save button.
            EnableDisableSaveButton(mappingIndex);
        }

        private void ActuationPointDataContext_CustomReleaseLevelChanged(int mappingIndex, double customReleaseLevel)
        {
            EnableDisableSaveButton(mappingIndex);
        }

        private void ActuationPointDataContext_PrimaryActuationLevelChanged(int mappingIndex, double primaryActuationLevel)
        {
            // A change to the primary level re-evaluates the add-secondary and actuation enables,
            // then the save button, then the sync flag, in that order.
            EnableDisableActuationPanel(mappingIndex);
            EnableDisableSaveButton(mappingIndex);
            EnableSecondaryAcutationSyncUp();
        }

        private void EnableSecondaryAcutationSyncUp()
        {
            // Static flag that is true only when panel 1 has actuation enabled and is visible on
            // screen.
            ButtonAssignmentObserver.AllowSecondaryActuationSyncUp = (ButtonAssignmentsVMList[1].ActuationEnabled && pnlButtonAssignments1.IsVisible);
        }

        private void EnableDisableSaveButton(int mappingIndex)
        {
            // When the secondary panel is showing and panel 0's primary level is above 2.5, panel
            // 1's save and cancel are disabled wherever those controls are found. For example, a
            // level of 2.6 disables them, while 2.5 falls through to the validity check.
            if (pnlButtonAssignments1.IsVisible && 
                ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel > 2.5)
            {
                if (GetButtonAssignmentsControl("btnSave", 1) != null)
                {
                    ButtonAssignmentsVMList[1].SaveEnabled = false;
                }

                if (GetButtonAssignmentsControl("btnButtonAssignmentCancel", 1) != null)
                {
                    ButtonAssignmentsVMList[1].AssignmentCancelEnabled = false;
                    return;
                }
            }
            else if (IsValidMapping())
            {
              
                // Cancel and save are enabled only when IsValidMapping passes; otherwise they are
                // left as they are.
                EnableCancelSaveButton();
            }
        }

        private bool IsValidMapping()
        {
            try
            {
              

                // Walks the panels in index order; each recognised model type either moves on to
                // the next panel when its data is complete or returns false.
                var assignmentVMs = ButtonAssignmentsVMList;
                for (int count = 0; count < assignmentVMs.Count ; count++)
                {
                    if (GetSetObjIBaseModel[count] is KeyboardFunctionModel)
                    {                 
                        var keyboardFunctionModel = GetSetObjIBaseModel[count] as KeyboardFunctionModel;

                        var ddlKeysGroup = GetButtonAssignmentsControl("ddlKeysGroup", count) as ComboBox;
                        // A key group counts as chosen only when the combo box exists, has a
                        // selected item, and that item's KeysGroup is not the enum's default
                        // value.
                        var isKeyGroupSelected = (ddlKeysGroup != null && ddlKeysGroup.SelectedItem != null && (((Ixtelin.Synapse3.KeysAssignmentModel.KeysInfo)(ddlKeysGroup.SelectedItem)).KeysGroup != default(Contract.DeviceService.KeyboardVkDefines.VKName)));

                        // Either a rebound key or a chosen key group makes the keyboard assignment
                        // complete.
                        if (!string.IsNullOrEmpty(keyboardFunctionModel.RebindKeyTo) || isKeyGroupSelected)
                        {
                            continue;
                        }

                        return false;
                    }
                    else if (GetSetObjIBaseModel[count] is ControllerAssignmentModel)
                    {
                        var controllerAssignmentModel = GetSetObjIBaseModel[count] as ControllerAssignmentModel;

                        if ((int)controllerAssignmentModel.SelectedControllerAssignment != -1)
                        {
                            continue;
                        }

                        return false;
                    }
                    else if (GetSetObjIBaseModel[count] is InterdeviceModel)
                    {
                        var interdeviceModel = GetSetObjIBaseModel[count] as InterdeviceModel;

                        // An interdevice assignment needs a device name, an option string, an
                        // options count other than 0, and a profile action other than -1.
                        var isValid = (!string.IsNullOrEmpty(interdeviceModel.SelectedDevice?.Device?.Name) &&
                            !string.IsNullOrEmpty(interdeviceModel.SelectedOption?.Option) &&
                            (interdeviceModel.Options?.Count != 0) &&
                            ((int)interdeviceModel.SelectedProfileAction != -1));

                        if (isValid)
                        {
                            continue;
                        }

                        return false;
                    }
                    else if (GetSetObjIBaseModel[count] is SwitchProfileModel)
                    {
                        var switchProfileModel = GetSetObjIBaseModel[count] as SwitchProfileModel;

                        if ((int)switchProfileModel.SelectedProfileAction != -1)
                        {
                            continue;
                        }

                        return false;
                    }
                    else if (GetSetObjIBaseModel[count] is LaunchProgramsModel)
                    {
                        var launchProgramsModel = GetSetObjIBaseModel[count] as LaunchProgramsModel;
                      
                        // Either a program path or a site address is enough.
                        if (!string.IsNullOrEmpty(launchProgramsModel.ProgramPath)|| !string.IsNullOrEmpty(launchProgramsModel.SiteAddress))
                        {
                            continue;
                        }

                        return false;
                    }                   
                    else if (GetSetObjIBaseModel[count] is TextFunctionModel)
                    {
                        var textFunctionModel = GetSetObjIBaseModel[count] as TextFunctionModel;

                        if (!(string.IsNullOrEmpty(textFunctionModel.TextValue)))
                        {
                            continue;
                        }

                        return false;
                    }

                    // A model of none of the checked types returns true at once, without examining
                    // the later panels.
                    return true;
                }

                return true;
            }
            catch (Exception ex)
            {
                // Any exception is logged with its message and stack trace, and the mapping is
                // treated as invalid.
                RzLogger.WriteLogs("Exception in IsValidMapping of JamieT1Analog: Exception: " + ex.Message + " " + Environment.NewLine + " Stacktrace: " + ex.StackTrace);
                return false;
            }
        }

        private bool IsBaseModelsDefault()
        {
            // A null dictionary counts as default; otherwise each panel's entry must be a
            // DefaultModel, with the panel count taken from ButtonAssignmentsVMList.
            if (GetSetObjIBaseModel != null)
            {
                for (int count = 0; count < (ButtonAssignmentsVMList.Count); count++)
                {
                    if (!(GetSetObjIBaseModel[count] is DefaultModel))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private void EnableDisableActuationPanel(int mappingIndex)
        {
            // Both enables follow panel 0's primary level through a strict comparison, so they are
            // true at 2.5 and false at 2.6. The first applies to the panel whose level changed,
            // the second always to panel 1.
            ButtonAssignmentsVMList[mappingIndex].AddSecondaryFunctionEnabled = ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel > 2.5 ? false : true;
            ButtonAssignmentsVMList[1].ActuationEnabled = ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel > 2.5 ? false : true;
        }

        private void ActuationPointDataContext_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

        }
    }

}
