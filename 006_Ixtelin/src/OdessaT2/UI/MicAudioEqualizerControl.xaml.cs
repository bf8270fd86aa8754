/*
 * An equalizer user control with two string dependency properties, MinCustomRange and
 * MaxCustomRange. Their change callbacks copy each new value into the MinCustomRangeTxt and
 * MaxCustomRangeTxt elements. A help popup opens to the right of helpBtn1 on hover or mouse
 * release and closes when the mouse leaves.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Ixtelin.OdessaT2.UI
{
    public partial class MicAudioEqualizerControl : UserControl
    {
        /// <summary>
        /// No default value is given, so the default is null. The callback runs each time the value
        /// changes and passes the new value to the text element.
        /// </summary>
        public static readonly DependencyProperty MinCustomRangeProperty = DependencyProperty.Register("MinCustomRange", typeof(string), typeof(MicAudioEqualizerControl), new PropertyMetadata(new PropertyChangedCallback(MinCustomRange_Changed)));

        public static readonly DependencyProperty MaxCustomRangeProperty = DependencyProperty.Register("MaxCustomRange", typeof(string), typeof(MicAudioEqualizerControl), new PropertyMetadata(new PropertyChangedCallback(MaxCustomRange_Changed)));

        public MicAudioEqualizerControl()
        {
            InitializeComponent();
        }

        public string MinCustomRange
        {
            get { return (string)GetValue(MinCustomRangeProperty); }
            set { SetValue(MinCustomRangeProperty, value); }
        }

        private static void MinCustomRange_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MicAudioEqualizerControl control = d as MicAudioEqualizerControl;
            if (control != null)
            {
                // Convert.ToString returns an empty string for null, so clearing the property
                // blanks the text instead of throwing.
                control.MinCustomRangeTxt.Text = Convert.ToString(e.NewValue);
            }
        }

        public string MaxCustomRange
        {
            get { return (string)GetValue(MaxCustomRangeProperty); }
            set { SetValue(MaxCustomRangeProperty, value); }
        }

        private static void MaxCustomRange_Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            MicAudioEqualizerControl control = d as MicAudioEqualizerControl;
            if (control != null)
            {
                control.MaxCustomRangeTxt.Text = Convert.ToString(e.NewValue);
            }
        }

        /// <summary>
        /// Opens the popup anchored to helpBtn1 and placed to its right.
        /// </summary>
        private void helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip1.IsOpen = true;
            HelpBtnTooltip1.PlacementTarget = helpBtn1;
            HelpBtnTooltip1.Placement = PlacementMode.Right;
        }

        private void helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip1.IsOpen = false;
        }

        /// <summary>
        /// Repeats the MouseEnter opening, so the popup also shows on a mouse release and not only
        /// on hover.
        /// </summary>
        private void helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HelpBtnTooltip1.IsOpen = true;
            HelpBtnTooltip1.PlacementTarget = helpBtn1;
            HelpBtnTooltip1.Placement = PlacementMode.Right;
        }
    }
}
