// Stand-in for the configurator host: the device view model of the customize screen.
using System.Windows;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ViewModel
{
    public class MayaMiniAnalogVM
    {
        public MayaMiniAnalogVM(UIElement busyAnimation, UserControl owner, UIElement memoryIcon)
        {
        }
    }
}
