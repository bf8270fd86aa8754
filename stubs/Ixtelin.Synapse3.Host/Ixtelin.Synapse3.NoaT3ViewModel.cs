// Stand-in for the configurator host: the NoaT3 plug-in's view model.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.NoaT3Model;

namespace Ixtelin.Synapse3.NoaT3ViewModel
{
    public class NoaT3ViewModel : INotifyPropertyChanged
    {
        private NoaT3Profile selectedProfile;

        public NoaT3ViewModel(SynchronizationContext context)
        {
            ReloadProfiles();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<NoaT3Profile> GetProfileList { get; set; } = new ObservableCollection<NoaT3Profile>();

        public NoaT3Profile SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        public object BrightnessDataContext { get; set; } = new object();

        public object LightingDataContext { get; set; } = new object();

        public int SelectedTabIndex { get; set; }

        /// <summary>The device picture: a blank placeholder here.</summary>
        public string GetNoaT3ImageURL() { return "pack://application:,,,/Ixtelin.Synapse3.Host;component/Images/Blank.png"; }

        public void SetBusyCheckBox(CheckBox busyCheckBox) { }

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
                    var item = new NoaT3Profile { DeviceProfile = profile };
                    GetProfileList.Add(item);
                    if (profile.ProfileId == active.ProfileId)
                    {
                        SelectedProfile = item;
                    }
                }
            }
        }

        public void LanguageChanged() { }
    }
}
