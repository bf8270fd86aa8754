// Stand-in for the configurator host: its styled tab item.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonResources.Common
{
    public class RzTabItem : TabItem
    {
    }
}
