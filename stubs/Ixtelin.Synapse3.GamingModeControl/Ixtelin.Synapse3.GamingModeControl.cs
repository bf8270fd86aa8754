// Stand-in for the configurator host: its gaming-mode control.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.GamingModeControl
{
    public delegate void UpdateDisableKeysHandler(int state, bool windowsKey, bool isAltTabKey, bool isAltF4Key, bool isGameRunning);

    public class GamingModeControl : UserControl
    {
        public event UpdateDisableKeysHandler UpdateDisableKeys;

        public void OnLoad() { }

        public void UpdateUI() { }

        public void Unload() { }
    }
}
