// Stand-in for the configurator host: the stores the Elsa plug-in shares with its view models.
using System;
using System.Threading.Tasks;
using System.Windows;
using Contract.Common;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ElsaStore
{
    public enum ElsaTabs
    {
        PerformanceTab = 0,
        LightingTab = 1
    }

    public class NavigationStore
    {
        public static NavigationStore GetInstance { get; } = new NavigationStore();

        public event Action<ElsaTabs> TabLoading;

        public ElsaTabs SelectedTabIndex { get; private set; }

        public void SelectTabIndex(ElsaTabs tab)
        {
            SelectedTabIndex = tab;
            TabLoading?.Invoke(tab);
        }

        public void RaiseLanguageChanged() { }
    }

    public class ProfileStore
    {
        public static ProfileStore GetInstance { get; } = new ProfileStore();

        /// <summary>Follows the device's profile switch: reports, on the UI thread, the profile switched to as selected.</summary>
        private ProfileStore()
        {
            DeviceEventsClient.getInstance().OnProfileChanged += (device, profileId) => Application.Current.Dispatcher.Invoke(SelectActiveProfile);
        }

        public event Action<Contract.Common.Profile, bool> ProfileSelected;

        /// <summary>Loads the device's profiles and reports the active one as selected.</summary>
        public Task LoadProfiles()
        {
            SelectActiveProfile();
            return Task.CompletedTask;
        }

        private void SelectActiveProfile()
        {
            using (var client = new ProfileControllerClient())
            {
                ProfileSelected?.Invoke(client.GetActiveProfileByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle), true);
            }
        }

        public void ResetLoadedProfiles() { }
    }

    public class LightingStore
    {
        public static LightingStore GetInstance { get; } = new LightingStore();

        public Task LoadEffects() { return Task.CompletedTask; }
    }
}
