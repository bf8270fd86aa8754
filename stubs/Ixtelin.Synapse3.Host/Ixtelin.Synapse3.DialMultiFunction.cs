// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.DialMultiFunction
{
    public class ZzPlaceholder { }
}
