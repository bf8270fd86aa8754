// Stand-in for the configurator host: its per-application audio channel view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.AudioAppsChannelControl
{
    public class AudioAppsChannelControl : UserControl
    {
    }
}
