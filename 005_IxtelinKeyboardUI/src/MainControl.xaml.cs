/*
 * Code-behind for a keyboard configuration user control. It builds a KeyboardViewModel as its
 * DataContext, connects the view model's macro, lighting-pack and profile-change callbacks to this
 * control, and records sub-tab selections in a shared navigation history. A host calls
 * InitializePlugin, or InitializePluginForMacro for the macro variant, after construction. Setting
 * DataContext there raises DataContextChanged, which subscribes the handlers. Loaded re-subscribes
 * the profile handler without duplicating it, and Unloaded clears the tab selection, unsubscribes
 * and unloads the basic lighting control, unless the high-contrast flag is set, in which case it
 * only clears that flag.
 */
using Ixtelin.Synapse3.BTEffects;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.CommonResources.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.DimLightingControl;
using Ixtelin.Synapse3.DynamicTabMenuControl;
using Ixtelin.Synapse3.KeyboardViewModel;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.NewCombinedLightingEffects;
using Ixtelin.Synapse3.NewProfileModel;
using Ixtelin.Synapse3.PowerSavingControl;
using Ixtelin.Synapse3.ProfileControlNew;
using Ixtelin.Synapse3.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Unity;
using System.Windows.Threading;
using Contract.Common;
using Ixtelin.Synapse3.CommonViews.Brightness;
using Ixtelin.Synapse3.CustomizeControls.GameMode;
using Ixtelin.Synapse3.CustomizeControls.OBM;
using Ixtelin.Synapse3.KeyboardTopViewControl;
using Ixtelin.Synapse3.CommonViews.SwitchOffLighting;
using Ixtelin.Synapse3.CommonViews.KeyboardProperties;
using Unity.Injection;

namespace Ixtelin.Keyboard.UI
{
    /// <summary>
    /// Interaction logic for MainControl.xaml
    /// </summary>
    public partial class MainControl : UserControl, CommonNavigationalPropertiesInterface
    {
        private bool isMouseUp;
        private bool isMouseDown;
        /// <summary>
        /// Direction value passed to TraceAndUpdateUserNavigationHistory; it is set to -1 at
        /// initialization and again after every history update.
        /// </summary>
        private int isBackForward;
        private UserNavigationHistory objUserNavigationHistory;
        private KeyboardViewModel objKeyboardVM;
        /// <summary>
        /// Re-entrancy guard that is true while UpdatePluginHistory runs, so selection changes
        /// raised during that update are ignored.
        /// </summary>
        private bool isLoading = false;
        /// <summary>
        /// Unity container handed to the KeyboardViewModel that InitializePlugin creates.
        /// </summary>
        private IUnityContainer container;

        /// <summary>
        /// Assigned by the plugin host before the panel is shown; UpdatePluginHistory does nothing
        /// while it is null and uses its Name as the device name.
        /// </summary>
        public PluginModel PluginModelObject { get; set; }

        public int IsBackForward
        {
            get { return isBackForward; }
            set { isBackForward = value; }
        }

        /// <summary>
        /// Write-only pass-through to the sub-menu tab control's selected index, where -1 means no
        /// tab is selected.
        /// </summary>
        public int SelectedTab
        {
            set { this.TbPluginSubMenu.SelectedIndex = value; }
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

        public bool IsFirstRun { get; set; }

        public string SelectedGrid
        {

            set
            {
            }

        }

        /// <summary>
        /// Only subscribes to lifecycle events and does not create a view model, so
        /// InitializePlugin must run before the control has a DataContext.
        /// </summary>
        public MainControl(IUnityContainer container)
        {
            this.InitializeComponent();
            this.container = container;
            this.DataContextChanged += this.MainControl_DataContextChanged;
            this.Unloaded += this.MainControl_Unloaded;
            this.Loaded += this.MainControl_Loaded;
        }

        /// <summary>
        /// Macro variant that builds its macro view model at once, so DataContextChanged fires
        /// during construction.
        /// </summary>
        public MainControl(IUnityContainer container, bool isMacro)
        {
            this.InitializeComponent();
            this.DataContextChanged += this.MainControl_DataContextChanged;
            this.Unloaded += this.MainControl_Unloaded;
            this.Loaded += this.MainControl_Loaded;
            this.InitializePluginForMacro();
        }

        /// <summary>
        /// Ignores any context that is not a KeyboardViewModel, including null, and otherwise
        /// routes the view model's two configure actions and its profile-change event to this
        /// control.
        /// </summary>
        private void MainControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!(this.DataContext is KeyboardViewModel dc))
            {
                return;
            }

            dc.ConfigureMacrosAction += ConfigureMacrosCommandExecute;
            dc.ConfigureLightpacsAction += ConfigureLightpacsCommandExecute;
            dc.ProfileVM.SelectedProfileChangedEvent += ProfileVM_SelectedProfileChangedEvent;
        }

        private void ProfileVM_SelectedProfileChangedEvent(NewDeviceProfile arg1, bool arg2)
        {
            // Reloads the basic lighting control on every profile change; both event arguments are
            // ignored.
            LightingEffectsBasic?.OnLoad();
        }

        /// <summary>
        /// Uses -1 as the history direction, takes the shared navigation-history singleton and
        /// passes the calling thread's SynchronizationContext to the new view model. Assigning
        /// DataContext runs the wiring in MainControl_DataContextChanged before the lighting
        /// control loads.
        /// </summary>
        public void InitializePlugin()
        {
            this.IsBackForward = -1;
            this.objUserNavigationHistory = UserNavigationHistory.GetInstance();
            this.objKeyboardVM = new Ixtelin.Synapse3.KeyboardViewModel.KeyboardViewModel(container, System.Threading.SynchronizationContext.Current, new Ixtelin.Synapse3.Common.Helper.Utility(), new Ixtelin.Synapse3.KeyboardViewModel.KeyMappingOBMMacroValidation()) { IsMacro = false };
            this.DataContext = this.objKeyboardVM;
            LoadLightingEffectsControl();
        }

