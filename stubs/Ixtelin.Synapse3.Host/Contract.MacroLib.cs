// Stand-in for the configurator host: the macro contract.
using System;

namespace Contract.MacroLib
{
    public class Macro
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
    }
}
