// Stand-in for the configurator host: its shared settings, helpers and navigation history.
using System;
using System.Collections.Generic;
using System.Linq;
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
    }

    public class DeviceInfo : Contract.Common.Device
    {
        public bool IsChromaEnabled { get; set; }
        public DeviceInfo() { }

        public DeviceInfo(DeviceInfo device)
        {
            Name = device.Name;
            Product_ID = device.Product_ID;
            Edition_ID = device.Edition_ID;
            RegionId = device.RegionId;
            Type = device.Type;
            Handle = device.Handle;
            Layout = device.Layout;
        }

        public List<DeviceLED> LEDs { get; set; } = new List<DeviceLED>();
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

        /// <summary>Finds a named element below parent; a new T where none is found.</summary>
        public static T FindElementByName<T>(this DependencyObject parent, string name) where T : FrameworkElement, new()
        {
            return (parent == null ? null : LogicalTreeHelper.FindLogicalNode(parent, name) as T) ?? new T();
        }

        public static DeviceInfo ConvertToDeviceInfo(this Contract.Common.Device device)
        {
            return new DeviceInfo(device.ConvertDevice()) { LEDs = new List<DeviceLED>() };
        }

        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) yield break;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found) yield return found;
                foreach (T descendant in FindVisualChildren<T>(child)) yield return descendant;
            }
        }

        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            foreach (T child in FindVisualChildren<T>(parent))
            {
                if ((child as FrameworkElement)?.Name == childName) return child;
            }
            return null;
        }

        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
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
        public static DependencyObject FindChild(DependencyObject parent, string name)
        {
            return FindElementByName<FrameworkElement>(parent, name);
        }

        public static void UpdateMappedKeyStyle(Border key, bool isDualMode, bool isMapped, bool isFocused, bool isDisabled, bool isDisableAltF4, bool isDisableAltTab, bool isInterDeviceNotConnected) { }

        public static void UpdateMappedKeyStyleForEUEnterKey(Path key, bool isDualMode, bool isMapped, bool isFocused, bool isDisabled, bool isDisableAltF4, bool isDisableAltTab, bool isInterDeviceNotConnected) { }

        /// <summary>Shows or hides the host's button assignment panel.</summary>
        public static void ShowHideButtonMapping(StackPanel panel, bool show, bool isButtonListVisible, bool isButtonActionVisible, object caller, int width)
        {
            if (panel != null) panel.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        public static void AddDeviceResources(Contract.Common.Device device) { }

        public static string GetInterDeviceTooltip(Contract.Common.Device device, bool isNotConnected) { return device?.Name; }

        public static Brush SetMouseButtonAssignmentColor(bool isDualMode, string assignmentValue, bool isInterDeviceNotConnected) { return SystemColors.ControlTextBrush; }
    }

    /// <summary>The text an enum member stands for.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public StringValueAttribute(string value) { Value = value; }

        public string Value { get; }
    }

    /// <summary>Turns a key's scan code into the text shown for it.</summary>
    public class KeyHelper
    {
        public string GetAssignmentText(ushort scanCode) { return scanCode.ToString(); }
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
        SensitivityStageUp, SensitivityStageDown, SensitivityStageTarget, SensitivityStageDirect
    }

    public enum HardwareKeyType { LeftClick, RightClick, Scroll, ScrollUp, ScrollDown, ThumbButtonForward, ThumbButtonBackward, DPIStageUp, DPICycle, DPIStageTarget, DPIStageDirect }

    public enum DisableAssignmentType { Disable }

    public enum HyperShiftAssignmentType { [StringValue("Ixtelin HyperShift")] IxtelinHyperShift }

    public enum AssignmentType { DefaultAssignment, Disable, IxtelinHyperShift, KeyboardFunction, LanchProgram, Macro, MouseAssignment, Multimedia, Profile, Sensitivity, Windows8Charms, WindowsShortcut }

    public enum SensitivityAssignmentType { SensitivityX, SensitivityY, SensitivityStageDown, SensitivityStageDownNoCycle, SensitivityStageUp, SensitivityStageUpNoCycle }

    public enum MouseAssignmentType { LeftClick, MiddleClick, RightClick, MouseButton4, MouseButton5, ScrollDown, ScrollUp, ClickNoCycle, RightClickNoCycle, DoubleClick }

    public enum Windows8CharmsAssignmentType { None, OpenCharmsBar, DeviceCharm, GameClipCommandCharm, ScreenCaptureCharm, GameBroadcastingCharm, SearchCharm, ShareCharm, ShowExtendedQuickLaunchCharmLeft, ShowExtendedQuickLaunchCharmRight, WindowsStartScreen, WindowsSwitcherLeft, WindowsSwitcherRight }

    public enum WindowsShortcutAssignmentType { None, TaskView, DisplaySwitcher, VoiceCapture, Settings, SearchWindows, OpenWindows, FileExplorer, All }

    public enum MultimediaAssignmentType { PlayPause, StopMedia, MuteVolume, NextTrack, PrevTrack, VolumeDown, VolumeUp, LaunchMedia, MediaApp, WebBrowser }

    public enum PlayBackOptionsEnum { UntilRelease, DontRepeat, RepeatX, RepeatUntilRelease, RepeatUnlimited }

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

    /// <summary>The service's profile store.</summary>
    public class ProfileControllerClient
    {
        public List<Contract.Common.Profile> GetProfilesByDeviceHandle(long handle) { return new List<Contract.Common.Profile>(); }

        public Contract.Common.Profile GetActiveProfileByDeviceHandle(long handle) { return new Contract.Common.Profile(); }

        public bool Set(Contract.Common.Profile profile) { return true; }
    }

    /// <summary>The service's lighting effects.</summary>
    public class LightingEffectsClient
    {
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
}
