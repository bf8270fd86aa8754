// Stand-in for the configurator host: the contract of device views drawn per keyboard layout.
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ChromaStudio.LayoutInterface
{
    public interface LayoutInterface
    {
        void InitializeLayouts(DeviceInfo objDevice);
    }
}
