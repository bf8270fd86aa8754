// Stand-in for the configurator host: the Elsa plug-in's device view model.
using System.ComponentModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.ElsaStore;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.ElsaViewModel
{
    public class DeviceViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;

        public DeviceViewModel(CommonNavigationalPropertiesInterface view) { }

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceProfileModel SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        /// <summary>The navigation store's tab; setting it hands the tab on to the store, which raises TabLoading.</summary>
        public int SelectedTabIndex
        {
            get { return (int)NavigationStore.GetInstance.SelectedTabIndex; }
            set { NavigationStore.GetInstance.SelectTabIndex((ElsaTabs)value); }
        }

        public object HardwareMonitorDataContext { get; set; }

        public object FanModeCurveDataContext { get; set; }

        public object PumpModeCurveDataContext { get; set; }

        public object BrightnessDataContext { get; set; }

        public object LightingDataContext { get; set; }

        public void LoadPerformanceViewModels() { }

        public void LoadLightingViewModels() { }

        public void ReloadProfiles() { }
    }
}
