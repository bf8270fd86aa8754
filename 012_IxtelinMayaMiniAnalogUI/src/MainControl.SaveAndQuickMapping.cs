/*
 * Handles change notifications from the per-button assignment models of MainControl. Each handler
 * turns the user's choice into a temporary Mapping, checks it with IsValid, and shows or hides the
 * invalid-function message on the matching button view model. Small wrappers pick the slot (0 or
 * 1), and the shared worker methods use that index into both GetSetObjIBaseModel and
 * ButtonAssignmentsVMList, so both lists must have an entry at that index. Each edit also goes
 * through EnableCancelSaveButton, which turns on save and cancel for every slot unless the
 * actuation-level guard in EnableSavePanel stops it. The file also builds the WASD quick-mapping
 * client and view model from a JSON list, and chooses the Mapping that matches an actuation level.
 */
using Ixtelin.Synapse3.Configurator.Plugins;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Contract.Common;
using Contract.DefaultMappingsLib;
using Contract.LightingEffectsLib;
using Contract.MappingsLib;
using Newtonsoft.Json;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonModels;
using Ixtelin.Synapse3.CommonModels.ActuationPointsSelection;
using Ixtelin.Synapse3.CommonModels.QuickMapping;
using Ixtelin.Synapse3.CommonViews;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.CommonVMs.QuickMapping;
using Ixtelin.Synapse3.LightingEffects;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ViewModel;
using static Ixtelin.Synapse3.Common.UtilityFunctions;

namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region EventHandler

        /// <summary>
        /// v4.0.270
        /// Occurs when [selected lightpac changed].
        /// </summary>

        private void SwitchLightingModel_PropertyChanged(int mappingIndex, PropertyChangedEventArgs e)
        {
            // Only a SelectedLightpac change is handled here. Any other property name leaves the
            // save buttons and the message as they are.
            if (e.PropertyName == "SelectedLightpac")
            {
                // Save and cancel are requested before validation, so an invalid choice still
                // counts as a pending edit.
                EnableCancelSaveButton();
                // This Mapping exists only to be passed to IsValid. It is built from the lightpac
                // just selected in the model at this slot and is not stored anywhere.
                Mapping OBMSwitchLightingObj = new Mapping()
                {
                    MappingGroup = MappingGroup.SwitchLightPacGroup,
                    LightpacGroup = (GetSetObjIBaseModel[mappingIndex] as SwitchLightingModel).SelectedLightpac
                        };

                // This handler only ever makes the message visible. It never collapses it, so an
                // earlier invalid flag stays until some other handler hides it.
                if (!IsValid(OBMSwitchLightingObj))
                {
                    // The message is shown on the button view model that has the same index as the
                    // model that raised the change.
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// v4.0.270
        /// Occurs when [macro list changed].
        /// </summary>
        private void MacrosConfigurationModel_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            // Routes the second assignment slot's macro model events to the shared worker with
            // index 1.
            MacrosConfigurationModel_PropertyChanged(1, e);
        }

        private void MacrosConfigurationModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Routes the first slot's macro events to index 0.
            MacrosConfigurationModel_PropertyChanged(0, e);
        }

        /// <summary>
        /// Builds a Macro-group Mapping whose playback option is taken from the option text now
        /// selected. It then checks both the stored macro and that Mapping for each macro-related
        /// property change.
        /// </summary>
        private void MacrosConfigurationModel_PropertyChanged(int mappingIndex, PropertyChangedEventArgs e)
        {
            Mapping OBMMacroObj = new Mapping()
            {
                MappingGroup = MappingGroup.Macro
            };

            // The worker does nothing when the slot holds no model, so events that arrive for an
            // empty slot have no effect.
            if (GetSetObjIBaseModel[mappingIndex] != null)
            {

                // Options are matched by comparing display text with localized enum text, both
                // upper-cased. Text that differs only in case therefore still matches. If no
                // option matches, MacroPlaybackOption keeps whatever value the new Mapping starts
                // with, and IsValid judges that value.
                if ((GetSetObjIBaseModel[mappingIndex] as MacrosConfigrationModel).SelectedPlybackOption.Option.ToUpper() ==

                    UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.DO_NOT_REPEAT).ToUpper())
                    OBMMacroObj.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.MACRO_PLAYBACK_OPTION_DO_NOT_REPEAT;

                // These checks are separate ifs, not else-ifs. If more than one localized text
                // were equal, the last match would win.
                if ((GetSetObjIBaseModel[mappingIndex] as MacrosConfigrationModel).SelectedPlybackOption.Option.ToUpper() ==

                        UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.WHILE_HELD).ToUpper())
                    OBMMacroObj.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.MACRO_PLAYBACK_OPTION_REPEAT_WHILE_HELD;

                // The 'until next press' option is stored as the 'repeat until held again'
                // playback value.
                if ((GetSetObjIBaseModel[mappingIndex] as MacrosConfigrationModel).SelectedPlybackOption.Option.ToUpper() ==

                        UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UNTIL_NEXT_PRESS).ToUpper())
                    OBMMacroObj.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.MACRO_PLAYBACK_OPTION_REPEAT_UNTIL_HELD_AGAIN;

                // The 'specific number of times' option maps to the defined-count playback value.
                // The count itself is not put on this Mapping.
                if ((GetSetObjIBaseModel[mappingIndex] as MacrosConfigrationModel).SelectedPlybackOption.Option.ToUpper() ==

                        UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.A_SPECIFIC_N_OF_TIMES).ToUpper())
                    OBMMacroObj.MacroGroup.MacroPlaybackOption = MacroPlaybackOption.MACRO_PLAYBACK_OPTION_REPEAT_DEFINED_NO_OF_TIMES;

                // This block handles a new macro selection. It hides any old message, then shows
                // it again if the lookup or validation fails.
                if (e.PropertyName == "SelectedMacro")
                {
                    EnableCancelSaveButton();

                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;
                    // The macro is fetched again by the Guid of the selected entry. A null result
                    // means the macro could not be found, and it is treated the same as an invalid
                    // macro.
                    MacroClient objMacroClient = new MacroClient();
                    Contract.MacroLib.Macro obiMacro = objMacroClient.Get((GetSetObjIBaseModel[mappingIndex] as MacrosConfigrationModel).SelectedMacro.Guid);

                    // The message appears if any of three checks fails: the macro is missing, the
                    // macro is invalid, or the playback Mapping is invalid.
                    if (obiMacro == null || !IsValid(obiMacro) || !IsValid(OBMMacroObj))
                    {
                        ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                    }
                }

                // SelectedMacro appears in this condition too, so a macro change passes both
                // blocks and runs the lookup twice with the same result. Playback-option and
                // RepeatCount changes are checked only here, against the macro already selected.
                if (e.PropertyName == "SelectedMacro" || e.PropertyName == "SelectedPlybackOption" || e.PropertyName == "RepeatCount")
                {
                    EnableCancelSaveButton();

                    // The message is reset first, so a choice that was flagged earlier is cleared
                    // when the new combination passes.
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;

                    MacroClient macroClient = new MacroClient();
                    Contract.MacroLib.Macro macro = macroClient.Get((GetSetObjIBaseModel[mappingIndex] as MacrosConfigrationModel).SelectedMacro.Guid);
                    if (macro == null || !IsValid(macro) || !IsValid(OBMMacroObj))
                    {
                        ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                    }
                }
            }

        }

        /// <summary>
        /// v4.0.270
        /// Occurs when [selected profile changed].
        /// </summary>
        private void SwitchProfileModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Routes the first slot's switch-profile events to index 0 and passes the sender on,
            // because the worker reads the sender's properties.
            SwitchProfileModel_PropertyChanged(0, sender, e);
        }

        /// <summary>
        /// v4.0.270
        /// Occurs when [selected companion profile changed].
        /// </summary>
        private void SwitchProfileModel_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            // Routes the second slot's switch-profile events to index 1.
            SwitchProfileModel_PropertyChanged(1, sender, e);
        }

        /// <summary>
        /// v4.0.270
        /// Occurs when [selected companion profile changed].
        /// </summary>

        private void SwitchProfileModel_PropertyChanged(int mappingIndex, object sender, PropertyChangedEventArgs e)
        {
            // Any change of profile or of the lightpac-profile setting counts as a user edit and
            // enables saving.
            if (e.PropertyName == "SelectedProfile" || e.PropertyName == "SwitchLightpacsProfile")
            {
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedLightPac")
            {
                // A SelectedLightPac change that comes from an edit callback is not a user edit,
                // so save stays as it was. The sender is expected to be a SwitchProfileModel.
                if (!(sender as SwitchProfileModel).IsCallBackFromEdit)
                {
                    EnableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedProfileAction")
            {
                // The profile action is read as an int. A value of -1 means no action is chosen,
                // and then save and cancel are turned off instead of on.
                if ((int)(sender as SwitchProfileModel).SelectedProfileAction != -1)
                {
                    EnableCancelSaveButton();
                }
                else
                {
                    DisableCancelSaveButton();
                }
            }
            // This runs for every property name, including ones not handled above. So a
            // switch-profile slot never keeps the invalid-function message after any change.
            ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;
        }

        /// <summary>
        /// v4.0.815
        /// Occurs when [selected function changed].
        /// </summary>

        private void DialMultiFunctionChanged_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Routes the first slot's dial events to index 0.
            DialMultiFunctionChanged_PropertyChanged(0, e);
        }

        /// <summary>
        /// v4.0.815
        /// Occurs when [selected function changed].
        /// </summary>

        private void DialMultiFunctionChanged_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            // Routes the second slot's dial events to index 1.
            DialMultiFunctionChanged_PropertyChanged(1, e);
        }

        /// <summary>
        /// Dial functions are not checked with IsValid. The message is shown by default and hidden
        /// only for the one function accepted below.
        /// </summary>
        private void DialMultiFunctionChanged_PropertyChanged(int mappingIndex, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFunction")
            {

                EnableCancelSaveButton();

                // Showing the message before the check means every dial function except
                // INTELLIGENT_DPI stays flagged as invalid.
                ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                // The selected function's Id is compared with the enum value cast to int.
                // INTELLIGENT_DPI is the only Id that collapses the message.
                if ((GetSetObjIBaseModel[mappingIndex] as DialMultiFunctionModel).SelectedFunction.Id == (int)DialFunctions.INTELLIGENT_DPI)
                {

                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;
                }

            }
        }

        /// <summary>
        /// v4.0.270
        /// Occurs when [selected media changed].
        /// </summary>
        private void MultimediaModel_PropertyChanged1(object sender, PropertyChangedEventArgs e)
        {
            // Routes the second slot's multimedia events to index 1.
            MultimediaModel_PropertyChanged(1, e);
        }

        private void MultimediaModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Routes the first slot's multimedia events to index 0.
            MultimediaModel_PropertyChanged(0, e);
        }

        /// <summary>
        /// Turns the selected multimedia function Id into a MultimediaAssignment on a temporary
        /// Multimedia Mapping and checks it with IsValid.
        /// </summary>
        private void MultimediaModel_PropertyChanged(int mappingIndex, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedFunction")
            {
                EnableCancelSaveButton();

                // The message is hidden before the new choice is checked, so it shows only when
                // this latest selection fails.
                ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;

                // The Mapping only carries the group and the assignment needed for validation. It
                // is not saved from here.
                Mapping OBMMultimediaObj = new Mapping()
                {
                    MappingGroup = MappingGroup.Multimedia
                };

                // The else-if chain compares the Id with each MultimediaFunctions value. For
                // example, a VOLUME_DOWN Id gives MEDIA_DOWN. An Id not listed leaves the
                // assignment at its default, and IsValid decides on that.
                if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.VOLUME_DOWN)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_DOWN;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.VOLUME_UP)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_UP;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.MUTE)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_MUTE;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.LAUNCH_EMAIL)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_MAIL_LAUNCH;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.LAUNCH_MEDIA_Player)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_PLAYER_LAUNCH;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.LAUNCH_WEBSITE)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_WEBSITE_LAUNCH;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.PLAY_PAUSE)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_PLAY_PAUSE;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.STOP)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_STOP_PLAY_BACK;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.NEXT_TRACK)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_NEXT_TRACK;

                else if ((GetSetObjIBaseModel[mappingIndex] as MultimediaModel).SelectedFunction.Id == (int)MultimediaFunctions.PREVIOUS_TRACK)
                    OBMMultimediaObj.MultimediaGroup.MultimediaAssignment = MultimediaAssignment.MEDIA_PREVIOUS_TRACK;

                // The message shows only if IsValid rejects the mapping that was built.
                if (!IsValid(OBMMultimediaObj))
                {
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// v4.0.455
        /// Enables the cancel save button.
        /// </summary>
        private void EnableCancelSaveButton()
        {
            // The panel step may turn save back off because of the actuation guard. The last-save
            // status below is still set to true either way.
            EnableSavePanel();
            SetLastSaveButtonStatus(true);
        }

        private void EnableSavePanel()
        {
            // The level is read from the first view model only, so the list must not be empty.
            // That one value stands for all slots in the check below.
            var sensitivity = ButtonAssignmentsVMList[0].ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel;
            // With pnlButtonAssignments1 visible, a level above 2.5 turns save and cancel off
            // instead of on. For example, 3.0 is turned off, while exactly 2.5 is not greater and
            // lets the loop run.
            if (pnlButtonAssignments1.IsVisible
                && sensitivity > 2.5)
            {
                DisableCancelSaveButton();
                return;
            }
            // Every slot is enabled, not only the one whose model changed, so save and cancel act
            // on all assignments together.
            for (
                var i = 0; i < ButtonAssignmentsVMList.Count; i++)
            {
                ButtonAssignmentsVMList[i].SaveEnabled = true;
                ButtonAssignmentsVMList[i].AssignmentCancelEnabled = true;
            }
        }

        private void Window8CharmsModel_PropertyChanged1(object sender,
            PropertyChangedEventArgs e)
        {
            // Routes the second slot's charm events to index 1.
            Window8CharmsModel_PropertyChanged(1, e);
        }

        private void Window8CharmsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Routes the first slot's charm events to index 0.
            Window8CharmsModel_PropertyChanged(0, e);
        }

        /// <summary>
        /// Turns the selected Windows8Charms Id into a Windows8CharmsAssignment and checks the
        /// resulting Mapping, following the same hide-then-show pattern as the multimedia handler.
        /// </summary>
        private void Window8CharmsModel_PropertyChanged(int mappingIndex, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedCharm")
            {
                EnableCancelSaveButton();

                // The message is cleared before the new charm is checked, so an old invalid choice
                // does not stay flagged.
                ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;

                Mapping objWindow8CharmsMapping = new Mapping()
                {
                    MappingGroup = MappingGroup.Windows8Charms
                };

                // Each Id is compared in order, and the first match sets the assignment. For
                // example, SCREENSHOT gives WINDOWS8_TAKE_SCREEN_SHOT. An Id that matches nothing
                // leaves the default for IsValid to judge.
                if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                    (int)Windows8Charms.SEARCH)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_SEARCH;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.SHARE)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_SHARE;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.START)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_START;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.CONNECT)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_CONNECT;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.DEVICES)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_DEVICES;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.SETTINGS)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_SETTINGS;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.BACK)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_BACK;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.SCREENSHOT)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_TAKE_SCREEN_SHOT;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.GME)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_GME;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.TOOLTIP)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_TOOLTIP;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.SWITCH_APPS)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_SWITCH_APPS;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.APP_COMMANDS)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_APP_COMMANDS;

                else if ((GetSetObjIBaseModel[mappingIndex] as Windows8CharmsModel).SelectedCharm.Id ==
                         (int)Windows8Charms.SNAP_APPS)
                    objWindow8CharmsMapping.Windows8CharmsGroup.Windows8CharmsAssignment =
                        Windows8CharmsAssignment.WINDOWS8_SNAP_APPS;


                // Only a mapping that IsValid rejects brings the message back.
                if (!IsValid(objWindow8CharmsMapping))
                {
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
        }

        private void WindowShortcutsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Routes the first slot's shortcut events to index 0.
            WindowShortcutsModel_PropertyChanged(0, e);
        }

        private void WindowShortcutsModel_PropertyChanged1(object sender,
            PropertyChangedEventArgs e)
        {
            // Routes the second slot's shortcut events to index 1.
            WindowShortcutsModel_PropertyChanged(1, e);
        }

        /// <summary>
        /// Turns the selected WindowsShortcuts Id into a WindowsShortcutAssignment and checks it.
        /// The names on the two sides do not always match, for example LOCK_COMPUTER maps to
        /// WINDOWS_SHORTCUT_WINDOWS_TASK_WINDOWS.
        /// </summary>
        private void WindowShortcutsModel_PropertyChanged(int mappingIndex, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedShortcut")
            {
                EnableCancelSaveButton();

                // The message is reset before validation, so only the newest shortcut choice
                // decides whether it shows.
                ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;

                Mapping objWindowShortcutMapping = new Mapping()
                {
                    MappingGroup = MappingGroup.WindowsShortcut
                };

                // The if-else chain picks the assignment for the first matching Id. For example,
                // ALT_TAB gives the task-switch value. An Id that is not listed keeps the
                // Mapping's default.
                if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                    (int)WindowsShortcuts.ALT_TAB)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_SWITCH_ALT_TAB;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.SHOW_DESKTOP)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_SHOW_DESKTOP;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.TASK_MANAGER)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_TASK_MANAGER;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.COPY)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_COPY;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.TAKE_SCREENSHOT)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_TAKE_SCREEN_SHOT;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.GME)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_GME;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.CUT)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_CUT;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.PASTE)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_PASTE;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.LOCK_COMPUTER)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_WINDOWS;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.RUN)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_WINDOWS_RUN;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.EXPLORER)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_WINDOWS_EXPLORER;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.CLOSE_APP)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_APPLICATION_CLOSE;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.MINIMIZE_WINDOW)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_MINIMIZE_WINDOW;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.MAXIMIZE_WINDOW)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_MAXIMIZE_WINDOW;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.SELECT_ALL)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_SELECT_ALL;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.UNDO)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_UNDO;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.XBOX_GAME_DVR)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_MODERN_APPLICATION_WIN_G;

                else if ((GetSetObjIBaseModel[mappingIndex] as WindowsShortcutsModel).SelectedShortcut.Id ==
                         (int)WindowsShortcuts.XBOX_SCREENCAPTURE)
                    objWindowShortcutMapping.WindowsShortcutGroup.WindowsShortcutAssignment =
                        WindowsShortcutAssignment.WINDOWS_SHORTCUT_WINDOWS_TASK_MODERN_APPLICATION_ALT_WIN_G;

                // The message shows when IsValid refuses the shortcut mapping.
                if (!IsValid(objWindowShortcutMapping))
                {
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
        }


        #endregion

        #region SaveNewAssignments

        /// <summary>
        /// The public entry point with no arguments. It awaits the overload that takes a flag and
        /// passes false.
        /// </summary>
        public async Task SaveNewAssignments()
        {
            await SaveNewAssignments(false);
        }

        #endregion SaveNewAssignments

        #region WASD Mapping Changes

        /// <summary>
        /// Builds the quick-mapping chain: JSON list, then client, then operator, then view model.
        /// The result is assigned to QuickMappingVm.
        /// </summary>
        private void LoadWASDMappingViewModel()
        {
            // Any failure, such as a missing or unreadable JSON file, is logged and swallowed.
            // QuickMappingVm is then not replaced, and quickMappingClient keeps its earlier value
            // if the failure happens before it is assigned.
            try
            {
                // The list file is looked for in the folder of the executing assembly, not in the
                // working directory.
                var filePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/QuickMappingList.json";
                var quickMappingList = GetWASDMappingList(filePath);
                var mappingClient = new Synapse3.Common.MappingClient();
                // The client gets the number of assignment view models and _defaultMappings, in
                // addition to the list and a fresh MappingClient.
                quickMappingClient = new QuickMappingClient(quickMappingList, mappingClient, ButtonAssignmentsVMList.Count, _defaultMappings);
                // The handlers are attached before the operator and view model are created, so
                // events raised once the view model exists reach this control.
                quickMappingClient.OnWasdMappingChanged += WasdMappingClient_OnWASDMappingChanged;
                quickMappingClient.OnWasdMappingStarted += WasdMappingClient_OnWASDMappingStarted;
                var quickMappingOperator = new QuickMappingOperator(quickMappingClient);
                objMayaMiniAnalogVM.QuickMappingVm = new QuickMappingVm(quickMappingOperator);
            }
            catch (Exception ex)
            {
                // Only the message and the stack trace are logged. The caller gets no sign that
                // loading failed.
                RzLogger.WriteLogs("Exception came in LoadingWASDMappingViewModel - " + ex.Message + " \n " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Reads the whole file and logs the raw JSON before deserializing it. A missing file
        /// throws from the StreamReader, which LoadWASDMappingViewModel then catches.
        /// </summary>
        public QuickMapping GetWASDMappingList(string filePath)
        {
            using (var r = new StreamReader(filePath))
            {
                var json = r.ReadToEnd();
                RzLogger.WriteLogs("WASDMapping List for this device is " + json);
                // Newtonsoft deserializes the text into a QuickMapping. Malformed JSON throws here
                // instead of returning a partial object.
                return JsonConvert.DeserializeObject<QuickMapping>(json);
            }
        }
        /// <summary>
        /// The client's started event gets its answer from here: whether the selected profile is in
        /// dual mode.
        /// </summary>
        private bool WasdMappingClient_OnWASDMappingStarted()
        {
            return objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode;
        }
        /// <summary>
        /// After a quick mapping is applied, reloads the key mappings for the current device's
        /// handle. It then refreshes key status for the profile's dual mode and rebinds the
        /// assignments.
        /// </summary>
        private void WasdMappingClient_OnWASDMappingChanged(bool obj)
        {
            // objKeyMappingList is replaced with what the mapping client returns for this handle,
            // so later uses such as SetIsWASDMapped see the new mappings.
            objKeyMappingList = objMappingClient.GetByDeviceHandle(((Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Handle);
            LoadKeysStatus(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.IsDualMode);
            UpdateAssignmentBinding(null);
            // If the button-action panel is open, it is closed so that it does not show an
            // assignment that is now out of date.
            if (((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsButtonActionVisible)
            {
                // isCancelRemap is cleared before the panel is hidden.
                isCancelRemap = false;
                ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsButtonActionVisible = false;
                ShowHideButtonMapping(ButtonAssignmentsDoublePanels, false, ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsButtonActionVisible, null, 227);// v4.0.1003
            }
        }
        #endregion

        #region
        /// <summary>
        /// Passes the current key mappings to the quick-mapping client. This does nothing if the
        /// client was never created, for example when loading the list failed.
        /// </summary>
        private void SetIsWASDMapped()
        {
            if (quickMappingClient != null) quickMappingClient.SetQuickMapping(objKeyMappingList);
        }
        #endregion

        #region Actuation Points
        /// <summary>
        /// Turbo applies only while pnlButtonAssignments1 is hidden. Whenever that panel is
        /// visible, the answer is false.
        /// </summary>
        private bool IsTurboToBeApplied()
        {
            if (pnlButtonAssignments1.IsVisible)
                return false;

            return true;
        }

        /// <summary>
        /// Gets the new mapping.
        /// </summary>
        /// <param name="objItemMapping">The object item mapping.</param>
        /// <returns></returns>
        private Mapping GetNewMapping(Mapping objItemMapping,int mappingIndex) //v4.0.933
        {
            // When the item carries actuation mappings, one of them is chosen by level. Otherwise
            // a new Mapping is built from the item itself.
            if (objItemMapping.ActuationMappingList != null && objItemMapping.ActuationMappingList.Count > 0)
            {
                // The level is one more than the slot index. For example, mappingIndex 0 looks for
                // Level 1 and mappingIndex 1 looks for Level 2, comparing Level as an int.
                var mapping = objItemMapping.ActuationMappingList.FirstOrDefault(a => (int)a.Level == mappingIndex + 1);
                // If no entry has that level, the first entry in the list is used instead, so the
                // result is never null when the list has items.
                if (mapping == null)
                    mapping = objItemMapping.ActuationMappingList[0];
                // The chosen entry is passed to the Mapping constructor that takes a Mapping, and
                // the caller gets the new object.
                return new Mapping(mapping);
            }
            else
                return new Mapping(objItemMapping);
        }
        #endregion
    }
}
