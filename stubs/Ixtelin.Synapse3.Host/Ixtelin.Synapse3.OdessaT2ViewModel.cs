// Stand-in for the configurator host: the OdessaT2 view model part 006 binds to.
using System;
using System.Threading;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.OdessaT2ViewModel
{
    public class OdessaT2ViewModel
    {
        public OdessaT2ViewModel(SynchronizationContext context) { }

        public event Action LoadLightingTab;

        public DeviceProfileModel SelectedProfile { get; set; } = new DeviceProfileModel();

        public int SelectedTabIndex { get; set; }

        public object BrightnessDataContext { get; set; }

        public object LightingDataContext { get; set; }

        public void LanguageChanged() { }

        public void SetBusyCheckBox(CheckBox busyCheckBox) { }

        public void ReloadProfiles() { }
    }
}
