// Stand-in for the configurator host: Chroma Studio's shared settings and effect kinds.
namespace Ixtelin.Synapse3.CS.Common
{
    public static class ChromaSettings
    {
        /// <summary>True while the live preview, not the applied effect, colours the LEDs.</summary>
        public static bool IsPreviewEnabled { get; set; }
    }

    public enum EffectType
    {
        NONE,
        STATIC,
        WAVE,
        RAINBOW,
        SPECTRUM_CYCLING
    }
}
