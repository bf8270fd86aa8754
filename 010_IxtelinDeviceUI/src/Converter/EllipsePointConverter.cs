/*
 * Turns a point string into one coordinate for a WPF binding. The bound value's text is parsed as
 * a System.Drawing.Point, and the parameter picks X or Y, each reduced by 8.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using WPF = System.Windows;

namespace Ixtelin.Device.UI.Converter
{
    public class EllipsePointConverter : System.Windows.Data.IValueConverter
    {
        private System.Drawing.PointConverter converter = new System.Drawing.PointConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            System.Drawing.Point res = (System.Drawing.Point)converter.ConvertFromString(value.ToString());
            // Any parameter other than "left" yields Y; a point (20, 30) gives 12 for "left", else
            // 22.
            return (string)parameter == "left" ? res.X - 8 : res.Y - 8;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
