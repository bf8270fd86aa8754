// Stand-in for the configurator host: TODO.
namespace Contract.MacroLib
{
    public class ZzPlaceholder { }
}
