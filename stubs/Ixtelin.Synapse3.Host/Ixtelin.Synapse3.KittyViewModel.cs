// Stand-in for the configurator host: the Kitty plug-in's view model.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.KittyViewModel
{
    public class KittyViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;

        public KittyViewModel(SynchronizationContext context)
        {
            ReloadProfiles();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<DeviceProfileModel> GetProfileList { get; } = new ObservableCollection<DeviceProfileModel>();

        public DeviceProfileModel SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        public int SelectedTabIndex { get; set; }

        public object BrightnessDataContext { get; set; }

        public object LightingDataContext { get; set; }

        public void StartApplicationInstallationCheck() { }

        public void SetBusyCheckBox(CheckBox busyCheckbox) { }

        /// <summary>Lists the current device's profiles from the profile service and selects the active one.</summary>
        public void ReloadProfiles()
        {
            GetProfileList.Clear();
            using (var client = new ProfileControllerClient())
            {
                long handle = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle;
                Contract.Common.Profile active = client.GetActiveProfileByDeviceHandle(handle);
                foreach (Contract.Common.Profile profile in client.GetProfilesByDeviceHandle(handle))
                {
                    var item = new DeviceProfileModel { DeviceProfile = profile, ProfileNameLocal = profile.Name };
                    GetProfileList.Add(item);
                    if (profile.ProfileId == active.ProfileId)
                    {
                        SelectedProfile = item;
                    }
                }
            }
        }

        public void LanguageChanged() { }

        /// <summary>The device picture: a blank placeholder here.</summary>
        public string GetKittyImageURL() { return "pack://application:,,,/Ixtelin.Synapse3.Host;component/Images/Blank.png"; }
    }
}
