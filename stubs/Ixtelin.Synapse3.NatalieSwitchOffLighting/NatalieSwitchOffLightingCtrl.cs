// Stand-in for the configurator host: its switch-off lighting control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.NatalieSwitchOffLighting
{
    public class NatalieSwitchOffLightingCtrl : UserControl
    {
        public void OnLoad() { }
    }
}
