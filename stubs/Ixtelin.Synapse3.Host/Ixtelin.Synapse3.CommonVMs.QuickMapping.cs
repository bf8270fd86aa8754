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

    /// <summary>Runs the WASD/QE mapping commands through a quick-mapping client.</summary>
    public class QuickMappingOperator
    {
        public QuickMappingOperator(IQuickMappingClient quickMappingClient)
        {
            QuickMappingClient = quickMappingClient;
        }

        public IQuickMappingClient QuickMappingClient { get; }

        public Task<bool> MapWasd(bool isWasdMapped) { return QuickMappingClient.MapWasd(isWasdMapped); }

        public Task<bool> MapQe(bool isQeMapped) { return QuickMappingClient.MapQe(isQeMapped); }
    }

    public class QuickMappingVm
    {
        public QuickMappingVm(QuickMappingOperator quickMappingOperator)
        {
            QuickMappingOperator = quickMappingOperator;
            quickMappingOperator.QuickMappingClient.OnIsWasdMappingChanged += isMapped => IsWasdMapped = isMapped;
            quickMappingOperator.QuickMappingClient.OnIsQeMappingChanged += isMapped => IsQeMapped = isMapped;
        }

        public QuickMappingOperator QuickMappingOperator { get; }

        /// <summary>Whether WASD (QE) is mapped now: the view offers Unmap when true and Map when false.</summary>
        public bool IsWasdMapped { get; private set; }

        public bool IsQeMapped { get; private set; }

        /// <summary>The view's Map/Unmap button: unmaps when mapped, maps otherwise.</summary>
        public Task<bool> ToggleWasd() { return QuickMappingOperator.MapWasd(IsWasdMapped); }

        public Task<bool> ToggleQe() { return QuickMappingOperator.MapQe(IsQeMapped); }
    }
}
