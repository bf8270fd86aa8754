// Stand-in for the configurator host: its hardware monitor view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ElsaControls
{
    public class HardwareMonitorControl : UserControl
    {
    }
}
