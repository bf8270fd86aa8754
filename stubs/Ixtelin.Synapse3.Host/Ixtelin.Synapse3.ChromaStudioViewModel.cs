// Stand-in for the configurator host: Chroma Studio's view model, the DataContext of its device views.
namespace Ixtelin.Synapse3.ChromaStudioViewModel
{
    public class ChromaStudioVM
    {
        /// <summary>The screen's pixels per device-independent pixel, for sizing cursors.</summary>
        public double DpiPixelSize { get; set; } = 1.0;
    }
}
