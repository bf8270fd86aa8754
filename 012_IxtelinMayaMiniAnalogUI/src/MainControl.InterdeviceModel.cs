/*
 * Tracks property changes on an InterdeviceModel for one button mapping and decides from them
 * whether the cancel/save buttons are enabled or disabled. The handler takes the mapping index as
 * an extra argument, so it cannot be subscribed directly as a PropertyChangedEventHandler and
 * needs a wrapper that supplies the index. That index selects the matching entries in
 * ButtonAssignmentsVMList, GetSetObjIBaseModel and oldButtonActionBaseModel. When the model
 * reports IsDevicesCollectionChanged, the current model's device, profile, keymap, lightpac and
 * option state is copied onto the stored old model, so that later comparisons or reverts start
 * from the refreshed device list. Every call then recomputes the on-the-fly sensitivity panel and
 * the invalid OBM message for that mapping.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.Common;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Ixtelin.Synapse3.CommonVMs.Customize;
using Ixtelin.Synapse3.CommonVMs.Controls;
using Ixtelin.Synapse3.Common.DynamicTabMenu;
using Ixtelin.Synapse3.CommonViews.InputOutputWindow;
using Ixtelin.Synapse3.CommonModels;
using Ixtelin.Synapse3.SaveRemappedButton;
using System.Windows.Threading;
using Ixtelin.Synapse3.CommonVMs;
using Ixtelin.Synapse3.Lighting;
using Ixtelin.Synapse3.MayaMiniAnalogModel;
using Ixtelin.Synapse3.Services.LightingMapping;
using Ixtelin.Guards;
using Contract.LightingEffects;
using Ixtelin.Synapse3.Mapping.Framework.Services.Mouse;
using Ixtelin.Synapse3.Mapping.Framework.Services.Queue;
using Ixtelin.Synapse3.Mapping.Framework.Services.Stick;
using Ixtelin.Synapse3.Common.ButtonFunctionViewModel;
using Ixtelin.Synapse3.CommonVMs.Events;

namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {
        /// <summary>
        /// InterdeviceModel Property Changed Event.
        /// </summary>
        /// <param name="sender"> Parameter for sender </param>
        /// <param name="e">Parameter for eventArgs </param>
        /// <param name="mappingIndex">Parameter for mappingIndex </param>
        private void InterdeviceModel_PropertyChanged(object sender, PropertyChangedEventArgs e, int mappingIndex)
        {
            // Any of these five property names counts as a user edit and always calls
            // EnableCancelSaveButton, with no further check on the model's values.
            if (e.PropertyName == "IsSensitivityChanged"
               || e.PropertyName == "SelectedProfile"
               || e.PropertyName == "SelectedKeyMappingProfile"
               || e.PropertyName == "SwitchLightpacsProfile"
               || e.PropertyName == "SwitchLightpacsKeymap")
            {
                EnableCancelSaveButton();
            }
            else if (e.PropertyName == "SelectedLightPac")
            {
                // A SelectedLightPac change counts as an edit only when the model says it did not
                // come from an edit callback. Otherwise the buttons keep their current state, so a
                // value written back by the edit flow does not mark the mapping as changed.
                if (!(sender as InterdeviceModel).IsCallBackFromEdit)
                {
                    EnableCancelSaveButton();
                }
            }
            else if (e.PropertyName == "SelectedOption"
               || e.PropertyName == "SelectedProfileAction")
            {
                // The enum is cast to int, and -1 is treated as no action chosen. For example,
                // SelectedProfileAction at -1 disables the buttons, while any other value,
                // including 0, enables them.
                if ((int)(sender as InterdeviceModel).SelectedProfileAction != -1)
                {
                    EnableCancelSaveButton();
                }
                else
                {
                    DisableCancelSaveButton();
                }

            }
            else if (e.PropertyName == "SelectedDevice")
            {
                // Only a device that is present but not Enabled disables the buttons. A null
                // device and an enabled device both leave the button state unchanged.
                if ((sender as InterdeviceModel).SelectedDevice != null)
                {
                    if (!(sender as InterdeviceModel).SelectedDevice.Enabled)
                    {
                        DisableCancelSaveButton();
                    }
                }
            }
            else if (e.PropertyName == "IsDevicesCollectionChanged")
            {
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).ConnectedDevices = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).ConnectedDevices;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SelectedDevice = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SelectedDevice;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SelectedProfile = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SelectedProfile;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).DeviceProfiles = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).DeviceProfiles;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).KeyMappingProfiles = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).KeyMappingProfiles;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SelectedKeyMappingProfile = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SelectedKeyMappingProfile;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).ObjSensitivityModel = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).ObjSensitivityModel;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SelectedOption = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SelectedOption;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).ValuesToBeLoaded = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).ValuesToBeLoaded;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SelectedProfileAction = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SelectedProfileAction;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SelectedLightPac = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SelectedLightPac;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).ShowKeymaps = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).ShowKeymaps;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SwitchLightpacsProfile = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SwitchLightpacsProfile;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).SwitchLightpacsKeymap = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).SwitchLightpacsKeymap;
                (oldButtonActionBaseModel[mappingIndex] as InterdeviceModel).Options = (GetSetObjIBaseModel[mappingIndex] as InterdeviceModel).Options;
            }
            // Both visibilities are collapsed on every change, whatever branch ran above. Each is
            // shown again only if the checks below still hold, so a stale panel from an earlier
            // option cannot stay visible.
            ButtonAssignmentsVMList[mappingIndex].OntheflyVisibility = System.Windows.Visibility.Collapsed;
            ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Collapsed;
            // With no option selected, both the on-the-fly panel and the OBM message stay
            // collapsed.
            if ((sender as InterdeviceModel).SelectedOption != null)
            {
                // The option text is compared with the localized string from the application
                // resources, not with a fixed literal.
                if ((sender as InterdeviceModel).SelectedOption.Option ==
                    Application.Current.TryFindResource("INTERDEVICE_OPTION_SENSITIVITY").ToString())
                {
                    // The type name and the resource text are both upper-cased, so the match
                    // ignores case. A missing sensitivity model, selected type or type name yields
                    // null, which never equals the resource text, so the panel stays collapsed.
                    if ((sender as InterdeviceModel).ObjSensitivityModel?.SelectedType?.Type?.ToUpper() ==
                        Application.Current.TryFindResource("On_The_Fly_Sensitivity").ToString().ToUpper())
                    {
                        ButtonAssignmentsVMList[mappingIndex].OntheflyVisibility = System.Windows.Visibility.Visible;
                    }
                }
                // This check does not depend on which option is selected or on the sender's
                // device. It reads the application's current device, so on an OBM-capable device
                // the message appears for every selected option.
                if (DeviceHelper.GetDeviceInstance(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).IsOBMSupported)
                {
                    ButtonAssignmentsVMList[mappingIndex].InvalidOBMFunctionMsgVisibility = Visibility.Visible;
                }
            }
        }
    }
}
