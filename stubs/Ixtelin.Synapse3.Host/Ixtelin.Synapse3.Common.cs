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
        public List<DeviceLED> LEDs { get; set; } = new List<DeviceLED>();
    }

    /// <summary>One LED of a device by row and column, with its effect and state.</summary>
    public class DeviceLED
    {
        public DeviceLED(int row, int column, object effect)
        {
            Row = row;
            Column = column;
            Effect = effect;
        }

        public DeviceLED(int row, int column, object effect, bool isSelected, bool isMapped) : this(row, column, effect)
        {
            IsSelected = isSelected;
            IsMapped = isMapped;
        }

        public int Row { get; set; }

        public int Column { get; set; }

        public object Effect { get; set; }

        public bool IsSelected { get; set; }

        public bool IsMapped { get; set; }
    }

    /// <summary>Regions named in quick-select presets.</summary>
    public enum MouseRegionsTypes
    {
        LOGO,
        WholeBoard
    }

    /// <summary>The strips of a Chroma box, by port.</summary>
    public enum LEDStripTypes
    {
        LEDStrip_0,
        LEDStrip_1,
        LEDStrip_2,
        LEDStrip_3,
        LEDStrip_4,
        LEDStrip_5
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

        /// <summary>A new DeviceInfo with the device's ids and no LEDs yet.</summary>
        public static DeviceInfo ConvertToDeviceInfo(this Contract.Common.Device device)
        {
            return new DeviceInfo
            {
                Name = device.Name,
                Product_ID = device.Product_ID,
                Edition_ID = device.Edition_ID,
                Type = device.Type,
                Handle = device.Handle,
                RegionId = device.RegionId
            };
        }

        /// <summary>Every element of type T below parent in the visual tree, depth first.</summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                yield break;
            }
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                {
                    yield return found;
                }
                foreach (T below in FindVisualChildren<T>(child))
                {
                    yield return below;
                }
            }
        }

        /// <summary>The first element below parent in the visual tree whose Name is childName, or null.</summary>
        public static DependencyObject FindChild(DependencyObject parent, string childName)
        {
            return FindChild<FrameworkElement>(parent, childName);
        }

        /// <summary>The first T below parent in the visual tree whose Name is childName, or null.</summary>
        public static T FindChild<T>(this DependencyObject parent, string childName) where T : DependencyObject
        {
            foreach (T child in FindVisualChildren<T>(parent))
            {
                if ((child as FrameworkElement)?.Name == childName)
                {
                    return child;
                }
            }
            return null;
        }

        public static Color ConvertStringToColor(string color)
        {
            return (Color)ColorConverter.ConvertFromString(color);
        }

        /// <summary>The text shown for an enum value.</summary>
        public static string GetLocalizedValue(this Enum value)
        {
            return value.ToString();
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
