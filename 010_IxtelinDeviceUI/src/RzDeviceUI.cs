using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows;
using System.Windows.Controls;

namespace Ixtelin.Device.UI
{
    public class RzDeviceUI : PluginBase
    {
        #region Declaration

        private MainControl _Panel;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RzDeviceUi class.
        /// </summary>
        public RzDeviceUI()
        {
            // The panel is built once per plugin instance and returned by every GetUiContent call.
            _Panel = new MainControl();
        }

        #endregion

        #region Method

        /// <summary>
        /// get ui content
        /// </summary>
        /// <returns>device panel</returns>
        public override System.Windows.Controls.UserControl GetUiContent()
        {
            // The plugin model is assigned on every call, so the panel always reads the current
            // model when recording history.
            _Panel.PluginModelObject = base.GetSetPluginModel;
            return _Panel;
        }

        /// <summary>
        /// on plugin start override
        /// </summary>
        public override void OnPluginStart()
        {
            base.OnPluginStart();
            _Panel.InitializePlugin();
        }

        /// <summary>
        /// on plugin stop override
        /// </summary>
        public override void OnPluginStop()
        {
            // After stop, GetUiContent, OnPluginStart and GetDispatcher all dereference the null
            // panel.
            _Panel = null;
            base.OnPluginStop();
        }

        /// <summary>
        /// Get dispatcher
        /// </summary>
        /// <returns>dispatcher</returns>
        public System.Windows.Threading.Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }

        /// <summary>
        /// Plugin maximize/minimize state changed event
        /// </summary>
        /// <param name="isMaximized">Is maximized state</param>
        /// <param name="objtab">Tab object</param>
        public override void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }

        #endregion
    }
}
