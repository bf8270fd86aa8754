// Stand-in for the configurator host: the service's macro store.
using System;
using System.Collections.Generic;

namespace Contract.MacroLib
{
    public class Macro
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
    }

    public class MacroClient : IDisposable
    {
        public List<Macro> GetAllNameAndIdOnly() { return new List<Macro>(); }

        public void Dispose() { }
    }
}
