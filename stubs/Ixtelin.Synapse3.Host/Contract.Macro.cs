// Stand-in for the configurator host: TODO.
namespace Contract.Macro
{
    public class ZzPlaceholder { }
}
