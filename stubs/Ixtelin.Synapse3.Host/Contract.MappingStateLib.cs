// Stand-in for the configurator host: TODO.
namespace Contract.MappingStateLib
{
    public class ZzPlaceholder { }
}
