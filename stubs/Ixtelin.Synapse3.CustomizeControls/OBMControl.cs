// Stand-in for the configurator host: its on-board memory control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CustomizeControls.OBM
{
    public class OBMControl : UserControl
    {
    }
}
