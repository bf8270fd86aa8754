// Stand-in for the configurator host: the attached properties Chroma Studio views keep on LED shapes and devices.
using System.Windows;

namespace Ixtelin.Synapse3.CustomProperties
{
    /// <summary>
    /// What a shape or device view carries for Chroma Studio. A shape whose TagNumber stays -1 is
    /// decoration; an LED is a fill shape and an IsLED shape with the same TagNumber, Row and Column.
    /// </summary>
    public static class LED
    {
        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty CurrentEffect = DependencyProperty.RegisterAttached("CurrentEffect", typeof(object), typeof(LED), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty IsMapped = DependencyProperty.RegisterAttached("IsMapped", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty TagNumber = DependencyProperty.RegisterAttached("TagNumber", typeof(int), typeof(LED), new PropertyMetadata(-1));
        public static readonly DependencyProperty IsLEDProperty = DependencyProperty.RegisterAttached("IsLED", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty Row = DependencyProperty.RegisterAttached("Row", typeof(int), typeof(LED), new PropertyMetadata(0));
        public static readonly DependencyProperty Column = DependencyProperty.RegisterAttached("Column", typeof(int), typeof(LED), new PropertyMetadata(0));
        public static readonly DependencyProperty CTRl_Selected = DependencyProperty.RegisterAttached("CTRl_Selected", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty IsPartofSelection = DependencyProperty.RegisterAttached("IsPartofSelection", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty IsParentCanvas = DependencyProperty.RegisterAttached("IsParentCanvas", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty DefaultLEDMask = DependencyProperty.RegisterAttached("DefaultLEDMask", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty IsControlPressed = DependencyProperty.RegisterAttached("IsControlPressed", typeof(bool), typeof(LED), new PropertyMetadata(false));
        public static readonly DependencyProperty ProductId = DependencyProperty.RegisterAttached("ProductId", typeof(uint), typeof(LED), new PropertyMetadata(0u));
        public static readonly DependencyProperty EditionID = DependencyProperty.RegisterAttached("EditionID", typeof(uint), typeof(LED), new PropertyMetadata(0u));
        public static readonly DependencyProperty ProductType = DependencyProperty.RegisterAttached("ProductType", typeof(uint), typeof(LED), new PropertyMetadata(0u));
        public static readonly DependencyProperty ProductName = DependencyProperty.RegisterAttached("ProductName", typeof(string), typeof(LED), new PropertyMetadata(null));
        public static readonly DependencyProperty ProductHandle = DependencyProperty.RegisterAttached("ProductHandle", typeof(long), typeof(LED), new PropertyMetadata(0L));
        public static readonly DependencyProperty ChromaRegionId = DependencyProperty.RegisterAttached("ChromaRegionId", typeof(uint), typeof(LED), new PropertyMetadata(0u));
        public static readonly DependencyProperty LEDCount = DependencyProperty.RegisterAttached("LEDCount", typeof(int), typeof(LED), new PropertyMetadata(0));
        public static readonly DependencyProperty StripNumber = DependencyProperty.RegisterAttached("StripNumber", typeof(int), typeof(LED), new PropertyMetadata(0));

        public static int GetTagNumber(DependencyObject element) { return (int)element.GetValue(TagNumber); }

        public static void SetTagNumber(DependencyObject element, int value) { element.SetValue(TagNumber, value); }

        public static bool GetIsLED(DependencyObject element) { return (bool)element.GetValue(IsLEDProperty); }

        public static void SetIsLED(DependencyObject element, bool value) { element.SetValue(IsLEDProperty, value); }
    }
}
