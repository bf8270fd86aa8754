/*
 * Connects the device plugin's tab control to a DeviceViewModel and to shared singleton stores for
 * navigation, profiles and lighting. InitializePlugin sets the data context, subscribes to
 * language, tab-loading and profile-selection events, selects the performance tab and starts
 * profile loading in the background. Each TabLoading event loads that tab's view models and
 * assigns them to child controls on the UI thread. Tab selection changes record navigation history
 * and set the active profile. Unloaded undoes the subscriptions, unless the high-contrast flag is
 * set, in which case it only clears that flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Threading.Tasks;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.ElsaViewModel;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Contract.Common;
using Ixtelin.Synapse3.ElsaStore;

namespace Ixtelin.Elsa.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>

    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        /// <summary>
        /// Assigned in InitializePlugin; UpdatePluginHistory relies on it, so a tab change recorded
        /// before initialization ends in its logged catch.
        /// </summary>
        private UserNavigationHistory objUserNavigationHistory;
        DeviceViewModel objDeviceVM;
        /// <summary>
        /// The stores are shared singletons that outlive this control, so every handler added to
        /// them is removed again in MainControl_Unloaded.
        /// </summary>
        private readonly NavigationStore _navigationStore;
        private readonly ProfileStore _profileStore;
        private readonly LightingStore _lightingStore;

        public PluginModel PluginModelObject { get; set; }

        /// <summary>
        /// Passed to TraceAndUpdateUserNavigationHistory and reset to -1 after each history update.
        /// </summary>
        public int IsBackForward { get; set; }

        /// <summary>
        /// Write-only; the value goes straight to the sub-menu tab control's selection.
        /// </summary>
        public int SelectedTab { set { tbPluginSubMenu.SelectedIndex = value; } }
        public bool IsMouseDown { get; set; }
        public bool IsMouseUp { get; set; }
        public bool IsFirstRun { get; set; }
        public string SelectedGrid { set { } }

        public MainControl()
        {
            this.InitializeComponent();
            this.Loaded += MainControl_Loaded;
            this.Unloaded += MainControl_Unloaded;

            _navigationStore = NavigationStore.GetInstance;
            _profileStore = ProfileStore.GetInstance;
            _lightingStore = LightingStore.GetInstance;
            objDeviceVM = new DeviceViewModel(this);
        }
        public void InitializePlugin()
        {
            IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();  // Instance of user navigational history class
            this.DataContext = objDeviceVM;

            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;

            _navigationStore.TabLoading += TabLoading;
            _profileStore.ProfileSelected += ProfileSelected;

            // The handlers are subscribed above this call, so any TabLoading it raises already
            // reaches this control.
            _navigationStore.SelectTabIndex(ElsaTabs.PerformanceTab);

            this.lightingTabBusyAnimation.Visibility = Visibility.Hidden;
            this.performanceTabBusyAnimation.Visibility = Visibility.Hidden;

            // Runs on the thread pool, so InitializePlugin returns without waiting for the
            // profiles.
            _ = Task.Run(async () =>
            {
                await _profileStore.LoadProfiles();
            });
        }

        /// <summary>
        /// Unlisted tab values do nothing. Exceptions are logged and swallowed, so a failed load
        /// leaves the tab's previous data contexts in place.
        /// </summary>
        void TabLoading(ElsaTabs tab)
        {
            try
            {
                switch (tab)
                {
                    case ElsaTabs.PerformanceTab:
                        performanceProfileDropdown.ReloadProfiles -= ReloadProfiles; // remove handler first (if any) to avoid multiple executions
                        performanceProfileDropdown.ReloadProfiles += ReloadProfiles;
                        objDeviceVM.LoadPerformanceViewModels();
                        // Invoke blocks until the UI thread has assigned the contexts, so they are
                        // set before this handler continues.
                        this.Dispatcher.Invoke(() =>
                        {
                            PerformanceMonitorControl.DataContext = objDeviceVM.HardwareMonitorDataContext;
                            FanModeControl.DataContext = objDeviceVM.FanModeCurveDataContext;
                            PumpModeControl.DataContext = objDeviceVM.PumpModeCurveDataContext;
                        });
                        break;
                    case ElsaTabs.LightingTab:
                        lightingProfileDropDown.ReloadProfiles -= ReloadProfiles;
                        lightingProfileDropDown.ReloadProfiles += ReloadProfiles;
                        objDeviceVM.LoadLightingViewModels();
                        this.Dispatcher.Invoke(() =>
                        {
                            BrightnessControl.DataContext = objDeviceVM.BrightnessDataContext;
                            LightingEffectsCtl.DataContext = objDeviceVM.LightingDataContext;
                            LightingControl.DataContext = objDeviceVM.LightingDataContext;
                        });

                        // These run only after the lighting data contexts above have been
                        // assigned.
                        LightingEffectsCtl.OnLoad();
                        LightingControl.OnLoad();
                        break;
                }
            }
            catch (Exception e)
            {
                RzLogger.WriteLine("Exception:" + e);
            }
        }

        private void ProfileSelected(Profile profile, bool load)
        {
            // A profile becomes the application's active profile only when load is true; otherwise
            // the event is ignored.
            if (load)
                ApplicationSetting._instance.ActiveProfile = profile;
        }

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {

        }

        void UtilityFunctions_LanguageChanged()
        {
            _navigationStore.RaiseLanguageChanged();

            // Lighting effects are reloaded in the background while the performance tab is
            // selected; the task is not awaited.
            if (_navigationStore.SelectedTabIndex == ElsaTabs.PerformanceTab)
                _ = _lightingStore.LoadEffects();
        }

        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // With the flag set, this Unloaded only clears it and keeps every subscription and the
            // data context. A later Unloaded with the flag cleared does the full teardown.
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
            }
            else
            {
                UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
                if (this.DataContext != null)
                    ((DeviceViewModel)this.DataContext).SelectedTabIndex = -1;

                tbPluginSubMenu.SelectedIndex = -1;
                lightingProfileDropDown.ReloadProfiles -= ReloadProfiles; // inactive when exiting
                performanceProfileDropdown.ReloadProfiles -= ReloadProfiles; // inactive when exiting

                UtilityFunctions.RemoveCurrentPluginCallBack();
                LightingEffectsCtl?.Unload();

                _navigationStore.TabLoading -= TabLoading;
                _profileStore.ProfileSelected -= ProfileSelected;
                _profileStore.ResetLoadedProfiles();

                this.DataContext = null;
            }
        }

        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var tabControl = sender as TabControl;

                // The handler stops when there is no selection or the tab is unchanged. For
                // example, with SelectedTabIndex already 1, selecting index 1 records no history.
                if (tabControl == null || tabControl.SelectedIndex == -1 || ((DeviceViewModel)this.DataContext).SelectedTabIndex == tabControl.SelectedIndex)
                {
                    return;
                }

                // History is written before the view model's tab index changes.
                UpdatePluginHistory();

                if (objDeviceVM.SelectedProfile != null)
                {
                    // Carries the view model's chosen profile over as the application's active
                    // profile.
                    ApplicationSetting._instance.ActiveProfile = objDeviceVM.SelectedProfile.DeviceProfile;
                }

                ((DeviceViewModel)this.DataContext).SelectedTabIndex = tabControl.SelectedIndex;
            }
            catch (Exception ex)
            {
                RzLogger.WriteLine("Exception:" + ex);
            }
        }

        /// <summary>
        /// Shared by both profile dropdowns; each re-subscription removes it first, so it runs once
        /// per raise.
        /// </summary>
        void ReloadProfiles()
        {
            objDeviceVM.ReloadProfiles();
        }

        // Method to update plugin history
        private void UpdatePluginHistory()
        {
            try
            {
                TabItem selectedTab = tbPluginSubMenu.SelectedItem as TabItem;

                var navModel = new UserNavigationModel()
                {
                    MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 3).Select(p => p.Key).FirstOrDefault(),
                    SubMenuItem = selectedTab?.Header.ToString(),
                    SubMenuItemIndex = this.tbPluginSubMenu.SelectedIndex,
                    IsCurrent = true,
                    DeviceName = this.PluginModelObject.Name
                };
                objUserNavigationHistory.IsHistoryUpdate = false;
                navModel.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                UtilityFunctions.TraceAndUpdateUserNavigationHistory(navModel, this.IsBackForward); // track and update user navigation history
                // Resets the flag, so a back/forward value set by a caller applies to a single
                // history update.
                this.IsBackForward = -1;
            }
            catch (Exception ex)
            {
                // Logs the current device name and stack trace without rethrowing, so a history
                // failure never interrupts the tab change.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + System.Environment.NewLine + "Stack Trace: " + System.Environment.NewLine + ex.StackTrace.ToString());
            }
        }
    }
}
