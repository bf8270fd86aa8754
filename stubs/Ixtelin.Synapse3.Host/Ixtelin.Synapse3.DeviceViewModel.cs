// Stand-in for the configurator host: the device view model part 010 binds to.
using System.ComponentModel;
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

        public void LoadProfiles() { }

        public void LoadPerformaceControls() { }

        public void SelectedProfileChanged() { }

        public void ReloadProfiles() { }

        public void LanguageChanged() { }

        public void Unload() { }
    }
}
