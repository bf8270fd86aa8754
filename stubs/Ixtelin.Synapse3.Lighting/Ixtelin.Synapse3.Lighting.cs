// Stand-in for the configurator host: its lighting control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Lighting
{
    public class LightingControl : UserControl
    {
    }
}
