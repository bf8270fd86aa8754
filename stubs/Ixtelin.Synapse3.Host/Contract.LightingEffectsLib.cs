// Stand-in for the configurator host: the lighting-effects service contract (frames, cells, effect regions, placement).
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Contract.LightingEffectsLib
{
    public class LightingEffects
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
    }

    /// <summary>The client of the lighting-effects service; the stand-in reports no pixels.</summary>
    public class LightingsHub
    {
        private static readonly LightingsHub instance = new LightingsHub();

        public static LightingsHub Instance() { return instance; }

        public Task<List<FramePixel>> GetFrame(Contract.Common.Device device)
        {
            return Task.FromResult(new List<FramePixel>());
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

    /// <summary>The colour of one cell of a live frame.</summary>
    public class FramePixel
    {
        public ChromaColor Color { get; set; }
        public int Row { get; set; }
        public int Col { get; set; }
    }

    /// <summary>Frame pixels are equal when they sit in the same cell.</summary>
    public class FramePixelComparer : IEqualityComparer<FramePixel>
    {
        public bool Equals(FramePixel x, FramePixel y)
        {
            return x?.Row == y?.Row && x?.Col == y?.Col;
        }

        public int GetHashCode(FramePixel obj)
        {
            return obj.Row * 397 ^ obj.Col;
        }
    }

    public class DeviceCell
    {
        public int Row { get; set; }
        public int Col { get; set; }
    }

    public class EffectRegion
    {
        public List<ChromaColor> Colors { get; set; } = new List<ChromaColor>();
        public bool RandomColor { get; set; }
    }

    /// <summary>A device's place on the studio grid (in 40-unit cells) and its angle.</summary>
    public class DevPos
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Z { get; set; }
        public uint Angle { get; set; }
        public int ParentProductID { get; set; }
        public int LocationID { get; set; }
    }
}
