// Stand-in for the configurator host: the live preview's timing.
namespace Ixtelin.Synapse3.PreviewEffectUtilities
{
    public static class PreviewDelegate
    {
        /// <summary>Milliseconds between two live preview frames.</summary>
        public static int FrameTime { get; set; } = 100;
    }
}
