// Stand-in for the configurator host: the plug-in contract the host loads parts through.
using System.Windows.Controls;
using System.Windows.Threading;
using Ixtelin.Synapse3.Common;
using Unity;

namespace Ixtelin.Synapse3.Configurator.Plugins
{
    public interface IRzConfiguratorPlugin
    {
        string AppPath { get; set; }
        UserControl GetUiContent();
        Dispatcher GetDispatcher();
        void OnPluginStart();
        void OnPluginStop();
        void OnPluginStateChanged(bool isMaximized, TabControl objtab);
        ICustomizeView GetCustomizeView();
    }

    public abstract class PluginBase
    {
        protected PluginBase()
        {
            Container = new UnityContainer();
            RegisterContainer();
        }

        public IUnityContainer Container { get; }

        public Ixtelin.Synapse3.Model.PluginModel GetSetPluginModel { get; set; }

        public virtual void RegisterContainer() { }

        public virtual UserControl GetUiContent() { return null; }

        public virtual void OnPluginStart() { }

        public virtual void OnPluginStop() { }

        public virtual void OnPluginStateChanged(bool isMaximized, TabControl objtab) { }

        public virtual ICustomizeView GetCustomizeView() { return null; }
    }
}
