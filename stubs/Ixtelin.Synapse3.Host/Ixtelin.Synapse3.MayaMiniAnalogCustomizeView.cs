// Stand-in for the configurator host: the device's customize (top) view.
namespace Ixtelin.Synapse3.MayaMiniAnalogCustomizeView
{
    public class MayaMiniAnalogCustomizeView : System.Windows.Controls.UserControl, Ixtelin.Synapse3.Configurator.Plugins.ICustomizeView
    {
        public void AssignmentBinding() { }
    }
}
