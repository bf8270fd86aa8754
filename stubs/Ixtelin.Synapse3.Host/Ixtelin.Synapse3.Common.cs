// Stand-in for the configurator host: its shared settings, helpers and navigation history.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Ixtelin.Synapse3.Common
{
    public class ApplicationSetting
    {
        public static ApplicationSetting _instance = new ApplicationSetting();

        public static ApplicationSetting GetApplicationSettingInstance() { return _instance; }

        public Contract.Common.Profile ActiveProfile { get; set; }

        public bool WindowsHighContrastTheme { get; set; }

        public DeviceInfo CurrentDevice { get; set; } = new DeviceInfo();

        /// <summary>True until the first-load pop-up has been dismissed.</summary>
        public bool IsCameraFirstLoad { get; set; } = true;

        /// <summary>The devices plugged in besides the one being customized: a keypad.</summary>
        public System.Collections.ObjectModel.ObservableCollection<Contract.Common.Device> PlugedDevices { get; set; } = new System.Collections.ObjectModel.ObservableCollection<Contract.Common.Device>
        {
            new Contract.Common.Device { Name = "Keypad", Product_ID = 2, Edition_ID = 0, Handle = 2 }
        };

        public bool IsFirstLoad { get; set; }

        /// <summary>True until the hypershift first-load pop-up has been dismissed.</summary>
        public bool IsHypershiftFirstLoad { get; set; } = true;

        /// <summary>True until the hybrid-storage first-load pop-up has been dismissed.</summary>
        public bool IsHybridStorageFirstLoad { get; set; } = true;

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
            Product_ID = device?.Product_ID ?? 0;
            Edition_ID = device?.Edition_ID ?? 0;
            RegionId = device?.RegionId ?? 0;
            Type = device?.Type ?? 0;
            Handle = device?.Handle ?? 0;
            Layout = device?.Layout ?? 0;
        }

        public bool IsChromaEnabled { get; set; }

        public bool IsOBMSupported { get; set; }

        private List<DeviceLED> leds;

        /// <summary>Made on first use, so a DeviceInfo can be built where WPF's types cannot load.</summary>
        public List<DeviceLED> LEDs { get { return leds ?? (leds = new List<DeviceLED>()); } set { leds = value; } }
    }

    /// <summary>One LED cell of a device: its row and column, and the colour or effect it carries.</summary>
    public class DeviceLED
    {
        public DeviceLED(int row, int column, Color color) { Row = row; Column = column; Color = color; }

        public DeviceLED(int row, int column, object effect) { Row = row; Column = column; Effect = effect; }

        public DeviceLED(int row, int column, object effect, bool isSelected, bool isMapped) : this(row, column, effect)
        {
            IsSelected = isSelected;
            IsMapped = isMapped;
        }

        public int Row { get; set; }

        public int Column { get; set; }

        public Color Color { get; set; }

        public object Effect { get; set; }

        public bool IsSelected { get; set; }

        public bool IsMapped { get; set; }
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

        /// <summary>Finds a named element below parent in the logical tree; null where none is found.</summary>
        public static T FindElementByName<T>(this DependencyObject parent, string name) where T : class
        {
            return parent == null ? null : LogicalTreeHelper.FindLogicalNode(parent, name) as T;
        }

        public static DeviceInfo ConvertToDeviceInfo(this Contract.Common.Device device)
        {
            return new DeviceInfo(device.ConvertDevice()) { LEDs = new List<DeviceLED>() };
        }

        public static IEnumerable<T> FindVisualChildren<T>(this object parent) where T : class
        {
            if (!(parent is DependencyObject element)) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T found) yield return found;
                foreach (T descendant in FindVisualChildren<T>(child)) yield return descendant;
            }
        }

        public static T FindChild<T>(DependencyObject parent, string childName) where T : class
        {
            foreach (T child in FindVisualChildren<T>(parent))
            {
                if ((child as FrameworkElement)?.Name == childName) return child;
            }
            return null;
        }

        public static T FindParent<T>(DependencyObject child) where T : class
        {
            DependencyObject parent = VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T)) parent = VisualTreeHelper.GetParent(parent);
            return parent as T;
        }

        /// <summary>The layout family a keyboard layout is drawn with (1, 6 or 12), grouped as the keyboard views group their captions.</summary>
        public static int GetCommonLayout(this uint layout)
        {
            switch (layout)
            {
                case 3: case 4: case 6: case 7: case 10: case 15: case 16: case 17: case 18: return 6;
                case 12: return 12;
                default: return 1;
            }
        }

        /// <summary>The enum member's <see cref="StringValueAttribute"/>, or its name.</summary>
        public static string GetStringValue(this Enum value)
        {
            var attribute = value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(StringValueAttribute), false).FirstOrDefault() as StringValueAttribute;
            return attribute?.Value ?? value.ToString();
        }

        public static string GetLocalizedValue(this Enum value) { return value.GetStringValue(); }

        public static Color ConvertStringToColor(this string color)
        {
            return (Color)ColorConverter.ConvertFromString(color.StartsWith("#") ? color : "#" + color);
        }

        /// <summary>The first element named <paramref name="name"/> below <paramref name="parent"/> in the logical tree.</summary>
        public static FrameworkElement FindChild(DependencyObject parent, string name)
        {
            return FindElementByName<FrameworkElement>(parent, name);
        }

        /// <summary>
        /// Colours a key from its state, starting from its style's look: red when disabled; otherwise filled
        /// when mapped and outlined when focused, orange in dual mode and green outside it. A null key is skipped.
        /// </summary>
        public static void UpdateMappedKeyStyle(Border key, bool isDualMode, bool isMapped, bool isFocused, bool isDisabled, bool isDisableAltF4, bool isDisableAltTab, bool isInterDeviceNotConnected)
        {
            if (key == null) return;
            key.ClearValue(Border.BackgroundProperty);
            key.ClearValue(Border.BorderBrushProperty);
            Brush fill = MappedKeyFill(isDualMode, isMapped, isDisabled), outline = MappedKeyOutline(isDualMode, isFocused, isDisabled);
            if (fill != null) key.Background = fill;
            if (outline != null) key.BorderBrush = outline;
        }

        /// <summary>Colours the Enter key, drawn as a Path, as <see cref="UpdateMappedKeyStyle"/> colours the other keys.</summary>
        public static void UpdateMappedKeyStyleForEUEnterKey(Path key, bool isDualMode, bool isMapped, bool isFocused, bool isDisabled, bool isDisableAltF4, bool isDisableAltTab, bool isInterDeviceNotConnected)
        {
            if (key == null) return;
            key.ClearValue(Shape.FillProperty);
            key.ClearValue(Shape.StrokeProperty);
            Brush fill = MappedKeyFill(isDualMode, isMapped, isDisabled), outline = MappedKeyOutline(isDualMode, isFocused, isDisabled);
            if (fill != null) key.Fill = fill;
            if (outline != null) key.Stroke = outline;
        }

        private static Brush MappedKeyFill(bool isDualMode, bool isMapped, bool isDisabled)
        {
            if (isDisabled) return (Brush)new BrushConverter().ConvertFromString("#8E0E0E");
            if (isMapped) return (Brush)new BrushConverter().ConvertFromString(isDualMode ? "#e59400" : "#7F44D62C");
            return null;
        }

        private static Brush MappedKeyOutline(bool isDualMode, bool isFocused, bool isDisabled)
        {
            if (isDisabled) return (Brush)new BrushConverter().ConvertFromString("#8E0E0E");
            if (isFocused) return (Brush)new BrushConverter().ConvertFromString(isDualMode ? "#e59400" : "#FF44D62C");
            return null;
        }

        /// <summary>Shows or hides the host's button assignment panel.</summary>
        public static void ShowHideButtonMapping(FrameworkElement panel, bool show, bool isButtonListVisible, bool isButtonActionVisible, object caller, int width = 0)
        {
            if (panel != null) panel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        public static void AddDeviceResources(Contract.Common.Device device) { }

        public static string GetInterDeviceTooltip(Contract.Common.Device device, bool isNotConnected) { return device?.Name; }

        /// <summary>
        /// Colours a mapped button's assignment text as <see cref="UpdateMappedKeyStyle"/> colours keys: red for a
        /// disabling assignment or an inter-device one whose device is not connected; otherwise orange in dual mode, green outside it.
        /// </summary>
        public static Brush SetMouseButtonAssignmentColor(bool isDualMode, string assignmentValue, bool isInterDeviceNotConnected)
        {
            if (isInterDeviceNotConnected || assignmentValue == GetLocalizedValue(DisableAssignmentType.Disable))
                return (Brush)new BrushConverter().ConvertFromString("#8E0E0E");
            return (Brush)new BrushConverter().ConvertFromString(isDualMode ? "#e59400" : "#FF44D62C");
        }

        public static event Action<SynapseUiTheme> ThemeChange;

        public static event Action MacroDataLoaded;

        public static List<int> OBMErrorsInfoList = new List<int>();

        public static List<Guid> OBMProcessingProfilesIds = new List<Guid>();

        public static void RaiseMacroDataLoadedEvent() { MacroDataLoaded?.Invoke(); }

        public static string GetLocalizedValue(object value) { return value?.ToString(); }

        public static T Copy<T>(this T source) { return (T)Activator.CreateInstance(typeof(T), source); }

        public static bool IsValid(object mapping) { return mapping != null; }

        public static bool IsNotNull(this object value) { return value != null; }

        public static double ConvertToUIActuationPoints(double value) { return value / 100; }

        public static uint ConvertFromUIActuationPoints(double value) { return (uint)Math.Round(value * 100); }

        public static string GetDialType(string buttonKey) { return buttonKey; }

        public static void SetCurrentPluginCallBack(CallBackType callBackType, Func<object, object> callBack) { }

        /// <summary>Whether the key is being recorded (a keyboard-function editor is shown with its record control on), and so is kept from other programs.</summary>
        public static bool IsHandleKeyDown(System.Windows.Forms.KeyEventArgs e) { return Ixtelin.Synapse3.ButtonAssignment.KeyboardFunction.IsAnyRecording(); }

        public static bool ValidateKeyUp(System.Windows.Forms.KeyEventArgs e) { return true; }

        public static bool CheckSpecialKeyPress(System.Windows.Forms.Keys keyCode) { return false; }

        public static void UpdateProductNamePosition(bool isButtonListVisible, bool isButtonActionVisible) { }

        /// <summary>Whether the element, or an element within it, holds the keyboard focus.</summary>
        public static bool IsTextBoxFocused(this System.Windows.FrameworkElement element) { return element.IsKeyboardFocusWithin; }

        public static T FindVisualChild<T>(System.Windows.DependencyObject parent) where T : class
        {
            return FindVisualChildren<T>(parent).FirstOrDefault();
        }
    }

    /// <summary>The text an enum member stands for.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value) { Value = value; }

        public string Value { get; }
    }

    /// <summary>Turns a key's scan code into the text shown for it.</summary>
    public class KeyHelper : IDisposable
    {
        public string GetAssignmentText(ushort scanCode) { return scanCode.ToString(); }

        public string GetAssignmentText(Contract.MappingsLib.Mapping mapping) { return string.Empty; }

        public void Dispose() { }
    }

    public enum ButtonKeyType
    {
        [StringValue("DIAL_LEFT_ROTATION")] Hot_Key_40,
        [StringValue("DIAL_CLICK")] Hot_Key_41,
        [StringValue("DIAL_RIGHT_ROTATION")] Hot_Key_42,
        [StringValue("MEDIA_PREV")] Multimedia_Previous_Track,
        [StringValue("MEDIA_PAUSE_PLAY")] Multimedia_Play_Pause,
        [StringValue("MEDIA_NEXT")] Multimedia_Next_Track,
        LeftClick, RightClick, ScrollClick, ScrollUp, ScrollDown, MouseButton4, MouseButton5,
        SensitivityStageUp, SensitivityStageDown, SensitivityStageTarget, SensitivityStageDirect,
        Button6, Button7, CPI, ClickButton, DialClockwise, DialCounterClockwise, DialLeft, DialRight, JOYSTICK, MOVEDOWN,
        MOVEINLEFT, MOVEINRIGHT, MOVEUP, MouseDPI, MousePreAngleMinus, MousePreAnglePlus, MouseRatchet, ScrollClickLeft,
        ScrollClickRight
    }

    public enum DisableAssignmentType { Disable, JOYSTICK }

    /// <summary>The kind of a key's assignment, each carrying the name of its function.</summary>
    public enum AssignmentType
    {
        DefaultAssignment, [StringValue("DISABLE")] Disable, IxtelinHyperShift, KeyboardFunction, LanchProgram,
        [StringValue("MACRO")] Macro, MouseAssignment, [StringValue("MULTIMEDIA")] Multimedia, Profile,
        [StringValue("SENSITIVITY")] Sensitivity, [StringValue("WINDOWS 8 CHARMS")] Windows8Charms,
        [StringValue("WINDOWS SHORTCUTS")] WindowsShortcut, [StringValue("CONTROLLER (ANALOG)")] ControllerAnalog,
        [StringValue("CONTROLLER (ANALOG)")] ControllerAssignment, [StringValue("DEFAULT")] Default,
        [StringValue("SWITCH PROFILE")] GenericProfileFunction, [StringValue("IXTELIN HYPERSHIFT")] HyperShift,
        [StringValue("IXTELIN HYPERSHIFT")] HypershiftModel, [StringValue("INTER-DEVICE")] InterDevice,
        [StringValue("JOYSTICK (ANALOG)")] JOYSTICK, [StringValue("JOYSTICK (ANALOG)")] Joystick,
        [StringValue("JOYSTICK (ANALOG)")] JoystickAnalog, [StringValue("KEYBOARD FUNCTION")] Keyboard,
        [StringValue("LAUNCH PROGRAM")] Launch, [StringValue("LAUNCH PROGRAM")] LaunchPrograms,
        [StringValue("DEVICE BRIGHTNESS")] LightingBrightness, [StringValue("MOUSE FUNCTION")] Mouse,
        [StringValue("MOUSE FUNCTION")] MouseFunction, [StringValue("SWITCH LIGHTING")] ProfileLighting,
        [StringValue("SWITCH PROFILE")] ProfileNavigation, [StringValue("SWITCH LIGHTING")] SwitchLighting,
        [StringValue("TEXT FUNCTION")] TextFunction, [StringValue("TEXT FUNCTION")] TextKeyMapping,
        [StringValue("WINDOWS SHORTCUTS")] WindowsShortcuts
    }

    public enum SensitivityAssignmentType
    {
        SensitivityX, SensitivityY, SensitivityStageDown, SensitivityStageDownNoCycle, SensitivityStageUp,
        SensitivityStageUpNoCycle, Decrement, DecrementIncrement, Direct, ENABLE, ENABLE_YSENSITIVITY, Enabled,
        HighSensitivity, Hold_To_Swamp_Mode, Increment, IncrementDecrement, LowSensitivity, NextSensitivityLevel,
        NormalSensitivity, Precision, Scroll, Toggle
    }

    public static class Constants
    {
        public const string IXTELIN_PLUGINS_SUBMENU_DROPDOWN_TABITEM_NAME = "tabSubMenuDropDown";

        public const string IXTELIN_CAMERA = "Camera";

        public const string IXTELIN_MACRO_MODULE = "IXTELIN_MACRO_MODULE";

        public const string IXTELIN_CHROMA_MODULE = "IXTELIN_CHROMA_MODULE";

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

        public event Action<Contract.MappingsLib.Mappings> OnMappingsChanged;

        public event Action<Contract.Common.Device> OnEventLoadingOnboardMemCompleted;

        public event Action<Contract.Common.Device, Guid, bool> OnEventSetProfileChanged;

        public event Action<Contract.Common.Device, Guid, bool> OnEventRenameProfileChanged;

        public event Action<Contract.Common.Device, int, Guid, bool> OnEventDeleteProfileChanged;

        public event Action<Contract.Common.Device, int, Guid, bool> OnEventAddProfileChanged;

        public event Action<Contract.Common.Device, int, Guid, Contract.MappingsLib.Mappings, bool> OnEventSetMappingsChanged;

        public event Action<Contract.Common.Device, bool> OnGameModeStateChanged;

        /// <summary>Reports the device's switch to the profile with this id.</summary>
        internal void RaiseProfileChanged(Contract.Common.Device device, Guid profileId) { OnProfileChanged?.Invoke(device, profileId); }
    }

    /// <summary>The calls the host makes on a device's customize view.</summary>
    public interface ICustomizeView
    {
        object DataContext { get; set; }
        void AssignmentBinding();
        void SetIsFromMacro(bool isFromMacro, object datacontext);
        void SetMacroName(string macroName);
        System.Windows.Controls.UserControl GetUserContrl();
        void ClearProfileList();
        void SetSelectedProfile(Contract.Common.Profile objProfile, object datacontext);
        void SetDataContext(object objDataContext);
        Contract.Common.Profile GetSelectedProfile();
        object GetDeviceObject();
        void AddProfileInProfileList(Contract.Common.Profile objProfile, object datacontext);
        bool GetIsFromMacro(object datacontext);
        string GetButtonActionName(object datacontext);
        object GetSetButtonGroup(object datacontext);
        void SetIsDual(bool isDual, object datacontext);
        void SetProfileOnProfileChangeMapping(System.Guid profileID, object datacontext);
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

    /// <summary>The service's profiles of the device: its default profile, active until another is set, and one more.</summary>
    public class ProfileControllerClient : IDisposable
    {
        private static readonly List<Contract.Common.Profile> profiles = new List<Contract.Common.Profile>
        {
            new Contract.Common.Profile { Name = "Default", ProfileId = Guid.NewGuid() },
            new Contract.Common.Profile { Name = "Profile 2", ProfileId = Guid.NewGuid() }
        };

        private static Contract.Common.Profile activeProfile = profiles[0];

        public List<Contract.Common.Profile> GetProfilesByDeviceHandle(long handle) { return new List<Contract.Common.Profile>(profiles); }

        public Contract.Common.Profile GetActiveProfileByDeviceHandle(long handle) { return activeProfile; }

        /// <summary>
        /// Makes the profile the active one. When that changes the active profile, the device reports its switch,
        /// off the UI thread, as OnProfileChanged of the current device.
        /// </summary>
        public bool Set(Contract.Common.Profile profile)
        {
            bool switched = activeProfile.ProfileId != profile.ProfileId;
            activeProfile = profile;
            if (switched)
            {
                Contract.Common.Device device = ApplicationSetting.GetApplicationSettingInstance().CurrentDevice;
                Task.Run(() => DeviceEventsClient.getInstance().RaiseProfileChanged(device, profile.ProfileId));
            }
            return true;
        }

        public void Dispose() { }
    }

    /// <summary>The service's lightpacks: two, the first one active.</summary>
    public class LightingEffectsClient : IDisposable
    {
        private static readonly List<Contract.LightingEffectsLib.LightingEffects> lightpacks = new List<Contract.LightingEffectsLib.LightingEffects>
        {
            new Contract.LightingEffectsLib.LightingEffects { Name = "Lightpack 1", Guid = Guid.NewGuid() },
            new Contract.LightingEffectsLib.LightingEffects { Name = "Lightpack 2", Guid = Guid.NewGuid() }
        };

        public List<Contract.LightingEffectsLib.LightingEffects> LoadLightPacsSync() { return new List<Contract.LightingEffectsLib.LightingEffects>(lightpacks); }

        public Contract.LightingEffectsLib.LightingEffects GetActiveLightPacSync() { return lightpacks[0]; }

        public void Dispose() { }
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

    public static class DeviceHelper
    {
        public static DeviceInfo GetDeviceInstance(Contract.Common.Device device)
        {
            return device as DeviceInfo ?? new DeviceInfo { Name = device?.Name };
        }
    }

    public interface IMappingClient
    {
        Task<Contract.MappingsLib.Mappings> GetByDeviceHandleAsync(long handle);
        bool Set(Contract.MappingsLib.Mappings mappings);
    }

    /// <summary>
    /// The service's mapping store: one mapping for every key of the device on each layer, the device's defaults
    /// until a mapping is set for the key on that layer. Its answers and what it keeps are copies, so a caller's
    /// later edits reach neither the store nor another layer.
    /// </summary>
    public class MappingClient : IMappingClient, IDisposable
    {
        private const ushort KeyboardPage = 7;

        private static readonly List<Contract.MappingsLib.Mapping> storedMappings = DeviceDefaults();

        public void Dispose() { }

        public Contract.MappingsLib.Mappings GetByDeviceHandle(long handle) { return new Contract.MappingsLib.Mappings { MappingList = storedMappings.Select(m => DeepCopy(m)).ToList() }; }

        public Task<Contract.MappingsLib.Mappings> GetByDeviceHandleAsync(long handle) { return Task.FromResult(GetByDeviceHandle(handle)); }

        /// <summary>Each mapping replaces the entry of its key on its layer.</summary>
        public bool Set(Contract.MappingsLib.Mappings mappings)
        {
            foreach (var mapping in mappings.MappingList)
            {
                int index = storedMappings.FindIndex(m => m.HIDInput == mapping.HIDInput && m.PageInput == mapping.PageInput && m.IsHyperShift == mapping.IsHyperShift);
                if (index >= 0) storedMappings[index] = DeepCopy(mapping);
                else storedMappings.Add(DeepCopy(mapping));
            }
            return true;
        }

        /// <summary>
        /// The device's default mappings: each key of the keyboard page (usages 0x04 to 0x65 and the modifiers
        /// 0xE0 to 0xE7), on the base and on the hypershift layer, doing its own key on the first actuation level,
        /// with the actuation and release points of both levels.
        /// </summary>
        public static List<Contract.MappingsLib.Mapping> DeviceDefaults()
        {
            var usages = Enumerable.Range(0x04, 0x62).Concat(Enumerable.Range(0xE0, 8));
            return new[] { false, true }.SelectMany(isHyperShift => usages.Select(usage => DefaultMapping(usage, isHyperShift))).ToList();
        }

        private static Contract.MappingsLib.Mapping DefaultMapping(int usage, bool isHyperShift)
        {
            var keyInput = new Contract.MappingsLib.KeyInput { HID_Id = (ushort)usage, HID_Page = KeyboardPage };
            for (uint level = 1; level <= 2; level++)
            {
                uint value = UtilityFunctions.ConvertFromUIActuationPoints(level == 1 ? 1.5 : 2.5);
                keyInput.Actuations.Add(new Contract.MappingsLib.AnalogActuationPoint { Level = level, State = 1, Value = value });
                keyInput.ActuationReleases.Add(new Contract.MappingsLib.AnalogActuationReleasePoint { Level = level, State = 1, Value = value });
            }
            return new Contract.MappingsLib.Mapping
            {
                HIDInput = usage,
                PageInput = KeyboardPage,
                MouseInput = (ushort)usage,
                KeyInputAnalog = keyInput,
                MappingGroup = Contract.MappingsLib.MappingGroup.Key,
                IsDefault = true,
                IsHyperShift = isHyperShift,
                ActuationMappingList = { new Contract.MappingsLib.Mapping { MappingGroup = Contract.MappingsLib.MappingGroup.Key, IsDefault = true, IsHyperShift = isHyperShift, Level = 1 } }
            };
        }

        /// <summary>A copy that shares no mapping, group or list with the given one; the profiles and lightpacks it names stay shared.</summary>
        private static T DeepCopy<T>(T source)
        {
            if (source is System.Collections.IList list)
            {
                var listCopy = (System.Collections.IList)Activator.CreateInstance(list.GetType());
                foreach (var item in list) listCopy.Add(DeepCopy(item));
                return (T)listCopy;
            }
            if (source == null || source.GetType().IsValueType || source.GetType().Namespace != typeof(Contract.MappingsLib.Mapping).Namespace) return source;
            object copy = Activator.CreateInstance(source.GetType());
            foreach (var property in source.GetType().GetProperties().Where(p => p.CanWrite))
            {
                property.SetValue(copy, DeepCopy(property.GetValue(source)));
            }
            return (T)copy;
        }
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

    /// <summary>What a keymap assignment does; _Switch is another name of KeymapActivation.</summary>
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
        _Switch = KeymapActivation
    }

    /// <summary>The action of a profile or keymap switch; the names on the last lines are other names of members above.</summary>
    public enum InterDevice_ProfileNavigationAssignment
    {
        /// <summary>No action chosen.</summary>
        None = -1,
        Assignment_DeviceSpecificKeyMap,
        Assignment_DeviceSpecificProfile,
        Assignment_Same,
        Assignment_SameKeyMap,
        Cycle_KeyMapping_Loop,
        Cycle_KeyMapping_Next,
        Cycle_KeyMapping_Previous,
        Cycle_KeyMapping_Reverse,
        Cycle_Profile,
        Cycle_Profile_Reverse,
        Mute,
        Next_Profile,
        PlayPause,
        Previous_Profile,
        Specific_Profile,
        SwitchKeymap_First,
        SwitchKeymap_Last,
        SwitchProfile_First,
        SwitchProfile_Last,
        Switch_KeyMapping,
        VolumeDown,
        VolumeUp,
        Switch_Profile = Specific_Profile, SwitchProfile = Specific_Profile, Cycle_Next = Next_Profile, Nextprofile = Next_Profile, Cycle_Previous = Previous_Profile, Previousprofile = Previous_Profile,
        Cycle_Loop = Cycle_Profile, DirectionalUp = Cycle_Profile, Cycle_Reverse = Cycle_Profile_Reverse, DirectionalDown = Cycle_Profile_Reverse,
        Default = None,
        SwitchProfile_ByName = Specific_Profile, Assignment_SwitchProfile = Specific_Profile, SwitchProfile_Next = Next_Profile, Assignment_NextProfile = Next_Profile, SwitchProfile_Previous = Previous_Profile, Assignment_PreviousProfile = Previous_Profile,
        Key_Mapping = Switch_KeyMapping, SwitchKeymap = Switch_KeyMapping, SwitchKeymap_ByName = Switch_KeyMapping, Assignment_SwitchKeyMap = Switch_KeyMapping,
        Next_Key_Mapping = Cycle_KeyMapping_Next, SwitchKeymap_Next = Cycle_KeyMapping_Next, Assignment_NextKeyMap = Cycle_KeyMapping_Next,
        Previous_Key_Mapping = Cycle_KeyMapping_Previous, SwitchKeymap_Previous = Cycle_KeyMapping_Previous, Assignment_PreviousKeyMap = Cycle_KeyMapping_Previous,
        Cycle_Key_Mapping = Cycle_KeyMapping_Loop, Cycle_Key_Mapping_Reverse = Cycle_KeyMapping_Reverse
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

        /// <summary>Sets a property's field and reports the change.</summary>
        protected void SetValue<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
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
        /// <summary>The other devices plugged in, each one an inter-device target that can be chosen.</summary>
        public static List<Ixtelin.Synapse3.Model.ConnectedDevice> GetConnectedDevices()
        {
            return ApplicationSetting.GetApplicationSettingInstance().PlugedDevices.Select(device => new Ixtelin.Synapse3.Model.ConnectedDevice { Device = device, Enabled = true }).ToList();
        }
    }

    /// <summary>The service's macro store: one recorded macro.</summary>
    public class MacroClient : IDisposable
    {
        private static readonly List<Contract.MacroLib.Macro> macros = new List<Contract.MacroLib.Macro>
        {
            new Contract.MacroLib.Macro { Guid = Guid.NewGuid(), Name = "Macro 1" }
        };

        public List<Contract.MacroLib.Macro> GetAllNameAndIdOnly() { return new List<Contract.MacroLib.Macro>(macros); }

        /// <summary>The macro with this id; null where the store holds none.</summary>
        public Contract.MacroLib.Macro Get(Guid macroId) { return macros.FirstOrDefault(m => m.Guid == macroId); }

        public void Dispose() { }
    }

    /// <summary>The names of the keyboard's keys, as Windows gives them.</summary>
    public class KeyboardKeysClient : IDisposable
    {
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Unicode)]
        private static extern int GetKeyNameText(int lParam, System.Text.StringBuilder lpString, int cchSize);

        /// <summary>The name of the key with this scan code (of its extended key when isExtended), in the system's keyboard layout.</summary>
        public string GetKeyName(ushort scancode, bool isExtended, uint layout)
        {
            var name = new System.Text.StringBuilder(64);
            GetKeyNameText(scancode << 16 | (isExtended ? 1 << 24 : 0), name, name.Capacity);
            return name.ToString();
        }

        public void Dispose() { }
    }

    /// <summary>The service's default mappings of the device: the ones its mapping store starts with.</summary>
    public class DefaultMappingClient : IDisposable
    {
        public Task<Contract.DefaultMappingsLib.DefaultMappings> GetByDeviceHandle(long handle) { return Task.FromResult(new Contract.DefaultMappingsLib.DefaultMappings { MappingList = MappingClient.DeviceDefaults() }); }

        public void Dispose() { }
    }

    public class MappingStateClient : IDisposable
    {
        public bool Set(Contract.MappingStateLib.MappingState mappingState) { return true; }

        public void Dispose() { }
    }

    public static class ButtonAssignmentHelper
    {
        /// <summary>Whether the key is one of the given keys.</summary>
        public static bool IsDKMKeys(Ixtelin.Synapse3.Model.ButtonModel buttonModel, List<string> keys) { return keys.Contains(buttonModel.ButtonKey); }
    }

    /// <summary>An editor of one assignment function.</summary>
    public interface BtnAssignmentScreenInterface
    {
    }
}
