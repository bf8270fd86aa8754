// Stand-in for the configurator host: Chroma Studio's colour and effect helpers.
using Contract.LightingEffectsLib;

namespace Ixtelin.Synapse3.ChromaStudio.ChromaUtilities
{
    public static class ChromaUtilities
    {
        /// <summary>The colour of an LED that shows no effect: the studio's idle grey.</summary>
        public static ChromaColor GetEmptyColor()
        {
            return new ChromaColor { IsBlank = true, Alpha = 255, Red = 0x47, Green = 0x47, Blue = 0x47 };
        }

        public static object getDeepCopyProperties(this object properties)
        {
            return properties;
        }

        public static System.Windows.Input.Cursor GetRotateCursorRGBStrip(double dpiPixelSize)
        {
            return System.Windows.Input.Cursors.Hand;
        }
    }
}
