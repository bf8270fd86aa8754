// Stand-in for the configurator host: its application installation view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ApplicationInfo
{
    public class Application : UserControl
    {
    }
}
