// Stand-in for the configurator host: the customize-view loader and device resource helpers.
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;

namespace Ixtelin.Synapse3.ConfiguratorCommon
{
    public static class TopViewLoader
    {
        public static ICustomizeView GetCommonTopViewControl(DeviceInfo device) { return null; }
    }

    public static class ResourceHelper
    {
        public static void GetDeviceDeatilsForMainControl(Contract.Common.Device device, out uint productId, out uint editionId)
        {
            productId = device.Product_ID;
            editionId = device.Edition_ID;
        }
    }
}
