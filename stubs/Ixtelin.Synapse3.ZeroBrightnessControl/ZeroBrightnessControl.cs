// Stand-in for the configurator host: its brightness control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ZeroBrightnessControl
{
    public class ZeroBrightnessControl : UserControl
    {
        public void OnLoad() { }
    }
}
