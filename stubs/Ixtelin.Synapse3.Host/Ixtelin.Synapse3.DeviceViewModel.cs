// Stand-in for the configurator host: the device view model part 010 binds to.
using System.ComponentModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.DeviceViewModel
{
    public class DeviceViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceProfileModel SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        /// <summary>Selects the current device's active profile from the profile service.</summary>
        public void LoadProfiles()
        {
            using (var client = new ProfileControllerClient())
            {
                Contract.Common.Profile active = client.GetActiveProfileByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                SelectedProfile = new DeviceProfileModel { DeviceProfile = active, ProfileNameLocal = active.Name };
            }
        }

        public void LoadPerformaceControls() { }

        public void SelectedProfileChanged() { }

        public void ReloadProfiles()
        {
            LoadProfiles();
        }

        public void LanguageChanged() { }

        public void Unload() { }
    }
}
