// Stand-in for the configurator host: its shared settings, helpers and navigation history.
using System;
using System.Collections.Generic;

namespace Ixtelin.Synapse3.Common
{
    public class ApplicationSetting
    {
        public static ApplicationSetting _instance = new ApplicationSetting();

        public static ApplicationSetting GetApplicationSettingInstance() { return _instance; }

        public Contract.Common.Profile ActiveProfile { get; set; }

        public bool WindowsHighContrastTheme { get; set; }

        public Contract.Common.Device CurrentDevice { get; set; } = new DeviceInfo();

        /// <summary>True until the first-load pop-up has been dismissed.</summary>
        public bool IsCameraFirstLoad { get; set; } = true;
    }

    public class DeviceInfo : Contract.Common.Device
    {
    }

    public delegate void LanguageChangeHandler();

    public static class UtilityFunctions
    {
        public static event LanguageChangeHandler LanguageChange;

        public static Dictionary<string, int> pluginListDictionary = new Dictionary<string, int>();

        public static DeviceInfo ConvertDevice(this Contract.Common.Device device)
        {
            return device as DeviceInfo ?? new DeviceInfo { Name = device?.Name };
        }

        public static void TraceAndUpdateUserNavigationHistory(UserNavigationModel model, int isBackForward)
        {
            UserNavigationHistory.GetInstance().History.Add(model);
        }

        public static void RemoveCurrentPluginCallBack() { }

        /// <summary>Saves the application settings.</summary>
        public static void UpdateSetting() { }
    }

    public static class Constants
    {
        public const string IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME = "tabSubMenuDropDown";

        public const string IXTELIN_CAMERA = "Camera";

        public enum SubmenuIconType
        {
            PluginScreenIcon = 3
        }
    }

    /// <summary>The service's device events, raised by the service.</summary>
    public class DeviceEventsClient
    {
        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public delegate void OnProfileSwitch(Contract.Common.Device device, Guid profileId);

        public delegate void OnEventResetOnboardMem(Contract.Common.Device device, bool success);

        public event OnProfileSwitch OnProfileChanged;

        public event OnEventResetOnboardMem OnEventResetOnboardMemChanged;

        public static DeviceEventsClient getInstance() { return instance; }
    }

    public interface CommonNavigationalPropertiesInterface
    {
        int IsBackForward { get; set; }
        int SelectedTab { set; }
    }

    public class UserNavigationModel
    {
        public string MenuItem { get; set; }
        public string SubMenuItem { get; set; }
        public int SubMenuItemIndex { get; set; }
        public bool IsCurrent { get; set; }
        public string DeviceName { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
    }

    public class UserNavigationHistory
    {
        private static readonly UserNavigationHistory instance = new UserNavigationHistory();

        public static UserNavigationHistory GetInstance() { return instance; }

        public bool IsHistoryUpdate { get; set; }

        public List<UserNavigationModel> History { get; } = new List<UserNavigationModel>();
    }

    /// <summary>The host's pages, as plug-ins are listed in pluginListDictionary.</summary>
    public enum SynapsePagination
    {
        Camera
    }

    /// <summary>Raised by the host when the user leaves a tab for another.</summary>
    public class NavigationCancelledArgs : System.ComponentModel.CancelEventArgs
    {
        public string TabName { get; set; }

        public ushort ProductID { get; set; }
    }

    public class TabNavigator
    {
        public static TabNavigator Instance { get; } = new TabNavigator();

        public event EventHandler<NavigationCancelledArgs> TabItemChanged;
    }
}
