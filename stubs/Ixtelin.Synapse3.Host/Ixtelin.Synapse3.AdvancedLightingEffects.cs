// Stand-in for the configurator host: its advanced lighting effects widget.
using System;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.AdvancedLightingEffects
{
    public class EffectModeEventArgs : EventArgs
    {
        public bool IsAdvanceMode { get; set; }
    }

    public class AdvancedLightingEffectsWidget : UserControl
    {
        public event EventHandler<EffectModeEventArgs> EffectModeChanged;
    }
}
