// Stand-in for the configurator host: the mapping-state contract.
namespace Contract.MappingStateLib
{
    public class MappingState
    {
        public uint State { get; set; }
    }
}
