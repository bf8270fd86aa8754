// Stand-in for the configurator host: its dim lighting control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.DimLightingControl
{
    public class DimLightingControl : UserControl
    {
    }
}
