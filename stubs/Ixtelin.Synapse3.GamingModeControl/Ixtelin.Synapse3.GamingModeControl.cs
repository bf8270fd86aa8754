// Stand-in for the configurator host: its gaming-mode control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.GamingModeControl
{
    public class GamingModeControl : UserControl
    {
    }
}