        private void LoadLightingEffectsControl()
        {
            // The basic lighting control loads only when the current device reports
            // IsChromaEnabled as false.
            if (!DeviceHelper.GetDeviceInstance((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).IsChromaEnabled)
            {
                LightingEffectsBasic?.OnLoad();
            }
        }

        /// <summary>
        /// Uses the view model's boolean constructor, with no container or synchronization context,
        /// and loads no lighting control.
        /// </summary>
        public void InitializePluginForMacro()
        {
            this.IsBackForward = -1;
            this.objUserNavigationHistory = UserNavigationHistory.GetInstance();
            this.objKeyboardVM = new Ixtelin.Synapse3.KeyboardViewModel.KeyboardViewModel(true);
            this.DataContext = this.objKeyboardVM;
        }

        private void MainControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is KeyboardViewModel dc)
            {
                // Removing the handler before adding it keeps exactly one subscription, even
                // though DataContextChanged already subscribed and Loaded can fire many times.
                dc.ProfileVM.SelectedProfileChangedEvent -= ProfileVM_SelectedProfileChangedEvent;
                dc.ProfileVM.SelectedProfileChangedEvent += ProfileVM_SelectedProfileChangedEvent;
            }
        }

        private void MainControl_Unloaded(object sender, RoutedEventArgs e)
        {
            if (ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme)
            {
                ApplicationSetting.GetApplicationSettingInstance().WindowsHighContrastTheme = false;
            }
            else
            {
                (this.DataContext as KeyboardViewModel).SelectedTabIndex = -1;
                // Leaves no tab selected for the next load; the selection handler ignores index
                // -1, so this reset is not written to history.
                this.TbPluginSubMenu.SelectedIndex = -1;
                (this.DataContext as KeyboardViewModel).ProfileVM.SelectedProfileChangedEvent -= ProfileVM_SelectedProfileChangedEvent;
                LightingEffectsBasic?.Unload();
            }
        }
        private void tbPluginSubMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectionChanged also bubbles up from nested selectors, so only events raised by
                // a TabControl with a real selection count, and none while an update is running.
                if (!(e.OriginalSource is TabControl) || (e.OriginalSource as TabControl).SelectedIndex == -1 || this.isLoading)
                {
                    return;
                }

                this.isLoading = true;
                UpdatePluginHistory();
                this.isLoading = false;

                // Marking the event handled stops it from reaching ancestor tab controls.
                e.Handled = true;
            }
            catch (Exception ex)
            {
                RzLogger.WriteLine("Exception:" + ex);
            }
        }

        private void UpdatePluginHistory()
        {
            if (this.PluginModelObject == null)
            {
                return;
            }

            try
            {
                TabItem selectedItem = TbPluginSubMenu.SelectedItem as TabItem;

                // MenuItem is the first dictionary key whose value is 3, or the default when none
                // matches. A null selected tab throws here, and the catch below logs it.
                UserNavigationModel userNavigationModel = new UserNavigationModel()
                {
                    MenuItem = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 3).Select(p => p.Key).FirstOrDefault(),
                    SubMenuItem = selectedItem.Header.ToString(),
                    SubMenuItemIndex = TbPluginSubMenu.SelectedIndex,
                    IsCurrent = true,
                    DeviceName = this.PluginModelObject.Name
                };



                this.objUserNavigationHistory.IsHistoryUpdate = false;
                userNavigationModel.DeviceInfo = UtilityFunctions.ConvertDevice(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice);
                UtilityFunctions.TraceAndUpdateUserNavigationHistory(userNavigationModel, this.IsBackForward);
                // Resetting to -1 means a direction set by a caller applies to one update only.
                this.IsBackForward = -1;

            }
            catch (Exception ex)
            {
                // Logs the current device's name and the stack trace and does not rethrow.
                RzLogger.WriteLogs("Device Name: " + ((Contract.Common.Device)ApplicationSetting.GetApplicationSettingInstance().CurrentDevice).Name + Environment.NewLine + "Stack Trace: " + Environment.NewLine + ex.StackTrace.ToString());
            }
        }

        /// <summary>
        /// Finds MainTabMenu in the hosting window and switches its current plugin to the macro
        /// module, named by its resource text in upper case, with the first plugin type whose
        /// dictionary value is 21.
        /// </summary>
        private void ConfigureMacrosCommandExecute()
        {
            ((TabMenuVM)(Window.GetWindow(this).FindName("MainTabMenu") as TabMenu).DataContext).CurentPlugin = new PluginModel { Name = Application.Current.TryFindResource(Constants.IXTELIN_MACRO_MODULE).ToString().ToUpper(), PluginCode = Constants.IXTELIN_MACRO_MODULE, Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 21).Select(p => p.Key).FirstOrDefault() };
        }
        /// <summary>
        /// Same as the macro switch but targets the lighting module; both use the same type value,
        /// 21.
        /// </summary>
        private void ConfigureLightpacsCommandExecute()
        {
            ((TabMenuVM)(Window.GetWindow(this).FindName("MainTabMenu") as TabMenu).DataContext).CurentPlugin = new PluginModel { Name = Application.Current.TryFindResource(Constants.IXTELIN_CHROMA_MODULE).ToString().ToUpper(), PluginCode = Constants.IXTELIN_CHROMA_MODULE, Type = UtilityFunctions.pluginListDictionary.Where(p => p.Value == 21).Select(p => p.Key).FirstOrDefault() };
        }
    }
}
