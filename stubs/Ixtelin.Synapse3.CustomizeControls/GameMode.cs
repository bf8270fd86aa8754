// Stand-in for the configurator host: its game mode settings.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.CustomizeControls.GameMode
{
    public class GameMode : UserControl
    {
    }
}
