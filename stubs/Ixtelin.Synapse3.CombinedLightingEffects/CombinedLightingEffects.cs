// Stand-in for the configurator host: its lighting effects view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CombinedLightingEffects
{
    public class CombinedLightingEffects : UserControl
    {
        public void OnLoad() { }
    }
}
