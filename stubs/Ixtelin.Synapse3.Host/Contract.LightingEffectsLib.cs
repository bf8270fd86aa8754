// Stand-in for the configurator host: the lighting-effects service client and its light packs.
using System;
using System.Collections.Generic;

namespace Contract.LightingEffectsLib
{
    public class LightingEffects
    {
        public Guid Guid { get; set; }
        public string Name { get; set; }
    }
}
