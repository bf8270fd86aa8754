/*
 * Hosts a tabbed plugin panel bound to a view model created on the current synchronization
 * context. Three inputs lead to this control's work: the view model's LoadLightingTab event, the
 * static LanguageChange event and tab selection changes. Lighting-tab loads and tab selection
 * changes go through LoadSelectedTab, while language changes are forwarded to the view model.
 * InitializePlugin replaces the view model, rewires the handlers and queues DoWork, which binds
 * and loads the three lighting-related child controls and then selects tab 0. Each tab change is
 * recorded in navigation history using IsBackForward, which returns to -1 after every recorded
 * entry. Unloading detaches the handlers and resets both selected indices to -1.
 */
using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using OdessaT2ViewModel = Ixtelin.Synapse3.OdessaT2ViewModel.OdessaT2ViewModel;

namespace Ixtelin.KrystalT2.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        /// <summary>
        /// Goes to the tab control and to history tracing. It is -1 after construction, after
        /// InitializePlugin and after each recorded history entry.
        /// </summary>
        private int isBackForward;
        private UserNavigationHistory objUserNavigationHistory;
        private OdessaT2ViewModel objKrystalT1VM;
        /// <summary>
        /// Stays true while tbPluginSubMenu_SelectionChanged runs, so a selection change raised
        /// during that work returns early.
        /// </summary>
        private bool isLoading;

        public PluginModel PluginModelObject { get; set; }

        public int IsBackForward
        {
            get { return isBackForward; }
            set { isBackForward = value; }
        }

        /// <summary>
        /// Write-only. IsBackForward is copied to the tab control before SelectedIndex changes, so
        /// it is already set when the selection change is handled.
        /// </summary>
        public int SelectedTab
        {
            set
            {
                tbPluginSubMenu.IsBackForward = isBackForward;
                tbPluginSubMenu.SelectedIndex = value;
                tbPluginSubMenu.IsSelectedTabFromDropDown(value);
            }
        }

        public bool IsMouseDown { get; set; }

        public bool IsMouseUp { get; set; }

        public bool IsFirstRun { get; set; }

        public string SelectedGrid
        {
            set { }
        }

        public MainControl()
        {
            InitializeComponent();
            IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            // The constructor runs on the thread creating the control, so the view model receives
            // that thread's SynchronizationContext.
            objKrystalT1VM = new OdessaT2ViewModel(SynchronizationContext.Current);
            DataContext = objKrystalT1VM;
            objKrystalT1VM.LoadLightingTab += ObjKrystalT1VM_LoadLightingTab;
            Unloaded += MainControl_Unloaded;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;
        }

        /// <summary>
        /// Sets the active profile, then runs LoadSelectedTab(true) through the Dispatcher so the
        /// tab switch and the three OnLoad calls happen on the control's thread.
        /// </summary>
        private void ObjKrystalT1VM_LoadLightingTab()
        {
            ApplicationSetting._instance.ActiveProfile = objKrystalT1VM.SelectedProfile.DeviceProfile;
            RzLogger.Info("ObjKrystalT1VM_LoadLightingTab");
            Dispatcher.Invoke(new Action(() => LoadSelectedTab(true)));
        }

        /// <summary>
        /// Removing the handler from the static LanguageChange event stops that event from holding
        /// a reference to this control. Both indices are set to -1, so any later selection,
        /// including tab 0, differs from SelectedTabIndex and passes the check in SelectionChanged.
        /// </summary>
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
            objKrystalT1VM.LoadLightingTab -= ObjKrystalT1VM_LoadLightingTab;
            (DataContext as OdessaT2ViewModel).SelectedTabIndex = -1;
            tbPluginSubMenu.SelectedIndex = -1;
        }

        private void UtilityFunctions_LanguageChange()
        {
            objKrystalT1VM.LanguageChanged();
        }

        public void InitializePlugin()
        {
            IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            objKrystalT1VM = new OdessaT2ViewModel(SynchronizationContext.Current);
            DataContext = objKrystalT1VM;
            // Removing before adding keeps a single LanguageChange subscription from this control
            // when InitializePlugin runs more than once.
            objKrystalT1VM.LoadLightingTab -= ObjKrystalT1VM_LoadLightingTab;
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
            objKrystalT1VM.LoadLightingTab += ObjKrystalT1VM_LoadLightingTab;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;
            DoWork();
        }

        /// <summary>
        /// The work is queued on the Dispatcher and awaited, and any exception is logged rather
        /// than rethrown. SelectedTabIndex = 0 is set last, after the child controls have loaded.
        /// </summary>
        private async void DoWork()
        {
            await Dispatcher.BeginInvoke(new Action(() =>
            {
                try
                {
                    if (objKrystalT1VM.SelectedProfile != null)
                    {
                        ApplicationSetting._instance.ActiveProfile = objKrystalT1VM.SelectedProfile.DeviceProfile;
                    }
                    // This call is already on the dispatcher thread, so Invoke runs immediately
                    // and the DataContexts are set before the OnLoad calls below. LightingControl
                    // and LightingEffectsControl share one context.
                    Dispatcher.Invoke(new Action(() =>
                    {
                        BrightnessControl.DataContext = objKrystalT1VM.BrightnessDataContext;
                        LightingControl.DataContext = objKrystalT1VM.LightingDataContext;
                        LightingEffectsControl.DataContext = objKrystalT1VM.LightingDataContext;
                    }));
                    BrightnessControl.OnLoad();
                    LightingControl.OnLoad();
                    LightingEffectsControl.OnLoad();
                    objKrystalT1VM.SelectedTabIndex = 0;
                }
                catch (Exception ex)
                {
                    RzLogger.WriteLine("Exception:" + ex);
                }
            }));
        }

        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            // Example: if SelectedTabIndex is 2 and the tab control reports 2, nothing happens.
            // History is recorded before the view model's index is updated. LoadSelectedTab(false)
            // skips the OnLoad calls.
            if (tabControl == null || tabControl.SelectedIndex == -1 || (DataContext as OdessaT2ViewModel).SelectedTabIndex == tabControl.SelectedIndex || isLoading)
            {
                return;
            }
            isLoading = true;
            UpdatePluginHistory();
            if (objKrystalT1VM.SelectedProfile != null)
            {
                ApplicationSetting._instance.ActiveProfile = objKrystalT1VM.SelectedProfile.DeviceProfile;
            }
            LoadSelectedTab(false);
            (DataContext as OdessaT2ViewModel).SelectedTabIndex = tabControl.SelectedIndex;
            isLoading = false;
        }

        /// <summary>
        /// Switches on the x:Name of the selected TabItem. Any other name leaves the busy checkbox
        /// and the popup anchor unchanged. The three OnLoad calls run only on the LoadLightingTab
        /// path.
        /// </summary>
        private void LoadSelectedTab(bool isLoadLightingTab = false)
        {
            if (tbPluginSubMenu.SelectedItem == null)
            {
                return;
            }
            switch (((TabItem)tbPluginSubMenu.SelectedItem).Name)
            {
                case "tabSound":
                    SetBusyCheckBox(audioTabBusyAnimation);
                    rzTHXSpatialPopup.PlacementTarget = audioProfileDropdown;
                    break;
                case "tabMixer":
                    SetBusyCheckBox(MixerTabBusyAnimation);
                    rzTHXSpatialPopup.PlacementTarget = MixerProfileDropDown;
                    break;
                case "tabEnhancement":
                    SetBusyCheckBox(BoostTabBusyAnimation);
                    rzTHXSpatialPopup.PlacementTarget = BoostProfileDropDown;
                    break;
                case "tabMic":
                    SetBusyCheckBox(MicTabBusyAnimation);
                    rzTHXSpatialPopup.PlacementTarget = MicProfileDropDown;
                    break;
                case "tabLighting":
                    SetBusyCheckBox(lightingTabBusyAnimation);
                    rzTHXSpatialPopup.PlacementTarget = lightingProfileDropDown;
                    break;
            }
            if (isLoadLightingTab)
            {
                BrightnessControl.OnLoad();
                LightingControl.OnLoad();
                LightingEffectsControl.OnLoad();
            }
        }

        private void SetBusyCheckBox(CheckBox busyCheckbox)
        {
            objKrystalT1VM.SetBusyCheckBox(busyCheckbox);
        }

        private void ReloadProfiles()
        {
            objKrystalT1VM.ReloadProfiles();
        }

        /// <summary>
        /// Records an entry unless the selected tab is the dropdown tab item. MenuItem is the first
        /// pluginListDictionary key whose value is 3, or the default when there is none. A
        /// NullReferenceException, for example from a missing selected item or PluginModelObject,
        /// is logged with the device name.
        /// </summary>
        private void UpdatePluginHistory()
        {
            try
            {
                TabItem selectedItem = tbPluginSubMenu.SelectedItem as TabItem;
                if (selectedItem.Name != Constants.IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME)
                {
                    UserNavigationModel navigationModel = new UserNavigationModel
                    {
                        MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 3).Select(p => p.Key).FirstOrDefault(),
                        SubMenuItem = selectedItem.Header.ToString(),
                        SubMenuItemIndex = tbPluginSubMenu.SelectedIndex,
                        IsCurrent = true,
                        DeviceName = PluginModelObject.Name
                    };
                    objUserNavigationHistory.IsHistoryUpdate = false;
                    navigationModel.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                    // IsBackForward is reset right after tracing, so a back/forward value applies
                    // to only one entry.
                    UtilityFunctions.TraceAndUpdateUserNavigationHistory(navigationModel, IsBackForward);
                    IsBackForward = -1;
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: " + ((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Name + Environment.NewLine + "Stack Trace: " + Environment.NewLine + ex.StackTrace);
            }
        }
    }
}
