/*
 * Re-evaluates the four dial inputs (left, right, clockwise, counter-clockwise) after a button
 * assignment changes and rebuilds their shared multi-function state. SetButtonAssignmentIsChanged
 * first refreshes the master view model. It then either walks every dial key except the last
 * selected one, or handles only the dial key that matches the last selection. For each handled key
 * it either calls objDialMultiFunctionInterface.UpdateDialMultiFunctionAction with the keys
 * handled so far, or turns macros off and patches the four dial mappings in the disabled clone
 * mapping collection; it then saves the dial functions for the selected profile and device serial.
 * Both paths end by refreshing the assignment, macro, turbo and sensitivity view models in that
 * order, then awaiting the UI and control activation calls with one shared token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonControls.MacroRecorder;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.Model;
using System.Collections.ObjectModel;
using Contract.MappingsLib;
using Contract.Common;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// Rebuilds dial assignments after a change; isForAllDailKey picks between processing all
        /// dial keys except lastSelectedButtonModel, or only the dial key that matches it. It reads
        /// lastSelectedButtonModel, OldKey, _selectedDevice and the view models held by the
        /// control, so these must be set before it is awaited. If lastSelectedButtonModel is not
        /// one of the four dial models on the single-key path, only the opening master refresh
        /// runs. The method returns once every refresh and activation call it starts has completed.
        /// </summary>
        private async Task SetButtonAssignmentIsChanged(bool isForAllDailKey)
        {
            // Refreshes the master view model with true before any dial model is inspected, so
            // that the comparisons below run against refreshed state; the single-key path later
            // calls the same method with false after saving.
            await masterVM.RefreshViewDataAction_Async(true);

            // The list order fixes the order in which keys are visited in the all-keys loop, and
            // so decides which key reaches the macro-disabling branch first. Example: with
            // DialLeft last selected, DialRight is visited first.
            List<ButtonModel> DailKeyList = new List<ButtonModel>() { button_DialLeft, button_DialRight, button_DialClockwise, button_DialCounterClockwise };
            // This placeholder instance is replaced before use: by each loop item on the all-keys
            // path, or by the FirstOrDefault result on the single-key path.
            ButtonModel objButtonModel = new ButtonModel();
            // Holds the button keys already handled during this call. Each dial branch checks it
            // to choose between updating the multi-function action and disabling macros, and then
            // appends its own key.
            List<string> dialKeyDetails = new List<string>();

            // The all-keys path saves every dial except the last selected one. The single-key path
            // works only on the dial matching the last selection and also refreshes that dial's
            // assignment functions.
            if (isForAllDailKey)
            {
                foreach (ButtonModel key in DailKeyList)
                {
                    objButtonModel = key;
                    // The last selected dial is skipped, so it is neither updated nor saved here.
                    // Trace with DialLeft selected: DialRight finds the list empty and takes the
                    // macro-disabling branch. DialClockwise then finds DialRight listed and calls
                    // the update. DialCounterClockwise finds two keys listed and also calls the
                    // update.
                    if (objButtonModel.ButtonKey != lastSelectedButtonModel.ButtonKey)
                    {
                        // Each dial key is matched by comparing ButtonKey with the string value of
                        // its ButtonKeyType. A key that matches none of the four skips every
                        // branch, but it is still saved below.
                        if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft))
                        {
                            // Tests whether any of the other three dial keys was already handled
                            // in this loop. If so, the dial joins the existing multi-function set
                            // instead of resetting macros.
                            if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialRight)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise)))
                            {
                                if (objButtonModel != null)
                                {
                                    // Passes the list of handled keys and the current dial model
                                    // to the multi-function interface; the list does not yet
                                    // contain this dial's own key.
                                    objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                                }
                            }
                            else
                            {
                                // Disable Macros
                                objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                                // Fetches the disabled clone mapping collection from the
                                // assignment model. The four lookups below search this same
                                // collection, so a mapping appended by one step is part of what
                                // the next lookup sees.
                                ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                                Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                                // A mapping is appended only when the lookup result fails the
                                // combined check of IsNotNull and IsValid. Before it is added, it
                                // is flagged initialized and its CloneProperties switch is turned
                                // off.
                                if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                                {
                                    objLeftmapping.IsInitialized = true;
                                    objLeftmapping.CloneProperties = false;
                                    objMapping.Add(objLeftmapping);
                                }

                                // The same check-and-append step as for the left dial, here for
                                // the right dial's hardware key.
                                Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                                if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                                {
                                    RightMapping.IsInitialized = true;
                                    RightMapping.CloneProperties = false;
                                    objMapping.Add(RightMapping);
                                }

                                // The same check-and-append step for the clockwise hardware key.
                                Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                                if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                                {
                                    ClockwiseMapping.IsInitialized = true;
                                    ClockwiseMapping.CloneProperties = false;
                                    objMapping.Add(ClockwiseMapping);
                                }

                                // The same check-and-append step for the counter-clockwise
                                // hardware key, which completes all four dial mappings.
                                Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                                if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                                {
                                    objCounterClockwisepping.IsInitialized = true;
                                    objCounterClockwisepping.CloneProperties = false;
                                    objMapping.Add(objCounterClockwisepping);
                                }
                            }

                            // The key is recorded after its branch has run, on both the update and
                            // the disable paths, so every later dial in the loop sees it as
                            // already handled.
                            dialKeyDetails.Add(objButtonModel.ButtonKey);
                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialRight))
                        {
                            // The right dial's branch has the same structure as the left one; it
                            // checks whether left, clockwise or counter-clockwise was handled
                            // first.
                            if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise)))
                            {
                                if (objButtonModel != null)
                                {
                                    objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                                }
                            }
                            else
                            {
                                // Disable Macros
                                objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                                // Patches the same four dial mappings as the left branch, in the
                                // same order, so the result does not depend on which dial first
                                // reaches this point.
                                ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                                Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                                if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                                {
                                    objLeftmapping.IsInitialized = true;
                                    objLeftmapping.CloneProperties = false;
                                    objMapping.Add(objLeftmapping);
                                }

                                Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                                if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                                {
                                    RightMapping.IsInitialized = true;
                                    RightMapping.CloneProperties = false;
                                    objMapping.Add(RightMapping);
                                }

                                Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                                if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                                {
                                    ClockwiseMapping.IsInitialized = true;
                                    ClockwiseMapping.CloneProperties = false;
                                    objMapping.Add(ClockwiseMapping);
                                }

                                Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                                if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                                {
                                    objCounterClockwisepping.IsInitialized = true;
                                    objCounterClockwisepping.CloneProperties = false;
                                    objMapping.Add(objCounterClockwisepping);
                                }
                            }

                            // Records the right dial so the dials after it in the loop choose the
                            // update path.
                            dialKeyDetails.Add(objButtonModel.ButtonKey);
                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise))
                        {
                            // The clockwise branch checks whether left, right or counter-clockwise
                            // is already present in the handled list.
                            if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialRight)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise)))
                            {
                                if (objButtonModel != null)
                                {
                                    objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                                }
                            }
                            else
                            {
                                // Disable Macros
                                objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                                // Patches the four dial mappings as the other branches do when no
                                // sibling dial has been handled yet.
                                ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                                Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                                if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                                {
                                    objLeftmapping.IsInitialized = true;
                                    objLeftmapping.CloneProperties = false;
                                    objMapping.Add(objLeftmapping);
                                }

                                Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                                if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                                {
                                    RightMapping.IsInitialized = true;
                                    RightMapping.CloneProperties = false;
                                    objMapping.Add(RightMapping);
                                }

                                Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                                if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                                {
                                    ClockwiseMapping.IsInitialized = true;
                                    ClockwiseMapping.CloneProperties = false;
                                    objMapping.Add(ClockwiseMapping);
                                }

                                Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                                if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                                {
                                    objCounterClockwisepping.IsInitialized = true;
                                    objCounterClockwisepping.CloneProperties = false;
                                    objMapping.Add(objCounterClockwisepping);
                                }
                            }

                            // Records the clockwise dial for the counter-clockwise check that
                            // follows it in the list.
                            dialKeyDetails.Add(objButtonModel.ButtonKey);
                        }
                        else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise))
                        {
                            // The counter-clockwise dial is last in the list, so with any earlier
                            // dial not skipped this test finds a key and takes the update path.
                            if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialRight)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise)))
                            {
                                if (objButtonModel != null)
                                {
                                    objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                                }
                            }
                            else
                            {
                                // Disable Macros
                                objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                                // This block is reached only if none of the three other dial keys
                                // is in the handled list, for example when the others were skipped
                                // or did not match a dial name.
                                ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                                Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                                if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                                {
                                    objLeftmapping.IsInitialized = true;
                                    objLeftmapping.CloneProperties = false;
                                    objMapping.Add(objLeftmapping);
                                }

                                Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                                if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                                {
                                    RightMapping.IsInitialized = true;
                                    RightMapping.CloneProperties = false;
                                    objMapping.Add(RightMapping);
                                }

                                Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                                if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                                {
                                    ClockwiseMapping.IsInitialized = true;
                                    ClockwiseMapping.CloneProperties = false;
                                    objMapping.Add(ClockwiseMapping);
                                }

                                Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                                if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                                {
                                    objCounterClockwisepping.IsInitialized = true;
                                    objCounterClockwisepping.CloneProperties = false;
                                    objMapping.Add(objCounterClockwisepping);
                                }
                            }

                            // Recording the key here has no effect on later branches, since this
                            // is the final list entry, but it keeps the list consistent with the
                            // other branches.
                            dialKeyDetails.Add(objButtonModel.ButtonKey);
                        }

                        // Saves the dial functions for every dial that is not skipped, whatever
                        // branch it took. The save is keyed by the selected profile ID, the dial's
                        // button key and the selected device's serial ID.
                        objDialMultiFunctionInterface.SaveDialMultiFunctions(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.ProfileID, objButtonModel.ButtonKey, _selectedDevice.DeviceInformation.SerialID);
                    }
                }

                // The four view models are refreshed with false only after the loop ends, so they
                // pick up every save and every mapping change made above in one pass.
                await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.RefreshViewData_Async(false);
                await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.RefreshViewData_Async(false);
                await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetTurbo.RefreshViewData_Async(false);
                await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetSensitivity.RefreshViewData_Async(false);

                // A fresh token source is used for both activation calls and disposed once they
                // finish; the shown code never cancels it.
                using (System.Threading.CancellationTokenSource source = new System.Threading.CancellationTokenSource())
                {
                    // UI activation is awaited before control activation, so the second call
                    // starts only after the first has completed.
                    await objMayaMiniAnalogVM.GetMayaMiniAnalog.UIControlActivated_Async(source.Token);
                    await objMayaMiniAnalogVM.GetMayaMiniAnalog.ControlActivated_Async(source.Token);
                }
            }
            else
            {
                // Finds the dial model whose ButtonKey equals the last selection. A null result
                // means a non-dial button was selected, and nothing past the opening refresh runs.
                objButtonModel = DailKeyList.FirstOrDefault(x => x.ButtonKey == lastSelectedButtonModel.ButtonKey);
                if (objButtonModel != null)
                {
                    // The found model is swapped for the one returned by
                    // DialMultiFunctionMappings.GetDialModel; every later step works on that
                    // returned model.
                    objButtonModel = DialMultiFunctionMappings.GetDialModel(objButtonModel);
                    // The button key is captured before saving and written back to DialFunctionKey
                    // afterward.
                    String dialFunctionKey = objButtonModel.ButtonKey;
                    if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft))
                    {
                        // The same sibling test as in the loop, but it is applied once to the
                        // single resolved dial.
                        if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialRight)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise)))
                        {
                            // Hands the handled-key list and the resolved dial model to the
                            // multi-function interface.
                            objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                        }
                        else
                        {
                            // Disable Macros
                            objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                            // Disables macros and patches the four dial mappings in the disabled
                            // clone collection, using the same steps and order as the all-keys
                            // path.
                            ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                            Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                            if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                            {
                                objLeftmapping.IsInitialized = true;
                                objLeftmapping.CloneProperties = false;
                                objMapping.Add(objLeftmapping);
                            }

                            Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                            if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                            {
                                RightMapping.IsInitialized = true;
                                RightMapping.CloneProperties = false;
                                objMapping.Add(RightMapping);
                            }

                            Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                            if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                            {
                                ClockwiseMapping.IsInitialized = true;
                                ClockwiseMapping.CloneProperties = false;
                                objMapping.Add(ClockwiseMapping);
                            }

                            Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                            if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                            {
                                objCounterClockwisepping.IsInitialized = true;
                                objCounterClockwisepping.CloneProperties = false;
                                objMapping.Add(objCounterClockwisepping);
                            }
                        }

                        // Records the resolved left dial key after its branch has run.
                        dialKeyDetails.Add(objButtonModel.ButtonKey);
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialRight))
                    {
                        // The right-dial case of the single-key path tests for the other three
                        // dial keys, as the loop does.
                        if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise)))
                        {
                            objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                        }
                        else
                        {
                            // Disable Macros
                            objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                            // The same four-mapping patch, repeated for the right dial.
                            ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                            Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                            if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                            {
                                objLeftmapping.IsInitialized = true;
                                objLeftmapping.CloneProperties = false;
                                objMapping.Add(objLeftmapping);
                            }

                            Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                            if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                            {
                                RightMapping.IsInitialized = true;
                                RightMapping.CloneProperties = false;
                                objMapping.Add(RightMapping);
                            }

                            Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                            if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                            {
                                ClockwiseMapping.IsInitialized = true;
                                ClockwiseMapping.CloneProperties = false;
                                objMapping.Add(ClockwiseMapping);
                            }

                            Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                            if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                            {
                                objCounterClockwisepping.IsInitialized = true;
                                objCounterClockwisepping.CloneProperties = false;
                                objMapping.Add(objCounterClockwisepping);
                            }
                        }

                        dialKeyDetails.Add(objButtonModel.ButtonKey);
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise))
                    {
                        // The clockwise case of the single-key path uses the same sibling test as
                        // its loop counterpart.
                        if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialRight)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise)))
                        {
                            objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                        }
                        else
                        {
                            // Disable Macros
                            objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                            // The same four-mapping patch, repeated for the clockwise dial.
                            ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                            Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                            if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                            {
                                objLeftmapping.IsInitialized = true;
                                objLeftmapping.CloneProperties = false;
                                objMapping.Add(objLeftmapping);
                            }

                            Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                            if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                            {
                                RightMapping.IsInitialized = true;
                                RightMapping.CloneProperties = false;
                                objMapping.Add(RightMapping);
                            }

                            Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                            if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                            {
                                ClockwiseMapping.IsInitialized = true;
                                ClockwiseMapping.CloneProperties = false;
                                objMapping.Add(ClockwiseMapping);
                            }

                            Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                            if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                            {
                                objCounterClockwisepping.IsInitialized = true;
                                objCounterClockwisepping.CloneProperties = false;
                                objMapping.Add(objCounterClockwisepping);
                            }
                        }

                        dialKeyDetails.Add(objButtonModel.ButtonKey);
                    }
                    else if (objButtonModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise))
                    {
                        // The counter-clockwise case of the single-key path tests for left, right
                        // and clockwise.
                        if (dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialRight)) || dialKeyDetails.Contains(UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise)))
                        {
                            objDialMultiFunctionInterface.UpdateDialMultiFunctionAction(dialKeyDetails, objButtonModel);
                        }
                        else
                        {
                            // Disable Macros
                            objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                            // The same four-mapping patch, repeated for the counter-clockwise
                            // dial.
                            ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                            Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                            if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                            {
                                objLeftmapping.IsInitialized = true;
                                objLeftmapping.CloneProperties = false;
                                objMapping.Add(objLeftmapping);
                            }

                            Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                            if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                            {
                                RightMapping.IsInitialized = true;
                                RightMapping.CloneProperties = false;
                                objMapping.Add(RightMapping);
                            }

                            Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                            if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                            {
                                ClockwiseMapping.IsInitialized = true;
                                ClockwiseMapping.CloneProperties = false;
                                objMapping.Add(ClockwiseMapping);
                            }

                            Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                            if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                            {
                                objCounterClockwisepping.IsInitialized = true;
                                objCounterClockwisepping.CloneProperties = false;
                                objMapping.Add(objCounterClockwisepping);
                            }
                        }

                        dialKeyDetails.Add(objButtonModel.ButtonKey);
                    }

                    // Saves the resolved dial once, keyed by profile, button key and device
                    // serial. On this path the save happens before any view refresh.
                    objDialMultiFunctionInterface.SaveDialMultiFunctions(objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile.ProfileID, objButtonModel.ButtonKey, _selectedDevice.DeviceInformation.SerialID);
                    // Writes back the key captured before the save, so DialFunctionKey equals the
                    // ButtonKey the dial had when it was resolved.
                    objButtonModel.DialFunctionKey = dialFunctionKey;
                    // The master view model is refreshed again, this time with false, so it
                    // reflects the save just made.
                    await masterVM.RefreshViewDataAction_Async(false);

                    // Refreshes only this dial's AssignmentFunctionsModel. The all-keys path has
                    // no matching per-dial refresh.
                    await objButtonModel.AssignmentFunctionsModel.RefreshViewData_Async(false);

                    // Check if Dial button(Left/right/Clock/Counter Clock) assignement is not Macros and then disable the Macros.
                    ButtonModel dialModel = objButtonModel;
                    // The test reduces to this: a macro is selected, and the dial's key is not one
                    // of the four dial names equal to OldKey. Example: if the key is DialRight and
                    // OldKey is DialLeft, the inner tests are all false, so macros are disabled
                    // whenever a macro is selected. If OldKey is also DialRight, the mappings are
                    // left alone.
                    if (objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.MacroModel.SelectedMacro != null && !((dialModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialLeft) && dialModel.ButtonKey == OldKey) || (dialModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialRight) && dialModel.ButtonKey == OldKey) || (dialModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialClockwise) && dialModel.ButtonKey == OldKey) || (dialModel.ButtonKey == UtilityFunctions.GetStringValue(ButtonKeyType.DialCounterClockwise) && dialModel.ButtonKey == OldKey)))
                    {
                        // Disable Macros
                        objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.isEnabled = false;

                        // Runs the same four-mapping patch again after the refreshes above, so
                        // dial mappings that fail the check are appended once more whenever this
                        // condition holds.
                        ObservableCollection<Mapping> objMapping = objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.GetDisabledCloneMappingCollection();
                        Mapping objLeftmapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_LEFT, objMapping);
                        if (!(objLeftmapping.IsNotNull() && IsValid(objLeftmapping)))
                        {
                            objLeftmapping.IsInitialized = true;
                            objLeftmapping.CloneProperties = false;
                            objMapping.Add(objLeftmapping);
                        }

                        Mapping RightMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_RIGHT, objMapping);
                        if (!(RightMapping.IsNotNull() && IsValid(RightMapping)))
                        {
                            RightMapping.IsInitialized = true;
                            RightMapping.CloneProperties = false;
                            objMapping.Add(RightMapping);
                        }

                        Mapping ClockwiseMapping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_CLOCKWISE, objMapping);
                        if (!(ClockwiseMapping.IsNotNull() && IsValid(ClockwiseMapping)))
                        {
                            ClockwiseMapping.IsInitialized = true;
                            ClockwiseMapping.CloneProperties = false;
                            objMapping.Add(ClockwiseMapping);
                        }

                        Mapping objCounterClockwisepping = objMappingHelper.GetButtonMapping(HardwareKeyType.MAYHEM_DIAL_COUNTER_CLOCKWISE, objMapping);
                        if (!(objCounterClockwisepping.IsNotNull() && IsValid(objCounterClockwisepping)))
                        {
                            objCounterClockwisepping.IsInitialized = true;
                            objCounterClockwisepping.CloneProperties = false;
                            objMapping.Add(objCounterClockwisepping);
                        }
                    }

                    // The closing refreshes come after the optional macro disable, so the macro
                    // view model's refresh sees isEnabled as it was set above.
                    await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetAssignment.RefreshViewData_Async(false);
                    await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetMacros.RefreshViewData_Async(false);
                    await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetTurbo.RefreshViewData_Async(false);
                    await objMayaMiniAnalogVM.GetMayaMiniAnalog.GetSensitivity.RefreshViewData_Async(false);

                    // As on the all-keys path, one token source is shared by both activation calls
                    // and disposed after the second call completes.
                    using (System.Threading.CancellationTokenSource source = new System.Threading.CancellationTokenSource())
                    {
                        await objMayaMiniAnalogVM.GetMayaMiniAnalog.UIControlActivated_Async(source.Token);
                        await objMayaMiniAnalogVM.GetMayaMiniAnalog.ControlActivated_Async(source.Token);
                    }
                }
            }
        }
    }
}
