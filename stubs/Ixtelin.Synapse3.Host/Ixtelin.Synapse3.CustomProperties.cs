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
        public static bool GetIsSelected(DependencyObject element) { return (bool)element.GetValue(IsSelectedProperty); }
        public static void SetIsSelected(DependencyObject element, bool value) { element.SetValue(IsSelectedProperty, value); }

        public static readonly DependencyProperty IsMapped = DependencyProperty.RegisterAttached("IsMapped", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
        public static bool GetIsMapped(DependencyObject element) { return (bool)element.GetValue(IsMapped); }
        public static void SetIsMapped(DependencyObject element, bool value) { element.SetValue(IsMapped, value); }

        public static readonly DependencyProperty CurrentEffect = DependencyProperty.RegisterAttached("CurrentEffect", typeof(object), typeof(LED), new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.None));
        public static object GetCurrentEffect(DependencyObject element) { return (object)element.GetValue(CurrentEffect); }
        public static void SetCurrentEffect(DependencyObject element, object value) { element.SetValue(CurrentEffect, value); }

        public static readonly DependencyProperty DefaultLEDMask = DependencyProperty.RegisterAttached("DefaultLEDMask", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
        public static bool GetDefaultLEDMask(DependencyObject element) { return (bool)element.GetValue(DefaultLEDMask); }
        public static void SetDefaultLEDMask(DependencyObject element, bool value) { element.SetValue(DefaultLEDMask, value); }

        public static readonly DependencyProperty IsPartofSelection = DependencyProperty.RegisterAttached("IsPartofSelection", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
        public static bool GetIsPartofSelection(DependencyObject element) { return (bool)element.GetValue(IsPartofSelection); }
        public static void SetIsPartofSelection(DependencyObject element, bool value) { element.SetValue(IsPartofSelection, value); }

        public static readonly DependencyProperty CTRl_Selected = DependencyProperty.RegisterAttached("CTRl_Selected", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
        public static bool GetCTRl_Selected(DependencyObject element) { return (bool)element.GetValue(CTRl_Selected); }
        public static void SetCTRl_Selected(DependencyObject element, bool value) { element.SetValue(CTRl_Selected, value); }

        public static readonly DependencyProperty IsControlPressed = DependencyProperty.RegisterAttached("IsControlPressed", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
        public static bool GetIsControlPressed(DependencyObject element) { return (bool)element.GetValue(IsControlPressed); }
        public static void SetIsControlPressed(DependencyObject element, bool value) { element.SetValue(IsControlPressed, value); }

        public static readonly DependencyProperty ProductId = DependencyProperty.RegisterAttached("ProductId", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetProductId(DependencyObject element) { return (object)element.GetValue(ProductId); }
        public static void SetProductId(DependencyObject element, object value) { element.SetValue(ProductId, value); }

        public static readonly DependencyProperty EditionID = DependencyProperty.RegisterAttached("EditionID", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetEditionID(DependencyObject element) { return (object)element.GetValue(EditionID); }
        public static void SetEditionID(DependencyObject element, object value) { element.SetValue(EditionID, value); }

        public static readonly DependencyProperty ProductType = DependencyProperty.RegisterAttached("ProductType", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetProductType(DependencyObject element) { return (object)element.GetValue(ProductType); }
        public static void SetProductType(DependencyObject element, object value) { element.SetValue(ProductType, value); }

        public static readonly DependencyProperty ProductName = DependencyProperty.RegisterAttached("ProductName", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetProductName(DependencyObject element) { return (object)element.GetValue(ProductName); }
        public static void SetProductName(DependencyObject element, object value) { element.SetValue(ProductName, value); }

        public static readonly DependencyProperty ProductHandle = DependencyProperty.RegisterAttached("ProductHandle", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetProductHandle(DependencyObject element) { return (object)element.GetValue(ProductHandle); }
        public static void SetProductHandle(DependencyObject element, object value) { element.SetValue(ProductHandle, value); }

        public static readonly DependencyProperty ChromaRegionId = DependencyProperty.RegisterAttached("ChromaRegionId", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetChromaRegionId(DependencyObject element) { return (object)element.GetValue(ChromaRegionId); }
        public static void SetChromaRegionId(DependencyObject element, object value) { element.SetValue(ChromaRegionId, value); }

        public static readonly DependencyProperty StripNumber = DependencyProperty.RegisterAttached("StripNumber", typeof(object), typeof(LED), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));
        public static object GetStripNumber(DependencyObject element) { return (object)element.GetValue(StripNumber); }
        public static void SetStripNumber(DependencyObject element, object value) { element.SetValue(StripNumber, value); }

        public static readonly DependencyProperty IsParentCanvas = DependencyProperty.RegisterAttached("IsParentCanvas", typeof(bool), typeof(LED), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.None));
        public static bool GetIsParentCanvas(DependencyObject element) { return (bool)element.GetValue(IsParentCanvas); }
        public static void SetIsParentCanvas(DependencyObject element, bool value) { element.SetValue(IsParentCanvas, value); }

        public static readonly DependencyProperty LEDCount = DependencyProperty.RegisterAttached("LEDCount", typeof(int), typeof(LED), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.None));
        public static int GetLEDCount(DependencyObject element) { return (int)element.GetValue(LEDCount); }
        public static void SetLEDCount(DependencyObject element, int value) { element.SetValue(LEDCount, value); }
    }
}
