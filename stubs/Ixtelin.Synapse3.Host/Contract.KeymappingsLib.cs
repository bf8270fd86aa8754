// Stand-in for the configurator host: the key-mapping (keymap) contract.
using System;

namespace Contract.KeymappingsLib
{
    public class Keymapping
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
    }
}
