// Stand-in for the configurator host: its lighting-effects control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CombinedLightingEffects
{
    public class CombinedLightingEffects : UserControl
    {
    }
}
