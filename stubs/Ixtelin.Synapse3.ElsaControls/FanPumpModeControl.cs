// Stand-in for the configurator host: its fan and pump mode curve view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ElsaControls
{
    public class FanPumpModeControl : UserControl
    {
    }
}
