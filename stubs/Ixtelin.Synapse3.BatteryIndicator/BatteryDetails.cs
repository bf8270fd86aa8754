// Stand-in for the configurator host: its battery indicator.
using System.Threading.Tasks;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.BatteryIndicator
{
    public class BatteryDetails : UserControl
    {
        public Task LoadBattery() { return Task.CompletedTask; }
    }
}
