// Stand-in for the configurator host: TODO.
namespace Contract.MappingState
{
    internal class ZzPlaceholder { }
}
