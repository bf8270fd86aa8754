// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.MouseFunctionModel
{
    public class ZzPlaceholder { }
}
