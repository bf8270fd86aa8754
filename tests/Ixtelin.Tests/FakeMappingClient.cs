using System.Collections.Generic;
using System.Threading.Tasks;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Tests
{
    /// <summary>
    /// Stands where the service's mapping client stands: hands out the device's mappings and
    /// records every Set call it receives.
    /// </summary>
    internal class FakeMappingClient : IMappingClient
    {
        public Mappings DeviceMappings { get; set; } = new Mappings();

        public List<Mappings> SetCalls { get; } = new List<Mappings>();

        public Task<Mappings> GetByDeviceHandleAsync(long handle)
        {
            return Task.FromResult(DeviceMappings);
        }

        public bool Set(Mappings mappings)
        {
            SetCalls.Add(mappings);
            return true;
        }
    }
}
