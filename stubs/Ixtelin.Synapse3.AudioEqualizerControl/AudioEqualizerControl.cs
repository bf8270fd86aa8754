// Stand-in for the configurator host: its audio equalizer control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.AudioEqualizerControl
{
    public class AudioEqualizerControl : UserControl
    {
    }
}
