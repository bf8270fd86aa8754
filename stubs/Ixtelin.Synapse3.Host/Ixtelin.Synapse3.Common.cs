// Stand-in for the configurator host: its shared settings, helpers and navigation history.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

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

    public interface IMappingClient
    {
        Task<Contract.MappingsLib.Mappings> GetByDeviceHandleAsync(uint handle);
        bool Set(Contract.MappingsLib.Mappings mappings);
    }

    public class MappingClient : IMappingClient
    {
        public Contract.MappingsLib.Mappings GetByDeviceHandle(uint handle) { return new Contract.MappingsLib.Mappings(); }

        public Task<Contract.MappingsLib.Mappings> GetByDeviceHandleAsync(uint handle) { return Task.FromResult(new Contract.MappingsLib.Mappings()); }

        public bool Set(Contract.MappingsLib.Mappings mappings) { return true; }
    }

    /// <summary>A screen that can hand its key data to the macro editor.</summary>
    public interface IMacro
    {
    }

    public enum SynapseUiTheme { Dark, Light }

    /// <summary>Reads the analog travel of the device's keys.</summary>
    public class CMapCtrlRecorder : IDisposable
    {
        public void Dispose() { }
    }
}
