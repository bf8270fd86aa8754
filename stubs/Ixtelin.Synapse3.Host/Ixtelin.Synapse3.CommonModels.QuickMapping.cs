// Stand-in for the configurator host: the quick-mapping (WASD/QE) key lists.
using System.Collections.Generic;

namespace Ixtelin.Synapse3.CommonModels.QuickMapping
{
    /// <summary>The keys a quick mapping binds, read from QuickMappingList.json.</summary>
    public class QuickMapping
    {
        public List<Ixtelin.Synapse3.Model.ButtonModel> WasdList { get; set; } = new List<Ixtelin.Synapse3.Model.ButtonModel>();
        public List<Ixtelin.Synapse3.Model.ButtonModel> QeList { get; set; } = new List<Ixtelin.Synapse3.Model.ButtonModel>();
    }
}
