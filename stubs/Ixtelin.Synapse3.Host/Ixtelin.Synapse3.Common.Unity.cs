// Stand-in for the configurator host: its registration of shared services in a plug-in's Unity container.
using Unity;

namespace Ixtelin.Synapse3.Common.Unity
{
    public class UnityRegistration
    {
        private readonly IUnityContainer container;

        public UnityRegistration(IUnityContainer container)
        {
            this.container = container;
        }

        public void RegisterContainer() { }
    }
}
