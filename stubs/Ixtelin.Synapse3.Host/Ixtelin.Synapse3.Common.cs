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

        public static T FindElementByName<T>(this DependencyObject parent, string name) where T : FrameworkElement, new()
        {
            if (parent == null) return null;
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                var found = child is T element && element.Name == name ? element : FindElementByName<T>(child, name);
                if (found != null) return found;
            }
            return null;
        }

        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; parent != null && i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found) yield return found;
                foreach (var descendant in FindVisualChildren<T>(child)) yield return descendant;
            }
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
}
