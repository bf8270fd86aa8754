// Stand-in for the configurator host: its brightness control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.Brightness
{
    public class Brightness : UserControl
    {
    }
}
