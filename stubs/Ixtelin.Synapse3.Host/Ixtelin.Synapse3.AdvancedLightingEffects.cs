// Stand-in for the configurator host: its advanced lighting effects widget.
using System;

namespace Ixtelin.Synapse3.AdvancedLightingEffects
{
    public class EffectModeEventArgs : EventArgs
    {
        public bool IsAdvanceMode { get; set; }
    }
}
