// Stand-in for the configurator host: the Chroma box ports whose strips and fans the views draw.
using System.Collections.Generic;

namespace Contract.ChromaBoxLib
{
    /// <summary>A port of the box: its id, the layout chosen for it and the settings of each layout.</summary>
    public class Port
    {
        public uint PortID { get; set; }

        public string Layout { get; set; }

        public Dictionary<string, PortSetting> PortSettings { get; set; } = new Dictionary<string, PortSetting>();
    }

    /// <summary>The segments of one layout of a port.</summary>
    public class PortSetting
    {
        public List<LedSetting> LedSettings { get; set; } = new List<LedSetting>();
    }

    /// <summary>One segment: its id (1 for the first) and its number of LEDs.</summary>
    public class LedSetting
    {
        public int LedID { get; set; }

        public int LedCount { get; set; }
    }
}
