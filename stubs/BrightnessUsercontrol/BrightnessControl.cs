// Stand-in for the configurator host: its brightness control.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace BrightnessUsercontrol
{
    public class BrightnessControl : UserControl
    {
        public Task OnLoad() { return Task.CompletedTask; }

        public void Unload() { }
    }
}
