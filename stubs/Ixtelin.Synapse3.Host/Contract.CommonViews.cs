// Stand-in for the configurator host: TODO.
namespace Contract.CommonViews
{
    public class ZzPlaceholder { }
}
