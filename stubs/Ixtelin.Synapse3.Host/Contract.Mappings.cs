// Stand-in for the configurator host: TODO.
namespace Contract.Mappings
{
    public class ZzPlaceholder { }
}
