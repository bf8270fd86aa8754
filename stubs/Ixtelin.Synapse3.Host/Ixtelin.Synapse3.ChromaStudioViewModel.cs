// Stand-in for the configurator host: Chroma Studio's view model, the device views' DataContext.
using System.Collections.ObjectModel;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ChromaStudioViewModel
{
    public class ChromaStudioVM
    {
        public ObservableCollection<DeviceInfo> ChromaConnectedDevices { get; } = new ObservableCollection<DeviceInfo>();

        /// <summary>The screen's pixels per device-independent pixel, for sizing cursors.</summary>
        public double DpiPixelSize { get; set; } = 1.0;
    }
}
