// Stand-in for the configurator host: its keyboard top view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.KeyboardTopViewControl
{
    public class KeyboardTopViewControl : UserControl
    {
    }
}
