using System.Windows.Controls;
using System.Windows.Threading;
using Ixtelin.Synapse3.Configurator.Plugins;

namespace Ixtelin.KrystalT2.UI
{
    public class RzKrystalT2UI : PluginBase
    {
        /// <summary>
        /// Per instance, so each instance owns its own panel. After OnPluginStop sets it to null,
        /// GetUiContent, OnPluginStart and GetDispatcher need a new instance to be constructed
        /// first.
        /// </summary>
        private MainControl _Panel;

        public RzKrystalT2UI()
        {
            _Panel = new MainControl();
        }

        public override UserControl GetUiContent()
        {
            // The plugin model is attached on every request, because UpdatePluginHistory reads its
            // Name.
            _Panel.PluginModelObject = base.GetSetPluginModel;
            return _Panel;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            _Panel.InitializePlugin();
        }

        public override void OnPluginStop()
        {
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
