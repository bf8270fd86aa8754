// Stand-in for the configurator host: its sound input switch view.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CommonViews.SwitchSoundInput
{
    public class SwitchSoundInputToBluetooth : UserControl
    {
    }
}
