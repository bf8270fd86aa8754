using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.ComponentModel;
using System.Linq;
using System.Collections.Generic;

using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Logging;

namespace Ixtelin.Device.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        #region Variables

        /// <summary>
        /// Whether Mouse is Up
        /// </summary>
        private bool isMouseUp;

        /// <summary>
        /// Whether Mouse is DOwn
        /// </summary>
        private bool isMouseDown;

        /// <summary>
        /// Whether user navigated back or forward
        /// </summary>
        private Int32 isBackForward;

        /// <summary>
        /// User Navigation History
        /// </summary>
        private UserNavigationHistory objUserNavigationHistory;

        /// <summary>
        /// Device View Model
        /// </summary>
        Synapse3.DeviceViewModel.DeviceViewModel objDeviceVM;

        /// <summary>
        /// Whether profiles are being reloaded
        /// </summary>
        private bool isReloading;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the MainControl class.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();

            this.Loaded += MainControl_Loaded;
            this.Unloaded += MainControl_Unloaded;
        }

        #endregion

        #region CommonNavigationalPropertiesInterface - method

        /// <summary>
        /// Gets or sets the Model Object
        /// </summary>
        public Synapse3.Model.PluginModel PluginModelObject { get; set; }

        /// <summary>
        /// Gets or sets Is back or forward
        /// </summary>
        public Int32 IsBackForward
        {
            set { isBackForward = value; }
            get { return isBackForward; }
        }

        /// <summary>
        /// Sets Selected Tab
        /// </summary>
        public int SelectedTab
        {
            set
            { tbPluginSubMenu.SelectedIndex = value; }
        }

        /// <summary>
        /// Gets or sets Is Mouse Down (State)
        /// </summary>
        public bool IsMouseDown { get; set; }

        /// <summary>
        /// Gets or sets Is Mouse up
        /// </summary>
        public bool IsMouseUp { get; set; }

        /// <summary>
        /// Gets or sets Is first run
        /// </summary>
        public bool IsFirstRun { get; set; }

        /// <summary>
        /// Sets Selected Grid
        /// </summary>
        public string SelectedGrid
        {
            set
            { }
        }

        #endregion

        #region Method

        /// <summary>
        /// Initialized the Plugin
        /// </summary>
        public void InitializePlugin()
        {
            // Suppresses profile-change handling while the view model is built and bound, so
            // setting the data context does not fire SelectedProfileChanged.
            isReloading = true;
            IsBackForward = -1;

            objUserNavigationHistory = UserNavigationHistory.GetInstance();

            // A new view model is created on every plugin start, and handlers are added each time;
            // the LanguageChange subscription is released on Unloaded and made again on Loaded.
            objDeviceVM = new Synapse3.DeviceViewModel.DeviceViewModel();
            this.DataContext = objDeviceVM;
            objDeviceVM.PropertyChanged += ObjDeviceVM_PropertyChanged;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;

            BackgroundWorker bwLoadDevice = new BackgroundWorker();
            bwLoadDevice.DoWork += new DoWorkEventHandler(Worker_DoWork);
            bwLoadDevice.RunWorkerCompleted += new RunWorkerCompletedEventHandler(Worker_RunWorkerCompleted);
            // The worker runs asynchronously, so isReloading is cleared below before Worker_DoWork
            // has run; that method sets and clears the flag again around its own load.
            bwLoadDevice.RunWorkerAsync(false);

            isReloading = false;
        }

        private void UtilityFunctions_LanguageChanged()
        {
        }

        /// <summary>
        /// Running in the UI thread after DoWork complete
        /// </summary>
        /// <param name="sender">Worker sender</param>
        /// <param name="e">Event Arguments</param>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Device Worker thread
        /// </summary>
        /// <param name="sender">Worker sender</param>
        /// <param name="e">Event Arguments</param>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Keeps ObjDeviceVM_PropertyChanged from reacting while LoadProfiles sets the
                // selected profile.
                isReloading = true;
                if (objDeviceVM.SelectedProfile != null)
                {
                    ApplicationSetting._instance.ActiveProfile = objDeviceVM.SelectedProfile.DeviceProfile;
                }
                // Profile loading touches bound collections, so it is marshalled to the UI thread;
                // Invoke blocks the worker until it finishes.
                this.Dispatcher.Invoke(new System.Action(() =>
                {
                    objDeviceVM.LoadProfiles();
                    objDeviceVM.LoadPerformaceControls();
                }));
                // Reached only if the load succeeds; an exception leaves isReloading true, and
                // later SelectedProfile changes are then ignored.
                isReloading = false;
            }
            catch (Exception ex)
            {
                RzLogger.WriteLine("Exception:" + ex);
            }

        }

        /// <summary>
        /// Loaded Event
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribes on every Loaded event and unsubscribes in Unloaded, keeping one handler
            // per load cycle.
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;
        }
        private void UtilityFunctions_LanguageChange()
        {
            objDeviceVM.LanguageChanged();
        }

        /// <summary>
        /// To Unload the View Model
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // A high-contrast theme switch unloads the control; the flag is cleared and the early
            // return keeps the view model and tab selection in place.
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
                return;
            }

            objDeviceVM.Unload();

            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
            // Clearing the selection makes the next selection raise SelectionChanged again, which
            // records history and rewires the performance tab.
            tbPluginSubMenu.SelectedIndex = -1;
        }

        /// <summary>
        /// Selected Profile change
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">Event Arguments</param>
        private void ObjDeviceVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a user-driven profile change reapplies the profile and refreshes controls;
            // changes during a reload are skipped.
            if (e.PropertyName == "SelectedProfile")
            {
                if (isReloading) return;
                objDeviceVM.SelectedProfileChanged();
                objDeviceVM.LoadPerformaceControls();
                LoadSelectedTab();
            }
        }

        private bool isLoading = false;
        /// <summary>
        /// Tab Selection changed
        /// </summary>
        /// <param name="sender">Object</param>
        /// <param name="e">EventArgs</param>
        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // isLoading blocks re-entry when history updates or tab loading change the
                // selection again; index -1 comes from Unloaded and is not a real tab.
                if (!(sender is TabControl) || ((TabControl)sender).SelectedIndex == -1 || isLoading) { return; }

                isLoading = true;
                UpdatePluginHistory();

                if (objDeviceVM.SelectedProfile != null)
                {
                    ApplicationSetting._instance.ActiveProfile = objDeviceVM.SelectedProfile.DeviceProfile;
                }

                LoadSelectedTab();
                // Reached only if no exception occurs; otherwise isLoading stays true and later
                // tab changes are ignored.
                isLoading = false;
            }
            catch (Exception ex)
            {
                RzLogger.WriteLine("Exception:" + ex);
            }
        }

        /// <summary>
        /// Assumes the selected item is a TabItem; a null selection throws here.
        /// </summary>
        private void LoadSelectedTab()
        {
            var TabName = ((TabItem)this.tbPluginSubMenu.SelectedItem).Name;

            switch (TabName)
            {
                case "tabPerformance":
                    // Removing before adding keeps a single ReloadProfiles handler, however often
                    // this tab is loaded.
                    performanceProfileDropdown.ReloadProfiles -= ReloadProfiles;
                    performanceProfileDropdown.ReloadProfiles += ReloadProfiles;
                    break;
            }
        }

        /// <summary>
        /// reload profile  
        /// </summary>
        private void ReloadProfiles()
        {
            objDeviceVM.ReloadProfiles();
        }

        /// <summary>
        /// Update the plugin history
        /// </summary>
        private void UpdatePluginHistory()
        {
            try
            {
                TabItem objSelectedTab = (TabItem)this.tbPluginSubMenu.SelectedItem;

                // The menu item is the first dictionary key mapped to Menu.Device, or null if none
                // matches.
                UserNavigationModel objMenuAction = new UserNavigationModel()
                {
                    MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)Menu.Device).Select(p => p.Key).FirstOrDefault(),
                    SubMenuItem = objSelectedTab.Header.ToString(),
                    SubMenuItemIndex = tbPluginSubMenu.SelectedIndex,
                    IsCurrent = true,
                    DeviceName = this.PluginModelObject.Name
                };

                // Clears IsHistoryUpdate before tracing, then resets IsBackForward to -1 so only
                // one navigation carries a back or forward value.
                objUserNavigationHistory.IsHistoryUpdate = false;
                objMenuAction.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);

                UtilityFunctions.TraceAndUpdateUserNavigationHistory(objMenuAction, IsBackForward);
                IsBackForward = -1;
            }
            catch (Exception ex)
            {
                RzLogger.WriteLogs("Device Name: "
                                + (ApplicationSetting.GetApplicationSettingInstance().CurrentDevice as Contract.Common.Device).Name + Environment.NewLine
                                + "Stack Trace: " + Environment.NewLine + ex.StackTrace.ToString());
            }
        }

        #endregion

        #region Event

        /// <summary>
        /// For set the focus retention
        /// </summary>
        private void EditPortName_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if ((bool)e.NewValue)
            {
                TextBox editableTextColumn = sender as TextBox;
                // Focus is set at Input priority so it runs after the TextBox becomes visible and
                // is laid out; setting it straight away would have no effect.
                this.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Input, new System.Action(delegate
                {
                    Keyboard.Focus(editableTextColumn);
                    editableTextColumn?.Focus();
                }));
            }
        }

        /// <summary>
        /// Mouse left button up
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">Event arguments</param>
        private void TabItem_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Acts only when isMouseDown is set; this class never sets it to true, so the field
            // must be set elsewhere for this branch to run.
            if (this.isMouseDown == true && sender is TabItem)
            {
                this.isMouseDown = false;
                this.isMouseUp = true;

                TabItem itemSelected = (TabItem)sender;
                ((TabItem)sender).IsSelected = true;
                tbPluginSubMenu.SelectedItem = (TabItem)sender;
            }
        }

        private void tbPluginSubMenu_Loaded(object sender, RoutedEventArgs e)
        {
            UpdatePluginHistory();

            var PluginContentControl = (ContentControl)Window.GetWindow(this).FindName("pluginContent");

            // Sets the host content margin: bottom fixed at 25, other sides copied from the hosted
            // UserControl's margin. It assumes the window has a "pluginContent" ContentControl
            // holding a UserControl.
            Thickness thickness = new Thickness(0, 0, 0, 0);
            thickness.Right = ((UserControl)PluginContentControl.Content).Margin.Right;
            thickness.Bottom = 25;
            thickness.Left = ((UserControl)PluginContentControl.Content).Margin.Left;
            thickness.Top = ((UserControl)PluginContentControl.Content).Margin.Top;
            PluginContentControl.Margin = thickness;
        }
        #endregion
    }
}
