// Stand-in for the configurator host: its shared settings, helpers and navigation history.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ixtelin.Synapse3.Common
{
    public class ApplicationSetting
    {
        public static ApplicationSetting _instance = new ApplicationSetting();

        public static ApplicationSetting GetApplicationSettingInstance() { return _instance; }

        public Contract.Common.Profile ActiveProfile { get; set; }

        public bool WindowsHighContrastTheme { get; set; }

        public DeviceInfo CurrentDevice { get; set; } = new DeviceInfo();

        public System.Collections.ObjectModel.ObservableCollection<Contract.Common.Device> PlugedDevices { get; set; } = new System.Collections.ObjectModel.ObservableCollection<Contract.Common.Device>();

        public bool IsFirstLoad { get; set; }

        public bool IsHypershiftFirstLoad { get; set; }

        public bool IsHybridStorageFirstLoad { get; set; }

        public bool IsBasicMode { get; set; }

        public string CurrentCulture { get; set; } = "en-US";

        public string ButtonAction { get; set; }
    }

    public class DeviceInfo : Contract.Common.Device
    {
        public DeviceInfo() { }

        public DeviceInfo(Contract.Common.Device device)
        {
            Name = device?.Name;
            Handle = device?.Handle ?? 0;
            Product_ID = device?.Product_ID ?? 0;
            Edition_ID = device?.Edition_ID ?? 0;
            Layout = device?.Layout ?? 0;
        }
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

        public static event Action<SynapseUiTheme> ThemeChange;

        public static event Action MacroDataLoaded;

        public static List<int> OBMErrorsInfoList = new List<int>();

        public static List<Guid> OBMProcessingProfilesIds = new List<Guid>();

        public static void RaiseMacroDataLoadedEvent() { MacroDataLoaded?.Invoke(); }

        public static string GetStringValue(this Enum value) { return value.ToString(); }

        public static string GetLocalizedValue(this Enum value) { return value?.ToString(); }

        public static string GetLocalizedValue(object value) { return value?.ToString(); }

        public static T Copy<T>(this T source) { return (T)Activator.CreateInstance(typeof(T), source); }

        public static bool IsValid(object mapping) { return mapping != null; }

        public static bool IsNotNull(this object value) { return value != null; }

        public static void UpdateSetting() { }

        /// <summary>Opens another module of the configurator (macros, lighting).</summary>
        public static void LoadModule(string moduleName) { }

        public static double ConvertToUIActuationPoints(double value) { return value; }

        public static uint ConvertFromUIActuationPoints(double value) { return (uint)value; }

        public static string GetDialType(string buttonKey) { return buttonKey; }

        public static void AddDeviceResources(Contract.Common.Device device) { }

        public static void SetCurrentPluginCallBack(CallBackType callBackType, Func<object, object> callBack) { }

        public static void RemoveCurrentPluginCallBack() { }

        public static bool IsHandleKeyDown(System.Windows.Forms.KeyEventArgs e) { return false; }

        public static bool ValidateKeyUp(System.Windows.Forms.KeyEventArgs e) { return true; }

        public static bool CheckSpecialKeyPress(System.Windows.Forms.Keys keyCode) { return false; }

        public static void UpdateProductNamePosition(bool isButtonListVisible, bool isButtonActionVisible) { }

        public static void ShowHideButtonMapping(System.Windows.FrameworkElement panel, bool show, bool isButtonListVisible, bool isButtonActionVisible, System.Windows.Shapes.Rectangle rectangle, int width = 0)
        {
            panel.Visibility = show ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
        }

        public static bool IsTextBoxFocused(this System.Windows.FrameworkElement element) { return false; }

        public static System.Windows.FrameworkElement FindChild(System.Windows.DependencyObject parent, string name)
        {
            return (parent as System.Windows.FrameworkElement)?.FindName(name) as System.Windows.FrameworkElement;
        }

        public static T FindVisualChild<T>(System.Windows.DependencyObject parent) where T : class
        {
            return FindVisualChildren<T>(parent).FirstOrDefault();
        }

        public static IEnumerable<T> FindVisualChildren<T>(object parent) where T : class
        {
            if (!(parent is System.Windows.DependencyObject element)) { yield break; }
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(element); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(element, i);
                if (child is T found) { yield return found; }
                foreach (var descendant in FindVisualChildren<T>(child)) { yield return descendant; }
            }
        }

        public static T FindElementByName<T>(this System.Windows.FrameworkElement parent, string name) where T : class, new()
        {
            return parent?.FindName(name) as T ?? new T();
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

        public List<UserNavigationModel> UserNavigation { get { return History; } }
    }

    public interface IMappingClient
    {
        Task<Contract.MappingsLib.Mappings> GetByDeviceHandleAsync(uint handle);
        bool Set(Contract.MappingsLib.Mappings mappings);
    }

    public class MappingClient : IMappingClient, IDisposable
    {
        public void Dispose() { }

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
        public event Action<Contract.Common.Device, Contract.MappingsLib.KeyInput, byte> OnAnalogKey;

        public bool StartAnalogCallback(Contract.Common.Device device, int index) { return true; }

        public void StopAnalogCallback(Contract.Common.Device device) { }

        public void Dispose() { }
    }

    public enum ButtonKeyType
    {
        Button6,
        Button7,
        CPI,
        ClickButton,
        DialClockwise,
        DialCounterClockwise,
        DialLeft,
        DialRight,
        JOYSTICK,
        MOVEDOWN,
        MOVEINLEFT,
        MOVEINRIGHT,
        MOVEUP,
        MouseDPI,
        MousePreAngleMinus,
        MousePreAnglePlus,
        MouseRatchet,
        ScrollClick,
        ScrollClickLeft,
        ScrollClickRight
    }

    public enum AssignmentType
    {
        ControllerAnalog,
        ControllerAssignment,
        Default,
        Disable,
        GenericProfileFunction,
        HyperShift,
        HypershiftModel,
        InterDevice,
        JOYSTICK,
        Joystick,
        JoystickAnalog,
        Keyboard,
        Launch,
        LaunchPrograms,
        LightingBrightness,
        Macro,
        Mouse,
        MouseFunction,
        Multimedia,
        ProfileLighting,
        ProfileNavigation,
        Sensitivity,
        SwitchLighting,
        TextFunction,
        TextKeyMapping,
        Windows8Charms,
        WindowsShortcut,
        WindowsShortcuts
    }

    public enum SensitivityAssignmentType
    {
        Decrement,
        DecrementIncrement,
        Direct,
        ENABLE,
        ENABLE_YSENSITIVITY,
        Enabled,
        HighSensitivity,
        Hold_To_Swamp_Mode,
        Increment,
        IncrementDecrement,
        LowSensitivity,
        NextSensitivityLevel,
        NormalSensitivity,
        Precision,
        Scroll,
        Toggle
    }

    public enum DisableAssignmentType
    {
        Disable,
        JOYSTICK
    }

    public enum KeymapAssignmentType
    {
        CycleKeymapLoop,
        CycleKeymapNext,
        CycleKeymapPrevious,
        CycleKeymapReverse,
        Keymap,
        KeymapActivation,
        KeymapActivationLightpac,
        Mute,
        Play_Pause,
        Reset_Mappings,
        Volume_Down,
        Volume_Up,
        _Switch
    }

    public enum InterDevice_ProfileNavigationAssignment
    {
        None,
        Default,
        Assignment_DeviceSpecificKeyMap,
        Assignment_DeviceSpecificProfile,
        Assignment_NextKeyMap,
        Assignment_NextProfile,
        Assignment_PreviousKeyMap,
        Assignment_PreviousProfile,
        Assignment_Same,
        Assignment_SameKeyMap,
        Assignment_SwitchKeyMap,
        Assignment_SwitchProfile,
        Cycle_KeyMapping_Loop,
        Cycle_KeyMapping_Next,
        Cycle_KeyMapping_Previous,
        Cycle_KeyMapping_Reverse,
        Cycle_Key_Mapping,
        Cycle_Key_Mapping_Reverse,
        Cycle_Loop,
        Cycle_Next,
        Cycle_Previous,
        Cycle_Profile,
        Cycle_Profile_Reverse,
        Cycle_Reverse,
        DirectionalDown,
        DirectionalUp,
        Key_Mapping,
        Mute,
        Next_Key_Mapping,
        Next_Profile,
        Nextprofile,
        PlayPause,
        Previous_Key_Mapping,
        Previous_Profile,
        Previousprofile,
        Specific_Profile,
        SwitchKeymap,
        SwitchKeymap_ByName,
        SwitchKeymap_First,
        SwitchKeymap_Last,
        SwitchKeymap_Next,
        SwitchKeymap_Previous,
        SwitchProfile,
        SwitchProfile_ByName,
        SwitchProfile_First,
        SwitchProfile_Last,
        SwitchProfile_Next,
        SwitchProfile_Previous,
        Switch_KeyMapping,
        Switch_Profile,
        VolumeDown,
        VolumeUp
    }

    public enum CallBackType
    {
        CheckForDirtyChange
    }

    public enum WindowsShortcuts
    {
        ALT_TAB,
        CLOSE_APP,
        COPY,
        CUT,
        EXPLORER,
        GME,
        LOCK_COMPUTER,
        MAXIMIZE_WINDOW,
        MINIMIZE_WINDOW,
        PASTE,
        RUN,
        SELECT_ALL,
        SHOW_DESKTOP,
        TAKE_SCREENSHOT,
        TASK_MANAGER,
        UNDO,
        XBOX_GAME_DVR,
        XBOX_SCREENCAPTURE
    }

    public enum DialFunctions
    {
        INTELLIGENT_DPI
    }

    /// <summary>Base of the host's bindable models.</summary>
    public class ObservableObjectModel : System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    
        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>True when the other model is of the same type and its public properties hold equal values.</summary>
        protected bool HasSameValues(object other)
        {
            if (other == null || other.GetType() != GetType()) { return false; }
            return GetType().GetProperties().Where(p => p.CanRead && p.GetIndexParameters().Length == 0).All(p => Equals(p.GetValue(this), p.GetValue(other)));
        }
    }

    public static class InterdeviceHelper
    {
        public static List<Ixtelin.Synapse3.Model.ConnectedDevice> GetConnectedDevices() { return new List<Ixtelin.Synapse3.Model.ConnectedDevice>(); }
    }

    public static class DeviceHelper
    {
        public static DeviceDetails GetDeviceInstance(Contract.Common.Device device) { return new DeviceDetails(); }
    }

    /// <summary>What the host knows of a device model.</summary>
    public class DeviceDetails
    {
        public bool IsOBMSupported { get; set; }
    }

    /// <summary>The service's device events (profile, mapping and on-board memory changes).</summary>
    public class DeviceEventsClient
    {
        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public static DeviceEventsClient getInstance() { return instance; }

        public event Action<Contract.Common.Device, Guid> OnProfileChanged;

        public event Action<Contract.MappingsLib.Mappings> OnMappingsChanged;

        public event Action<Contract.Common.Device, bool> OnEventResetOnboardMemChanged;

        public event Action<Contract.Common.Device> OnEventLoadingOnboardMemCompleted;

        public event Action<Contract.Common.Device, Guid, bool> OnEventSetProfileChanged;

        public event Action<Contract.Common.Device, Guid, bool> OnEventRenameProfileChanged;

        public event Action<Contract.Common.Device, int, Guid, bool> OnEventDeleteProfileChanged;

        public event Action<Contract.Common.Device, int, Guid, bool> OnEventAddProfileChanged;

        public event Action<Contract.Common.Device, int, Guid, Contract.MappingsLib.Mappings, bool> OnEventSetMappingsChanged;

        public event Action<Contract.Common.Device, bool> OnGameModeStateChanged;
    }

    public class ProfileControllerClient : IDisposable
    {
        public List<Contract.Common.Profile> GetProfilesByDeviceHandle(uint handle) { return new List<Contract.Common.Profile>(); }

        public Contract.Common.Profile GetActiveProfileByDeviceHandle(uint handle) { return new Contract.Common.Profile(); }

        public bool Set(Contract.Common.Profile profile) { return true; }

        public void Dispose() { }
    }

    public class MacroClient : IDisposable
    {
        public Contract.MacroLib.Macro Get(Guid macroId) { return new Contract.MacroLib.Macro(); }

        public void Dispose() { }
    }

    public class KeyboardKeysClient : IDisposable
    {
        public string GetKeyName(ushort scancode, bool isExtended, uint layout) { return string.Empty; }

        public void Dispose() { }
    }

    public class DefaultMappingClient : IDisposable
    {
        public Task<Contract.DefaultMappingsLib.DefaultMappings> GetByDeviceHandle(uint handle) { return Task.FromResult(new Contract.DefaultMappingsLib.DefaultMappings()); }

        public void Dispose() { }
    }

    public class LightingEffectsClient : IDisposable
    {
        public List<Contract.LightingEffectsLib.LightingEffects> LoadLightPacsSync() { return new List<Contract.LightingEffectsLib.LightingEffects>(); }

        public Contract.LightingEffectsLib.LightingEffects GetActiveLightPacSync() { return new Contract.LightingEffectsLib.LightingEffects(); }

        public void Dispose() { }
    }

    public class MappingStateClient : IDisposable
    {
        public bool Set(Contract.MappingStateLib.MappingState mappingState) { return true; }

        public void Dispose() { }
    }

    public class KeyHelper : IDisposable
    {
        public string GetAssignmentText(Contract.MappingsLib.Mapping mapping) { return string.Empty; }

        public void Dispose() { }
    }

    public static class ButtonAssignmentHelper
    {
        public static bool IsDKMKeys(Ixtelin.Synapse3.Model.ButtonModel buttonModel, List<string> keys) { return false; }
    }

    /// <summary>An editor of one assignment function.</summary>
    public interface BtnAssignmentScreenInterface
    {
    }
}
