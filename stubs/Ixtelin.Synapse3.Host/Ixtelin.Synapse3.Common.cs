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
    }

    public class DeviceInfo : Contract.Common.Device
    {
        public bool IsChromaEnabled { get; set; }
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

    public static class Constants
    {
        public const string IXTELIN_MACRO_MODULE = "IXTELIN_MACRO_MODULE";
        public const string IXTELIN_CHROMA_MODULE = "IXTELIN_CHROMA_MODULE";
        public const string IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME = "IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME";
    }

    public static class DeviceHelper
    {
        public static DeviceInfo GetDeviceInstance(Contract.Common.Device device)
        {
            return device as DeviceInfo ?? new DeviceInfo { Name = device?.Name };
        }
    }
}
