/*
 * Finds the customize view for a device in up to three steps. It first asks the common top view
 * loader with the device as given. If that yields nothing, it rebuilds the device info with
 * product and edition ids resolved from the converted device and asks again. If the loader still
 * yields nothing, it falls back to a new MayaMiniAnalogCustomizeView, so the result is never null.
 */
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.ConfiguratorCommon;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.MayaMiniAnalogCustomizeView;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public class TopViewFactory
    {
        public static ICustomizeView GetObject(DeviceInfo objdevice)
        {
            ICustomizeView objView = TopViewLoader.GetCommonTopViewControl(objdevice);
            if (objView == null)
            {
                // Converts the device and rebuilds it so the retry works on a separate DeviceInfo
                // and leaves objdevice unchanged.
                Contract.Common.Device dev = UtilityFunctions.ConvertDevice(objdevice);
                DeviceInfo devinfo = new DeviceInfo(dev);

                uint ProductID;
                uint EditionID;

                // Fills in the product and edition ids used for the second lookup.
                ResourceHelper.GetDeviceDeatilsForMainControl(dev, out ProductID, out EditionID);

                devinfo.Product_ID = ProductID;
                devinfo.Edition_ID = EditionID;

                objView = TopViewLoader.GetCommonTopViewControl(devinfo);
                if (objView == null)
                {
                    objView = new MayaMiniAnalogCustomizeView();
                }
            }
            return objView;
        }
    }
}
