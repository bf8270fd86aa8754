/*
 * Handles a key being picked in the key list: for each assignment layer it refreshes the side
 * panels, marks the stored function as selected, and opens that layer's editor with its stored
 * details packed into a pipe-separated string. When an editor is loaded, CheckInputAssignments
 * sets the Cancel and Save buttons from the editor type and the model's contents. For some editor
 * types it also hooks PropertyChanged handlers that re-check those buttons as the user edits.
 * Handler pairs differ only in the layer they report: the plain name passes 0 and the name ending
 * in 1 passes 1, and the attach step picks between them with IsPrimaryIndex. The list scroller's
 * wheel handler is also here.
 */
namespace Ixtelin.MayaMiniAnalog.UI {
    using Contract.Mappings;
    using Ixtelin.Synapse3.ButtonAssignment;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Configurator.Plugins;
    using Ixtelin.Synapse3.Data;
    using Ixtelin.Synapse3.LaunchProgram;
    using Ixtelin.Synapse3.Model;
    using Ixtelin.Synapse3.SwitchProfile;
    using Ixtelin.Synapse3.ViewModel;
    using global::Synapse3.Macros.Common.Utilities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Shapes;
    using ControllerAssignment = Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment;
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro {
        /// <summary>
        /// Runs before the list box processes the click, once for every layer in
        /// ButtonAssignmentsVMList, so every layer's editor reflects the clicked key.
        /// </summary>
        private void listBox_PreviewMouseDown(object sender, MouseButtonEventArgs e) {
            for (int index = 0; index < this.ButtonAssignmentsVMList.Count; index++) {
                // An unsaved change on any layer shows the save prompt and ends the loop, so the
                // click does not switch keys. Layers with a lower index have already been
                // refreshed by then.
                if (this.IsMappingChanged(index)) {
                    ShowSaveRemappedWindow();
                    break;
                }
                // Clears the layer's selected function so the selection from the previously picked
                // key does not carry over.
                this.ButtonAssignmentsVMList[index].AssignmentFunctionsSelectedItem = null;
                // The sender is the clicked ListBoxItem, and its DataContext is the key's
                // ButtonModel. A sender of any other type makes this cast throw.
                ButtonModel obButtonModel = (ButtonModel)((ListBoxItem)sender).DataContext;
                if (obButtonModel != null) {
                    // Secondary panel and actuation settings are applied to every layer, not just
                    // the current one, on each pass of the outer loop.
                    for (int index1 = 0; index1 < this.ButtonAssignmentsVMList.Count; index1++) {
                        this.SetSecondaryPanelParameters(obButtonModel, index1);
                        this.SetButtonAssignmentActuation(index1, obButtonModel);
                    }
                    // Records the picked key in the shared application settings as the current
                    // button action.
                    ApplicationSetting._instance.ButtonAction = obButtonModel.ButtonKey;
                    //Set the focus to the selected button.
                    foreach (ButtonGroup button_group in this.objMayaMiniAnalogVM.SelectedProfile.GetSetButtonGroup) {
                        // Clears the focus flag on every key in every group of the selected
                        // profile, so after the next line exactly one key is marked focused.
                        button_group.ButtonList.ToList().ForEach(i => i.IsFocused = false);
                    }
                    obButtonModel.IsFocused = true;
                    // Keeps the picked key as the last selected one.
                    this.lastSelectedButtonModel = obButtonModel;

                    try {
                        // Any exception from the customize view's binding is caught and ignored,
                        // so the rest of the selection still runs.
                        m_MayaMiniAnalogCustomizeViewControl.AssignmentBinding();
                    } catch (Exception) {
                    }

                    ((MayaMiniAnalogVM)DataContext).GetMayaMiniAnalog.SelectedProfile.IsTopViewActive = true;
                    // The layer's function list is the key's own list. The items source below is
                    // set from the result of Copy on that list rather than the list itself.
                    this.ButtonAssignmentsVMList[index].AssignmentFunctions = obButtonModel.FunctionList;
                    this.ButtonAssignmentsVMList[index].AssignmentFunctionsItemsSource = obButtonModel.FunctionList.Copy<List<AssignmentFunctions>>();

                    // Chooses the function name to highlight. A keyboard assignment has no entry
                    // of its own, so it highlights the default function instead.
                    string val = "";
                    // Both resource strings are upper-cased before use. A stored assignment only
                    // matches if it is already upper case, and a missing resource makes ToString
                    // throw.
                    if (obButtonModel.AssignmentList[index].Assignment == Application.Current.TryFindResource("assignmentTypeKeyboard").ToString().ToUpper()) {
                        val = Application.Current.TryFindResource("Function_DEFAULT").ToString().ToUpper();
                    } else {
                        val = obButtonModel.AssignmentList[index].Assignment;
                    }
                    // Exactly-equal names get IsSelected true and all others false, so at most the
                    // functions named val are highlighted. An assignment with no matching name
                    // leaves nothing selected.
                    foreach (AssignmentFunctions oFunc in obButtonModel.FunctionList) {
                        if (oFunc.FunctionName == val) {
                            oFunc.IsSelected = true;
                        } else {
                            oFunc.IsSelected = false;
                        }
                    }
                }  
                // The first key picked makes the button action panel visible and runs the
                // show/hide helper with the current list and action flags. Later picks skip this
                // because the flag is already set.
                if (!((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible) {
                    ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible = true;
                    UtilityFunctions.ShowHideButtonMapping(this.ButtonAssignmentsDoublePanels, true, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonListVisible, ((MayaMiniAnalogVM)this.DataContext).GetMayaMiniAnalog.IsButtonActionVisible, (Rectangle)null, 227);
                }

                // Opens the editor for this layer with the key's stored assignment.
                this.DisplayStoredAssignment(obButtonModel, index);
            }
        }

        /// <summary>
        /// Shows the editor of a key's stored assignment on one layer, handing DisplayUI the stored
        /// details as UpdateAssignmentUI reads them. Selecting the key and Cancel both show it so.
        /// </summary>
        private void DisplayStoredAssignment(ButtonModel obButtonModel, int index) {
            // A layer with no assignment model gets the plain stored value, as does any model type
            // not matched below.
            if (obButtonModel.ButtonAssignmentModelList[index] != null) {
                // The on-the-fly panel shows only for a sensitivity model whose stored value
                // equals the localized next-level text exactly. The check below for the enabled
                // state ignores case.
                if (obButtonModel.ButtonAssignmentModelList[index].GetType() == typeof(SensitivityModel) && obButtonModel.AssignmentList[index].AssignmentValue == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.NextSensitivityLevel)) {
                    this.ButtonAssignmentsVMList[index].OntheflyVisibility = Visibility.Visible;
                } else {
                    this.ButtonAssignmentsVMList[index].OntheflyVisibility = Visibility.Collapsed;
                }

                // An enabled sensitivity assignment is passed as "value|xyEnabled|x|y". For
                // example, with separate X/Y on, X 800 and Y 600, this gives "<enabled
                // text>|True|800|600", since bool.ToString yields True or False.
                if ((obButtonModel.ButtonAssignmentModelList[index].GetType() == typeof(SensitivityModel)) && obButtonModel.AssignmentList[index].AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Enabled).ToUpper()) {
                    string sensitivityDetails = obButtonModel.AssignmentList[index].AssignmentValue;
                    sensitivityDetails += "|" + (((SensitivityModel)obButtonModel.ButtonAssignmentModelList[index]).Stage.IsXYSensitivityEnabled).ToString();
                    sensitivityDetails += "|" + (((SensitivityModel)obButtonModel.ButtonAssignmentModelList[index]).Stage.XValue).ToString();
                    sensitivityDetails += "|" + (((SensitivityModel)obButtonModel.ButtonAssignmentModelList[index]).Stage.YValue).ToString();
                    DisplayUI(obButtonModel.AssignmentList[index].Assignment, sensitivityDetails, index);
                } else if (obButtonModel.ButtonAssignmentModelList[index].GetType() == typeof(MacrosConfigrationModel)) {
                    // A macro assignment is passed as
                    // "value|playbackId|playbackOption|repeatCount". A repeat count of 3 makes the
                    // last field "3".
                    string macroDetails = obButtonModel.AssignmentList[index].AssignmentValue;
                    macroDetails += "|" + ((MacrosConfigrationModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedPlybackOption.Id;
                    macroDetails += "|" + ((MacrosConfigrationModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedPlybackOption.Option;
                    macroDetails += "|" + ((MacrosConfigrationModel)obButtonModel.ButtonAssignmentModelList[index]).RepeatCount.ToString();
                    DisplayUI(obButtonModel.AssignmentList[index].Assignment, macroDetails, index);
                } else if (obButtonModel.ButtonAssignmentModelList[index].GetType() == typeof(SwitchProfileModel)) {
                    // Switch-profile details are built by the helper from the key and layer rather
                    // than assembled here.
                    string value = SwitchProfileHelper.GetAssignmentFromSwitchProfileSecondaryButtonModel(obButtonModel, index);
                    DisplayUI(obButtonModel.AssignmentList[index].Assignment, value, index);
                } else if (obButtonModel.ButtonAssignmentModelList[index].GetType() == typeof(InterdeviceModel)) {
                    // Unlike the other cases, an inter-device string does not start with the
                    // stored value. It starts with "productId|editionId|option", and later fields
                    // depend on the option.
                    string val = ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedDevice.Device.Product_ID.ToString();
                    val += "|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedDevice.Device.Edition_ID.ToString();
                    val += "|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedOption.Option;

                    // Option texts are compared case-sensitively with the resource strings. The
                    // sensitivity option appends the stored value, and then, only when that value
                    // reads as enabled in any case, the X/Y flag and both values.
                    if (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString()) {
                        val += "|" + obButtonModel.AssignmentList[index].AssignmentValue;
                        if (obButtonModel.AssignmentList[index].AssignmentValue.ToUpper() == UtilityFunctions.GetLocalizedValue(SensitivityAssignmentType.Enabled).ToUpper()) {
                            val += "|" + (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).ObjSensitivityModel.Stage.IsXYSensitivityEnabled).ToString();
                            val += "|" + (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).ObjSensitivityModel.Stage.XValue).ToString();
                            val += "|" + (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).ObjSensitivityModel.Stage.YValue).ToString();
                        }
                    } else {
                        // The keymap option appends a KEYMAPNAVIGATION or SWITCHKEYMAP marker
                        // according to the profile action. Actions not listed in the switch add
                        // nothing after the option.
                        if (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP").ToString()) {
                            InterDevice_ProfileNavigationAssignment profileAssignmentAction = ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedProfileAction;
                            switch (profileAssignmentAction) {
                                case InterDevice_ProfileNavigationAssignment.SwitchKeymap_Next:
                                case InterDevice_ProfileNavigationAssignment.SwitchKeymap_Previous:
                                case InterDevice_ProfileNavigationAssignment.SwitchKeymap_First:
                                case InterDevice_ProfileNavigationAssignment.SwitchKeymap_Last: {
                                        // Next, previous, first and last all give
                                        // "|KEYMAPNAVIGATION|" followed by the stored value, so
                                        // the value alone tells the four apart.
                                        val += "|KEYMAPNAVIGATION|" + obButtonModel.AssignmentList[index].AssignmentValue;
                                    }
                                    break;

                                case InterDevice_ProfileNavigationAssignment.SwitchKeymap_ByName: {
                                        // A chosen lighting pack with a non-empty Guid is appended
                                        // after the keymap id. For example, id 4 with a pack gives
                                        // "|SWITCHKEYMAP|4|<guid>", and without one gives
                                        // "|SWITCHKEYMAP|4".
                                        if (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedLightPac != null && ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedLightPac.Guid != Guid.Empty) {
                                            val += "|SWITCHKEYMAP|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedKeyMappingProfile.Id + "|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedLightPac.Guid;
                                        } else {
                                            val += "|SWITCHKEYMAP|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedKeyMappingProfile.Id;
                                        }
                                    }
                                    break;
                            }
                        } else if (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedOption.Option == Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE").ToString()) {
                            InterDevice_ProfileNavigationAssignment profileAssignmentAction = ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedProfileAction;
                            switch (profileAssignmentAction) {
                                case InterDevice_ProfileNavigationAssignment.SwitchProfile_Next:
                                case InterDevice_ProfileNavigationAssignment.SwitchProfile_Previous:
                                case InterDevice_ProfileNavigationAssignment.SwitchProfile_First:
                                case InterDevice_ProfileNavigationAssignment.SwitchProfile_Last: {
                                        val += "|PROFILENAVIGATION|" + obButtonModel.AssignmentList[index].AssignmentValue;
                                    }
                                    break;

                                case InterDevice_ProfileNavigationAssignment.SwitchProfile_ByName: {
                                        if (((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedLightPac != null && ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedLightPac.Guid != Guid.Empty) {
                                            // As for keymaps, the lighting pack Guid is added only
                                            // when a pack is chosen and its Guid is not
                                            // Guid.Empty.
                                            val += "|SWITCHPROFILE|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedProfile.ProfileId + "|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedLightPac.Guid;
                                        } else {
                                            val += "|SWITCHPROFILE|" + ((InterdeviceModel)obButtonModel.ButtonAssignmentModelList[index]).SelectedProfile.ProfileId;
                                        }
                                    }
                                    break;
                            }
                        }
                    }

                    // Every inter-device option ends here. An option that is neither sensitivity,
                    // keymap nor profile passes only the three leading fields.
                    DisplayUI(obButtonModel.AssignmentList[index].Assignment, val, index);
                } else if (obButtonModel.ButtonAssignmentModelList[index].GetType() == typeof(ControllerAssignmentModel)) {
                    // A controller assignment is passed as
                    // "assignment|analog|sensitivity|x1,y1|x2,y2|x3,y3|x4,y4", as choosing the
                    // function passes it.
                    DisplayUI(obButtonModel.AssignmentList[index].Assignment, GetControllerAssignmentDetails((ControllerAssignmentModel)obButtonModel.ButtonAssignmentModelList[index]), index);
                } else {
                    // Any other model type passes the stored value as it is.
                    DisplayUI(obButtonModel.AssignmentList[index].Assignment, obButtonModel.AssignmentList[index].AssignmentValue, index);
                }
            } else {
                DisplayUI(obButtonModel.AssignmentList[index].Assignment, obButtonModel.AssignmentList[index].AssignmentValue, index);
            }
        }

        /// <summary>
        /// Called with the editor just loaded for a layer and the assignment text it was given. An
        /// empty assignment generally means nothing is stored yet, so Save is enabled only if the
        /// model already has content to save.
        /// </summary>
        private void CheckInputAssignments(BtnAssignmentScreenInterface ObjInterface, string assignment, int mappingIndex) {

            // Both configure buttons are hidden first, and only the macro and lighting branches
            // show theirs again, so switching editors never leaves a stale one visible.
            ButtonAssignmentsVMList[mappingIndex].ConfigureLightpacsVisibility = Visibility.Collapsed;
            ButtonAssignmentsVMList[mappingIndex].ConfigureMacrosVisibility = Visibility.Collapsed;

            // These three editors need no input, so Cancel and Save are always enabled. Because
            // "is" is used, subclasses of these types also match here; the branches further down
            // compare exact types.
            if (ObjInterface is DefaultButtonAssignment || ObjInterface is HypershiftControl || ObjInterface is DisableControl) {
                EnableCancelSaveButton();
            } else if (ObjInterface is MouseFunction) {
                // For a new mouse assignment, Save stays off until the model holds at least one
                // function. The same count test recurs below for multimedia, dial, charms and
                // shortcuts.
                if (assignment == string.Empty) {
                    if (((MouseFunctionModel)this.GetSetObjIBaseModel[mappingIndex]).Functions.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface is JoystickControl) {
                // On the secondary layer the joystick's direction choice is disabled.
                if (IsSecondaryIndex(mappingIndex)) {
                    ((JoystickModel)this.GetSetObjIBaseModel[mappingIndex]).DisableDirection = true;
                }

                if (assignment == string.Empty) {
                    if (((JoystickModel)this.GetSetObjIBaseModel[mappingIndex]).JoystickButtonFunctions.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }

                // The layer decides which handler is attached, so later edits re-check this
                // layer's buttons with the right index.
                if (IsPrimaryIndex(mappingIndex)) {
                    ((JoystickModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.JoystickControl_PropertyChanged);
                }
                else {
                    ((JoystickModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.JoystickControl_PropertyChanged1);
                }
            } else if (ObjInterface is ControllerAssignmentUI) {
                // On the secondary layer the controller's analog choice is disabled.
                if (IsSecondaryIndex(mappingIndex)) {
                    ((ControllerAssignmentModel)this.GetSetObjIBaseModel[mappingIndex]).DisableAnalog = true;
                }

                if (assignment == string.Empty) {
                    // A new controller assignment counts as empty while its selection is still
                    // None.
                    if (((ControllerAssignmentModel)this.GetSetObjIBaseModel[mappingIndex]).SelectedControllerAssignment == ControllerAssignment.None) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }

                if (IsPrimaryIndex(mappingIndex)) {
                    ((ControllerAssignmentModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ControllerAssignment_PropertyChanged);
                }
                else {
                    ((ControllerAssignmentModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ControllerAssignment_PropertyChanged1);
                }
            } else if (ObjInterface is MultiMedia) {
                if (assignment == string.Empty) {
                    if (((MultimediaModel)this.GetSetObjIBaseModel[mappingIndex]).MultimediaFunctions.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface is DialMultiFunctionControl) {
                if (assignment == string.Empty) {
                    if (((DialMultiFunctionModel)this.GetSetObjIBaseModel[mappingIndex]).DialMultiFunctions.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface is Windows8Charms) {
                if (assignment == string.Empty) {
                    if (((Windows8CharmsModel)this.GetSetObjIBaseModel[mappingIndex]).CharmsList.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface is WindowsShortCuts) {
                if (assignment == string.Empty) {
                    if (((WindowsShortcutsModel)this.GetSetObjIBaseModel[mappingIndex]).ShortcutsList.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface.GetType() == typeof(KeyboardFunction)) {
                // Keyboard assignments are judged by the text alone, with no model check.
                if (assignment == string.Empty) {
                    DisableCancelSaveButton();
                } else {
                    EnableCancelSaveButton();
                }

                // Focus is placed on the keyboard editor and then on its key-code control, and
                // that control is also made the focused element within the editor's StackPanel.
                // This is so typed keys reach the key-code control.
                Keyboard.Focus(ButtonAssignmentsVMList[mappingIndex].AssignmentContent as KeyboardFunction);
                (ButtonAssignmentsVMList[mappingIndex].AssignmentContent as KeyboardFunction).SetFocus();
                Keyboard.Focus(GetKeyCodeControl(mappingIndex));
                FocusManager.SetFocusedElement((ButtonAssignmentsVMList[mappingIndex].AssignmentContent as KeyboardFunction).Content as StackPanel, GetKeyCodeControl(mappingIndex));

                // Re-set focus to the selected Button for Keyboard Description
                foreach (ButtonGroup button_group in ButtonAssignmentList.Items) {
                    // Walks each group's container to its inner ListBox and focuses every key
                    // whose assignment on this layer is Keyboard. With several matches, the last
                    // one visited ends up with focus.
                    ListBox listBox = UtilityFunctions.FindVisualChild<ListBox>(ButtonAssignmentList.ItemContainerGenerator.ContainerFromItem(button_group) as ListBoxItem);
                    foreach (ButtonModel button in listBox.Items) {
                        ListBoxItem listBoxItem = listBox.ItemContainerGenerator.ContainerFromItem(button) as ListBoxItem;
                        if ((listBoxItem.Content as ButtonModel).AssignmentList[mappingIndex].Assignment == UtilityFunctions.GetStringValue(AssignmentType.Keyboard)) {
                            listBoxItem.Focus();
                            Keyboard.Focus(listBoxItem);
                            FocusManager.SetFocusedElement(listBox, listBoxItem);
                        }
                    }
                }
            } else if (ObjInterface.GetType() == typeof(AssignMacro)) {
                // The macro editor shows its configure button, and an empty assignment enables
                // Save only when macros are available.
                ButtonAssignmentsVMList[mappingIndex].ConfigureMacrosVisibility = Visibility.Visible;
                if (assignment == string.Empty) {
                    if (((MacrosConfigrationModel)this.GetSetObjIBaseModel[mappingIndex]).AvailableMacros.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface.GetType() == typeof(SwitchProfile)) {
                if (assignment == string.Empty) {
                    // An empty profile switch stays unsavable if there are no profiles or no
                    // navigation action has been chosen.
                    if (((SwitchProfileModel)this.GetSetObjIBaseModel[mappingIndex]).AllProfiles.Count == 0 || ((SwitchProfileModel)this.GetSetObjIBaseModel[mappingIndex]).SelectedProfileAction == InterDevice_ProfileNavigationAssignment.None) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface.GetType() == typeof(SwitchLighting)) {
                // The lighting editor shows its configure button, and an empty assignment enables
                // Save only when lighting packs exist.
                ButtonAssignmentsVMList[mappingIndex].ConfigureLightpacsVisibility = Visibility.Visible;
                if (assignment == string.Empty) {
                    if (((SwitchLightingModel)this.GetSetObjIBaseModel[mappingIndex]).AllLightpacs.Count == 0) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface.GetType() == typeof(LightingBrightness)) {
                if (assignment == string.Empty) {
                    // Brightness counts as set once any lighting assignment is selected.
                    if (((LightingBrightnessModel)this.GetSetObjIBaseModel[mappingIndex]).SelectedLightingAssignment == null) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface.GetType() == typeof(InterDevice)) {
                if (assignment == string.Empty) {
                    // An empty inter-device assignment needs at least one connected device and a
                    // chosen action.
                    if ((((InterdeviceModel)this.GetSetObjIBaseModel[mappingIndex]).ConnectedDevices.Count == 0) || (((InterdeviceModel)this.GetSetObjIBaseModel[mappingIndex]).SelectedProfileAction == InterDevice_ProfileNavigationAssignment.None)) {
                        DisableCancelSaveButton();
                    } else {
                        EnableCancelSaveButton();
                    }
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface.GetType() == typeof(LaunchProgram)) {
                // The handler is attached before the state check. From then on, edits to the path
                // or site re-evaluate Save through MainControl_PropertyChanged.
                if (IsPrimaryIndex(mappingIndex)) {
                    ((LaunchProgramsModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.MainControl_PropertyChanged);
                }
                else {
                    ((LaunchProgramsModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.MainControl_PropertyChanged1);
                }

                // An empty launch-program assignment starts disabled regardless of the model,
                // until the attached handler sees a valid path or site.
                if (assignment == string.Empty) {
                    DisableCancelSaveButton();
                } else {
                    EnableCancelSaveButton();
                }
            } else if (ObjInterface.GetType() == typeof(TextFunction)) {
                // Text edits re-evaluate Save through TextFunction_PropertyChanged, which enables
                // it once the text is non-empty.
                if (IsPrimaryIndex(mappingIndex)) {
                    ((TextFunctionModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.TextFunction_PropertyChanged);
                }
                else {
                    ((TextFunctionModel)this.GetSetObjIBaseModel[mappingIndex]).PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.TextFunction_PropertyChanged1);
                }

                if (assignment == string.Empty) {
                    DisableCancelSaveButton();
                } else {
                    EnableCancelSaveButton();
                }
            } else {
                // Any editor type not listed above leaves Cancel and Save disabled.
                DisableCancelSaveButton();
            }
        }

        /// <summary>
        /// Property-change entry for the layer reporting index 0. The property name is ignored and
        /// the whole state is re-checked.
        /// </summary>
        private void ControllerAssignment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.ControllerAssignment_PropertyChanged(sender, 0);
        }

        private void ControllerAssignment_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.ControllerAssignment_PropertyChanged(sender, 1);
        }

        /// <summary>
        /// Save is enabled only when a controller function is chosen, the layer's previous model
        /// was also a controller model, and Compare reports them different. A previous model of
        /// another type leaves Save disabled here.
        /// </summary>
        private void ControllerAssignment_PropertyChanged(object sender, int mappingIndex) {
            if (((ControllerAssignmentModel)sender).SelectedControllerAssignment != ControllerAssignment.None) {
                // The actuation panel is updated before the Save check, so it follows every
                // non-None choice even when Save stays disabled.
                this.SetActuationPanelVisibilityforController(((ControllerAssignmentModel)sender).SelectedControllerAssignment, mappingIndex);
                if (oldButtonActionBaseModel[mappingIndex].GetType() == typeof(ControllerAssignmentModel)) {
                    if (((ControllerAssignmentModel)sender).Compare((ControllerAssignmentModel)oldButtonActionBaseModel[mappingIndex]) == false) {
                        EnableCancelSaveButton();
                    } else {
                        DisableCancelSaveButton();
                    }
                } else {
                    DisableCancelSaveButton();
                }
            } else {
                DisableCancelSaveButton();
            }
        }

        /// <summary>
        /// The ten thumb and trigger values listed here hide the actuation panel for the layer;
        /// every other controller function shows it.
        /// </summary>
        private void SetActuationPanelVisibilityforController(ControllerAssignment controllerAssignment, int mappingIndex) {
            if ((controllerAssignment == ControllerAssignment.ThumbLeftDirection) ||
                (controllerAssignment == ControllerAssignment.ThumbRightDirection) ||
                (controllerAssignment == ControllerAssignment.ThumbDirectionAngle) ||
                (controllerAssignment == ControllerAssignment.ThumbDirectionMagnitude) ||
                (controllerAssignment == ControllerAssignment.ThumbLeftTilt) ||
                (controllerAssignment == ControllerAssignment.ThumbRightTilt) ||
                (controllerAssignment == ControllerAssignment.ThumbTiltAngle) ||
                (controllerAssignment == ControllerAssignment.ThumbTiltMagnitude) ||
                (controllerAssignment == ControllerAssignment.LeftTrigger) ||
                (controllerAssignment == ControllerAssignment.RightTrigger)) {
                this.SetActuationPanelVisibility(Visibility.Collapsed, mappingIndex);
            } else {
                this.SetActuationPanelVisibility(Visibility.Visible, mappingIndex);
            }
        }

        /// <summary>
        /// Property-change entry for the layer reporting index 0; the suffixed variant reports 1.
        /// </summary>
        private void JoystickControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.JoystickControl_PropertyChanged(0, sender, e);
        }

        private void JoystickControl_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.JoystickControl_PropertyChanged(1, sender, e);
        }
        /// <summary>
        /// Buttons mode with at least one function shows the actuation panel, while Direction mode
        /// with at least one function hides it. Either case enables Save. An empty list or any
        /// other mode disables Save and leaves the panel as it was.
        /// </summary>
        private void JoystickControl_PropertyChanged(int mappingIndex, object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            if (((JoystickModel)sender).JoystickModeProp == Contract.MappingsLib.JoystickMode.Buttons) {
                if (((JoystickModel)sender).JoystickButtonFunctions.Count != 0) {
                    this.SetActuationPanelVisibility(Visibility.Visible, mappingIndex);
                    EnableCancelSaveButton();
                } else {
                    DisableCancelSaveButton();
                }
            } else if (((JoystickModel)sender).JoystickModeProp == Contract.MappingsLib.JoystickMode.Direction) {
                if (((JoystickModel)sender).JoystickDirectionFunctions.Count != 0) {
                    this.SetActuationPanelVisibility(Visibility.Collapsed, mappingIndex);
                    EnableCancelSaveButton();
                } else {
                    DisableCancelSaveButton();
                }
            } else {
                DisableCancelSaveButton();
            }
        }

        private void TextFunction_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.TextFunction_PropertyChanged(sender, 0);
        }


        private void TextFunction_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.TextFunction_PropertyChanged(sender, 1);
        }

        /// <summary>
        /// Save follows whether the text is non-empty. The null-conditional read treats a null
        /// sender like empty text.
        /// </summary>
        private void TextFunction_PropertyChanged(object sender, int mappingIndex) {
            if (!string.IsNullOrEmpty(((TextFunctionModel)sender)?.TextValue)) {
                EnableCancelSaveButton();
            } else {
                DisableCancelSaveButton();
            }
        }

        private void MainControl_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.MainControl_PropertyChanged(sender, 0);
        }

        private void MainControl_PropertyChanged1(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
            this.MainControl_PropertyChanged(sender, 1);
        }

        /// <summary>
        /// Save is enabled for a selected program with a non-empty path, or a selected website with
        /// a non-empty address. A path typed while the website option is selected does not count.
        /// </summary>
        private void MainControl_PropertyChanged(object sender, int mappingIndex) {
            if (!string.IsNullOrEmpty(((LaunchProgramsModel)sender)?.ProgramPath) && ((LaunchProgramsModel)sender).SelectedProgram) {
                EnableCancelSaveButton();
            } else if (((LaunchProgramsModel)sender).SelectedWebsite && !string.IsNullOrEmpty(((LaunchProgramsModel)sender)?.SiteAddress)) {
                EnableCancelSaveButton();
            } else {
                DisableCancelSaveButton();
            }
        }

        /// <summary>
        /// method to bind the PreviewMouseWheel event to the listbox.
        /// </summary>
        /// <param name="sender">where you scroll</param>
        /// <param name="e">mouse position</param>
        private void listScroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
            // The sender must be the ScrollViewer the handler is attached to; any other sender
            // makes the cast throw.
            var scrollViewer = (ScrollViewer)sender;
            // Wheel delta is subtracted, so turning the wheel away from the user (positive delta,
            // 120 per notch) moves the view up by 120 offset units.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            // Marking the preview event handled stops it from tunnelling to inner controls and
            // from raising the bubbling MouseWheel, so only this viewer scrolls.
            e.Handled = true;
        }

        private void CustomiseScroller_PreviewMouseWheel(object sender, MouseWheelEventArgs e) {
        }
    }
}
