// Stand-in for the configurator host: the default mappings the service holds per device.
using System.Collections.Generic;
using Contract.MappingsLib;

namespace Contract.DefaultMappingsLib
{
    public class DefaultMappings
    {
        public List<Mapping> MappingList { get; set; } = new List<Mapping>();
    }

    public class DefaultMappingClient
    {
    }
}
