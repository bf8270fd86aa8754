// Stand-in for the configurator host: its THX spatial audio control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.THXSpatialAudioV2
{
    public class THXAudioSpatialV2 : UserControl
    {
    }
}
