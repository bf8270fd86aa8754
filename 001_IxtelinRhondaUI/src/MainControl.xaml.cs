using BrightnessUsercontrol;
using Contract.Common;
using Ixtelin.Synapse3.Advanced.ViewModel;
using Ixtelin.Synapse3.AdvancedLightingEffects;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.CombinedLightingEffects;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.Lighting;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.ProfileControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;

namespace Ixtelin.Rhonda.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        /// <summary>
        /// Holds the direction flag handed to the navigation-history tracker; it is reset to -1
        /// after every history update.
        /// </summary>
        private int isBackForward;
        public bool IsFirstRun { get; set; }

        public string SelectedGrid { set { } }
        public Ixtelin.Synapse3.Model.PluginModel PluginModelObject { get; set; }
        private bool isMouseUp;
        private bool isMouseDown;
        public bool IsMouseDown
        {
            get { return isMouseDown; }
            set { isMouseDown = value; }
        }

        public bool IsMouseUp
        {
            get { return this.isMouseUp; }
            set { isMouseUp = value; }
        }


        public int SelectedTab
        {
            set
            {
                this.tbPluginSubMenu.SelectedIndex = value;
            }
        }
        public int IsBackForward
        {
            get { return isBackForward; }
            set { isBackForward = value; }
        }

        private ProfileControllerClient objProfileControllerClient;
        private List<Contract.Common.Profile> objProfileList = new List<Contract.Common.Profile>();
        private DeviceEventsClient dec;
        private UserNavigationHistory objUserNavigationHistory;
        private LightingEffectsClient effectsClient;
        private RhondaVM objRhondaVM;
        private LightingEffectsClient _lightingeffectsClient;
        private ProfileControllerClient _profileClient;
        private Contract.Common.Profile objCurrentSelectedProfile;

        private BackgroundWorker workerLighting = new BackgroundWorker() { WorkerSupportsCancellation = true };

        /// <summary>
        /// Constructor
        /// </summary>
        public MainControl()
        {
            InitializeComponent();

            this.Loaded += MainControl_Loaded;
            this.Unloaded += MainControl_Unloaded;

            workerLighting.DoWork += WorkerLighting_DoWork;
            workerLighting.RunWorkerCompleted += WorkerLighting_RunWorkerCompleted;
        }

        #region UI localization

        private void UtilityFunctions_LanguageChanged()
        {
            LightingEffects.UtilityFunctions_LanguageChanged();
            
        }

        #endregion

        #region client event

        private void Dec_OnProfileChanged(Contract.Common.Device device, Guid guid)
        {

            System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // Runs on the application dispatcher because the service raises this event off the
                // UI thread. A guid with no matching profile in the list is ignored.
                Ixtelin.Synapse3.Model.RhondaProfile rp = (DataContext as RhondaVM).GetRhonda.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == guid);
                if (rp != null)
                {
                    (DataContext as RhondaVM).GetRhonda.IsCallFromUI = false;
                    (profileDropdownLighting.DataContext as RhondaVM).GetRhonda.SelectedProfile = rp;
                    (DataContext as RhondaVM).GetRhonda.IsCallFromUI = true;
                    profileDropdownLighting.SetProfile(rp.DeviceProfile.Name);
                }
            }));
        }
        private void Dec_OnEventResetOnboardMemChanged(Contract.Common.Device device, bool success)
        { 
            // Resets reported for any other product are ignored; only the device currently shown
            // is refreshed.
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                this.Dispatcher.BeginInvoke(new Action(async () =>
                    {
                        // The list is reloaded before the active profile is read so that profiles
                        // restored by the reset are present when the dropdown selects one by name.
                        ReloadProfiles();
                        Contract.Common.Profile activeProfile = objProfileControllerClient.GetActiveProfileByDeviceHandle(device.Handle);
                        (DataContext as RhondaVM).GetRhonda.IsCallFromUI = false;
                        profileDropdownLighting.SetProfile(activeProfile.Name);
                        (DataContext as RhondaVM).GetRhonda.IsCallFromUI = true;
                    })
                );
            }
        }
        #endregion

        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // cancel the ongoing task
            workerLighting.CancelAsync();

            LightingEffects.Unload();
            BrightnessControl?.Unload();
            LightingControl?.Unload();

            // These unsubscriptions pair with the subscriptions in InitializePlugin and the Loaded
            // handler. If they were left out, the service singleton would keep this control alive
            // and keep calling into it.
            dec.OnProfileChanged -= Dec_OnProfileChanged;
            dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;

            profileDropdownLighting.ReloadProfiles -= ReloadProfiles;
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
        }

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            profileDropdownLighting.ReloadProfiles += ReloadProfiles;
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;
        }

        private void ReloadProfiles()
        {
            // Only profiles that are not already in the list are appended, so existing
            // RhondaProfile instances and the current selection stay as they are. The sorted copy
            // then replaces the bound collection.
            objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
            foreach (Contract.Common.Profile p in objProfileList.Except(objRhondaVM.GetProfileList.Select(x => x.DeviceProfile)).ToList())
            {
                Ixtelin.Synapse3.Model.RhondaProfile objRhondaProfile = new Ixtelin.Synapse3.Model.RhondaProfile
                {
                    DeviceProfile = p,
                    ProfileNameLocal = p.Name
                };
                objRhondaVM.GetRhonda.GetProfileList.Add(objRhondaProfile);
            }
            objRhondaVM.GetProfileList = new System.Collections.ObjectModel.ObservableCollection<Ixtelin.Synapse3.Model.RhondaProfile>(objRhondaVM.GetRhonda.GetProfileList.OrderBy(o => o.ProfileNameLocal));
        }

        #region BindingEvents
        private async void GetRhonda_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName == "SelectedProfile")
                {
                    // A null selection brings back the profile combo box in the main window, hides
                    // the rename box and rebuilds the list.
                    if (((Ixtelin.Synapse3.Model.RhondaModel)sender).SelectedProfile == null)
                    {
                        var mainWindow = Application.Current;
                        ComboBox cmbProfile = mainWindow.MainWindow.FindElementByName<ComboBox>("cmbProfile");
                        cmbProfile.Visibility = System.Windows.Visibility.Visible;
                        TextBox txtEditProfile = mainWindow.MainWindow.FindElementByName<TextBox>("txtEditProfile");
                        txtEditProfile.Visibility = System.Windows.Visibility.Collapsed;
                        cmbProfile.Focus();
                        LoadProfiles();
                    }
                    // The comparison with objCurrentSelectedProfile keeps repeated notifications
                    // for the same profile from reloading every lighting control.
                    if (((Ixtelin.Synapse3.Model.RhondaModel)sender).SelectedProfile != null && objCurrentSelectedProfile != ((Ixtelin.Synapse3.Model.RhondaModel)sender).SelectedProfile.DeviceProfile)
                    {
                        Contract.Common.Profile profile = new Contract.Common.Profile();
                        profile.Device = Ixtelin.Synapse3.Common.UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                        profile = ((Ixtelin.Synapse3.Model.RhondaModel)sender).SelectedProfile.DeviceProfile;
                        ApplicationSetting._instance.ActiveProfile = profile;
                        // Set is called only for changes made in the UI. Changes that come from
                        // service events are applied locally without a round trip. If Set fails,
                        // the controls are not reloaded.
                        if (!((Ixtelin.Synapse3.Model.RhondaModel)sender).IsCallFromUI || objProfileControllerClient.Set(profile))
                        {
                            ApplicationSetting._instance.ActiveProfile = profile;
                            objCurrentSelectedProfile = profile;
                            LoadLighting();
                            LoadBrightnessControl();
                            LoadLightingControl();
                        }
                    }
                }
                // The busy indicator shown by InitializePlugin is hidden after every property
                // change, including ones other than SelectedProfile.
                await this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    customizeTabBusyAnimation.Visibility = System.Windows.Visibility.Hidden;
                }));
            }
            catch (Exception ex)
            {
                RzLogger.WriteLine("exception:" + ex);
            }
        }

        private async void LoadLighting()
        {
            await LightingEffects.OnLoad();
        }
        private async void LoadBrightnessControl()
        {
            await BrightnessControl.OnLoad();
        }
        private async void LoadLightingControl()
        {
            await LightingControl.OnLoad();
        }
        #endregion

        #region Plugin Menu
        private void PluginMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (e.Source is TabControl)
                {
                    // IsMouseDown is set by a tab mouse-down and is never cleared in this class.
                    // While it is set, a selection change is undone by restoring the index
                    // recorded as current in the navigation history.
                    if (!IsMouseDown)
                    {
                        if (!IsMouseUp)
                        {
                            TabItem tabItem = tbPluginSubMenu.Items[0] as TabItem;
                            updateTabStyle(tabItem, false);
                        }
                        UpdatePluginHistory();
                        TabItem selectedTab = (TabItem)((TabControl)sender).SelectedItem;
                        updateTabStyle(selectedTab, false);
                        IsMouseUp = true;
                        // The bottom margin of the host's pluginContent is forced to 25 and the
                        // other sides are copied from the hosted control. This assumes the window
                        // has that element and that it hosts a UserControl.
                        ContentControl content = System.Windows.Window.GetWindow(this).FindName("pluginContent") as ContentControl;

                        Thickness newthickness1 = new Thickness();

                        newthickness1.Right = ((UserControl)content.Content).Margin.Right;
                        newthickness1.Bottom = 25;
                        newthickness1.Left = ((UserControl)content.Content).Margin.Left;
                        newthickness1.Top = ((UserControl)content.Content).Margin.Top;


                        content.Margin = newthickness1;

                    }
                    else
                    {
                        e.Handled = false;
                        var thistory = UserNavigationHistory.GetInstance().UserNavigation.Where(p => p.IsCurrent.Equals(true)).FirstOrDefault<UserNavigationModel>();
                        tbPluginSubMenu.SelectedIndex = thistory.SubMenuItemIndex;
                    }
                }
            }
            catch (Exception exp)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + exp.ToString());
            }
        }

        private void UpdatePluginHistory()
        {
            try
            {
                TabItem tabselected = this.tbPluginSubMenu.SelectedItem as TabItem;
                UserNavigationModel objUserNavigationModel = new UserNavigationModel
                {
                    MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 1).Select(p => p.Key).FirstOrDefault(),
                    SubMenuItem = ((Label)tabselected.Header).Content.ToString(),
                    SubMenuItemIndex = this.tbPluginSubMenu.SelectedIndex,
                    IsCurrent = true,
                    DeviceName = PluginModelObject.Name
                };
                objUserNavigationHistory.IsHistoryUpdate = false;
                objUserNavigationModel.DeviceInfo = Ixtelin.Synapse3.Common.UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                // After each history update the direction flag goes back to -1, so the next plain
                // tab change is not treated as back/forward navigation.
                UtilityFunctions.TraceAndUpdateUserNavigationHistory(objUserNavigationModel, IsBackForward);
                IsBackForward = -1;
            }
            catch (Exception eMenu)
            {
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Exception: " + Environment.NewLine + eMenu.ToString());
            }

        }
        private void updateTabStyle(TabItem ti, bool IsFirstTab)
        {
        }
        private void TabItem_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
        }
        private void TabItem_MouseEnter(object sender, MouseEventArgs e)
        {
            Label a = (Label)sender;
            Control con = (Control)this.tbPluginSubMenu.FindName(a.Name.ToString());
            if (con != null)
            {
                con.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"));
            }
        }
        private void TabItem_MouseLeave(object sender, MouseEventArgs e)
        {
            Label selected = (Label)(this.tbPluginSubMenu.SelectedItem as TabItem).Header as Label;
            Label deselect = (Label)sender;
            if (deselect.Name.ToString() != selected.Name.ToString())
            {
                Control con = (Control)this.tbPluginSubMenu.FindName(deselect.Name.ToString());
                if (con != null)
                {

                    con.Foreground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#4CFFFFFF"));
                    con.Opacity = 1;
                }
            }
        }
        #endregion
        /// <summary>
        /// This returns an element from the selected tab's template only when that tab is currently
        /// presented. In every other case, including lookup errors, it returns a new default
        /// instance of T, so callers never get null from the fallback.
        /// </summary>
        private T GetControl<T>(string name, TabItem tab)
        {
            try
            {
                var template = this.tbPluginSubMenu.Template.FindName("PART_SelectedContentHost", this.tbPluginSubMenu) as ContentPresenter;
                if (template != null && template.ContentTemplate == tab.ContentTemplate)
                {
                    template.ApplyTemplate();
                    return (T)template.ContentTemplate.FindName(name, template);
                }
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Rhonda: Error in ShowChromaStudioWidget" + ex);
            }
            return Activator.CreateInstance<T>();
        }

        #region UI Effect Handler
        private void AdvanceEffectWidget_EffectModeChanged(object sender, EffectModeEventArgs e)
        {
            if (e.IsAdvanceMode)
            {
                LightingEffects.IsEnabled = false;
            }
            else
            {
                LightingEffects.IsEnabled = true;
            }
        }
        #endregion
        /// <summary>
        /// This must run before the control is used. It creates the view model, sets it as
        /// DataContext, subscribes to service events and starts the background load that fills the
        /// profiles and lighting controls.
        /// </summary>
        public void InitializePlugin()
        {
            isBackForward = -1;
            isMouseUp = false;
            isMouseDown = false;
            objRhondaVM = new RhondaVM(customizeTabBusyAnimation);
            this.DataContext = objRhondaVM;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            _lightingeffectsClient = new LightingEffectsClient();
            objProfileControllerClient = new ProfileControllerClient();
            effectsClient = new LightingEffectsClient();
            _profileClient = new ProfileControllerClient();
            // This starts as an empty profile so the first real selection always differs from it
            // and triggers a load.
            objCurrentSelectedProfile = new Contract.Common.Profile();
            dec = DeviceEventsClient.getInstance();
            dec.OnProfileChanged += Dec_OnProfileChanged;

            // client event register
            dec.OnEventResetOnboardMemChanged += Dec_OnEventResetOnboardMemChanged;

            // device-specific Ui text change event
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;

            objRhondaVM.GetRhonda.PropertyChanged += GetRhonda_PropertyChanged;

            workerLighting.RunWorkerAsync();

            customizeTabBusyAnimation.Visibility = System.Windows.Visibility.Visible;
        }

        private void WorkerLighting_DoWork(object sender, DoWorkEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("lighting worker thread started");

            // The profile loading runs on the UI thread because it fills bound collections. If no
            // active profile is found, the rest of the lighting load still runs.
            this.Dispatcher.Invoke(new Action(() =>
            {
                LoadProfiles();

                if (objRhondaVM.GetRhonda.SelectedProfile == null)
                    return; 

                Ixtelin.Synapse3.Common.ApplicationSetting._instance.ActiveProfile = objRhondaVM.GetRhonda.SelectedProfile.DeviceProfile;
            }));

            // Cancellation, requested on Unloaded, is checked between each control load so a page
            // that has been unloaded stops starting new loads.
            if (workerLighting.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }
            LoadBrightnessControl();
            if (workerLighting.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }
            LoadLightingControl();
            if (workerLighting.CancellationPending == true)
            {
                e.Cancel = true;
                return;
            }
            LoadLighting();
        }

        private void WorkerLighting_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            RzLogger.UIPerformanceTimeLog("lighting worker thread completed");
        }


        private void LoadProfiles()
        {
            var applicationSetting = ApplicationSetting.GetApplicationSettingInstance();
            DeviceInfo deviceInfo = applicationSetting.CurrentDevice;
            // The lists are cleared and filled through the dispatcher because this is called both
            // from the worker and from the UI thread, and Dispatcher.Invoke runs inline when it is
            // already on the UI thread.
            this.Dispatcher.Invoke(new Action(() =>
            {
                objRhondaVM.GetProfileList.Clear();
                objRhondaVM.GetRhonda.GetProfileList.Clear();
            }));

            objProfileList = objProfileControllerClient.GetProfilesByDeviceHandle(deviceInfo.Handle);
            Contract.Common.Profile selectedProfileGetter = objProfileControllerClient.GetActiveProfileByDeviceHandle(deviceInfo.Handle);
            
            foreach (Contract.Common.Profile objProfile in objProfileList)
            {
                Ixtelin.Synapse3.Model.RhondaProfile objRhondaProfile = new Ixtelin.Synapse3.Model.RhondaProfile
                {
                    DeviceProfile = objProfile,
                    ProfileNameLocal = objProfile.Name
                };

                this.Dispatcher.Invoke(new Action(() =>
                {
                    objRhondaVM.GetRhonda.GetProfileList.Add(objRhondaProfile);
                    // If the active profile is not in the returned list, objCurrentSelectedProfile
                    // keeps its earlier value and the dropdown is set to that profile's name.
                    if (objProfile.ProfileId == selectedProfileGetter.ProfileId)
                    {
                        objRhondaVM.GetRhonda.SelectedProfile = objRhondaProfile;
                        objRhondaVM.SelectedProfile = objRhondaProfile;
                        objCurrentSelectedProfile = objRhondaProfile.DeviceProfile;
                    }
                }));
            }
            objRhondaVM.GetProfileList = new System.Collections.ObjectModel.ObservableCollection<Ixtelin.Synapse3.Model.RhondaProfile>(objRhondaVM.GetRhonda.GetProfileList.OrderBy(o => o.ProfileNameLocal));
            this.Dispatcher.Invoke(new Action(() =>
            {
                if (profileDropdownLighting != null)
                {
                    profileDropdownLighting.SetProfile(objCurrentSelectedProfile.Name);
                }
            }));
        }

        private void tbPluginSubMenu_Loaded(object sender, RoutedEventArgs e)
        {
            UpdatePluginHistory();

            // 3883 Plugin UI : Custom footer is not Refreshing properly
            ContentControl content = System.Windows.Window.GetWindow(this).FindName("pluginContent") as ContentControl;         
            
            Thickness newthickness = new Thickness(0,0,0,0);

            newthickness.Right = ((UserControl)content.Content).Margin.Right;
            newthickness.Bottom = 25;
            newthickness.Left = ((UserControl)content.Content).Margin.Left;
            newthickness.Top = ((UserControl)content.Content).Margin.Top;

            content.Margin = newthickness;
        }
    }
}
