/*
 * Rebuilds the assignment panel of one mapping slot after a function type is chosen, and brings
 * the slot's turbo settings and event wiring in line with that type. The keyboard-type label is
 * mapped to the default function. Input hooks are removed, and a screen object is built by the
 * factory and placed in the slot's view model. The focused button's stored turbo values for
 * keyboard or mouse screens are copied into the panel and into both per-slot base models
 * (GetSetObjIBaseModel and oldButtonActionBaseModel). The cancel/save buttons are disabled when
 * the chosen type equals the stored assignment.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Data.DAO;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Data.PluginDataUtilities;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using Ixtelin.Synapse3.KeysAssignmentModel;
using Ixtelin.Synapse3.ControllerAssignmentModel;
using Ixtelin.Synapse3.InterdeviceModel;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.CombinedLightingEffects;
using System.Windows.Threading;
using Ixtelin.Synapse3.SwitchLightingModel;
using Ixtelin.Synapse3.SwitchProfile;
using Ixtelin.Synapse3.LightingAndBrightness;
using Ixtelin.Synapse3.Logging;
using Microsoft.Win32;
using Ixtelin.Synapse3.Common.Utilities;
using Ixtelin.Synapse3.MacroCreation;
using Ixtelin.Synapse3.DefaultFunctions.Mappings;
using Synapse3.Macros.Common.Utilities;
using SynapseFileTools;
using Ixtelin.Synapse3.TurboMode;
using Contract.Common;
using Ixtelin.Synapse3.DynamicTabHelper;
using Ixtelin.Synapse3.SaveRemappedButton;
using Ixtelin.Synapse3.Common.Helper;
using Contract.MappingState;
using Contract.LightingEffects;
using Gma.System.MouseKeyHook;
using Ixtelin.Synapse3.ButtonAssignmentScreenInterface;
using Ixtelin.Synapse3.CommonResources;
using RSy3_MapCtrlRecorder;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {

       

        #region Private Methods
        /// <summary>
        /// Takes the chosen function type, the current assignment text and the slot index into
        /// ButtonAssignmentsVMList, GetSetObjIBaseModel and oldButtonActionBaseModel. All three
        /// lists are indexed by mappingIndex.
        /// </summary>
        private void DisplayUI(string type, string assignment, int mappingIndex)
        {
            // The factory, UpdateAssignmentUI and the comparison near the end all use this type
            // name. It is only reassigned below, never left empty when type is non-empty.
            String selectedType = "";
            // The keyboard top-bar label is treated as the default function. Both sides are
            // upper-cased, so the resource text's case does not matter, and selectedType itself
            // comes out upper-case here.
            if (type.ToUpper() == Application.Current.TryFindResource("topBarKeyboard").ToString().ToUpper())
            {
                selectedType = Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper();
            }
            else
            {
                selectedType = type;
            }

            // The hypershift element is collapsed for this slot on every call, before the new
            // screen is known.
            this.ButtonAssignmentsVMList[mappingIndex].RazerhypershiftVisibility = Visibility.Collapsed;

            // Hooks from an earlier screen are removed first. Only the keyboard branch below
            // installs them again through HookUpKeys.
            RemoveHooks();

            // Mapping state is switched on before the new screen is built. Only the keyboard
            // branch switches it back off.
            SetMappingState(true);

            // A null result means the factory has no screen for this type. Every type-specific
            // step below is skipped in that case.
            BtnAssignmentScreenInterface formBtn = Ixtelin.Synapse3.ButtonAssignment.ButtonAssignmentFactory.CreateandReturnObj(selectedType);

            if (formBtn != null)
            {
                // For keyboard screens the slot index is set on the control before it is shown, so
                // the control knows which slot it edits.
                if (formBtn.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction))
                {
                    ((Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction)formBtn).MappingIndex = mappingIndex;
                }
                // Setting AssignmentContent here is what makes the later GetType checks on
                // AssignmentContent see the same screen type as formBtn.
                this.ButtonAssignmentsVMList[mappingIndex].AssignmentContent = formBtn;

                UpdateAssignmentUI(selectedType, assignment, mappingIndex);
            }
            else
            {
                // Without a screen the content becomes an empty string, so no earlier panel stays
                // visible.
                this.ButtonAssignmentsVMList[mappingIndex].AssignmentContent = "";

            }

            if (formBtn != null)
            {
                // Runs for any screen type, before the turbo handling below.
                CheckInputAssignments(formBtn, assignment, mappingIndex);

                // The new instance is replaced by the loop below. After the loop it holds the
                // focused button of the first group that has one.
                ButtonModel objLocalButtonModel = new ButtonModel();
                // Groups are scanned in order, and the loop stops at the first focused button
                // found.
                foreach (var item in objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup)
                {
                    objLocalButtonModel = item.ButtonList.Where(obj => obj.IsFocused == true).FirstOrDefault();
                    if(null != objLocalButtonModel)
                    {
                        break;
                    }
                }
                if (formBtn.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction))
                {
                    // Only keyboard screens reinstall the input hooks and then end mapping state.
                    HookUpKeys(mappingIndex);

                    SetMappingState(false);
                    
                    // For keyboard screens the turbo panel is visible only for slot 0. Any other
                    // index collapses it.
                    this.ButtonAssignmentsVMList[mappingIndex].TurboModeControlVisibility = mappingIndex == 0 ? Visibility.Visible : Visibility.Collapsed;

                    // Turbo entries are created lazily per slot, so a missing entry becomes a
                    // default TurboModeModel before its values are read.
                    if (objLocalButtonModel.TurboModeKeyboardList[mappingIndex] == null)
                    {
                        objLocalButtonModel.TurboModeKeyboardList[mappingIndex] = new TurboModeModel();
                    }

                    // The panel binds to this new object, which only copies IsEnabled and
                    // TurboSpeed. Edits in the panel therefore do not write into the button's
                    // stored turbo entry.
                    objLocalKeyboardModel = new TurboModeModel();
                    objLocalKeyboardModel.IsEnabled = objLocalButtonModel.TurboModeKeyboardList[mappingIndex].IsEnabled;
                    objLocalKeyboardModel.TurboSpeed = objLocalButtonModel.TurboModeKeyboardList[mappingIndex].TurboSpeed;
                    this.ButtonAssignmentsVMList[mappingIndex].TurboModeDataContext = objLocalKeyboardModel;

                    ((KeyboardFunctionModel)GetSetObjIBaseModel[mappingIndex]).TurboMode = new TurboModeModel();
                    ((KeyboardFunctionModel)GetSetObjIBaseModel[mappingIndex]).TurboMode.IsEnabled = objLocalKeyboardModel.IsEnabled;
                    ((KeyboardFunctionModel)GetSetObjIBaseModel[mappingIndex]).TurboMode.TurboSpeed = objLocalKeyboardModel.TurboSpeed;

                    ((KeyboardFunctionModel)oldButtonActionBaseModel[mappingIndex]).TurboMode = objLocalKeyboardModel;

                    // AssignmentContent was set to formBtn above, so this check matches the outer
                    // type check when the branch is reached.
                    if (this.ButtonAssignmentsVMList[mappingIndex].AssignmentContent.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction))
                    {
                        // Primary slots and other slots get different handler sets, so each slot's
                        // events reach the handler meant for that slot.
                        if (IsPrimaryIndex(mappingIndex))
                        {
                            // Handlers are added with += on each call. The key code control of
                            // this slot receives them each time the keyboard screen is shown.
                            GetKeyCodeControl(mappingIndex).KeyUp += new System.Windows.Input.KeyEventHandler(MainControl_KeyUp);
                            GetKeyCodeControl(mappingIndex).GotFocus += new RoutedEventHandler(MainControl_GotFocus);
                        }
                        else
                        {
                            GetKeyCodeControl(mappingIndex).KeyUp += new System.Windows.Input.KeyEventHandler(MainControl_KeyUp1);
                            GetKeyCodeControl(mappingIndex).GotFocus += new RoutedEventHandler(MainControl_GotFocus1);
                        }

                        // All four turbo controls are looked up by name inside this slot's
                        // TurboModeControl and cast to their control types.
                        if (IsPrimaryIndex(mappingIndex))
                        {
                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Checked += new RoutedEventHandler(MainControl_Checked);

                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Unchecked += new RoutedEventHandler(MainControl_Checked);

                            ((TextBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("txtTurboSpeed")).TextChanged += new TextChangedEventHandler(MainControl_TextChanged);

                            ((Slider)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("singleTickSlider")).ValueChanged += new RoutedPropertyChangedEventHandler<double>(MainControl_ValueChanged);
                        }
                        else
                        {
                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Checked += new RoutedEventHandler(MainControl_Checked1);
                                                        
                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Unchecked += new RoutedEventHandler(MainControl_Checked1);

                            ((TextBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("txtTurboSpeed")).TextChanged += new TextChangedEventHandler(MainControl_TextChanged1);

                            ((Slider)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("singleTickSlider")).ValueChanged += new RoutedPropertyChangedEventHandler<double>(MainControl_ValueChanged1);
                        }                        
                        
                    }
                }
                else if (formBtn.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.MouseFunction))
                {
                    // For mouse screens visibility depends on IsSecondaryIndex, not on the index
                    // being 0 as in the keyboard branch.
                    if (IsSecondaryIndex(mappingIndex))
                    {
                        this.ButtonAssignmentsVMList[mappingIndex].TurboModeControlVisibility = Visibility.Collapsed;
                    }
                    else
                    {
                        this.ButtonAssignmentsVMList[mappingIndex].TurboModeControlVisibility = Visibility.Visible;
                    }

                    // Same lazy creation as the keyboard list, here for the mouse turbo entries.
                    if (objLocalButtonModel.TurboModeMouseList[mappingIndex] == null)
                    {
                        objLocalButtonModel.TurboModeMouseList[mappingIndex] = new TurboModeModel();
                    }

                    // The same copy pattern as the keyboard branch applies. The panel and
                    // oldButtonActionBaseModel share this object, and GetSetObjIBaseModel gets an
                    // independent copy.
                    objLocalMouseModel = new TurboModeModel();
                    objLocalMouseModel.IsEnabled = objLocalButtonModel.TurboModeMouseList[mappingIndex].IsEnabled;
                    objLocalMouseModel.TurboSpeed = objLocalButtonModel.TurboModeMouseList[mappingIndex].TurboSpeed;

                    this.ButtonAssignmentsVMList[mappingIndex].TurboModeDataContext = objLocalMouseModel;

                    ((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).TurboMode = new TurboModeModel();
                    ((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).TurboMode.IsEnabled = objLocalMouseModel.IsEnabled;
                    ((MouseFunctionModel)GetSetObjIBaseModel[mappingIndex]).TurboMode.TurboSpeed = objLocalMouseModel.TurboSpeed;

                    ((MouseFunctionModel)oldButtonActionBaseModel[mappingIndex]).TurboMode = objLocalMouseModel;

                    // The mouse screen gets the same primary/other handler split on its turbo
                    // controls as the keyboard screen.
                    if (ButtonAssignmentsVMList[mappingIndex].AssignmentContent.GetType() == typeof(Ixtelin.Synapse3.ButtonAssignment.MouseFunction))
                    {

                        if (IsPrimaryIndex(mappingIndex))
                        {
                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Checked += new RoutedEventHandler(MainControl_Checked);

                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Unchecked += new RoutedEventHandler(MainControl_Checked);

                            ((TextBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("txtTurboSpeed")).TextChanged += new TextChangedEventHandler(MainControl_TextChanged);

                            ((System.Windows.Controls.Slider)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("singleTickSlider")).ValueChanged += new RoutedPropertyChangedEventHandler<double>(MainControl_ValueChanged);
                        }
                        else
                        {

                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Checked += new RoutedEventHandler(MainControl_Checked1);

                            ((CheckBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("chkEnableTurbo")).Unchecked += new RoutedEventHandler(MainControl_Checked1);

                            ((TextBox)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("txtTurboSpeed")).TextChanged += new TextChangedEventHandler(MainControl_TextChanged1);

                            ((System.Windows.Controls.Slider)GetButtonAssignmentsControl("TurboModeControl", mappingIndex).FindName("singleTickSlider")).ValueChanged += new RoutedPropertyChangedEventHandler<double>(MainControl_ValueChanged1);
                        }
                    }

                    // A fresh model is used only to look up the assigned mouse function in its
                    // Functions list.
                    Ixtelin.Synapse3.Model.MouseFunctionModel rzmodel = new Ixtelin.Synapse3.Model.MouseFunctionModel();
                    // With an empty assignment no lookup happens, and the model's initial
                    // SelectedFunction is what gets checked below.
                    if (assignment != string.Empty)
                    {
                        // The match ignores case because both function name and assignment are
                        // upper-cased.
                        rzmodel.SelectedFunction = rzmodel.Functions.Find(a => (a.Function.ToUpper() == assignment.ToUpper()));
                    }

                    // For the function with Id 5 the invalid-function message follows the stored
                    // turbo flag of this slot: shown when enabled, collapsed otherwise.
                    if (rzmodel.SelectedFunction.Id == 5)
                    {
                        if (objLocalButtonModel.TurboModeMouseList[mappingIndex].IsEnabled == true)
                        {
                            this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                        }
                        else
                        {
                            this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;
                        }
                    }
                }
                else
                {
                    // Screens that are neither keyboard nor mouse never show the turbo panel.
                    this.ButtonAssignmentsVMList[mappingIndex].TurboModeControlVisibility = Visibility.Collapsed;
                }

                // This runs after the branches and overrides them, so a listed button key hides
                // the turbo panel whatever the screen type.
                if (_keysofNotSupportedForTurbo.Contains(objLocalButtonModel.ButtonKey))
                {
                    this.ButtonAssignmentsVMList[mappingIndex].TurboModeControlVisibility = Visibility.Collapsed;
                }

                // The stored assignment is normalised the same way as the incoming type, so both
                // can be compared in the same terms.
                string ExistingAssignment = string.Empty; ;

                // As at the top, the keyboard label counts as the default function. The resource
                // text is kept in its own case here and upper-cased only in the comparison.
                if (objLocalButtonModel.AssignmentList[mappingIndex].Assignment.ToUpper() == Application.Current.TryFindResource("topBarKeyboard").ToString().ToUpper())
                {
                    ExistingAssignment = Application.Current.TryFindResource("Function_DEFAULT").ToString();
                }
                else
                {
                    ExistingAssignment = objLocalButtonModel.AssignmentList[mappingIndex].Assignment;
                }

                // If the chosen type equals what is already stored, there is nothing to save or
                // cancel. For example, a stored keyboard label against a chosen keyboard type
                // becomes default versus default and disables the buttons.
                if (selectedType.ToUpper() == ExistingAssignment.ToUpper())
                {
                    DisableCancelSaveButton();
                }
            }
            // Independent of the screen type and of a null screen, the slot with the highest index
            // always ends with the invalid-function message visible. For example, with two slots
            // this applies to index 1.
            if (mappingIndex == this.ButtonAssignmentsVMList.Count - 1)
            {
                this.ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
            }
        }
        #endregion
    }
}
