/*
 * Plugin entry point that wraps one MainControl per instance. The panel is created in the
 * constructor and returned to the host, with the current plugin model attached, by GetUiContent.
 * It is initialized when the plugin starts and dropped when it stops.
 */
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixtelin.NoaT3.UI
{
    public class RzNoaT3UI : Ixtelin.Synapse3.Configurator.Plugins.PluginBase
    {
        /// <summary>
        /// Per instance, so each instance owns its own panel.
        /// </summary>
        MainControl _Panel;

        public RzNoaT3UI()
        {
            _Panel = new MainControl();
        }

        public override UserControl GetUiContent()
        {
            // The model is assigned on every request, so the panel's history entries use the
            // latest plugin name.
            _Panel.PluginModelObject = GetSetPluginModel;
            return _Panel;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            _Panel.InitializePlugin();
        }

        public override void OnPluginStop()
        {
            // After a stop the panel is gone, so GetUiContent, GetDispatcher and OnPluginStart
            // must not be called on this instance again.
            _Panel = null;
            base.OnPluginStop();
        }

        public Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }

        public override void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }
    }
}
