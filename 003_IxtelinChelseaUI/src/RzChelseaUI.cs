using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixtelin.Chelsea.UI
{
    /// <summary>
    /// The Class RzChelseaUI.
    /// </summary>
    public class RzChelseaUI : PluginBase
    {
        /// <summary>
        /// The Panel
        /// </summary>
        private MainControl _Panel = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="RzChelseaUI"/> class.
        /// </summary>
        public RzChelseaUI()
        {
            // Each plugin instance builds its own panel.
            _Panel = new MainControl();
        }

        public override UserControl GetUiContent()
        {
            // Set on every call so UpdatePluginHistory can read the device name.
            _Panel.PluginModelObject = this.GetSetPluginModel;
            return _Panel as UserControl;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            _Panel.InitializePlugin();

        }

        public override void OnPluginStop()
        {
            // After stop, the panel is null; GetUiContent, OnPluginStart and GetDispatcher will
            // throw until a new instance is constructed.
            _Panel = null;
            base.OnPluginStop();
        }

        /// <summary>
        /// Gets the dispatcher.
        /// </summary>
        /// <returns></returns>
        public Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }

        /// <summary>
        /// OnPluginStateChanged event triggered.
        /// </summary>
        /// <param name="isMaximized">Synapse interface is maximized or minimized</param>
        /// <param name="objtab">Tab control of Synapse interface</param>
        public override void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }

    }
}
