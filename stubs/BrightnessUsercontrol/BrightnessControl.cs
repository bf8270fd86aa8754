// Stand-in for the configurator host: its brightness control.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace BrightnessUsercontrol
{
    public class BrightnessControl : UserControl
    {
        public Contract.Common.Profile GetSetProfile { get; set; }

        public void SetAndLoadDevice(Contract.Common.Device device) { }

        public Task OnLoad() { return Task.CompletedTask; }

        public void Unload() { }
    }
}
