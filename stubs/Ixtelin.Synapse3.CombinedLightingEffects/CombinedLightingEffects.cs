// Stand-in for the configurator host: its combined lighting effects control.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CombinedLightingEffects
{
    public class CombinedLightingEffects : UserControl
    {
        public Task OnLoad() { return Task.CompletedTask; }

        public void Unload() { }

        public void UtilityFunctions_LanguageChanged() { }
    }
}
