// Stand-in for the configurator host: the camera view model part 009 binds to.
using System.ComponentModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.CameraViewModel
{
    public class CameraViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;
        private int selectedTabIndex;

        /// <summary>Selects the current device's active profile from the profile service.</summary>
        public CameraViewModel()
        {
            using (var client = new ProfileControllerClient())
            {
                Contract.Common.Profile active = client.GetActiveProfileByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                SelectedProfile = new DeviceProfileModel { DeviceProfile = active, ProfileNameLocal = active.Name };
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceProfileModel SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { selectedTabIndex = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedTabIndex))); }
        }

        public void SelectedProfileChanged() { }

        public void ReloadProfiles() { }

        public void Unloaded() { }
    }
}
