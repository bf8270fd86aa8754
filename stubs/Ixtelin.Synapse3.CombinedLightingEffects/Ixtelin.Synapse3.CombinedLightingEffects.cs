// Stand-in for the configurator host: its lighting-effects control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CombinedLightingEffects
{
    public class CombinedLightingEffects : UserControl
    {
        public void OnLoad() { }

        public void Unload() { }

        public void UtilityFunctions_LanguageChanged() { }
    }
}
