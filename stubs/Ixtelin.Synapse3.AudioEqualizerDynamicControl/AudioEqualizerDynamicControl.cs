// Stand-in for the configurator host: its audio equalizer control.
using System.Collections.Generic;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.AudioEqualizerDynamicControl
{
    public class AudioEqualizerDynamicControl : UserControl
    {
        public Dictionary<string, string> PresentBandMapping { get; set; } = new Dictionary<string, string>();
    }
}
