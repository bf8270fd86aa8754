// Stand-in for the configurator host: its main tab menu, whose view model holds the plug-in shown.
using System.ComponentModel;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.DynamicTabMenuControl
{
    public class TabMenu : UserControl
    {
    }

    public class TabMenuVM : INotifyPropertyChanged
    {
        private PluginModel curentPlugin;

        public event PropertyChangedEventHandler PropertyChanged;

        public PluginModel CurentPlugin
        {
            get { return curentPlugin; }
            set { curentPlugin = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(CurentPlugin))); }
        }
    }
}
