// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ConfiguratorCommon
{
    public class ZzPlaceholder { }
}
