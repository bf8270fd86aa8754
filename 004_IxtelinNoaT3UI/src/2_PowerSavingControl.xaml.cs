/*
 * Drives the help tooltip for a user control: hovering over helpBtn or releasing a mouse button on
 * it opens HelpBtnTooltip to the right of the button, and moving the pointer off the button closes
 * it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Ixtelin.NoaT3.UI
{
    /// <summary>
    /// Interaction logic for PowerSavingControl.xaml
    /// </summary>
    public partial class PowerSavingControl : UserControl
    {
        public PowerSavingControl()
        {
            InitializeComponent();
        }
        private void helpBtn_MouseEnter(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Right;
        }
        private void helpBtn_MouseLeave(object sender, MouseEventArgs e)
        {
            HelpBtnTooltip.IsOpen = false;
        }

        /// <summary>
        /// Repeats the hover logic, so a button release also shows the tooltip with the same target
        /// and placement.
        /// </summary>
        private void helpBtn_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            HelpBtnTooltip.IsOpen = true;
            HelpBtnTooltip.PlacementTarget = helpBtn;
            HelpBtnTooltip.Placement = PlacementMode.Right;
        }
    }
}
