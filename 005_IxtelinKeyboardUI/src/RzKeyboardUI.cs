/*
 * Plugin entry point that exposes a MainControl as its UI. The constructor resolves the control
 * from the Unity container: a named registration for device configuration, or the default
 * registration with isMacro overridden for macro mode. RegisterContainer sets up those
 * registrations and a shared event aggregator, and OnPluginStart and OnPluginStop initialize and
 * then drop the panel.
 */
using Ixtelin.Synapse3.Common.Unity;
using Ixtelin.Synapse3.Configurator.Plugins;
using Ixtelin.Synapse3.Model;
using Unity;
using Prism.Events;
using System.Windows.Controls;

namespace Ixtelin.Keyboard.UI
{
    /// <summary>
    /// Contract for configuration interface of keyboards
    /// </summary>
    public class RzKeyboardUI : PluginBase
    {
        /// <summary>
        /// Lives from construction until OnPluginStop sets it to null.
        /// </summary>
        private MainControl _Panel = null;
        /// <summary>
        /// Chooses which initializer OnPluginStart calls on the panel.
        /// </summary>
        private bool isMacro = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public RzKeyboardUI()
        {
            this._Panel = Container.Resolve<MainControl>("ConfiguratorForDevice");
        }

        /// <summary>
        /// The string's value is never read; picking this overload is what selects macro mode. The
        /// control's constructor already runs InitializePluginForMacro.
        /// </summary>
        public RzKeyboardUI(string forMacro)
        {
            this._Panel = Container.Resolve<MainControl>(new Unity.Resolution.ParameterOverride("isMacro", true));
            isMacro = true;
        }
        
        public override void RegisterContainer()
        {
            UnityRegistration reg = Container.Resolve<UnityRegistration>();
            reg.RegisterContainer();
            // The named registration fixes the one-argument constructor and passes this plugin's
            // container into it.
            Container.RegisterType<MainControl>("ConfiguratorForDevice", new Unity.Injection.InjectionConstructor(this.Container));
            // The default registration names the two-argument constructor, whose isMacro the macro resolve overrides.
            Container.RegisterType<MainControl>(new Unity.Injection.InjectionConstructor(typeof(IUnityContainer), typeof(bool)));
            // Registers a single instance, so each resolve of IEventAggregator from this container
            // returns the same aggregator.
            Container.RegisterInstance<IEventAggregator>(new EventAggregator());
        }
        /// <summary>
        /// Method returns the panel
        /// </summary>
        public override UserControl GetUiContent()
        {
            // Refreshes the plugin model on each call so that UpdatePluginHistory has a device
            // name to record.
            _Panel.PluginModelObject = base.GetSetPluginModel;
            return _Panel;
        }

        /// <summary>
        /// Method invokes when plugin starts
        /// </summary>
        public override void OnPluginStart()
        {
            base.OnPluginStart();
            if(!isMacro)
            {
                _Panel.InitializePlugin();
            }
            else
            {
                // In macro mode this runs InitializePluginForMacro a second time, replacing the
                // view model created during construction with a new one.
                _Panel.InitializePluginForMacro();
            }
        }


        /// <summary>
        /// Method invokes when plugin stopes
        /// </summary>
        public override void OnPluginStop()
        {
            // The panel is dropped before base cleanup runs.
            this._Panel = null;
            base.OnPluginStop();
        }


        public System.Windows.Threading.Dispatcher GetDispatcher()
        {
            return _Panel.Dispatcher;
        }

        public override void OnPluginStateChanged(bool isMaximized, TabControl objtab)
        {
            base.OnPluginStateChanged(isMaximized, objtab);
        }
    }
}
