/*
 * Code-behind for a fan control whose only logic drives a help tooltip. Hovering the help button
 * opens the tooltip to the button's right, and leaving the button closes it.
 */
using Ixtelin.Synapse3.Common;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Ixtelin.Device.UI
{
    /// <summary>
    /// Interaction logic for FanUserControl.xaml
    /// </summary>
    public partial class FanUserControl : UserControl
    {
        public FanUserControl()
        {
            InitializeComponent();
        }

        private void helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
        }

        /// <summary>
        /// Closes on leave whether the tooltip was opened by hover or by click.
        /// </summary>
        private void helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = false;
        }

        private void helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // Repeats the mouse-enter steps, so releasing a button over the help button opens the
            // tooltip again if it was closed meanwhile.
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = System.Windows.Controls.Primitives.PlacementMode.Right;
        }
    }
}
