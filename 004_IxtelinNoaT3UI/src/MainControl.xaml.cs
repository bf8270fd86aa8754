/*
 * Hosts the plugin's tabbed UI over a NoaT3ViewModel and keeps device profiles, tab selection and
 * navigation history in step. The constructor builds a view model and starts a background worker
 * that binds and loads the brightness and lighting subcontrols. InitializePlugin then replaces the
 * view model, sets the device image and subscribes to profile-switch and onboard-memory-reset
 * events. A device profile switch updates the view model and the three profile dropdowns, and a
 * SelectedProfile change on the view model sets ApplicationSetting's active profile and reloads
 * the selected tab. A tab change records a navigation history entry, and Unloaded detaches
 * handlers and resets both tab indexes to -1.
 */
using Contract.Common;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.NoaT3Model;
using Ixtelin.Synapse3.NoaT3ViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Ixtelin.NoaT3.UI
{
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        // Fields
        private bool isLoading = false;
        /// <summary>
        /// Assigned only in InitializePlugin, and MainControl_Unloaded dereferences it to detach
        /// the device handlers.
        /// </summary>
        DeviceEventsClient dec;
        private bool isMouseUp;
        private bool isMouseDown;
        /// <summary>
        /// Holds -1 after the constructor, after InitializePlugin and after each history update. It
        /// is passed to TraceAndUpdateUserNavigationHistory and copied to the tab control by
        /// SelectedTab.
        /// </summary>
        private int isBackForward;
        private UserNavigationHistory objUserNavigationHistory;
        /// <summary>
        /// InitializePlugin replaces this with a new instance and resets DataContext, so the
        /// PropertyChanged subscription made in the constructor stays on the first instance.
        /// </summary>
        private NoaT3ViewModel objNoaT3VM;

        public Ixtelin.Synapse3.Model.PluginModel PluginModelObject { get; set; }

        public int IsBackForward
        {
            get { return isBackForward; }
            set { isBackForward = value; }
        }
        /// <summary>
        /// Write-only. The back/forward value is copied to the tab control before SelectedIndex
        /// changes, so it is already in place when the resulting SelectionChanged is handled.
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
        public bool IsMouseDown
        {
            get;
            set;
        }

        public bool IsMouseUp
        {
            get;
            set;
        }

        public bool IsFirstRun
        {
            get;
            set;
        }

        /// <summary>
        /// The setter ignores its value.
        /// </summary>
        public string SelectedGrid
        {
            set
            {
            }
        }
        public MainControl()
        {
            InitializeComponent();
            IsBackForward = -1;

            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            this.objNoaT3VM = new NoaT3ViewModel(SynchronizationContext.Current);
            this.DataContext = this.objNoaT3VM;

            this.objNoaT3VM.PropertyChanged += this.ObjNoaT3VM_PropertyChanged;

            // DoWork runs on a thread-pool thread and assigns DataContexts through
            // Dispatcher.Invoke. RunWorkerCompleted is raised on the synchronization context that
            // called RunWorkerAsync.
            var worker = new BackgroundWorker();
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync();

            this.Unloaded += MainControl_Unloaded;
            this.Loaded += MainControl_Loaded;

            // This is a static event, so the subscription keeps the control reachable until
            // MainControl_Unloaded removes it.
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;
        }

        /// <summary>
        /// On every load, replaces eq.PresentBandMapping with a new dictionary that holds only the
        /// DEFAULT to FLAT pair, dropping any earlier entries.
        /// </summary>
        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            eq.PresentBandMapping = new Dictionary<string, string>();
            eq.PresentBandMapping.Add("DEFAULT", "FLAT");
        }

        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
            this.objNoaT3VM.PropertyChanged -= ObjNoaT3VM_PropertyChanged;
            // Removing with a freshly created delegate works because delegate equality compares
            // target and method, not instance.
            dec.OnEventResetOnboardMemChanged -= new DeviceEventsClient.OnEventResetOnboardMem(Dec_OnEventResetOnboardMemChanged);
            dec.OnProfileChanged -= new DeviceEventsClient.OnProfileSwitch(Dec_OnProfileChanged);
            (this.DataContext as NoaT3ViewModel).SelectedTabIndex = -1;
            // With both indexes at -1, the next selection of any tab, index 0 included, differs
            // from SelectedTabIndex and passes the guard in tbPluginSubMenu_SelectionChanged.
            tbPluginSubMenu.SelectedIndex = -1;
        }

        private void UtilityFunctions_LanguageChange()
        {
            objNoaT3VM.LanguageChanged();
            LightingEffectsControl.OnLoad();
        }

        public void InitializePlugin()
        {
            IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            objNoaT3VM = new NoaT3ViewModel(SynchronizationContext.Current);
            this.DataContext = this.objNoaT3VM;

            SetNoaT3SurroundImage();

            dec = DeviceEventsClient.getInstance();
            dec.OnProfileChanged += new DeviceEventsClient.OnProfileSwitch(Dec_OnProfileChanged);
            dec.OnEventResetOnboardMemChanged += new DeviceEventsClient.OnEventResetOnboardMem(Dec_OnEventResetOnboardMemChanged);
            this.objNoaT3VM.PropertyChanged += this.ObjNoaT3VM_PropertyChanged;
            // Removing before adding leaves exactly one subscription, even though the constructor
            // has already subscribed.
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;
        }

        private void Dec_OnProfileChanged(Device device, Guid guid)
        {
            // The lookup and dropdown updates run synchronously on the application dispatcher
            // because they touch controls.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // Nothing happens while no tab is selected.
                if (tbPluginSubMenu.SelectedItem != null)
                {
                    var selectedProfile = objNoaT3VM.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == guid);
                    // FirstOrDefault returns default(NoaT3Profile) when no profile has the id, so
                    // an unknown guid leaves the selection and all three dropdowns unchanged.
                    if (!EqualityComparer<NoaT3Profile>.Default.Equals(selectedProfile, default(NoaT3Profile)))
                    {
                        objNoaT3VM.SelectedProfile = selectedProfile;
                        audioProfileDropdown.SetProfile(selectedProfile.DeviceProfile.Name);
                        lightingProfileDropDown.SetProfile(selectedProfile.DeviceProfile.Name);
                        powerProfileDropDown.SetProfile(selectedProfile.DeviceProfile.Name);
                    }
                }
            });
        }

        private void Dec_OnEventResetOnboardMemChanged(Device device, bool success)
        {
            // Events for any other device are ignored; the match is by Product_ID against the
            // current device.
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                // BeginInvoke queues the reload on the UI thread without blocking the thread that
                // raised the event.
                this.Dispatcher.BeginInvoke((Action)(() =>
                {
                    ReloadProfiles();
                }));
            }
        }
        
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This also runs when DoWork logged an exception, so the indicator never stays visible
            // after the worker ends.
            lightingTabBusyAnimation.Visibility = Visibility.Collapsed;
        }

        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (objNoaT3VM.SelectedProfile != null)
                    ApplicationSetting._instance.ActiveProfile = objNoaT3VM.SelectedProfile.DeviceProfile;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    BrightnessControl.DataContext = objNoaT3VM.BrightnessDataContext;
                    LightingControl.DataContext = objNoaT3VM.LightingDataContext;
                    LightingEffectsControl.DataContext = objNoaT3VM.LightingDataContext;
                }));

                // Sets the view model's index to 0, so a later SelectionChanged that reports index
                // 0 counts as no change and is skipped.
                objNoaT3VM.SelectedTabIndex = 0;

                BrightnessControl.OnLoad();
                LightingControl.OnLoad();
                LightingEffectsControl.OnLoad();
                
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // Shown as the last step of DoWork; Worker_RunWorkerCompleted collapses it
                    // right afterwards.
                    lightingTabBusyAnimation.Visibility = Visibility.Visible;
                }));
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so the worker still completes normally.
                RzLogger.WriteLine("Exception:" + ex);
            }
        }

        private void SetNoaT3SurroundImage()
        {
            // The Uri(string) constructor throws UriFormatException when the view model returns a
            // relative or malformed string.
            NoaT3SurroundImage.Source = new BitmapImage(new Uri(objNoaT3VM.GetNoaT3ImageURL()));
        }

        private void ObjNoaT3VM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only SelectedProfile changes are handled; every other property name is ignored.
            if (e.PropertyName == "SelectedProfile")
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    
                    if (objNoaT3VM.SelectedProfile != null)
                        ApplicationSetting._instance.ActiveProfile = objNoaT3VM.SelectedProfile.DeviceProfile;
                    // Passing true also reloads the brightness and lighting controls, whichever
                    // tab is selected.
                    this.LoadSelectedTab(true);
                }));

            }
        }

        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early when the sender is not a TabControl, when nothing is selected, when
            // the index already equals the view model's (for example 0 after DoWork) or when a
            // change is already being handled. isLoading blocks nested SelectionChanged calls
            // raised while this handler runs.
            if (!(sender is TabControl) || (sender as TabControl).SelectedIndex == -1 ||
                (DataContext as NoaT3ViewModel).SelectedTabIndex == (sender as TabControl).SelectedIndex ||
                isLoading)
                return;
            isLoading = true;
            // The history entry is recorded before the view model's SelectedTabIndex is updated.
            this.UpdatePluginHistory();

            if (objNoaT3VM.SelectedProfile != null)
                ApplicationSetting._instance.ActiveProfile = objNoaT3VM.SelectedProfile.DeviceProfile;
            LoadSelectedTab();
            (DataContext as NoaT3ViewModel).SelectedTabIndex = (sender as TabControl).SelectedIndex;
            isLoading = false;
        }

        /// <summary>
        /// Declared async but contains no await, so it runs synchronously to the end.
        /// </summary>
        private async void LoadSelectedTab(bool isLoadLightingTab = false)
        {
            if (tbPluginSubMenu.SelectedItem != null)
            {
                // Dispatches on the TabItem's Name, so a tab with any other name gets no dropdown
                // wiring and no busy indicator.
                switch ((tbPluginSubMenu.SelectedItem as TabItem).Name)
                {
                    case "tabSound":
                        // Unsubscribing first means repeated visits to the same tab leave one
                        // ReloadProfiles handler on the dropdown, not one per visit.
                        audioProfileDropdown.ReloadProfiles -= new Synapse3.ProfileControl.ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        audioProfileDropdown.ReloadProfiles += new Synapse3.ProfileControl.ProfileDetails.ReloadProfilesEvent(ReloadProfiles);

                        SetBusyCheckBox(audioTabBusyAnimation);
                        break;
                    case "tabLighting":
                        lightingProfileDropDown.ReloadProfiles -= new Synapse3.ProfileControl.ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        lightingProfileDropDown.ReloadProfiles += new Synapse3.ProfileControl.ProfileDetails.ReloadProfilesEvent(ReloadProfiles);

                        SetBusyCheckBox(lightingTabBusyAnimation);
                        break;
                    case "tabPower":
                        powerProfileDropDown.ReloadProfiles -= new Synapse3.ProfileControl.ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        powerProfileDropDown.ReloadProfiles += new Synapse3.ProfileControl.ProfileDetails.ReloadProfilesEvent(ReloadProfiles);

                        SetBusyCheckBox(powerTabBusyAnimation);
                        break;
                }
            }
            // The SelectedProfile handler passes true. Tab switches use the default false and
            // reload no subcontrols.
            if (isLoadLightingTab)
            {
                BrightnessControl.OnLoad();
                LightingControl.OnLoad();
                LightingEffectsControl.OnLoad();
            }
        }

        private void SetBusyCheckBox(CheckBox busyCheckbox)
        {
            this.objNoaT3VM.SetBusyCheckBox(busyCheckbox);
        }

        /// <summary>
        /// Target of the dropdowns' ReloadProfiles events and of onboard-memory reset events.
        /// </summary>
        private void ReloadProfiles()
        {
            this.objNoaT3VM.ReloadProfiles();   
        }

        private void UpdatePluginHistory()
        {
            try
            {
                TabItem item = tbPluginSubMenu.SelectedItem as TabItem;
                // Selecting the dropdown tab item adds no history entry.
                if (item.Name != Constants.IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME)
                {
                    UserNavigationModel userNavigationModelObject = new UserNavigationModel()
                    {
                        MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 3).Select(p => p.Key).FirstOrDefault(),
                        SubMenuItem = item.Header.ToString(),
                        SubMenuItemIndex = tbPluginSubMenu.SelectedIndex,
                        IsCurrent = true,
                        DeviceName = PluginModelObject.Name
                    };
                    objUserNavigationHistory.IsHistoryUpdate = false;
                    userNavigationModelObject.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                    // Passes the pending back/forward value. The reset to -1 that follows means
                    // only the first navigation after a back/forward request carries it.
                    UtilityFunctions.TraceAndUpdateUserNavigationHistory(userNavigationModelObject, IsBackForward);
                    IsBackForward = -1;
                }
            }
            catch (Exception ex)
            {
                // A null or non-TabItem selection throws NullReferenceException at item.Name and
                // ends here. The error is logged with the device name and stack trace and
                // swallowed, so tab loading continues.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + System.Environment.NewLine + "Stack Trace: " + System.Environment.NewLine + ex.StackTrace.ToString());
            }
        }
    }
}
