// Stand-in for the configurator host: the OdessaT2 view model part 006 binds to.
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.OdessaT2ViewModel
{
    public class OdessaT2ViewModel
    {
        /// <summary>The view model built last, the one the plug-in shows: it alone follows the device's profile switch.</summary>
        private static OdessaT2ViewModel shown;

        /// <summary>Starts with the current device's active profile selected.</summary>
        public OdessaT2ViewModel(SynchronizationContext context)
        {
            SelectedProfile = DeviceProfileModel.OfActiveProfile();
            if (shown == null)
            {
                DeviceEventsClient.getInstance().OnProfileChanged += (device, profileId) => Application.Current.Dispatcher.Invoke(() => shown.SelectActiveProfile());
            }
            shown = this;
        }

        public event Action LoadLightingTab;

        public DeviceProfileModel SelectedProfile { get; set; }

        public int SelectedTabIndex { get; set; }

        public object BrightnessDataContext { get; set; }

        public object LightingDataContext { get; set; }

        public void LanguageChanged() { }

        public void SetBusyCheckBox(CheckBox busyCheckBox) { }

        public void ReloadProfiles() { }

        /// <summary>Selects the active profile the device switched to and has the lighting tab load it.</summary>
        private void SelectActiveProfile()
        {
            SelectedProfile = DeviceProfileModel.OfActiveProfile();
            LoadLightingTab?.Invoke();
        }
    }
}
