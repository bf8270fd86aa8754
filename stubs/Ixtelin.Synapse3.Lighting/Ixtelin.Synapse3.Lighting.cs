// Stand-in for the configurator host: its lighting control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.Lighting
{
    public class LightingControl : UserControl
    {
        public Contract.Common.Profile GetSetProfile { get; set; }

        public void SetAndLoadDevice(Contract.Common.Device device) { }

        public void OnLoad() { }

        public void Unload() { }
    }
}
