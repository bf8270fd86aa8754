/*
 * Hosts a tabbed sub menu bound to a ChelseaViewModel, and keeps the view model, the shared
 * ApplicationSetting profile and the user navigation history in step with the selected tab. The
 * constructor builds the view model and sets it as DataContext, then starts a background worker
 * that publishes the selected profile and selects tab 0. Each accepted tab change records history,
 * syncs the active profile, hands the home tab's busy checkbox to the view model, and only then
 * stores the new index in the view model. An onboarding popup appears on load while
 * IsCameraFirstLoad is set, and is hidden on click or unload.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.ChelseaViewModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Ixtelin.Chelsea.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {

        private Boolean isMouseUp = false;
        private Boolean isMouseDown = false;
        /// <summary>
        /// Holds -1 except between being set by a caller and the next history update, which passes
        /// it on and resets it to -1, so each set value is used at most once.
        /// </summary>
        private int isBackForward = -1;
        private UserNavigationHistory objUserNavigationHistory;
        private Synapse3.ChelseaViewModel.ChelseaViewModel objChelseaVM;
        public PluginModel PluginModelObject { get; set; }
        /// <summary>
        /// Set while a selection change is being handled, so any SelectionChanged raised during
        /// that work returns early.
        /// </summary>
        private Boolean isLoading = false;
        
        /// <summary>
        /// property = isBackForward
        /// </summary>
        public int IsBackForward
        {
            set
            {
                this.isBackForward = value;
            }

            get
            {
                return isBackForward;
            }

        }

        /// <summary>
        /// Selects the tab at the given index of the sub menu.
        /// </summary>
        public int SelectedTab
        {
            set
            {
                // The direction value reaches the tab control before its index changes.
                this.tbPluginSubMenu.IsBackForward = isBackForward;
                this.tbPluginSubMenu.SelectedIndex = value;
                this.tbPluginSubMenu.IsSelectedTabFromDropDown(value);
            }
        }

        public bool IsMouseDown { get; set; }

        public bool IsMouseUp { get; set; }

        public bool IsFirstRun { get; set; }

        public string SelectedGrid
        {
            set
            {
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainControl"/> class.
        /// </summary>
        public MainControl()
        {
            InitializeComponent();
            this.IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            // SynchronizationContext.Current is read here, on the thread constructing the control,
            // before any background work starts.
            objChelseaVM = new Synapse3.ChelseaViewModel.ChelseaViewModel(System.Threading.SynchronizationContext.Current);
            FollowUpModeChecker.Instance.InitializeChecker();
            this.DataContext = objChelseaVM;
            // There is no completion handler, so the work's only effects are the assignments it
            // makes inside Worker_DoWork.
            BackgroundWorker objBackgroundWorker = new BackgroundWorker();
            objBackgroundWorker.DoWork += Worker_DoWork;
            objBackgroundWorker.RunWorkerAsync();
            this.Unloaded += new RoutedEventHandler(MainControl_Unloaded);
            this.Loaded += new RoutedEventHandler(MainControl_Loaded);
        }

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            ShowOnBoardingTutorial();
        }
        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            ((Synapse3.ChelseaViewModel.ChelseaViewModel)this.DataContext).SelectedTabIndex = -1;
            this.tbPluginSubMenu.SelectedIndex = -1;
            HidePopUp();
        }

        /// <summary>
        /// Resets the direction value and swaps in a fresh view model as DataContext, but does not
        /// rerun the background worker or FollowUpModeChecker initialization.
        /// </summary>
        public void InitializePlugin()
        {
            this.IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            objChelseaVM = new Synapse3.ChelseaViewModel.ChelseaViewModel(System.Threading.SynchronizationContext.Current);
            this.DataContext = objChelseaVM;
        }



        /// <summary>
        /// Background work run when the control is created.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Exceptions raised here are caught and logged, since no completion handler would
                // otherwise observe them.
                if (objChelseaVM.SelectedProfile != null)
                {
                    ApplicationSetting._instance.ActiveProfile = objChelseaVM.SelectedProfile.DeviceProfile;
                }
                objChelseaVM.SelectedTabIndex = 0;
            }
            catch (Exception ex)
            {
                Synapse3.Logging.RzLogger.WriteLine("Exception:" + ex);
            }
        }

        /// <summary>
        /// Handles the SelectionChanged event of the tbPluginSubMenu control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.SelectionChangedEventArgs" /> instance containing the event data.</param>
        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignores senders that are not TabControls (SelectionChanged bubbles up from nested
            // selectors), a cleared selection, and an index the view model already holds; for
            // example, if the view model holds 2 and the tab control reports 2, nothing happens.
            if (!(sender is TabControl) || (sender as TabControl).SelectedIndex == -1 || ((Synapse3.ChelseaViewModel.ChelseaViewModel)this.DataContext).SelectedTabIndex == (sender as TabControl).SelectedIndex || isLoading == true)
            {
                return;
            }
            isLoading = true;
            // The view model index is written last, so until this handler finishes, the equality
            // check still sees the selection as new.
            UpdatePluginHistory();
            if (objChelseaVM.SelectedProfile != null)
            {
                ApplicationSetting._instance.ActiveProfile = objChelseaVM.SelectedProfile.DeviceProfile;
            }
            LoadSelectedTab();
            ((Synapse3.ChelseaViewModel.ChelseaViewModel)this.DataContext).SelectedTabIndex = (sender as TabControl).SelectedIndex;
            isLoading = false;
        }

        private void LoadSelectedTab()
        {
            if (this.tbPluginSubMenu.SelectedItem != null)
            {
                // Tabs are matched by element Name, and only the home tab hands its busy checkbox
                // to the view model.
                String selectedTabName = ((TabItem)this.tbPluginSubMenu.SelectedItem).Name;
                switch (selectedTabName)
                {
                    case "tabHome":
                        SetBusyCheckBox(homeTabBusyAnimation);
                        break;
                    default:
                        break;
                }
            }
        }

        private void SetBusyCheckBox(CheckBox busyCheckbox)
        {
            objChelseaVM.SetBusyCheckBox(busyCheckbox);
        }

        private void UpdatePluginHistory()
        {
            try
            {
                TabItem selectedTabItem = this.tbPluginSubMenu.SelectedItem as TabItem;
                // The dropdown tab item is never written to the navigation history.
                if(selectedTabItem.Name != Constants.IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME)
                { 
                    UserNavigationModel objUserNavigation = new UserNavigationModel()
                    {
                        MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 7).Select(p => p.Key).FirstOrDefault(),
                        SubMenuItem = selectedTabItem.Header.ToString(),
                        SubMenuItemIndex = this.tbPluginSubMenu.SelectedIndex,
                        IsCurrent = true,
                        DeviceName = this.PluginModelObject.Name,
                    };
                    objUserNavigationHistory.IsHistoryUpdate = false;
                    objUserNavigation.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                    // The stored direction value is passed in and then cleared, so it applies to
                    // this one history entry only.
                    UtilityFunctions.TraceAndUpdateUserNavigationHistory(objUserNavigation, IsBackForward);
                    IsBackForward = -1;

                }
            }
            catch (Exception ex)
            {
                // Any failure while building or recording the entry is logged here, and the
                // selection handler goes on to sync the profile and load the tab.
                Synapse3.Logging.RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine
                     + "Stack Trace: " + Environment.NewLine + ex.StackTrace.ToString());
            }
        }

        private void animationIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The storyboard resource key is the Grid's name plus "Storyboard", so a Grid named
            // animation uses the key animationStoryboard.
            var senderControl = (sender as Grid)?.Name;
            if (string.IsNullOrEmpty(senderControl)) return;
            var storyboardKey = String.Format("{0}Storyboard", senderControl);
            var storyboardContainer = (BeginStoryboard)(TryFindResource(storyboardKey));
            if (storyboardContainer == null) return;
            if ((bool)e.NewValue)
            {
                // Starting it as controllable lets the Stop call below halt it on the same element
                // when the Grid is hidden.
                storyboardContainer.Storyboard.Begin(sender as FrameworkElement, true);
            }
            else
            {
                storyboardContainer.Storyboard.Stop(sender as FrameworkElement);
            }
        }
        private void HidePopUp()
        {
            popUpMessage.Visibility = Visibility.Collapsed;
            animation.Visibility = Visibility.Collapsed;
            // Clearing the flag and saving settings means the tutorial shows only until it is
            // first dismissed by a click or by unloading the control.
            ApplicationSetting.GetApplicationSettingInstance().IsCameraFirstLoad = false;
            UtilityFunctions.UpdateSetting();
        }
        private void ShowOnBoardingTutorial()
        {
            // The flag is read from the shared ApplicationSetting each time the control loads.
            if (ApplicationSetting.GetApplicationSettingInstance().IsCameraFirstLoad)
            {
                animation.Visibility = Visibility.Visible;
                popUpMessage.Visibility = Visibility.Visible;
            }
        }
        private void PopUpSmartHomeDevices_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            HidePopUp();
        }
    }
}
