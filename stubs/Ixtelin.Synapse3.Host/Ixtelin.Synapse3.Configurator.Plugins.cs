// Stand-in for the configurator host: the plug-in contract the host loads parts through.
using System.Windows.Controls;
using System.Windows.Threading;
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

    /// <summary>The calls the host makes on a device's customize view.</summary>
    public interface ICustomizeView
    {
        object DataContext { get; set; }
        void AssignmentBinding();
        void SetIsFromMacro(bool isFromMacro, object datacontext);
        void SetMacroName(string macroName);
        UserControl GetUserContrl();
        void ClearProfileList();
        void SetSelectedProfile(Contract.Common.Profile objProfile, object datacontext);
        void SetDataContext(object objDataContext);
        Contract.Common.Profile GetSelectedProfile();
        object GetDeviceObject();
        void AddProfileInProfileList(Contract.Common.Profile objProfile, object datacontext);
        bool GetIsFromMacro(object datacontext);
        string GetButtonActionName(object datacontext);
        object GetSetButtonGroup(object datacontext);
        void SetIsDual(bool isDual, object datacontext);
        void SetProfileOnProfileChangeMapping(System.Guid profileID, object datacontext);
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
