/*
 * Code-behind for a fan-curve control that only loads its XAML layout and adds no behavior.
 */
using Ixtelin.Synapse3.Common;
using System.Diagnostics.Eventing.Reader;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace Ixtelin.Device.UI
{
    /// <summary>
    /// Interaction logic for FanCurveUserControl.xaml
    /// </summary>
    public partial class FanCurveUserControl : UserControl
    {
        public FanCurveUserControl()
        {
            InitializeComponent();
        }

    }
}
