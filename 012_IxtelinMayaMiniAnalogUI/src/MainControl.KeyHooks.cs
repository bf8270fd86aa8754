/*
 * Records a key combination from global keyboard hook events into a button-assignment keyboard
 * function while this application's window has focus, and mirrors device-reported profile changes
 * into the profile dropdowns. Key down resets and rebuilds per-mapping-index state (scan code,
 * virtual key, modifier, extended flag, combination strings) and starts a single 70 ms timer.
 * Whichever comes first, key up or the timer, writes a combination into the txtKeyCode TextBlock
 * and the keyboard function, enables the save/cancel buttons and disposes the timer. Because one
 * timer is shared, the mapping index it reports is fixed by IsPrimaryIndex when the timer is
 * created.
 */
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.CommonViews.ButtonAssignment.Helper;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.KeysAssignmentModel;
using Ixtelin.Synapse3.MayaMiniAnalogModel;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.ViewModel;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Reflection;
using System.Windows.Markup;

using Contract.LightingEffectsLib;
using Contract.CommonLib;
using Contract.MappingStateLib;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, Ixtelin.Synapse3.Common.IMacro
    {
        /// <summary>
        /// Ignores changes for other products by comparing Product_ID only, then updates the view
        /// model and dropdowns synchronously on the UI thread because it touches controls.
        /// </summary>
        private void Dec_OnProfileChanged(Contract.Common.Device device, Guid guid)
        {
            if (device.Product_ID != ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                return;
            }

            Application.Current.Dispatcher.Invoke(() =>
            {
                if (tbPluginSubMenu.SelectedItem != null)
                {
                    // Profiles are matched by ProfileId; if none matches, nothing changes.
                    MayaMiniAnalogProfile profiles = ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId.Equals(guid));
                    if (profiles != null)
                    {
                        ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsCallFromUI = false;
                        ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.SelectedProfile = profiles;
                        ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.IsCallFromUI = true;
                        custProfile.SetProfile(profiles.DeviceProfile.Name);
                        // The lighting dropdown has its own DataContext and is only updated while
                        // the lighting tab is selected.
                        if (((TabItem)tbPluginSubMenu.SelectedItem).Name == "tabLighting")
                        {
                            ((MayaMiniAnalogVM)profileDropdownLighting.DataContext).GetMayaMiniAnalog.SelectedProfile = profiles;
                            profileDropdownLighting.SetProfile(profiles.DeviceProfile.Name);
                        }
                    }
                }
            });
        }

        /// <summary>
        /// True only when the foreground window belongs to this process and neither the
        /// TurboModeControl text box for this index nor the profile window has focus; otherwise
        /// both hook handlers ignore the key.
        /// </summary>
        public bool ApplicationIsActivated(int mappingIndex)
        {
            var activatedHandle = GetForegroundWindow();
            if (activatedHandle == IntPtr.Zero)
            {
                return false; // No window is currently activated
            }

            var procId = Process.GetCurrentProcess().Id;
            int activeProcId;
            // The native call fills activeProcId with the process that owns the foreground window.
            GetWindowThreadProcessId(activatedHandle, out activeProcId);
            return activeProcId == procId && !GetButtonAssignmentsControl("TurboModeControl", mappingIndex).IsTextBoxFocused() && !custProfile.IsProfileWindowFocused();
        }

        /// <summary>
        /// Hook handlers wired by sender always act on mapping index 0.
        /// </summary>
        private void GlobalHook_KeyUpExt(object sender, KeyEventArgsExt e)
        {
            GlobalHook_KeyUpExt(0, e);
        }

        /// <summary>
        /// Key up commits originalCombination at once instead of waiting for the timer, then stops
        /// the timer so its queued callback finds _timer null and writes nothing.
        /// </summary>
        private void GlobalHook_KeyUpExt(int mappingIndex, KeyEventArgsExt e)
        {
            if (ApplicationIsActivated(mappingIndex))
            {
                if (UtilityFunctions.ValidateKeyUp(e))
                {
                    if (!string.IsNullOrEmpty(ButtonAssignmentsVMList[mappingIndex].AssignmentContent?.ToString()) && ButtonAssignmentsVMList[mappingIndex].AssignmentContent.GetType().Equals(typeof(KeyboardFunction)))
                    {
                        // An empty combination writes no text, but the timer is still stopped.
                        if (!string.IsNullOrEmpty(originalCombination[mappingIndex]) && _keyboardFunctionCommon[mappingIndex].IsKeyRecordingSelected())
                        {
                            SetKeyCodeVal(originalCombination[mappingIndex], mappingIndex);
                            EnableCancelSaveButton();
                        }
                        StopKeyDownTimer();
                    }
                }
            }
        }

        /// <summary>
        /// Sends the flag to the mapping-state client as 1 for true and 0 for false.
        /// </summary>
        private void setMappingState(bool state)
        {
            MappingState mappingState = new MappingState();
            mappingState.State = state ? (uint)1 : (uint)0;
            _mappingStateClient.Set(mappingState);
        }

        private void GlobalHook_KeyDownExt(object sender, KeyEventArgsExt e)
        {
            GlobalHook_KeyDownExt(0, e);
        }

        private void GlobalHook_KeyDownExt(int mappingIndex, KeyEventArgsExt e)
        {
            if (ApplicationIsActivated(mappingIndex))
            {
                // The event may be marked handled before the key-group check below, so it is
                // suppressed even when recording returns early.
                if (UtilityFunctions.IsHandleKeyDown(e))
                {
                    e.Handled = true;
                }
                var keysComboBox = GetButtonAssignmentsControl("ddlKeysGroup", mappingIndex) as ComboBox;
                // Recording continues only when no key group is selected or the selected group is
                // MACRO_ASGN.
                if (keysComboBox != null && keysComboBox.SelectedItem != null && ((KeysInfo)keysComboBox.SelectedItem).KeysGroup != Contract.DeviceService.KeyboardVkDefines.VKName.MACRO_ASGN)
                {
                    return;
                }
                // Moving focus to the cancel button keeps the key press from reaching a focused
                // input.
                Keyboard.Focus(GetButtonAssignmentsControl("btnButtonAssignmentCancel", mappingIndex)); // Clear off current focus
                if (!UtilityFunctions.CheckSpecialKeyPress(e.KeyCode))
                {
                    // Both strings are cleared on every key down, so they describe only the
                    // current press.
                    originalCombination[mappingIndex] = string.Empty;
                    pressedKeyName[mappingIndex] = string.Empty;
                    scanCode[mappingIndex] = (ushort)e.ScanCode;
                    virtualKey[mappingIndex] = (ushort)e.KeyCode;
                    var modValue = global::Synapse3.Macros.Common.Utilities.RzKeyConverter.GetRzModifierForMappings((int)e.KeyCode);
                    modifier[mappingIndex] = (Contract.MappingsLib.Modifier)modValue;
                    // Extended keys also get Modifier_Fn, and that bit is what tells GetKeyName
                    // below to name the extended variant of the scan code.
                    if (e.IsExtended)
                    {
                        extendedKey[mappingIndex] = Contract.MappingsLib.ExtendedKey.Extended;
                        modifier[mappingIndex] |= Contract.MappingsLib.Modifier.Modifier_Fn;
                    }
                    else
                    {
                        extendedKey[mappingIndex] = Contract.MappingsLib.ExtendedKey.Default;
                    }
                    var keyEventArgsValue = string.Empty;
                    var keyDownCombinationVal = string.Empty;
                    // F24 and F22 get no name, leaving keyDownCombinationVal empty.
                    if (!(e.KeyCode.Equals(System.Windows.Forms.Keys.F24) || e.KeyCode.Equals(System.Windows.Forms.Keys.F22)))
                    {
                        keyEventArgsValue = global::Synapse3.Macros.Common.Utilities.RzKeyConverter.GetRzModifierName(modValue);
                        keyDownCombinationVal = keyEventArgsValue + _keyLib.GetKeyName(scanCode[mappingIndex], (modifier[mappingIndex] & Contract.MappingsLib.Modifier.Modifier_Fn) == Contract.MappingsLib.Modifier.Modifier_Fn, ApplicationSetting._instance.CurrentDevice.Layout);
                    }

                    // Prefixes come from WPF keyboard state of keys still held; since the string
                    // was just cleared, each held modifier adds its prefix once, e.g. Left Ctrl
                    // held gives "Ctrl + ".
                    if (Keyboard.IsKeyDown(Key.LeftShift) && !pressedKeyName[mappingIndex].Contains("Shift"))
                    {
                        pressedKeyName[mappingIndex] = pressedKeyName[mappingIndex] + "Shift + ";
                    }

                    if (Keyboard.IsKeyDown(Key.RightShift) && !pressedKeyName[mappingIndex].Contains("Right Shift"))
                    {
                        pressedKeyName[mappingIndex] = pressedKeyName[mappingIndex] + "Right Shift + ";
                    }

                    // Left Ctrl is not prefixed for F24 or F22.
                    if (Keyboard.IsKeyDown(Key.LeftCtrl) && !e.KeyCode.Equals(System.Windows.Forms.Keys.F24) && !e.KeyCode.Equals(System.Windows.Forms.Keys.F22) && !pressedKeyName[mappingIndex].Contains("Ctrl"))
                    {
                        pressedKeyName[mappingIndex] = pressedKeyName[mappingIndex] + "Ctrl + ";
                    }

                    if (Keyboard.IsKeyDown(Key.RightCtrl) && !pressedKeyName[mappingIndex].Contains("Right Ctrl"))
                    {
                        pressedKeyName[mappingIndex] = pressedKeyName[mappingIndex] + "Right Ctrl + ";
                    }

                    if (Keyboard.IsKeyDown(Key.LeftAlt) && !pressedKeyName[mappingIndex].Contains("Alt"))
                    {
                        pressedKeyName[mappingIndex] = pressedKeyName[mappingIndex] + "Alt + ";
                    }

                    if (Keyboard.IsKeyDown(Key.RightAlt) && !pressedKeyName[mappingIndex].Contains("Right Alt"))
                    {
                        pressedKeyName[mappingIndex] = pressedKeyName[mappingIndex] + "Right Alt + ";
                    }

                    // The comparison ignores case; an empty keyDownCombinationVal always counts as
                    // contained, so nothing is appended for F24 or F22.
                    if (!(pressedKeyName[mappingIndex].ToLower().Contains(keyDownCombinationVal.ToLower())))
                    {
                        pressedKeyName[mappingIndex] = pressedKeyName[mappingIndex] + keyDownCombinationVal;
                    }

                    // When the pressed key itself yields a modifier name, the held-key prefixes
                    // are dropped and only that combination is kept.
                    if (!keyEventArgsValue.Equals(string.Empty))
                    {
                        pressedKeyName[mappingIndex] = keyDownCombinationVal;
                    }
                    // Key up uses this prefix-free value, while the timer uses pressedKeyName.
                    originalCombination[mappingIndex] = keyDownCombinationVal;

                    // Refresh the timer
                    if (_timer == null)
                    {
                        // Only one timer exists, so further key downs before it fires do not
                        // restart it; it fires 70 ms after the first.
                        _timer = new Timer()
                        {
                            Enabled = true,
                            Interval = 70
                        };

                        // The handler, and so the mapping index, is chosen once here: index 0 for
                        // the primary index, otherwise index 1.
                        if (IsPrimaryIndex(mappingIndex))
                        {
                            _timer.Elapsed += _timer_Elapsed;
                        }
                        else
                        {
                            _timer.Elapsed += _timer_Elapsed1;
                        }                            
                        _timer.Start();
                    }
                }
                else
                {
                    // Special keys are swallowed without being recorded.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Called when mapping index value is 1
        /// </summary>
        private void _timer_Elapsed1(object sender, ElapsedEventArgs e)
        {
            _timer_Elapsed(1);
        }

        /// <summary>
        /// Shows the recorded key combination for the given mapping index.
        /// </summary>
        /// <param name="mappingIndex"></param>
        private void _timer_Elapsed(int mappingIndex)
        {
            // Elapsed runs off the UI thread, so the update is queued to the dispatcher; the null
            // check skips it if key up already stopped the timer.
            this.Dispatcher.BeginInvoke((System.Windows.Forms.MethodInvoker)delegate ()
            {
                if (_timer != null)
                {
                    if (!string.IsNullOrEmpty(ButtonAssignmentsVMList[mappingIndex].AssignmentContent?.ToString()) && ButtonAssignmentsVMList[mappingIndex].AssignmentContent.GetType().Equals(typeof(KeyboardFunction)))
                    {
                        if (!string.IsNullOrEmpty(pressedKeyName[mappingIndex]) && _keyboardFunctionCommon[mappingIndex].IsKeyRecordingSelected())
                        {
                            // Writes the combination including held-modifier prefixes.
                            SetKeyCodeVal(pressedKeyName[mappingIndex], mappingIndex);
                            EnableCancelSaveButton();
                        }
                        StopKeyDownTimer();
                    }
                }
            });
        }

        /// <summary>
        /// Called when mapping index value is 0.
        /// </summary>
        private void _timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _timer_Elapsed(0);
        }

        /// <summary>
        /// Both handlers are detached because either may be attached; clearing the field lets the
        /// next key down create a fresh timer.
        /// </summary>
        private void StopKeyDownTimer()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= _timer_Elapsed;
                _timer.Elapsed -= _timer_Elapsed1;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        /// <summary>
        /// Does nothing when the text block cannot be found.
        /// </summary>
        private void SetKeyCodeVal(string val, int mappingIndex)
        {
            TextBlock blockCtrl = GetKeyCodeControl(mappingIndex);
            if (blockCtrl != null)
            {
                blockCtrl.Text = val;
                _keyboardFunctionCommon[mappingIndex].SetTextBoxKey(val);
            }
        }

        /// <summary>
        /// Casts the presenter's content to KeyboardFunction and its content to StackPanel; a
        /// different content type throws rather than returning null.
        /// </summary>
        private TextBlock GetKeyCodeControl(int mappingIndex)
        {
            var keyBoardFunctionCtrl = (KeyboardFunction)UtilityFunctions.FindVisualChild<ContentPresenter>(GetButtonAssignmentsControl("ButtonAssignmentContent", mappingIndex)).Content;
            return (TextBlock)((StackPanel)keyBoardFunctionCtrl.Content).FindName("txtKeyCode");
        }
    }
}
