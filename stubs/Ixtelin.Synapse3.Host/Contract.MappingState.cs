// Stand-in for the configurator host: the mapping-state service client.
namespace Contract.MappingState
{
    public class MappingStateClient
    {
    }
}
