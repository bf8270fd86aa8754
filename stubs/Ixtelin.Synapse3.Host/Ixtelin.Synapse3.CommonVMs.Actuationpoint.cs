// Stand-in for the configurator host: the actuation-point view models.
namespace Ixtelin.Synapse3.CommonVMs.Actuationpoint
{
    public class ActuationPointAssembler
    {
        public ActuationPointAssembler(Ixtelin.Synapse3.Common.MappingClient mappingClient) { }
    }
}
