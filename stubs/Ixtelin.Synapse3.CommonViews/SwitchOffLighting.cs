// Stand-in for the configurator host: its switch-off lighting control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.SwitchOffLighting
{
    public class SwitchOffLighting : UserControl
    {
    }
}
