// Stand-in for the configurator host: Chroma Studio's colour and effect helpers.
using Contract.LightingEffectsLib;

namespace Ixtelin.Synapse3.ChromaStudio.ChromaUtilities
{
    public static class ChromaUtilities
    {
        public static ChromaColor GetEmptyColor()
        {
            return new ChromaColor { IsBlank = true };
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
