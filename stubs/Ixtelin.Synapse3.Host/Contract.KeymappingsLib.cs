// Stand-in for the configurator host: TODO.
namespace Contract.KeymappingsLib
{
    public class ZzPlaceholder { }
}
