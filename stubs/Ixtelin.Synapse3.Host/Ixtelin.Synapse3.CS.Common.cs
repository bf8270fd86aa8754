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
        Starlight
    }

    public enum ControlType
    {
        None
    }
}
