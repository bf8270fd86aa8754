using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows;

namespace Ixtelin.Synapse3.JamieChromaCustomizeView
{
    public class RzJamieChromaTopView : IRzConfiguratorPlugin
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so every call returns the same panel
        /// and the same dispatcher.
        /// </summary>
        private JamieChromaCustomizeViewEUR _Panel;

        public string AppPath { get; set; }

        public RzJamieChromaTopView()
        {
            _Panel = new JamieChromaCustomizeViewEUR();
        }

        public UserControl GetUiContent()
        {
            return _Panel;
        }

        /// <summary>
        /// Callers should use this dispatcher to touch the panel from other threads, since WPF
        /// controls belong to the thread that created them.
        /// </summary>
        public Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }

        public void OnPluginStart()
        {
           
        }

        public void OnPluginStop()
        {
            
        }

        public void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
        }

        public ICustomizeView GetCustomizeView()
        {
            // The panel is the customize view the host drives.
            return _Panel;
        }
    }
}
