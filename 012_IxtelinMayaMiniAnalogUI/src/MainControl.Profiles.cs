/*
 * Fills the current device's profile lists from the profile controller client, marks the active
 * profile, and detaches the global keyboard hook handlers. LoadProfiles does nothing in basic
 * mode; otherwise it clears and refills the view model's two profile collections, routing changes
 * to bound collections through the control's Dispatcher. RemoveHooks unsubscribes both handler
 * pairs before disposing the shared globalHook.
 */
namespace Ixtelin.MayaMiniAnalog.UI
{
    using Gma.System.MouseKeyHook;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Ixtelin.Synapse3.Common;
    using Ixtelin.Synapse3.Logging;
    using Ixtelin.Synapse3.ProfileControl;
    using Ixtelin.Synapse3.ViewModel;
    using Ixtelin.Synapse3.Model;
    using Contract.Common;

    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface, IMacro
    {

        private void LoadProfiles()
        {
            if (!ApplicationSetting.GetApplicationSettingInstance().IsBasicMode)
            {
                try
                {
                    // The device is read once, so both service calls below use the same handle.
                    DeviceInfo selectedDevice = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                    this.Dispatcher.Invoke(() =>
                    {
                        // Both lists are emptied first so that repeated loads do not duplicate
                        // entries.
                        objMayaMiniAnalogVM.GetProfileList.Clear();
                        objMayaMiniAnalogVM.GetMayaMiniAnalog.GetProfileList.Clear();
                    });
                    // objProfileList keeps the service result in a field for use elsewhere in the
                    // class.
                    objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(selectedDevice.Handle);
                    Profile objProfileActive = objProfileControllerClient.GetActiveProfileByDeviceHandle(selectedDevice.Handle);
                    foreach (Profile item in objProfileList)
                    {
                        MayaMiniAnalogProfile objMayaMiniAnalogProfile = new MayaMiniAnalogProfile
                        {
                            DeviceProfile = item
                        };
                        
                        objMayaMiniAnalogProfile.ProfileNameLocal = item.Name;
                        // Items are added to the inner list on the UI thread, one at a time, in
                        // the order the service returned them.
                        this.Dispatcher.Invoke(() => {
                            objMayaMiniAnalogVM.GetMayaMiniAnalog.GetProfileList.Add(objMayaMiniAnalogProfile);
                        });                        
                        

                        // If no active profile is returned, this dereference throws and the catch
                        // block logs it, while profiles already added stay in the inner list.
                        if (item.ProfileId == objProfileActive.ProfileId)
                        {
                            objCurrentSelectedProfile = objMayaMiniAnalogProfile.DeviceProfile;
                            // Only the profile whose id matches the active one is selected and
                            // pushed to the dropdowns, and the null checks skip dropdowns that do
                            // not exist yet.
                            objMayaMiniAnalogVM.GetMayaMiniAnalog.SelectedProfile = objMayaMiniAnalogProfile;
                            this.Dispatcher.Invoke(() =>
                            {
                                if (custProfile != null)
                                {
                                    this.custProfile.SetProfile(objMayaMiniAnalogProfile.ProfileNameLocal);
                                }
                                if (profileDropdownLighting != null)
                                {
                                    this.profileDropdownLighting.SetProfile(objMayaMiniAnalogProfile.ProfileNameLocal);
                                }
                            });


                        }
                    }

                    // The outer list is replaced by a copy sorted by name, so a service order of
                    // "Gaming", "Default" becomes "Default", "Gaming", while the inner list keeps
                    // the service order.
                    objMayaMiniAnalogVM.GetProfileList = new ObservableCollection<MayaMiniAnalogProfile>(objMayaMiniAnalogVM.GetMayaMiniAnalog.GetProfileList.OrderBy(o => o.ProfileNameLocal));
                }
                catch (Exception ex)
                {
                    // Three entries record the message, the stack trace and the inner exception,
                    // each prefixed with the device name.
                    RzLogger.WriteLogs("Device Name: " + Ixtelin.Synapse3.Common.ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + ex.ToString());
                    RzLogger.WriteLogs("Device Name: " + Ixtelin.Synapse3.Common.ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception Statck trace: " + Environment.NewLine + ex.StackTrace.ToString());
                    RzLogger.WriteLogs("Device Name: " + Ixtelin.Synapse3.Common.ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception Inner Exception: " + Environment.NewLine + ex.InnerException?.ToString());
                }
            }
        }
        private void RemoveHooks()
        {
            //Remove Global hook events
            if (globalHook != null)
            {
                // Both handler pairs are removed so that the hook holds no reference to this
                // control before it is disposed.
                globalHook.KeyDownExt -= GlobalHook_KeyDownExt;
                globalHook.KeyUpExt -= GlobalHook_KeyUpExt;
                globalHook.KeyDownExt -= GlobalHook_KeyDownExt1;
                globalHook.KeyUpExt -= GlobalHook_KeyUpExt1;
                globalHook.Dispose();
            }
        }
    }
}
