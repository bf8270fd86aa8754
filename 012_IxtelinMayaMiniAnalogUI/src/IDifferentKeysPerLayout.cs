using System.Linq;

namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Shadow interface from Ixtelin.Synapse3.SensorLib & Ixtelin.Synapse3.IDifferentKeysPerLayout
    /// </summary>
    public interface IDifferentKeysPerLayout
    {
        /// <summary>
        /// Button assignment per layout
        /// </summary>
        ButtonAssignment GetButtonAssignment { get; }
    }
}
