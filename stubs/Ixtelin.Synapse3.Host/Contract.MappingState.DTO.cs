// Stand-in for the configurator host: TODO.
namespace Contract.MappingState.DTO
{
    public class ZzPlaceholder { }
}
