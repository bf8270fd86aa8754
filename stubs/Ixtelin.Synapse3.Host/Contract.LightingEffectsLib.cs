// Stand-in for the configurator host: the lighting service's client and the types it shares with the views.
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixtelin.Synapse3.Common;

namespace Contract.LightingEffectsLib
{
    /// <summary>The lighting service's client. Here no device is attached, so a frame holds no lit pixels.</summary>
    public class LightingsHub
    {
        private static readonly LightingsHub instance = new LightingsHub();

        public static LightingsHub Instance() { return instance; }

        public Task<List<FramePixel>> GetFrame(DeviceInfo device)
        {
            return Task.FromResult(new List<FramePixel>());
        }
    }

    /// <summary>The colour of one LED in a live frame.</summary>
    public class FramePixel
    {
        public ChromaColor Color { get; set; }

        public int Row { get; set; }

        public int Col { get; set; }
    }

    /// <summary>Pixels are the same LED when row and column match.</summary>
    public class FramePixelComparer : IEqualityComparer<FramePixel>
    {
        public bool Equals(FramePixel x, FramePixel y)
        {
            return x?.Row == y?.Row && x?.Col == y?.Col;
        }

        public int GetHashCode(FramePixel obj)
        {
            return (obj.Row * 397) ^ obj.Col;
        }
    }

    public class ChromaColor
    {
        public byte Alpha { get; set; }

        public byte Red { get; set; }

        public byte Green { get; set; }

        public byte Blue { get; set; }

        public bool IsBlank { get; set; }
    }

    /// <summary>A device's saved place on the Chroma Studio canvas, in LED widths, and its angle.</summary>
    public class DevPos
    {
        public int X { get; set; }

        public int Y { get; set; }

        public uint Angle { get; set; }
    }

    public class DeviceCell
    {
    }

    public class EffectRegion
    {
        public List<ChromaColor> Colors { get; set; } = new List<ChromaColor>();

        public bool RandomColor { get; set; }
    }
}
