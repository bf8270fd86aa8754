// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Data.PluginDataUtilities
{
    public class ZzPlaceholder { }
}
