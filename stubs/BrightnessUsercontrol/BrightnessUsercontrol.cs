// Stand-in for the configurator host: its brightness control.
using System.Windows.Controls;

namespace BrightnessUsercontrol
{
    public class BrightnessControl : UserControl
    {
        public Contract.Common.Profile GetSetProfile { get; set; }

        public void SetAndLoadDevice(Contract.Common.Device device) { }

        public void OnLoad() { }

        public void Unload() { }
    }
}
