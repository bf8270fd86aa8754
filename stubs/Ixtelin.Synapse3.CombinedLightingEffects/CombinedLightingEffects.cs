// Stand-in for the configurator host: its combined lighting effects control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CombinedLightingEffects
{
    public class CombinedLightingEffects : UserControl
    {
        public void OnLoad() { }
    }
}
