/*
 * Wraps MainControl as a plugin. The constructor builds the control, GetUiContent hands it the
 * plugin model and returns it, OnPluginStart runs its initialization, and OnPluginStop drops the
 * reference. Members that use _Panel work only between construction and OnPluginStop.
 */
using Ixtelin.Synapse3.Configurator.Plugins;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixtelin.Elsa.UI
{
    public class DeviceUI : PluginBase
    {
        MainControl _Panel = null;

        public DeviceUI()
        {
            _Panel = new MainControl();             // Initialize User Control in constructor
        }

        public override UserControl GetUiContent()
        {
            _Panel.PluginModelObject = this.GetSetPluginModel;
            return _Panel;
        }

        public override void OnPluginStart()
        {
            base.OnPluginStart();
            _Panel.InitializePlugin();
        }

        public override void OnPluginStop()
        {
            _Panel = null;  // Release user control object
            base.OnPluginStop();
        }
        public Dispatcher GetDispatcher()
        {
            // Gives callers the hosted control's UI-thread dispatcher, for marshalling work onto
            // that thread.
            return _Panel.Dispatcher;
        }
        public override void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }
    }
}
