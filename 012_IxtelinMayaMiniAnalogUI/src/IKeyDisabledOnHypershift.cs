using System.Collections.Generic;
using System.Linq;

namespace Ixtelin.MayaMiniAnalog.UI
{
    /// <summary>
    /// Shadow interface from Ixtelin.Synapse3.Common & Ixtelin.Synapse3.IKeyDisabledOnHypershift
    /// </summary>
    public interface IKeyDisabledOnHypershift
    {
        /// <summary>
        /// A collection of keys which are disabled in default hypershift mode
        /// </summary>
        List<string> KeyDisabledOnHypershift { get; }
    }
}
