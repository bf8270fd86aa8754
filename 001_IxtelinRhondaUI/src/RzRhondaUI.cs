using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using Ixtelin.Synapse3.Configurator;
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows.Threading;

namespace Ixtelin.Rhonda.UI
{
    public class RzRhondaUI : PluginBase
    {
        private MainControl _Panel;

        public RzRhondaUI()
        {
            // The panel is created once per plugin instance. GetUiContent always returns this same
            // instance, with the plugin model attached first.
            _Panel = new MainControl();
        }
        public override UserControl GetUiContent()
        {
            _Panel.PluginModelObject = GetSetPluginModel;
            return _Panel;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            // InitializePlugin is called here and not in the MainControl constructor, so the
            // service subscriptions begin only when the plugin starts.
            _Panel.InitializePlugin();
        }

        public override void OnPluginStop()
        {
            // After stop, GetUiContent and GetDispatcher would dereference null, so the plugin
            // cannot be restarted on this instance.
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
