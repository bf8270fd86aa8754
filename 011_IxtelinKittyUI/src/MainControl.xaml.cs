/*
 * Hosts a tabbed settings screen (sound, surround, boost, EQ, mic, lighting, power) bound to a
 * KittyViewModel. The constructor builds a view model and starts a background worker that wires
 * the lighting controls, subscribes to device events and selects the first tab; InitializePlugin
 * later replaces that view model. Profile changes, whether from the device event client or from
 * the view model's SelectedProfile, are copied to ApplicationSetting.ActiveProfile and pushed to
 * every tab's profile dropdown. Tab changes record navigation history and then load the chosen
 * tab. Unloading removes the handlers and resets both tab indices to -1, so the next selection
 * counts as a change.
 */
using Contract.Common;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.KittyModel;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.ProfileControl;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Ixtelin.Kitty.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        private bool isMouseUp;
        private bool isMouseDown;
        /// <summary>
        /// Backing field for IsBackForward. It is set to -1 at construction and after each history
        /// update, and passed to TraceAndUpdateUserNavigationHistory.
        /// </summary>
        private int isBackForward;
        private UserNavigationHistory objUserNavigationHistory;
        private Synapse3.KittyViewModel.KittyViewModel objKittyVM;
        private DeviceEventsClient dec;
        /// <summary>
        /// Reentrancy guard for tbPluginSubMenu_SelectionChanged. It stays true while one tab
        /// change is being processed.
        /// </summary>
        private bool isLoading;

        public PluginModel PluginModelObject { set; get; }

        public int IsBackForward
        {
            get { return isBackForward; }
            set { isBackForward = value; }
        }
        /// <summary>
        /// Write-only. It copies the back/forward value onto the tab control before changing its
        /// selection, so that value is already in place when the selection changes.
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

        // IsMouseDown
        public bool IsMouseDown
        {
            get;
            set;
        }

        // IsMouseUp
        public bool IsMouseUp
        {
            get;
            set;
        }

        // IsFirstRun
        public bool IsFirstRun
        {
            get;
            set;
        }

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
            // The view model receives the synchronization context of the thread running the
            // constructor.
            objKittyVM = new Synapse3.KittyViewModel.KittyViewModel(SynchronizationContext.Current);
            DataContext = objKittyVM;
            objKittyVM.PropertyChanged += ObjKittyVM_PropertyChanged;

            // Worker thread for initial load
            BackgroundWorker worker = new BackgroundWorker();
            // DoWork runs on a thread-pool thread. RunWorkerCompleted is raised on the context
            // that called RunWorkerAsync.
            worker.DoWork += Worker_DoWork;
            worker.RunWorkerCompleted += Worker_RunWorkerCompleted;
            worker.RunWorkerAsync();
            Unloaded += MainControl_Unloaded;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;
        }

        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
            // The handler is removed from the current view model. If InitializePlugin has replaced
            // it, this is the newer instance.
            objKittyVM.PropertyChanged -= ObjKittyVM_PropertyChanged;
            // dec is only set once the worker or InitializePlugin has run; if the control unloads
            // before that, there is nothing to remove from it.
            if (dec != null)
            {
                dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;
                dec.OnProfileChanged -= Dec_OnProfileChanged;
            }
            (this.DataContext as Synapse3.KittyViewModel.KittyViewModel).SelectedTabIndex = -1;
            // With both indices at -1, the first selection after reloading passes the "index
            // differs" test in the SelectionChanged handler.
            tbPluginSubMenu.SelectedIndex = -1;
        }

        private void UtilityFunctions_LanguageChange()
        {
            objKittyVM.LanguageChanged();
            // Reloads the effects control so its content picks up the new language.
            LightingEffectsControl.OnLoad();
        }
        /// <summary>
        /// Replaces the view model and DataContext built in the constructor and subscribes again.
        /// Each handler is removed before it is added, so the constructor's and the worker's
        /// subscriptions are not doubled.
        /// </summary>
        public void InitializePlugin()
        {
            IsBackForward = -1;
            objUserNavigationHistory = UserNavigationHistory.GetInstance();
            // A fresh view model replaces the one from the constructor. The handler added further
            // down is attached to this new instance.
            objKittyVM = new Synapse3.KittyViewModel.KittyViewModel(SynchronizationContext.Current);
            // This installation check also runs in Worker_DoWork, on the constructor's view model.
            objKittyVM.StartApplicationInstallationCheck();
            DataContext = objKittyVM;
            // The image URL is read from the new view model.
            SetKittySurroundImage();
            dec = DeviceEventsClient.getInstance();
            dec.OnProfileChanged -= Dec_OnProfileChanged;
            dec.OnProfileChanged += Dec_OnProfileChanged;
            dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;
            dec.OnEventResetOnboardMemChanged += Dec_OnEventResetOnboardMemChanged;
            objKittyVM.PropertyChanged += ObjKittyVM_PropertyChanged;
            UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
            UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;
        }

        /// <summary>
        /// Raised by the device event client off the UI thread, so the work is marshalled with a
        /// blocking Invoke. It does nothing until a tab is selected or when the id is not in the
        /// loaded profile list.
        /// </summary>
        void Dec_OnProfileChanged(Device device, Guid guid)
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (tbPluginSubMenu.SelectedItem != null)
                {
                    // The lookup is by profile id. FirstOrDefault yields null when no loaded
                    // profile matches, and the block below is then skipped.
                    var profile = objKittyVM.GetProfileList.FirstOrDefault(p => p.DeviceProfile.ProfileId == guid);
                    if (profile != null)
                    {
                        // If the view model raises PropertyChanged for SelectedProfile,
                        // ObjKittyVM_PropertyChanged runs next. Its Dispatcher.Invoke then
                        // executes inline, because this code is already on the UI thread.
                        objKittyVM.SelectedProfile = profile;
                        // Every tab's dropdown is updated, not only the visible one, so switching
                        // tabs later shows the same profile name.
                        audioProfileDropdown.SetProfile(profile.DeviceProfile.Name);
                        SurroundProfileDropDown.SetProfile(profile.DeviceProfile.Name);
                        BoostProfileDropDown.SetProfile(profile.DeviceProfile.Name);
                        EQProfileDropDown.SetProfile(profile.DeviceProfile.Name);
                        MicProfileDropDown.SetProfile(profile.DeviceProfile.Name);
                        lightingProfileDropDown.SetProfile(profile.DeviceProfile.Name);
                        powerProfileDropDown.SetProfile(profile.DeviceProfile.Name);
                    }
                }
            });
        }
   
        /// <summary>
        /// Reacts to an onboard memory reset by reloading profiles, but only for the device whose
        /// product id matches the current device. The success flag is not consulted.
        /// </summary>
        void Dec_OnEventResetOnboardMemChanged(Device device, bool success)
        {
            if (device.Product_ID == ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Product_ID)
            {
                // BeginInvoke queues the reload on this control's dispatcher and returns without
                // waiting.
                this.Dispatcher.BeginInvoke((Action)
                delegate
                {
                    ReloadProfiles();
                }, null);
            }
        }

        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            {
                // DoWork ends by making this animation visible. Completion then collapses it,
                // which also happens when DoWork caught an exception.
                lightingTabBusyAnimation.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Runs off the UI thread. Anything that touches WPF elements owned by the UI thread is
        /// marshalled through Dispatcher.Invoke, which blocks this worker until the UI thread has
        /// run it.
        /// </summary>
        void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                if (objKittyVM.SelectedProfile != null)
                {
                    // The active profile is set before the installation check and before any tab
                    // loads.
                    ApplicationSetting._instance.ActiveProfile = objKittyVM.SelectedProfile.DeviceProfile;
                }
                objKittyVM.StartApplicationInstallationCheck();
                this.Dispatcher.Invoke((Action)(() =>
                            {
                                // The three lighting controls get their DataContexts before their
                                // OnLoad calls below. Both lighting controls share the view
                                // model's LightingDataContext.
                                BrightnessControl.DataContext = objKittyVM.BrightnessDataContext;
                                LightingControl.DataContext = objKittyVM.LightingDataContext;
                                LightingEffectsControl.DataContext = objKittyVM.LightingDataContext;
                            }));
                dec = DeviceEventsClient.getInstance();
                // Remove-then-add keeps exactly one subscription per handler, even when
                // InitializePlugin has already subscribed on the same DeviceEventsClient instance.
                dec.OnProfileChanged -= Dec_OnProfileChanged;
                dec.OnProfileChanged += Dec_OnProfileChanged;
                dec.OnEventResetOnboardMemChanged -= Dec_OnEventResetOnboardMemChanged;
                dec.OnEventResetOnboardMemChanged += Dec_OnEventResetOnboardMemChanged;
                // The constructor already attached this handler, so removing it first prevents a
                // second call per change.
                objKittyVM.PropertyChanged -= ObjKittyVM_PropertyChanged;
                objKittyVM.PropertyChanged += ObjKittyVM_PropertyChanged;
                UtilityFunctions.LanguageChange -= UtilityFunctions_LanguageChange;
                UtilityFunctions.LanguageChange += UtilityFunctions_LanguageChange;

                // Marks tab 0 as current in the view model. Reselecting index 0 is then ignored by
                // the SelectionChanged handler's "index differs" test.
                objKittyVM.SelectedTabIndex = 0;
                // These OnLoad calls run on the worker thread, not through the dispatcher.
                BrightnessControl.OnLoad();
                LightingControl.OnLoad();
                LightingEffectsControl.OnLoad();

                this.Dispatcher.Invoke((Action)(() =>
                {
                    lightingTabBusyAnimation.Visibility = Visibility.Visible;
                }));
            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed. RunWorkerCompleted still fires afterwards.
                RzLogger.WriteLine("Exception:" + ex);
            }
        }

        private void SetKittySurroundImage()
        {
            // new Uri(string) requires an absolute URI and throws for a relative or malformed
            // string.
            KittySurroundImage.Source = new BitmapImage(new Uri(objKittyVM.GetKittyImageURL()));
        }
        private void ObjKittyVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the SelectedProfile property is handled, matched by its literal name.
            if (e.PropertyName == "SelectedProfile")
            {
                // Invoke blocks the raising thread until the UI thread has updated the active
                // profile and started loading the tab.
                this.Dispatcher.Invoke((Action)(() =>
                {
                    if (objKittyVM.SelectedProfile != null)
                    {
                        ApplicationSetting._instance.ActiveProfile = objKittyVM.SelectedProfile.DeviceProfile;
                    }
                    // Passing true reloads the three lighting controls whichever tab is selected.
                    LoadSelectedTab(true);
                }));
            }
        }
        //Tab Change event
        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Proceeds only for a real selection (not -1) that differs from the index recorded in
            // the view model, and only when no change is already in progress. For example, with
            // the recorded index at 2, selecting tab 4 passes. A repeat SelectionChanged while 4
            // is already recorded is ignored.
            if (sender is TabControl && (sender as TabControl).SelectedIndex != -1 && (this.DataContext as Synapse3.KittyViewModel.KittyViewModel).SelectedTabIndex != (sender as TabControl).SelectedIndex && !isLoading)
            {
                isLoading = true;

                // History is written before the view model's index is updated, and it reads the
                // tab control's current selection.
                UpdatePluginHistory();

                if (objKittyVM.SelectedProfile != null)
                {
                    ApplicationSetting._instance.ActiveProfile = objKittyVM.SelectedProfile.DeviceProfile;
                }
                // LoadSelectedTab is async void and returns to this caller at its first await. The
                // guard is therefore cleared below before any battery load has finished.
                LoadSelectedTab();
                (this.DataContext as Synapse3.KittyViewModel.KittyViewModel).SelectedTabIndex = (sender as TabControl).SelectedIndex;
                isLoading = false;
            }
        }

        /// <summary>
        /// Chooses work by the selected TabItem's Name. Each case re-subscribes that tab's dropdown
        /// to ReloadProfiles, hands its busy checkbox to the view model and anchors the error popup
        /// on that dropdown. The sound, mic, lighting and power tabs also await their battery
        /// display. A name matching no case does nothing here.
        /// </summary>
        private async void LoadSelectedTab(bool isLoadLightingTab = false)
        {
            if (tbPluginSubMenu.SelectedItem != null)
            {
                switch (((TabItem)tbPluginSubMenu.SelectedItem).Name)
                {
                    // Sound tab
                    case "tabSound":
                        // The removal matches the earlier delegate because delegates compare equal
                        // by target and method. Repeated visits to the tab therefore leave one
                        // subscription.
                        audioProfileDropdown.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        audioProfileDropdown.ReloadProfiles += new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SetBusyCheckBox(audioTabBusyAnimation);
                        await BatterySound.LoadBattery();
                        HandsFreeErroMsgPopup.PlacementTarget = audioProfileDropdown;
                        break;
                    // Surround tab
                    case "tabSurround":
                        SurroundProfileDropDown.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SurroundProfileDropDown.ReloadProfiles += new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SetBusyCheckBox(SurroundTabBusyAnimation);
                        HandsFreeErroMsgPopup.PlacementTarget = SurroundProfileDropDown;
                        break;
                    // Boost tab
                    case "tabBoost":
                        BoostProfileDropDown.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        BoostProfileDropDown.ReloadProfiles += new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SetBusyCheckBox(BoostTabBusyAnimation);
                        HandsFreeErroMsgPopup.PlacementTarget = BoostProfileDropDown;
                        break;
                    // Equalizer tab
                    case "tabEQ":
                        EQProfileDropDown.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        EQProfileDropDown.ReloadProfiles += new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SetBusyCheckBox(EQTabBusyAnimation);
                        HandsFreeErroMsgPopup.PlacementTarget = EQProfileDropDown;
                        break;
                    // Mic tab
                    case "tabMic":
                        MicProfileDropDown.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        MicProfileDropDown.ReloadProfiles += new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SetBusyCheckBox(MicTabBusyAnimation);
                        await BatteryMic.LoadBattery();
                        HandsFreeErroMsgPopup.PlacementTarget = MicProfileDropDown;
                        break;
                    // Lighting tab
                    case "tabLighting":
                        lightingProfileDropDown.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        lightingProfileDropDown.ReloadProfiles += new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SetBusyCheckBox(lightingTabBusyAnimation);
                        await BatteryLighting.LoadBattery();
                        // Selecting the lighting tab always reloads the lighting controls, as if
                        // the caller had passed true.
                        isLoadLightingTab = true;

                        HandsFreeErroMsgPopup.PlacementTarget = lightingProfileDropDown;
                        break;
                    case "tabPower":
                        powerProfileDropDown.ReloadProfiles -= new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        powerProfileDropDown.ReloadProfiles += new ProfileDetails.ReloadProfilesEvent(ReloadProfiles);
                        SetBusyCheckBox(powerTabBusyAnimation);
                        await BatteryPower.LoadBattery();

                        HandsFreeErroMsgPopup.PlacementTarget = powerProfileDropDown;
                        break;
                }
            }
            // Runs after any awaited battery load in the switch has completed.
            if (isLoadLightingTab)
            {
                BrightnessControl.OnLoad();
                LightingControl.OnLoad();
                LightingEffectsControl.OnLoad();
            }
        }

        private void SetBusyCheckBox(CheckBox busyCheckbox)
        {
            objKittyVM.SetBusyCheckBox(busyCheckbox);
        }
        /// <summary>
        /// Shared target for every dropdown's ReloadProfiles event and for the onboard memory reset
        /// handler.
        /// </summary>
        private void ReloadProfiles()
        {
            objKittyVM.ReloadProfiles();
        }

        // Records the selected tab in the user navigation history
        void UpdatePluginHistory()
        {
            try
            {
                // If nothing is selected, sender is null. The Name access below then throws and is
                // caught and logged.
                TabItem sender = tbPluginSubMenu.SelectedItem as TabItem;
                {
                    // The tab item carrying the submenu dropdown name is not recorded in history.
                    if (sender.Name != Constants.IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME)
                    {
                        // MenuItem is the first dictionary key whose value equals the plugin
                        // screen icon type, or null if no entry has that value.
                        UserNavigationModel userNavModel = new UserNavigationModel
                        {
                            MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == (int)Constants.SubmenuIconType.PluginScreenIcon).Select(p => p.Key).FirstOrDefault(),
                            SubMenuItem = sender.Header.ToString(),
                            SubMenuItemIndex = tbPluginSubMenu.SelectedIndex,
                            IsCurrent = true,
                            DeviceName = PluginModelObject.Name
                        };
                        objUserNavigationHistory.IsHistoryUpdate = false;
                        userNavModel.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                        UtilityFunctions.TraceAndUpdateUserNavigationHistory(userNavModel, IsBackForward);
                        // Resetting after the call limits the passed back/forward value to this
                        // one history update.
                        IsBackForward = -1;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the device name and the stack trace are logged; the exception message is
                // not.
                RzLogger.WriteLogs("Device Name: " + ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Name + Environment.NewLine + "Stack Trace: "
                    + Environment.NewLine + ex.StackTrace.ToString());
            }
        }
    }
}
