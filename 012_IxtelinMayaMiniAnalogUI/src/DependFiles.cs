/*
 * Holds small helpers for the device's configuration screens: a pair of save and cancel flags, a
 * fixed set of key names disabled under Hypershift, a per-layout table that swaps a key's default
 * and secondary assignment, and two WPF converters that shrink a bound height. The static getter
 * classes are the entry points that hand out the interface implementations. The layout getter
 * returns null for any layout id other than 7, and the layout table returns null for any key it
 * does not hold, so callers must handle null at both steps. Both converters convert one way only;
 * ConvertBack returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixtelin.Synapse3.Common;
using System.Windows.Data;
using System.Windows.Controls;
using System.Globalization;
using Microsoft.Synapse.Common.Resources;
using Ixtelin.Synapse3.ConfiguratorCommon;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Diagnostics;
using Ixtelin.Synapse3.WebService.Common;

namespace Ixtelin.MayaMiniAnalog.UI
{
    class SaveButtonStatus
    {
        public bool SaveEnabled { get; internal set; }
        public bool AssignmentCancelEnabled { get; internal set; }
    }

    /// <summary>
    /// The getter builds a new list on each read, so a caller can change the list it gets without
    /// affecting later reads.
    /// </summary>
    public class KeyDisabledOnHypershiftMayaMiniAnalog : IKeyDisabledOnHypershift
    {
        public List<string> KeyDisabledOnHypershift
        {
            get
            {
                return new List<string>() {
                    "Key_Menu",
                    "PAUSE",
                    "PRT_SC",
                    "SCR_LK"
                };
            }
        }
    }

    public class KeyDisabledOnHypershiftGetter
    {
        /// <summary>
        /// Returns a new Hypershift key list provider on each call.
        /// </summary>
        public static IKeyDisabledOnHypershift GetKeyDisabledOnHypershiftInstance(uint productId)
        {
            return new KeyDisabledOnHypershiftMayaMiniAnalog();
        }
    }

    public class ButtonAssignment
    {
        public string ButtonKey { get; set; }
        public string DefaultValue { get; set; }
        public string SecondaryAssignmentValue { get; set; }
    }

    /// <summary>
    /// Maps a single button key to its alternative assignment under this layout; the key is fixed
    /// when the object is built and looked up on each property read.
    /// </summary>
    public class DifferentKeysPerLayoutNordic : IDifferentKeysPerLayout
    {
        string _buttonKey;
        
        /// <summary>
        /// The only entry maps ESC to a default of "`~" and a secondary assignment of "ESC".
        /// </summary>
        List<ButtonAssignment> _differentKeysPerLayout = new List<ButtonAssignment>()
        {
            new ButtonAssignment()
            {
                ButtonKey = "ESC",
                DefaultValue = "`~",
                SecondaryAssignmentValue = "ESC"
            }
        };
        
        public DifferentKeysPerLayoutNordic(string buttonKey)
        {
            _buttonKey = buttonKey;
        }
        /// <summary>
        /// Returns the table entry whose ButtonKey matches the key given to the constructor, or
        /// null when no entry matches.
        /// </summary>
        public ButtonAssignment GetButtonAssignment
        {
            get
            {
                if (_differentKeysPerLayout.Any(k => string.Equals(k.ButtonKey, _buttonKey, StringComparison.InvariantCultureIgnoreCase)))
                {
                    return _differentKeysPerLayout.FirstOrDefault(k => k.ButtonKey == _buttonKey);
                }
                else
                {
                    return null;
                }
            }
        }
    }

    public class DifferentKeysPerLayoutGetter
    {
        public static IDifferentKeysPerLayout GetDifferentKeysPerLayout(uint layoutId, string buttonKey)
        {
            // Only layout id 7 has a remapping table; any other id gives null.
            if (layoutId == 7)
            {
                return new DifferentKeysPerLayoutNordic(buttonKey);
            }
            return null;
        }
    }

    public class HeightAdjusterConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // Needs both a bound value and a StackPanel parameter; anything else yields 0.
            if ((value != null) && (parameter != null) && (parameter is StackPanel))
            {
                // Subtracts the panel's height less 13 from the value: a value of 400 with a panel
                // ActualHeight of 113 gives 400 - (113 - 13) = 300.
                return double.Parse(value.ToString()) - ((parameter as StackPanel).ActualHeight - 13);
            }
            return 0;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }

    public class HeightAdjusterScrollConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // A null value yields 0.
            if (value != null)
            {
                // Takes a fixed 28 off the value, so 300 becomes 272.
                return double.Parse(value.ToString()) - 28;
            }
            return 0;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }


}
