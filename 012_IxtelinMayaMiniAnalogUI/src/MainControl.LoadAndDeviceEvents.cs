/*
 * Drives the load, background data fetch, device-event handling and teardown of the main device
 * control, along with the unsaved-change checks and secondary-function panel of the button
 * assignment editor. Loading inserts the customize view into MainStack and subscribes handlers. A
 * first background worker then loads profiles, light packs and mappings, and its completion
 * handler starts a second worker that binds and loads the lighting, brightness and gaming-mode
 * controls. Device event handlers move their work onto the dispatcher before touching view models
 * or controls. Unloading cancels both workers and, unless the high-contrast flag is set, removes
 * the subscriptions, disposes the service clients and clears the data context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Contract.Common;
using Contract.LightingEffects;
using Ixtelin.Synapse3.Common;
using Microsoft.Win32;
using RSy3_MapCtrlRecorder;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.CommonVMs;
using MacroInfoOut = Contract.Macro.DTO.MacroInfo;
using ParameterOutputTrackingKey = Contract.Macro.DTO.MacroParameterKeysOut;
using ParameterOutputEvent = Contract.Macro.DTO.MacroParameterEventsOut;
using ParameterOutputMousePosition = Contract.Macro.DTO.MacroParameterMousePositionOut;
using Timer = System.Timers.Timer;
using System.Threading;
using Ixtelin.Synapse3.Logging;
using Contract.LightingEffectsLib;
using Contract.MappingState;
using Contract.MappingState.DTO;
using RSy3_MapCtrlRecorder.Model;
using Contract.DefaultMappings.DTO;
using Contract.ControllerAssignmentModel;
using Ixtelin.Synapse3.Common.HybridStorage;
using Ixtelin.Synapse3.ButtonAssignmentFunctionHelper;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.ButtonAssignmentScreenInterface;
using Ixtelin.Synapse3.ViewModel;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region SaveProfile
        /// <summary>
        /// Compares each actuation point in the stored button model with the one held by the
        /// assignment view model at the same index. The first difference in primary level, custom
        /// release level or custom release flag returns true at once. Returns false when
        /// GetButtonModel gives null or nothing differs. The loop bound comes from
        /// ActuationPointList, so ButtonAssignmentsVMList needs at least as many entries or the
        /// indexing throws.
        /// </summary>
        private bool IsActuationChanged()
        {
            var buttonModel = GetButtonModel();
            if (buttonModel != null)
            {
                for (int i = 0; i < buttonModel.ActuationPointList.Count; i++)
                {
                    if (buttonModel.ActuationPointList[i].PrimaryActuationLevel != this.ButtonAssignmentsVMList[i].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel ||
                        buttonModel.ActuationPointList[i].CustomReleaseLevel != this.ButtonAssignmentsVMList[i].ActuationPointDataContext.ActuationPoint.CustomReleaseLevel ||
                     buttonModel.ActuationPointList[i].CustomReleaseEnabled != this.ButtonAssignmentsVMList[i].ActuationPointDataContext.ActuationPoint.CustomReleaseEnabled)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion
        #region Customize
        /// <summary>
        /// Event handler that passes the mapping index unchanged to RemoveSecondayFunction.
        /// </summary>
        private void ButtonAssignments_RemoveSecondaryFunction(int mappingIndex)
        {
            this.RemoveSecondayFunction(mappingIndex);
        }
        /// <summary>
        /// Acts only when the index is a secondary slot. It shows slot 0's save controls again,
        /// hides the secondary panel and resets the slot to the default function. It then refreshes
        /// the save button for slot 0, removes the current key hooks and hooks keys up for slot 0.
        /// </summary>
        private void RemoveSecondayFunction(int mappingIndex)
        {
            if (this.IsSecondaryIndex(mappingIndex))
            {
                this.SetSavePanelVisibility(Visibility.Visible);
                this.SetSecondaryFunctionPanelVisibility(Visibility.Collapsed);
                this.SetSecondaryAssignmentToDefault(mappingIndex);
                this.EnableDisableSaveButton(0);
                this.RemoveHooks();
                this.HookUpKeys(0);
            }
        }
        /// <summary>
        /// The default is always the first function offered by slot 0, whichever slot is being
        /// reset, so slot 0's list must not be empty when this runs.
        /// </summary>
        private void SetSecondaryAssignmentToDefault(int mappingIndex)
        {
            var defaultModel = this.ButtonAssignmentsVMList[0].AssignmentFunctionsItemsSource[0];
            this.SetDefaultMapping(defaultModel, mappingIndex);
        }
        /// <summary>
        /// Acts only for a primary index. The functions offered in slot 1 depend on what is
        /// selected in the primary slot. If its FunctionKey is in _analogSecondaryMappingFunction,
        /// slot 1 gets the analog secondary filter and is flagged as secondary; otherwise it gets
        /// the plain secondary filter. Then the save controls hide, the secondary panel shows, slot
        /// 1 preselects its first function and the key hooks move to slot 1.
        /// </summary>
        private void ButtonAssignments_AddSecondaryFunction(int mappingIndex)
        {
            if (this.IsPrimaryIndex(mappingIndex))
            {
                if (this.IsPrimaryIndex(mappingIndex))
                {
                        if (_analogSecondaryMappingFunction.Contains(this.ButtonAssignmentsVMList[mappingIndex].AssignmentFunctionsSelectedItem?.FunctionKey))
                        {
                            this.ButtonAssignmentsVMList[1].AssignmentFunctionsAssembler =
                                new AssignmentFunctionsAssembler
                                {
                                    FilterCriteria = _secondaryAnalogPanelFilterCriteria,
                                    IsSecondary = true,
                                };
                        }
                        else
                        {
                            this.ButtonAssignmentsVMList[1].AssignmentFunctionsAssembler =
                                new AssignmentFunctionsAssembler
                                {
                                    FilterCriteria = _secondaryPanelFilterCriteria,
                                };
                        }
                }
                this.SetSavePanelVisibility(Visibility.Collapsed);
                this.SetSecondaryFunctionPanelVisibility(Visibility.Visible);
                // FirstOrDefault leaves the selection null when slot 1 offers no functions.
                this.ButtonAssignmentsVMList[1].AssignmentFunctionsSelectedItem =
                  this.ButtonAssignmentsVMList[1].AssignmentFunctionsItemsSource.FirstOrDefault();
                this.RemoveHooks();
                this.HookUpKeys(1);
            }
        }
        /// <summary>
        /// Sets slot 1's panel visibility, then has ShowHideButtonMapping lay out the double panel
        /// from the current list and action visibility flags.
        /// </summary>
        private void SetSecondaryFunctionPanelVisibility(Visibility visibility)
        {
            pnlButtonAssignments1.Visibility = visibility;
            // DataContext is cast directly, so this throws once MainControl_Unloaded has set the
            // context to null.
            UtilityFunctions.ShowHideButtonMapping(ButtonAssignmentsDoublePanels, true, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, this.rectDummyButtonList, 227);
        }
        /// <summary>
        /// Slot 0's save, cancel and add-secondary buttons share one visibility, so they always
        /// appear and disappear together.
        /// </summary>
        private void SetSavePanelVisibility(Visibility visibility)
        {
            this.ButtonAssignmentsVMList[0].SaveVisiblity = visibility;
            this.ButtonAssignmentsVMList[0].CancelVisiblity = visibility;
            this.ButtonAssignmentsVMList[0].AddSecondaryFunctionVisiblity = visibility;
        }
        /// <summary>
        /// A slot counts as changed if any actuation point differs, whatever the index, or if that
        /// slot's assignment differs from its stored copy. Because actuation is compared across all
        /// keys, one changed actuation value makes every index report a change.
        /// </summary>
        private bool IsMappingChanged(int mappingIndex)
        {
            return this.IsActuationChanged() || this.IsButtonAssignmentValueChanged(mappingIndex);
        }
        /// <summary>
        /// Looks up the stored and current models for the slot. A null list, or an index at or past
        /// the end, yields null for that side; for example, with two stored models and index 2,
        /// prevValue is null. The helper then decides how a null on one or both sides compares.
        /// </summary>
        private bool IsButtonAssignmentValueChanged(int mappingIndex)
        {
            var prevValue = this.oldButtonActionBaseModel == null || this.oldButtonActionBaseModel.Count <= mappingIndex
                  ? null
                  : this.oldButtonActionBaseModel[mappingIndex];
            var currentValue = this.getSetObjIBaseModel == null || this.getSetObjIBaseModel.Count <= mappingIndex
                  ? null
                  : this.getSetObjIBaseModel[mappingIndex];

            return ButtonAssignmentFunctionHelper.IsButtonAssignmentValueChanged(prevValue, currentValue);
        }
        /// <summary>
        /// Walks the slots and stops at the first changed one, asking the user through
        /// ShowSaveRemappedWindow. Returns true only when the answer is "Cancel". Any other answer,
        /// or no changed slot, returns false. The dialog is shown at most once per call.
        /// </summary>
        private bool CheckForDirtyChange()
        {
            var result = false;
            for (int i = 0; i < this.ButtonAssignmentsVMList.Count; i++)
            {
                if (this.IsMappingChanged(i))
                {
                    if (this.ShowSaveRemappedWindow() == "Cancel")
                    {
                        result = true;
                        break;
                    }
                    else
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Second background stage, started from Worker_RunWorkerCompleted. Data contexts and
        /// profile references are assigned inside Dispatcher.Invoke, which blocks until they are
        /// set. The load calls that follow run on the worker thread. Cancellation is checked
        /// between steps, so a cancelled run stops after the step in progress and reports
        /// Cancelled.
        /// </summary>
        private void WorkerLighting_DoWork(object sender, DoWorkEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("lighting worker thread started");
            this.Dispatcher.Invoke(() =>
            {
                // This return only leaves the lambda; the load calls below still run after Invoke
                // returns.
                if (this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile == null)
                {
                    return;
                }

                this.GamingModeControl.DataContext = this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.GetGamingMode;
                this.BrightnessControl.DataContext = this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.GetBrightness;
                this.BrightnessControl.GetSetProfile = this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile;
                this.LightingControl.DataContext = this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.GetLighting;
                this.LightingControl.GetSetProfile = this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile;
            });
            if (workerLighting.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            this.GamingModeControl.OnLoad();
            if (workerLighting.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            // Brightness and lighting both read the current device from the settings singleton at
            // the moment of each call.
            this.BrightnessControl.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            if (workerLighting.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            this.LightingControl.SetAndLoadDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
            if (workerLighting.CancellationPending)
            {
                e.Cancel = true;
                return;
            }

            this.LightingEffects.OnLoad();
        }
        /// <summary>
        /// Only logs the end of the run; neither e.Cancelled nor e.Error is inspected.
        /// </summary>
        private void WorkerLighting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("lighting worker thread completed");;
        }
        /// <summary>
        /// Subscribed to the profile control's InvokeProfileActions event in MainControl_Loaded. It
        /// makes the same decision as CheckForDirtyChange. It returns true when the user answers
        /// "Cancel" for the first changed slot and false otherwise, with the dialog shown at most
        /// once.
        /// </summary>
        private bool CustProfile_InvokeProfileActions()
        {
            var result = false;
            for (int i = 0; i < this.ButtonAssignmentsVMList.Count; i++)
            {
                if (this.IsMappingChanged(i))
                {
                    if (this.ShowSaveRemappedWindow() != "Cancel")
                    {
                        break;
                    }
                    else
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// First background stage. Loads profiles, stops if cancelled or if no profile is selected,
        /// marks the brightness model as animating, records the selected profile as the active one
        /// in the settings and loads light packs synchronously. It then loads the mappings for the
        /// current device handle, and builds the WASD mappings and key status on the UI thread.
        /// Exceptions are logged and swallowed, so the run still ends with e.Cancelled false and
        /// the completion handler starts the lighting worker.
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                RzLogger.UIPerformanceTimeLog("Customize worker thread started");
                this.LoadProfiles();
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // An early return is not a cancellation, so the completion handler still starts
                // the lighting worker, which then stops at its own null check.
                if (this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile == null)
                {
                    return;
                }
                this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.GetBrightness.IsAnimation = true;
                if (this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile == null)
                {
                    return;
                }
                ApplicationSetting._instance.ActiveProfile = this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile;
                this.objLightPacks = this.effectsClient.LoadLightPacsSync();

                // Queued without waiting, so this work reads SelectedProfile when it runs, not
                // when it is queued.
                this.Dispatcher.InvokeAsync(() =>
                {
                    this.objMayaMiniAnalogVM.SetMemoryIconColor(this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.DeviceProfile);
                    this.objMayaMiniAnalogVM.InitializeOBM();
                });

                // Not awaited, so _defaultMappings may still be unset when this method returns,
                // and an exception from SetDefaultMappings stays in the task instead of reaching
                // the catch below.
                Task.Run(async () =>
                {
                    await this.SetDefaultMappings();
                });
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                this.LoadMappings();

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }
                // Invoke blocks until the UI-thread work is done, so the WASD mappings and key
                // status are built before the worker completes.
                this.Dispatcher.Invoke(() =>
                {
                    this.LoadWASDMappingViewModel();
                    this.LoadKeysStatus(this.objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode);
                });

            }
            catch (Exception excep)
            {
                RzLogger.WriteLine("Exception:" + excep);
            }
        }
        /// <summary>
        /// Replaces objKeyMappingList with the mappings for the current device's handle;
        /// Dec_OnMappingsChanged repeats the same query inline.
        /// </summary>
        private void LoadMappings()
        {
            this.objKeyMappingList = this.objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
        }
        /// <summary>
        /// Hides the busy animation and rebinds assignments even when the first worker was
        /// cancelled; only the start of the lighting worker is skipped on cancellation.
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                this.customizeTabBusyAnimation.Visibility = Visibility.Hidden;
                this.m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
                RzLogger.UIPerformanceTimeLog("Customize worker thread completed");
                if (e.Cancelled)
                {
                    return;
                }
                // RunWorkerAsync throws while the lighting worker is still busy; that exception is
                // caught and logged below.
                this.workerLighting.RunWorkerAsync();
            }
            catch (Exception excep)
            {
                RzLogger.WriteLine("Exception:" + excep);
            }
        }

        /// <summary>
        /// Maps the flag onto GamingModeState, 1 for true and 0 for false. It then refreshes the
        /// gaming-mode control and updates disabled keys with isGameRunning false. Failures in
        /// AssignmentBinding are swallowed, so the state change stands either way. Invoke blocks
        /// the raising thread until all of this has run.
        /// </summary>
        private void Dec_OnGameModeStateChanged(Contract.Common.Device device, bool value)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (value)
                {
                    this.objMayaMiniAnalogVM.SelectedProfile.GetGamingMode.GamingModeState = 1;
                }
                else
                {
                    this.objMayaMiniAnalogVM.SelectedProfile.GetGamingMode.GamingModeState = 0;
                }
                this.GamingModeControl.UpdateUI();
                this.UpdateDisabledKeys(false);
                try
                {
                    this.m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
                }
                catch (Exception)
                {
                    /* Ignored */
                }
            });
        }
        /// <summary>
        /// The mappings argument is not read; the list is fetched again for the current device
        /// handle. BeginInvoke queues the refresh, so key status and assignment bindings are
        /// rebuilt after this handler returns.
        /// </summary>
        private void Dec_OnMappingsChanged(Contract.MappingsLib.Mappings mappings)
        {
            this.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.objKeyMappingList = this.objMappingClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                this.LoadKeysStatus(this.objMayaMiniAnalogVM.SelectedProfile.IsDualMode);
                this.m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
            }));
        }
        /// <summary>
        /// Ignores events whose Product_ID differs from the current device. On the UI thread it
        /// reloads profiles, fetches the active profile for the event's device handle, selects it
        /// by name and reinitialises the onboard memory view model. The success flag is not read.
        /// </summary>
        private void Dec_OnEventResetOnboardMemChanged(Contract.Common.Device device, bool success)
        {
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                this.Dispatcher.BeginInvoke((Action)(async () =>
                {
                    this.ReloadProfiles();
                    Contract.Common.Profile objCurrentProfile = this.objProfileControllerClient.GetActiveProfileByDeviceHandle(device.Handle);
                    (this.DataContext as MayaMiniAnalogVM).GetMayaMiniAnalog.IsCallFromUI = false;
                    // IsCallFromUI is lowered only for the duration of this SetProfile call and
                    // raised again right after.
                    custProfile.SetProfile(objCurrentProfile.Name);
                    (this.DataContext as MayaMiniAnalogVM).GetMayaMiniAnalog.IsCallFromUI = true;
                    await this.objMayaMiniAnalogVM.InitializeOBM();
                }));
            }
        }
        /// <summary>
        /// Uses the same product filter as the reset handler; when onboard memory loading finishes,
        /// the stored macros list is refreshed on the UI thread.
        /// </summary>
        private void Dec_OnEventLoadingOnboardMemCompleted(Contract.Common.Device device)
        {
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                this.Dispatcher.BeginInvoke((Action)(async () =>
                {
                    await this.objMayaMiniAnalogVM.UpdateStoredMacrosList();
                }));
            }
        }
        /// <summary>
        /// Stores the result in _defaultMappings. Worker_DoWork starts this without awaiting it, so
        /// readers cannot count on the value being present once loading ends.
        /// </summary>
        private async Task SetDefaultMappings()
        {
            this._defaultMappings = await this._defaultMappingsClient.GetByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
        }
        /// <summary>
        /// Both workers are asked to cancel, and the session-switch unsubscription and recorder
        /// disposal run on every unload. CancelAsync only sets a flag, so a worker in the middle of
        /// a step finishes that step before it stops. Both branches remove child 0 of MainStack,
        /// where MainControl_Loaded inserted the customize view.
        /// </summary>
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this.worker.CancelAsync();
            this.workerLighting.CancelAsync();
            SystemEvents.SessionSwitch -= this.SystemEvents_SessionSwitch;
            this.DisposeMapCtrlRecorder();
            // When the high-contrast flag is set, the flag is cleared and only what the load
            // handler adds is undone. All other teardown, unsubscribing and disposal is skipped.
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
                ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= this.PlugedDevices_CollectionChanged;
                (this.FindName("MainStack") as StackPanel).Children.RemoveAt(0);
                this.GamingModeControl.UpdateDisableKeys -= this.GamingModeControl_UpdateDisableKeys;
                this.custProfile.ReloadProfiles -= this.ReloadProfiles;
                this.custProfile.InvokeProfileActions -= this.CustProfile_InvokeProfileActions;
            }
            else
            {
                // Any first-run popup still open is closed, and its flag is cleared and saved
                // through UpdateSetting. The next MainControl_Loaded then finds the hybrid storage
                // and hypershift flags false and does not show those popups.
                ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged -= this.PlugedDevices_CollectionChanged;
                if (this.popUpIxtelinHypershift.Visibility == Visibility.Visible)
                {
                    popUpIxtelinHypershift.Visibility = Visibility.Hidden;
                    animationIxtelinHypershift.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad = false;
                    UtilityFunctions.UpdateSetting();

                }
                if (this.popUpHybirdStorage.Visibility == Visibility.Visible)
                {
                    popUpHybirdStorage.Visibility = Visibility.Hidden;
                    animationHybridStorage.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }
                if (this.popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    this.popUpFirstLoad.Visibility = Visibility.Collapsed;
                    this.animationOnBoard.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }

                (this.FindName("MainStack") as StackPanel).Children.RemoveAt(0);

                // Makes the background and border of each Border inside the customize view
                // transparent, except the one named PopUpDial; the loop below does the same for
                // paths named Key_Enter.
                foreach (var border in UtilityFunctions.FindVisualChildren<Border>(this.m_MayaMiniAnalogCustomizeViewControl))
                {
                    if (border.Name != "PopUpDial")
                    {
                        border.Background = Brushes.Transparent;
                        border.BorderBrush = Brushes.Transparent;
                    }
                }
                foreach (var path in UtilityFunctions.FindVisualChildren<System.Windows.Shapes.Path>(this.m_MayaMiniAnalogCustomizeViewControl).Where(p => p.Name.Equals("Key_Enter")))
                {
                    path.Fill = Brushes.Transparent;
                    path.Stroke = Brushes.Transparent;
                }

                this.selectedTabIndexInitialized = true;
                // An index of -1 leaves no plugin submenu tab selected.
                this.tbPluginSubMenu.SelectedIndex = -1;

                // Each open side panel has its flag cleared before ShowHideButtonMapping is
                // called, since that call lays out the panels from both flags.
                if (((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible)
                {
                    ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible = false;
                    UtilityFunctions.ShowHideButtonMapping(pnlButtonListing, false, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, this.rectDummyButtonList, 227);
                }

                if (((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible)
                {
                    ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible = false;
                    UtilityFunctions.ShowHideButtonMapping(ButtonAssignmentsDoublePanels, false, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, this.rectDummyButtonList, 227);
                }

                this.CloseOBMPanel();

                // With both lists null, IsButtonAssignmentValueChanged sees null on both sides
                // until the lists are rebuilt.
                this.getSetObjIBaseModel = null;
                this.oldButtonActionBaseModel = null;
                this.btnDualModeToggle.IsChecked = false;

                UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
                Application.Current.MainWindow.SizeChanged -= MainWindow_SizeChanged;
                this.objMayaMiniAnalogVM.UnScbScribeEvents();
                this.GamingModeControl.UpdateDisableKeys -= this.GamingModeControl_UpdateDisableKeys;
                this.custProfile.ReloadProfiles -= this.ReloadProfiles;
                this.custProfile.InvokeProfileActions -= this.CustProfile_InvokeProfileActions;

                UtilityFunctions.RemoveCurrentPluginCallBack();
                // Handlers on dec are removed only when it exists; the other event sources in this
                // branch are unsubscribed unconditionally.
                if (this.dec != null)
                {
                    this.dec.OnProfileChanged -= this.Dec_OnProfileChanged;
                    this.dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;
                    this.dec.OnEventLoadingOnboardMemCompleted -= Dec_OnEventLoadingOnboardMemCompleted;
                    this.dec.OnMappingsChanged -= this.Dec_OnMappingsChanged;
                    this.dec.OnEventSetProfileChanged -= this.Dec_OnEventSetProfileChanged;
                    this.dec.OnEventRenameProfileChanged -= this.Dec_OnEventRenameProfileChanged;
                    this.dec.OnEventDeleteProfileChanged -= this.Dec_OnEventDeleteProfileChanged;
                    this.dec.OnEventAddProfileChanged -= this.Dec_OnEventAddProfileChanged;
                    this.dec.OnEventSetMappingsChanged -= Dec_OnEventSetMappingsChanged;
                    this.dec.OnGameModeStateChanged -= this.Dec_OnGameModeStateChanged;
                }
                UtilityFunctions.ThemeChange -= this.UtilityFunctions_ThemeChange;
                this.customizeTabErrorIcon.Visibility = Visibility.Collapsed;
                this.objMayaMiniAnalogVM.GetMayaMiniAnalog.PropertyChanged -= GetMayaMiniAnalog_PropertyChanged;
                this.bCustomizeTab = false;
                this.bLightingTab = false;
                // Each client is disposed and then set to null; the null-conditional calls skip
                // clients that were never created or were already released.
                this.objProfileControllerClient?.Dispose();
                this.objProfileControllerClient = null;
                this.objMacroClient?.Dispose();
                this.objMacroClient = null;
                this.objMappingClient?.Dispose();
                this.objMappingClient = null;
                this._defaultMappingsClient?.Dispose();
                this._defaultMappingsClient = null;
                this._keyLib?.Dispose();
                this._keyLib = null;
                this._keyHelper?.Dispose();
                this._keyHelper = null;
                this.effectsClient?.Dispose();
                this.effectsClient = null;
                this._mappingStateClient?.Dispose();
                this._mappingStateClient = null;
                this.btnGroupListJson = string.Empty;
                this.LightingEffects?.Unload();
                this.BrightnessControl?.Unload();
                this.LightingControl?.Unload();
                this.GamingModeControl?.Unload();
                ((UserControl)this.m_MayaMiniAnalogCustomizeViewControl).DataContext = null;
                this.RemoveHooks();
                // Cleared last; after this, the direct casts of DataContext in this class throw on
                // member access until a new context is assigned.
                this.DataContext = null;
            }
        }
        /// <summary>
        /// When the onboard memory panel is shown, this collapses it to width 0 and closes the
        /// first-load popup, clearing and saving its flag. When the bottom expander icon is
        /// visible, it collapses the macros list to height 0 and swaps the icons back.
        /// </summary>
        private void CloseOBMPanel()
        {
            if (this.onBoardMemPanel.Visibility == Visibility.Visible)
            {
                if (this.popUpFirstLoad.Visibility == Visibility.Visible)
                {
                    this.popUpFirstLoad.Visibility = Visibility.Collapsed;
                    this.animationOnBoard.Visibility = Visibility.Hidden;
                    ApplicationSetting.GetApplicationSettingInstance().IsFirstLoad = false;
                    UtilityFunctions.UpdateSetting();
                }
                this.onBoardMemPanel.Width = 0;
                this.onBoardMemPanel.Visibility = Visibility.Collapsed;
            }
            if (this.expanderIconBottom.Visibility == Visibility.Visible)
            {
                this.expanderIconTop.Visibility = Visibility.Visible;
                this.expanderIconBottom.Visibility = Visibility.Collapsed;
                this.macrosListPanel.Height = 0;
                this.macrosListPanel.Visibility = Visibility.Collapsed;
            }
        }
        /// <summary>
        /// Sizes the tab grid to the main panel's height minus 48; for example, a panel 800 high
        /// gives a grid 752 high. It inserts the customize view at the top of MainStack and
        /// subscribes the handlers that MainControl_Unloaded later removes. A hybrid storage first
        /// run also opens the tutorial, while a hypershift first run only shows its popup.
        /// </summary>
        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            TabMainGrid.Height = MainPanel.ActualHeight - 48;

            (this.FindName("MainStack") as StackPanel).Children.Insert(0, (UIElement)this.m_MayaMiniAnalogCustomizeViewControl);

            this.GamingModeControl.UpdateDisableKeys += this.GamingModeControl_UpdateDisableKeys;
            ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.CollectionChanged += this.PlugedDevices_CollectionChanged;
            this.custProfile.ReloadProfiles += ReloadProfiles;
            this.custProfile.InvokeProfileActions += this.CustProfile_InvokeProfileActions;

            if (ApplicationSetting.GetApplicationSettingInstance().IsHybridStorageFirstLoad)
            {
                popUpHybirdStorage.Visibility = Visibility.Visible;
                this.animationHybridStorage.Visibility = Visibility.Visible;
                ShowTutorial();
            }

            if (ApplicationSetting.GetApplicationSettingInstance().IsHypershiftFirstLoad)
            {
                popUpIxtelinHypershift.Visibility = Visibility.Visible;
                this.animationIxtelinHypershift.Visibility = Visibility.Visible;
            }

            this.InitializeMapCtrlRecorder();
        }

        /// <summary>
        /// Opens the tutorial as a non-modal window owned by the main window and centred over it.
        /// Any failure is logged with its message and stack trace and otherwise ignored.
        /// </summary>
        private void ShowTutorial()
        {
            try
            {

                RzLogger.WriteLine("Maya Mini Analog:Tutorial - Window Opened");

                var currentWindow = Application.Current.MainWindow;

                var tutorialVm = new Tutorial.TutorialVm();

                RzLogger.WriteLine("Maya Mini Analog:Tutorial - Setting window Data Context");
                // setting up and loading the form
                var tutorialWindow = new Tutorial.TutorialWindow()
                {
                    Owner = currentWindow,
                    DataContext = tutorialVm
                };
                // setting position
                SetPositionOnScreen(tutorialWindow);

                RzLogger.WriteLine("Maya Mini Analog:Tutorial - Showing Window");

                //  show the loaded Form
                tutorialWindow.Show();
            }
            catch (Exception exc)
            {

                RzLogger.WriteLogs("Maya Mini Analog:Tutorial - Loading Failed: " + exc.Message + " " + Environment.NewLine + " Stack Trace: " + Environment.NewLine + " " + exc.ToString());

            }
        }

        /// <summary>
        /// Centres the window over the main window in device-independent units. For example, an
        /// origin of (100, 50) after conversion, a main window 1000 by 600 and a tutorial 400 by
        /// 300 give Left = 500 - 200 + 100 = 400 and Top = 300 - 150 + 50 = 200. The window's Width
        /// and Height must be set, because unset values are NaN and would make both results NaN.
        /// </summary>
        private static void SetPositionOnScreen(System.Windows.Window window)
        {

            var mainWindowPosition = Application.Current.MainWindow.PointToScreen(new Point(0, 0));

            // TransformFromDevice turns the screen position from physical pixels into WPF units,
            // so the offset still matches Top and Left when the display is scaled.
            var position = PresentationSource.FromVisual(Application.Current.MainWindow).CompositionTarget.TransformFromDevice.Transform(mainWindowPosition);

            window.Top = Application.Current.MainWindow.ActualHeight / 2 - window.Height / 2 + position.Y;

            window.Left = Application.Current.MainWindow.ActualWidth / 2 - window.Width / 2 + position.X;
        }
        /// <summary>
        /// Does nothing in basic mode. It fetches the device's profiles and adds a wrapper to the
        /// model's list for each one not already in the view model's GetProfileList. Except also
        /// drops duplicates from the fetched list and compares by the profile type's equality.
        /// Profiles missing from the device are not removed here.
        /// </summary>
        private void ReloadProfiles()
        {
            if (!ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
            {
                this.objProfileList = this.objProfileControllerClient.GetProfilesByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                var objTempProfileList = this.objProfileList.Except(this.objMayaMiniAnalogVM.GetProfileList.Select(x => x.DeviceProfile)).ToList();
                foreach (var profile in objTempProfileList)
                {
                    MayaMiniAnalogProfile objMayaMiniAnalogProfile = new MayaMiniAnalogProfile
                    {
                        DeviceProfile = profile,
                        ProfileNameLocal = profile.Name
                    };
                    this.objMayaMiniAnalogVM.GetMayaMiniAnalog.GetProfileList.Add(objMayaMiniAnalogProfile);
                }
                // A new collection sorted by local name is built from
                // GetMayaMiniAnalog.GetProfileList and assigned to the view model's
                // GetProfileList.
                this.objMayaMiniAnalogVM.GetProfileList = new ObservableCollection<MayaMiniAnalogProfile>(this.objMayaMiniAnalogVM.GetMayaMiniAnalog.GetProfileList.OrderBy(o => o.ProfileNameLocal));
            }
        }
        /// <summary>
        /// Copies the gaming-mode control's state and its Windows, Alt+Tab and Alt+F4 flags onto
        /// the selected profile's gaming-mode model. It then updates disabled keys with the
        /// game-running flag and rebinds assignments, ignoring any binding failure.
        /// </summary>
        private void GamingModeControl_UpdateDisableKeys(int state, bool windowsKey, bool isAltTabKey, bool isAltF4Key, bool isGameRunning)
        {
            this.objMayaMiniAnalogVM.SelectedProfile.GetGamingMode.GamingModeState = state;
            this.objMayaMiniAnalogVM.SelectedProfile.GetGamingMode.IsDisableWindowsKey = windowsKey;
            this.objMayaMiniAnalogVM.SelectedProfile.GetGamingMode.IsDisableAltTab = isAltTabKey;
            this.objMayaMiniAnalogVM.SelectedProfile.GetGamingMode.IsDisableAltF4 = isAltF4Key;
            this.UpdateDisabledKeys(isGameRunning);
            try
            {
                this.m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
            }
            catch (Exception)
            {
                /* Ignored */
            }
        }
        #endregion
    }
}
