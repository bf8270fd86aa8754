// Stand-in for the configurator host: its lighting control.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Lighting
{
    public class LightingControl : UserControl
    {
        public Task OnLoad() { return Task.CompletedTask; }

        public void Unload() { }
    }
}
