// Stand-in for the configurator host: its brightness control.
using System.Windows.Controls;

namespace BrightnessUsercontrol
{
    public class BrightnessControl : UserControl
    {
    }
}
