// Stand-in for the configurator host: the device view model part 010 binds to.
using System;
using System.ComponentModel;
using System.Windows;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.DeviceViewModel
{
    public class DeviceViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;

        /// <summary>Follows the device's profile switch until Unload.</summary>
        public DeviceViewModel()
        {
            DeviceEventsClient.getInstance().OnProfileChanged += Device_ProfileChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceProfileModel SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        /// <summary>Selects the current device's active profile from the profile service.</summary>
        public void LoadProfiles()
        {
            SelectedProfile = DeviceProfileModel.OfActiveProfile();
        }

        public void LoadPerformaceControls() { }

        public void SelectedProfileChanged() { }

        public void ReloadProfiles()
        {
            LoadProfiles();
        }

        public void LanguageChanged() { }

        public void Unload()
        {
            DeviceEventsClient.getInstance().OnProfileChanged -= Device_ProfileChanged;
        }

        private void Device_ProfileChanged(Contract.Common.Device device, Guid profileId)
        {
            Application.Current.Dispatcher.Invoke(LoadProfiles);
        }
    }
}
