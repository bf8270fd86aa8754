// Stand-in for the configurator host: its brightness control.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ZeroBrightnessControl
{
    public class ZeroBrightnessControl : UserControl
    {
        public Task OnLoad() { return Task.CompletedTask; }
    }
}
