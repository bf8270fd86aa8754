// Stand-in for the configurator host: its basic lighting effects control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.BTEffects
{
    public class Effects : UserControl
    {
        public void OnLoad() { }

        public void Unload() { }
    }
}
