// Stand-in for the configurator host: the quick-select presets of Chroma Studio.
using System.Collections.Generic;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ButtonPresets
{
    public class Presets
    {
        public string Name { get; set; }

        public bool IsSelected { get; set; }

        public List<DeviceLED> LEDs { get; set; } = new List<DeviceLED>();

        public int StripNumber { get; set; }
    }
}
