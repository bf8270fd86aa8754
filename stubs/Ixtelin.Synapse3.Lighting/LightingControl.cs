// Stand-in for the configurator host: its lighting view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Lighting
{
    public class LightingControl : UserControl
    {
        public void OnLoad() { }
    }
}
