/*
 * Wraps a MainControl panel as a configurator plugin and routes the host's lifecycle calls to it.
 * The panel is built in the constructor, optionally with a macro argument, and gets the plugin
 * model each time GetUiContent is called. OnPluginStart initializes the panel after the base
 * start. OnPluginStop drops the panel, after which GetCustomizeView returns null.
 */
using System.Windows;
using System.Windows.Controls;

using Ixtelin.Synapse3.ConfiguratorCommon;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Logging;
using Ixtelin.Synapse3.Views;
using Ixtelin.Synapse3.Common;
using System.Windows.Threading;

namespace Ixtelin.MayaMiniAnalog.UI
{
    public class MayaMiniAnalog : PluginBase
    {
        private MainControl _Panel;

        public MayaMiniAnalog()
        {
            _Panel = new MainControl();
        }

        public MayaMiniAnalog(string forMacro)
        {
            _Panel = new MainControl(forMacro);
        }

        public override ICustomizeView GetCustomizeView()
        {
            if (_Panel != null) { return _Panel.GetCustomizeView; }
            return null;
        }

        public override UserControl GetUiContent()
        {
            // Pushes the current plugin model into the panel before handing the panel to the host.
            _Panel.PluginModelObject = this.GetSetPluginModel;
            return _Panel;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            // The base start runs before the panel is initialized.
            _Panel.InitializePlugin();
        }

        public override void OnPluginStop()
        {
            // The panel is released before the base stop runs.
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
