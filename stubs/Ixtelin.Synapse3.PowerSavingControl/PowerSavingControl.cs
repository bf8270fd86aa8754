// Stand-in for the configurator host: its power saving control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.PowerSavingControl
{
    public class PowerSavingControl : UserControl
    {
    }
}
