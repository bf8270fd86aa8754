// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.KeyboardFunctionModel
{
    public class ZzPlaceholder { }
}
