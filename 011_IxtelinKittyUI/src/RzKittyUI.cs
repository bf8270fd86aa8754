using Contract.Common;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixtelin.Kitty.UI
{
    /// <summary>
    /// Plugin entry point. Each instance owns its own MainControl.
    /// </summary>
    public class RzKittyUI : PluginBase
    {
        private MainControl _Panel; // for handling plugin initialization
        public RzKittyUI()
        {
            _Panel = new MainControl(); // for handling plugin initialization
        }

        public override UserControl GetUiContent()
        {
            _Panel.PluginModelObject = GetSetPluginModel;
            return _Panel; //return UserControl
        }

        // =============================================
        // OnPluginStart() = initialize any required objects
        // =============================================
        public override void OnPluginStart()
        {
            base.OnPluginStart();
            _Panel.InitializePlugin();
        }

        /// <summary>
        /// Drops the panel. After this, GetUiContent, OnPluginStart and GetDispatcher fail
        /// with a null reference until the class is constructed again.
        /// </summary>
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
