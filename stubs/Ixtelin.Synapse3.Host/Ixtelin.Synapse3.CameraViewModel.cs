// Stand-in for the configurator host: the camera view model part 009 binds to.
using System.ComponentModel;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.CameraViewModel
{
    public class CameraViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;
        private int selectedTabIndex;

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

        public void LanguageChanged() { }

        public void Unloaded() { }
    }
}
