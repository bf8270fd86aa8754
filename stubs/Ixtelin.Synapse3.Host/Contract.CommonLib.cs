// Stand-in for the configurator host: TODO.
namespace Contract.CommonLib
{
    public class ZzPlaceholder { }
}
