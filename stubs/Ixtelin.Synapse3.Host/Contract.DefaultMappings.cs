// Stand-in for the configurator host: TODO.
namespace Contract.DefaultMappings
{
    public class ZzPlaceholder { }
}
