// Stand-in for the configurator host: Chroma Studio's shared settings and effect kinds.
namespace Ixtelin.Synapse3.CS.Common
{
    public static class ChromaSettings
    {
        public static bool IsPreviewEnabled { get; set; }
    }

    public enum EffectType
    {
        None,
        Static,
        Wave,
        Ripple,
        Reactive,
        WAVE = Wave,
        RAINBOW = 6,
        SPECTRUM_CYCLING,
        Starlight
    }

    public enum ControlType
    {
        None
    }
}
