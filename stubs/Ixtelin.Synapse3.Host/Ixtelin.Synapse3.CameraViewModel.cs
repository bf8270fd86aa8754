// Stand-in for the configurator host: the camera view model part 009 binds to.
using System;
using System.ComponentModel;
using System.Windows;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.CameraViewModel
{
    public class CameraViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;
        private int selectedTabIndex;

        /// <summary>
        /// Selects the current device's active profile from the profile service, and selects it again on each
        /// switch of the device's profile until Unloaded.
        /// </summary>
        public CameraViewModel()
        {
            SelectedProfile = DeviceProfileModel.OfActiveProfile();
            DeviceEventsClient.getInstance().OnProfileChanged += Device_ProfileChanged;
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

        public void Unloaded()
        {
            DeviceEventsClient.getInstance().OnProfileChanged -= Device_ProfileChanged;
        }

        private void Device_ProfileChanged(Contract.Common.Device device, Guid profileId)
        {
            Application.Current.Dispatcher.Invoke(() => SelectedProfile = DeviceProfileModel.OfActiveProfile());
        }
    }
}
