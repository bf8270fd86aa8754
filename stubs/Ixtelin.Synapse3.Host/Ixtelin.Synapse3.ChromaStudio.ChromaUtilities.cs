// Stand-in for the configurator host: Chroma Studio's helpers for effects, colours and cursors.
using System.Windows.Input;
using Contract.LightingEffectsLib;

namespace Ixtelin.Synapse3.ChromaStudio.ChromaUtilities
{
    public static class ChromaUtilities
    {
        /// <summary>The effect for one more LED. Effects here hold no state of their own, so it is the same object.</summary>
        public static object getDeepCopyProperties(this object properties)
        {
            return properties;
        }

        /// <summary>The colour of an LED that is off: the views' own unlit grey.</summary>
        public static ChromaColor GetEmptyColor()
        {
            return new ChromaColor { Alpha = 0xFF, Red = 0x47, Green = 0x47, Blue = 0x47 };
        }

        public static Cursor GetRotateCursorRGBStrip(double dpiPixelSize)
        {
            return Cursors.Hand;
        }
    }
}
