// Stand-in for the configurator host: the default mappings the service holds per device.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Contract.MappingsLib;

namespace Contract.DefaultMappingsLib
{
    public class DefaultMappings
    {
        public List<Mapping> MappingList { get; set; } = new List<Mapping>();
    }
}
