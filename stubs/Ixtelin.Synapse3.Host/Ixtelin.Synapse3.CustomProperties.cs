// Stand-in for the configurator host: the attached properties that mark and track the LEDs of a device drawing.
using System.Windows;

namespace Ixtelin.Synapse3.CustomProperties
{
    /// <summary>
    /// LED state carried on the paths of a device drawing. TagNumber -1 (the default) marks a path that is no LED.
    /// The product values are inherited, so a device view's drawing reads what is set on the view.
    /// </summary>
    public static class LED
    {
        public static readonly DependencyProperty IsLEDProperty = DependencyProperty.RegisterAttached("IsLED", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
        public static bool GetIsLED(DependencyObject element) { return (bool)element.GetValue(IsLEDProperty); }
        public static void SetIsLED(DependencyObject element, bool value) { element.SetValue(IsLEDProperty, value); }

        public static readonly DependencyProperty TagNumber = DependencyProperty.RegisterAttached("TagNumber", typeof(int), typeof(LED), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.None));
        public static int GetTagNumber(DependencyObject element) { return (int)element.GetValue(TagNumber); }
        public static void SetTagNumber(DependencyObject element, int value) { element.SetValue(TagNumber, value); }

        public static readonly DependencyProperty Row = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(LED), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.None));
        public static int GetRow(DependencyObject element) { return (int)element.GetValue(Row); }
        public static void SetRow(DependencyObject element, int value) { element.SetValue(Row, value); }

        public static readonly DependencyProperty Column = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(LED), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.None));
        public static int GetColumn(DependencyObject element) { return (int)element.GetValue(Column); }
        public static void SetColumn(DependencyObject element, int value) { element.SetValue(Column, value); }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty IsMapped = DependencyProperty.RegisterAttached("IsMapped", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty CurrentEffect = DependencyProperty.RegisterAttached("CurrentEffect", typeof(object), typeof(LED), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty DefaultLEDMask = DependencyProperty.RegisterAttached("DefaultLEDMask", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty IsPartofSelection = DependencyProperty.RegisterAttached("IsPartofSelection", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty CTRl_Selected = DependencyProperty.RegisterAttached("CTRl_Selected", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty IsControlPressed = DependencyProperty.RegisterAttached("IsControlPressed", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty ProductId = DependencyProperty.RegisterAttached("ProductId", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty EditionID = DependencyProperty.RegisterAttached("EditionID", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ProductType = DependencyProperty.RegisterAttached("ProductType", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ProductName = DependencyProperty.RegisterAttached("ProductName", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ProductHandle = DependencyProperty.RegisterAttached("ProductHandle", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty ChromaRegionId = DependencyProperty.RegisterAttached("ChromaRegionId", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty StripNumber = DependencyProperty.RegisterAttached("StripNumber", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        public static readonly DependencyProperty IsParentCanvas = DependencyProperty.RegisterAttached("IsParentCanvas", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));

        public static readonly DependencyProperty LEDCount = DependencyProperty.RegisterAttached("LEDCount", typeof(int), typeof(LED), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.None));
    }
}
