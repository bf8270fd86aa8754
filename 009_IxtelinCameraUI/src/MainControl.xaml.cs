/*
 * Hosts a camera plugin's tabbed WPF screen and the plugin wrapper that creates it. RzCameraUI
 * builds one MainControl, assigns its plugin model in GetUiContent, and calls InitializePlugin on
 * start, which creates the CameraViewModel as DataContext and subscribes to language,
 * tab-navigator and view-model events. InitializePlugin has to run before the control's Loaded
 * event, because UpdatePluginHistory uses the navigation history object that it sets. Tab switches
 * copy the selected profile into ApplicationSetting before the view model's tab index changes. The
 * view model is released on Unloaded, or when the navigator moves to another tab or device.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.ProfileControl;
using Ixtelin.Synapse3.CameraViewModel;
using Contract.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Camera.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        #region Private Members
        private bool isMouseUp;
        private bool isMouseDown;
        /// <summary>
        /// Backing field for IsBackForward; it is reset to -1 in InitializePlugin and after every
        /// history update.
        /// </summary>
        private int isBackForward;
        /// <summary>
        /// Re-entry guard for tbPluginSubMenu_SelectionChanged; true only while that handler is
        /// updating the profile and the tab index.
        /// </summary>
        private bool isLoading;
        private UserNavigationHistory objUserNavigationHistory;
        /// <summary>
        /// Created in InitializePlugin and set to null by CameraUnload, so it is null before plugin
        /// start and after teardown.
        /// </summary>
        private CameraViewModel objCameraVM;
        #endregion

        #region Public/Protected Members
        /// <summary>
        /// Assigned by RzCameraUI.GetUiContent; UpdatePluginHistory reads its Name as the history
        /// entry's device name.
        /// </summary>
        public PluginModel PluginModelObject { get; set; }

        /// <summary>
        /// Property to get and set IsBackForward history
        /// </summary>
        public int IsBackForward
        {
            get { return isBackForward; }
            set { isBackForward = value; }
        }
        
        /// <summary>
        /// Write-only; assigning it changes the tab control's selection, which runs
        /// tbPluginSubMenu_SelectionChanged.
        /// </summary>
        public int SelectedTab
        {
            set { tbPluginSubMenu.SelectedIndex = value; }
        }
        
        /// <summary>
        /// Property to get and set IsMouseDown
        /// </summary>
        public bool IsMouseDown { get; set; }

        /// <summary>
        /// Property to get and set IsMouseUp event
        /// </summary>
        public bool IsMouseUp { get; set; }

        /// <summary>
        /// Property to get and set IsFirstRun
        /// </summary>
        public bool IsFirstRun { get; set; }
                
        public string SelectedGrid
        {
            set
            {
            }
        }
        #endregion

        #region Constructor/Finalizor
        /// <summary>
        /// Only wires the Loaded and Unloaded handlers; the view model and other subscriptions are
        /// created later, in InitializePlugin.
        /// </summary>
        public MainControl()
        {
            this.InitializeComponent();
            Loaded += new RoutedEventHandler(MainControl_Loaded);
            Unloaded += new RoutedEventHandler(this.MainControl_Unloaded);
        }
        #endregion

        #region Public/Protected Methods
        public void InitializePlugin()
        {
            IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            objCameraVM = new CameraViewModel();
            this.DataContext = objCameraVM;
            // Routes the view model's SelectedProfile changes to ObjBeatriceVM_PropertyChanged.
            objCameraVM.PropertyChanged += new PropertyChangedEventHandler(this.ObjBeatriceVM_PropertyChanged);

            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChanged;
            TabNavigator.Instance.TabItemChanged += OnTabItemChanged;
            if (objCameraVM.SelectedProfile != null)
            {
                // Update the ActiveProfile before the initialization happens in settings tab
                ApplicationSetting._instance.ActiveProfile = objCameraVM.SelectedProfile.DeviceProfile;
            }            
            objCameraVM.SelectedTabIndex = 0;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Has no body; it is subscribed in InitializePlugin and removed in MainControl_Unloaded.
        /// </summary>
        private void UtilityFunctions_LanguageChanged()
        {
        }

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            UpdatePluginHistory();
        }
        /// <summary>
        /// The early return below leaves every subscription and the view model in place. Only the
        /// flag is cleared, so the next Unloaded without the theme flag performs the full teardown.
        /// </summary>
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // For the Device Inactive whenever the OS switches to High Contrast theme, if the user switches back to Synapse application from High Contrast theme
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
                return;
            }

            // Unsubscribe the Events
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChanged;
            TabNavigator.Instance.TabItemChanged -= OnTabItemChanged;
            (this.DataContext as CameraViewModel).SelectedTabIndex = -1;
            tbPluginSubMenu.SelectedIndex = -1;
            // release all view model and unsubscribe the events.
            CameraUnload();
        }
        private void ObjBeatriceVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Matched by property name string; any other property change is ignored here.
            if (e.PropertyName == "SelectedProfile")
            {
                objCameraVM.SelectedProfileChanged();
                LoadSettingsTabEvents();
            }
        }
        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // A selected index of -1, which Unloaded sets, means no tab is selected and
                // nothing is done.
                if (sender is TabControl && (sender as TabControl).SelectedIndex != -1)
                {
                    // Work runs only when the UI index differs from the view model's index. A
                    // programmatic change to the same index is therefore a no-op.
                    if ((this.DataContext as CameraViewModel).SelectedTabIndex != (sender as TabControl).SelectedIndex && !isLoading)
                    {
                        // isLoading blocks re-entry: writing SelectedTabIndex or the ActiveProfile
                        // below can raise SelectionChanged again, and without the flag the handler
                        // would recurse. The flag is cleared even when an exception occurs.
                        isLoading = true;
                        try
                        {
                            if (objCameraVM.SelectedProfile != null)
                            {
                                // Update the ActiveProfile before the initialization happens in settings tab
                                ApplicationSetting._instance.ActiveProfile = objCameraVM.SelectedProfile.DeviceProfile;
                            }
                            LoadSettingsTabEvents();
                            (this.DataContext as CameraViewModel).SelectedTabIndex = (sender as TabControl).SelectedIndex;
                        }
                        finally
                        {
                            isLoading = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the tab control may stay on a tab that
                // the view model never recorded.
                RzLogger.WriteLine("Exception:" + ex);
            }
        }

        /// <summary>
        /// Removing before adding leaves a single subscription however often this runs. Without the
        /// removal, each profile change or tab switch would add another handler, and one
        /// ReloadProfiles event would reload the profiles several times.
        /// </summary>
        private void LoadSettingsTabEvents()
        {
            settingsProfileDropdown.ReloadProfiles -= ReloadProfiles;
            settingsProfileDropdown.ReloadProfiles += ReloadProfiles;
        }
        private void ReloadProfiles()
        {
            objCameraVM.ReloadProfiles();
        }
        private void UpdatePluginHistory()
        {
            try
            {
                // The header always comes from the first tab, while SubMenuItemIndex records the
                // currently selected tab.
                var objTabItem = tbPluginSubMenu.Items[0] as TabItem;
                var objNavModel = new UserNavigationModel
                {
                    MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)SynapsePagination.Camera).Select(p => p.Key).FirstOrDefault(),
                    SubMenuItem = objTabItem.Header.ToString(),
                    SubMenuItemIndex = tbPluginSubMenu.SelectedIndex,
                    IsCurrent = true,
                    DeviceName = PluginModelObject.Name
                };
                objUserNavigationHistory.IsHistoryUpdate = false;
                objNavModel.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                // IsBackForward is passed through unchanged and then reset to -1, so a value set
                // by back/forward navigation affects only one history update.
                UtilityFunctions.TraceAndUpdateUserNavigationHistory(objNavModel, IsBackForward);
                IsBackForward = -1;
            }
            catch (Exception ex)
            {
                // Logs the current device name and the stack trace, not the exception message, and
                // the failure is not rethrown.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + System.Environment.NewLine + "Stack Trace: " + System.Environment.NewLine + ex.StackTrace.ToString());            
            }
        }
        /// <summary>
        /// Keeps the camera alive when the navigator targets no tab, or this camera tab for the
        /// same product. Any other target unloads it; for example, the camera tab name with a
        /// different ProductID still disposes the view model.
        /// </summary>
        private void OnTabItemChanged(object sender, NavigationCancelledArgs args)
        {
            DeviceInfo deviceInfo = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
            RzLogger.WriteLine($"OnTabItemChanged event: {args.TabName} switched from { deviceInfo.Product_ID}");
            if (string.IsNullOrEmpty(args.TabName) || 
                (String.Equals(args.TabName, Ixtelin.Synapse3.Common.Constants.IXTELIN_CAMERA.ToUpper(CultureInfo.InvariantCulture), StringComparison.InvariantCultureIgnoreCase) &&
                args.ProductID == deviceInfo.Product_ID))
            {
                args.Cancel = false;
                return;
            }
            CameraUnload();
            RzLogger.WriteLine("Disposing Camera");
        }

        private void CameraUnload()
        {
            // The null-conditional makes a second call, from Unloaded after OnTabItemChanged, do
            // nothing.
            objCameraVM?.Unloaded();
            objCameraVM = null;
        }
        #endregion
    }

    /// <summary>
    /// Plugin entry point that owns a single MainControl and forwards start and stop to it.
    /// </summary>
    public class RzCameraUI : PluginBase
    {
        #region Private Members
        private MainControl _Panel ;
        #endregion

        #region Constructor/Destructor
        public RzCameraUI()
        {
            // Created once here, so every GetUiContent call returns this same instance.
            _Panel = new MainControl();

        }
        #endregion

        #region Public/Protected Methods
        public override UserControl GetUiContent()
        {
            // Refreshed on every call, so the panel has the current plugin model before it is
            // shown and its Loaded handler reads it.
            _Panel.PluginModelObject = GetSetPluginModel;
            return _Panel;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            // Runs after base start, so the view model and event subscriptions exist before the
            // panel is loaded.
            _Panel.InitializePlugin();
        }

        public override void OnPluginStop()
        {
            // Only the constructor creates a panel, so this plugin instance has no panel after
            // stop.
            _Panel = null;
            base.OnPluginStop();
        }

        public System.Windows.Threading.Dispatcher GetDispatcher()
        {
            // Exposes the dispatcher of the thread that created the panel, for marshalling work
            // onto that UI thread.
            return _Panel.Dispatcher;
        }

        public override void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }

        #endregion
    }
}
