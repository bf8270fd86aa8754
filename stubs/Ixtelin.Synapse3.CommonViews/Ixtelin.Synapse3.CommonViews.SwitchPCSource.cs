// Stand-in for the configurator host: its PC source switch view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.SwitchPCSource
{
    public class SwitchPCSource : UserControl
    {
    }
}
