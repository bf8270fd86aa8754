/*
 * Routes input from two sets of button-assignment controls, index 0 and index 1, into one shared
 * check of whether their save and cancel buttons should be enabled. Focus handlers recreate a
 * global keyboard hook and attach the key handlers for the focused set. The set-1 key handlers
 * forward to shared overloads with index 1. Slider, text, check and key-up events all call
 * MainControl_Checked with their set's index. That method reads the set's assignment content and
 * model to enable or disable the buttons, or to toggle a message. Named controls are looked up
 * inside the panel chosen by the index.
 */
using Common;
using Contract.MappingStateLib;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.ButtonAssignment;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.TurboModeControl;
using System.Collections.Generic;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        #region "Methods"
        /// <summary>
        /// Replaces the cached list rather than editing it, giving one entry per assignment view
        /// model with both flags equal to status. For example, two view models and false give two
        /// entries with both flags false. The view models themselves are left unchanged.
        /// </summary>
        private void SetLastSaveButtonStatus(bool status)
        {
            _lastSaveButtonStatusList = new List<SaveButtonStatus>();
            for (int i = 0; i < ButtonAssignmentsVMList.Count; i++)
            {
                _lastSaveButtonStatusList.Add(new SaveButtonStatus()
                {
                    SaveEnabled = status,
                    AssignmentCancelEnabled = status
                });
            }
        }

        private void MainControl_GotFocus(object sender, RoutedEventArgs e)
        {
            // Existing hooks are removed before a new global hook is created, then key events are
            // attached to the index-0 handlers.
            RemoveHooks();
            HookUpKeys(0);
        }

        private void MainControl_GotFocus1(object sender, RoutedEventArgs e)
        {
            RemoveHooks();
            HookUpKeys(1);
        }

        private void HookUpKeys(int mappingIndex)
        {
            // Hook.GlobalEvents from MouseKeyHook listens system-wide, not only while this control
            // has keyboard focus; the instance is kept in a field.
            globalHook = Hook.GlobalEvents();

            // IsPrimaryIndex decides which pair of handlers is attached. The pair used otherwise
            // passes index 1 to shared overloads.
            if (IsPrimaryIndex(mappingIndex))
            {
                globalHook.KeyDownExt += GlobalHook_KeyDownExt;
                globalHook.KeyUpExt += GlobalHook_KeyUpExt;
            }
            else
            {
                globalHook.KeyDownExt += GlobalHook_KeyDownExt1;
                globalHook.KeyUpExt += GlobalHook_KeyUpExt1;
            }
        }

        private void GlobalHook_KeyUpExt1(object sender, KeyEventArgsExt e)
        {
            GlobalHook_KeyUpExt(1, e);
        }

        private void GlobalHook_KeyDownExt1(object sender, KeyEventArgsExt e)
        {
            GlobalHook_KeyDownExt(1, e);
        }

        private void DisableCancelSaveButton()
        {
            // The view model flags are cleared first, then every cached status entry is reset to
            // false.
            DisableSavePanel();

            SetLastSaveButtonStatus(false);
        }

        private void DisableSavePanel()
        {
            for (int i = 0; i < ButtonAssignmentsVMList.Count; i++)
            {
                // A flag is cleared only when its button exists in that set's panel. In a set
                // without btnSave, SaveEnabled keeps its value.
                if ((GetButtonAssignmentsControl("btnSave", i)) != null)
                {
                    ButtonAssignmentsVMList[i].SaveEnabled = false;
                }
                if ((GetButtonAssignmentsControl("btnButtonAssignmentCancel", i)) != null)
                {
                    ButtonAssignmentsVMList[i].AssignmentCancelEnabled = false;
                }
            }
        }

        private void MainControl_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MainControl_Checked(0);
        }

        private void MainControl_TextChanged(object sender, TextChangedEventArgs e)
        {
            MainControl_Checked(0);
        }

        private void MainControl_ValueChanged1(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            MainControl_Checked(1);
        }

        private void MainControl_TextChanged1(object sender, TextChangedEventArgs e)
        {
            MainControl_Checked(1);
        }

        private void MainControl_Checked(object sender, RoutedEventArgs e)
        {
            MainControl_Checked(0);
        }

        private void MainControl_Checked1(object sender, RoutedEventArgs e)
        {
            MainControl_Checked(1);
        }

        /// <summary>
        /// Nothing happens when AssignmentContent is null, or when it is neither a keyboard nor a
        /// mouse function. A keyboard assignment disables save and cancel when key recording is
        /// selected and RebindKeyTo is null or empty. RebindKeyTo also counts as missing when the
        /// model is not a KeyboardFunctionModel. Every other keyboard case enables them.
        /// </summary>
        private void MainControl_Checked(int mappingIndex)
        {
            if (ButtonAssignmentsVMList[mappingIndex].AssignmentContent != null)
            {
                if (ButtonAssignmentsVMList[mappingIndex].AssignmentContent is KeyboardFunction)
                {
                    if (_keyboardFunctionCommon[mappingIndex].IsKeyRecordingSelected() && string.IsNullOrEmpty((GetSetObjIBaseModel[mappingIndex] as KeyboardFunctionModel)?.RebindKeyTo))
                    {
                        DisableCancelSaveButton();
                    }
                    else
                    {
                        EnableCancelSaveButton();
                    }
                }
                else if (ButtonAssignmentsVMList[mappingIndex].AssignmentContent is MouseFunction)
                {
                    // For a mouse assignment the buttons are enabled before the function id is
                    // checked, so the message below never affects them.
                    EnableCancelSaveButton();

                    if (((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).SelectedFunction.Id == 5)
                    {
                        // FindName is reached through dynamic on the TurboModeControl element. A
                        // null IsChecked counts as unchecked and collapses the message.
                        if (((CheckBox)((dynamic)GetButtonAssignmentsControl("TurboModeControl", mappingIndex)).FindName("chkEnableTurbo")).IsChecked == true)
                        {
                            ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                        }
                        else
                        {
                            ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;
                        }
                    }
                }
            }
        }

        private void MainControl_KeyUp(object sender, KeyEventArgs e)
        {
            // The sender-based overload ignores both arguments, so passing nulls only selects
            // index 0.
            MainControl_Checked(null, null);
        }

        private void MainControl_KeyUp1(object sender, KeyEventArgs e)
        {
            MainControl_Checked1(null, null);
        }

        private void SetMappingState(bool state)
        {
            MappingState mappingState = new MappingState();

            // true is sent to the mapping state client as 1 and false as 0.
            mappingState.State = (state) ? (uint)1 : (uint)0;
            _mappingStateClient.Set(mappingState);
        }

        /// <summary>
        /// Gets the specific control in one of two lists of button assignment controls.
        /// </summary>
        /// <param name="name">The name of the control.</param>
        /// <param name="mappingIndex">The index number of the button assignment control 
        /// to retrieve on the form. 0 = First button assignmentcontrols;  1 = Second 
        /// set of button assignment controls. </param>
        public FrameworkElement GetButtonAssignmentsControl(string name, int mappingIndex = 0)
        {
            // The index chooses between pnlButtonAssignments0 and pnlButtonAssignments1, and the
            // first panel is the default. Callers such as DisableSavePanel test the result for
            // null.
            return UtilityFunctions.FindChild(IsPrimaryIndex(mappingIndex)
                                               ? pnlButtonAssignments0
                                               : pnlButtonAssignments1, name);
        }
        #endregion
    }
}
