// Stand-in for the configurator host: its keyboard properties control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.KeyboardProperties
{
    public class KeyboardProperties : UserControl
    {
    }
}
