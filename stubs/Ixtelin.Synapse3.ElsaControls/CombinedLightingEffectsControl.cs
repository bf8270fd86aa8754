// Stand-in for the configurator host: its lighting effects view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ElsaControls
{
    public class CombinedLightingEffectsControl : UserControl
    {
        public void OnLoad() { }

        public void Unload() { }
    }
}
