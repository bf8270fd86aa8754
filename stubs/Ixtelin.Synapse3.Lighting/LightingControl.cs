// Stand-in for the configurator host: its lighting control.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Lighting
{
    public class LightingControl : UserControl
    {
        public Contract.Common.Profile GetSetProfile { get; set; }

        public void SetAndLoadDevice(Contract.Common.Device device) { }

        public Task OnLoad() { return Task.CompletedTask; }

        public void Unload() { }
    }
}
