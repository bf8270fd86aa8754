// Stand-in for the configurator host: the Kitty plug-in's view model.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.KittyViewModel
{
    public class KittyViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;

        public KittyViewModel(SynchronizationContext context) { }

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

        public void ReloadProfiles() { }

        public void LanguageChanged() { }

        /// <summary>The device picture: a blank placeholder here.</summary>
        public string GetKittyImageURL() { return "pack://application:,,,/Ixtelin.Synapse3.Host;component/Images/Blank.png"; }
    }
}
