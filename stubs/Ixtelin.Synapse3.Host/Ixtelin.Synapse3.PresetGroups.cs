// Stand-in for the configurator host: the quick-select presets a device view offers.
using System.Collections.Generic;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.PresetGroups
{
    public class PresetGroup
    {
        public DeviceInfo PresetDevice { get; set; }

        public List<Presets> PresetsList { get; set; } = new List<Presets>();
    }

    public class Presets
    {
        public string Name { get; set; }

        public bool IsSelected { get; set; }

        public List<DeviceLED> LEDs { get; set; } = new List<DeviceLED>();

        public int StripNumber { get; set; }
    }
}
