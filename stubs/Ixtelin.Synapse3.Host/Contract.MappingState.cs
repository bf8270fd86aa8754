// Stand-in for the configurator host: the mapping-state service client.
using System;

namespace Contract.MappingState
{
    public class MappingStateClient : IDisposable
    {
        public bool Set(Contract.MappingStateLib.MappingState mappingState) { return true; }

        public void Dispose() { }
    }
}
