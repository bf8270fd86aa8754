// Stand-in for the configurator host: the quick-mapping view model and its client contract.
using System;
using System.Threading.Tasks;
using Contract.MappingsLib;

namespace Ixtelin.Synapse3.CommonVMs.QuickMapping
{
    public interface IQuickMappingClient
    {
        event Action<bool> OnIsWasdMappingChanged;
        event Action<bool> OnIsQeMappingChanged;
        event Action<bool> OnWasdMappingChanged;
        event Func<bool> OnWasdMappingStarted;
        Task<bool> MapWasd(bool isWasdMapped);
        Task<bool> MapQe(bool isQeMapped);
        void SetQuickMapping(Mappings objKeyMappingList);
    }

    /// <summary>Holds the client the host's quick-mapping buttons (Map/Unmap WASD, QE) run through.</summary>
    public class QuickMappingOperator
    {
        public QuickMappingOperator(IQuickMappingClient quickMappingClient)
        {
            QuickMappingClient = quickMappingClient;
        }

        public IQuickMappingClient QuickMappingClient { get; }
    }

    public class QuickMappingVm
    {
        public QuickMappingVm(QuickMappingOperator quickMappingOperator)
        {
            QuickMappingOperator = quickMappingOperator;
        }

        public QuickMappingOperator QuickMappingOperator { get; }
    }
}
