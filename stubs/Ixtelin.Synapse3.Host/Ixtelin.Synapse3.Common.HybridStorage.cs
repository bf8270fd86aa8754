// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Common.HybridStorage
{
    public class ZzPlaceholder { }
}
