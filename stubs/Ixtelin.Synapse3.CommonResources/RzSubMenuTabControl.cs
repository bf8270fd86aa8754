// Stand-in for the configurator host: its sub-menu tab control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonResources.Common
{
    public class RzSubMenuTabControl : TabControl
    {
        public int IsBackForward { get; set; }

        public void IsSelectedTabFromDropDown(int index) { }
    }
}
