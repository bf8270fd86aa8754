// Stand-in for the configurator host: the stores the Elsa plug-in shares with its view models.
using System;
using System.Threading.Tasks;
using Contract.Common;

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

        public event Action<Contract.Common.Profile, bool> ProfileSelected;

        /// <summary>Loads the device's profiles and reports the active one as selected.</summary>
        public Task LoadProfiles()
        {
            using (var client = new Ixtelin.Synapse3.Common.ProfileControllerClient())
            {
                ProfileSelected?.Invoke(client.GetActiveProfileByDeviceHandle(Ixtelin.Synapse3.Common.ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle), true);
            }
            return Task.CompletedTask;
        }

        public void ResetLoadedProfiles() { }
    }

    public class LightingStore
    {
        public static LightingStore GetInstance { get; } = new LightingStore();

        public Task LoadEffects() { return Task.CompletedTask; }
    }
}
