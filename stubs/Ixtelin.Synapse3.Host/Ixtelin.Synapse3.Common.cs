// Stand-in for the configurator host: its shared settings, helpers and navigation history.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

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

        public static Color ConvertStringToColor(this string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }

        /// <summary>The display text of a region or type name; the stand-in has no translations.</summary>
        public static string GetLocalizedValue(this Enum value)
        {
            return value.ToString();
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

        /// <summary>The first element below parent in the visual tree whose Name is childName, or null.</summary>
        public static DependencyObject FindChild(DependencyObject parent, string childName)
        {
            return FindChild<FrameworkElement>(parent, childName);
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
}
