// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonResources.Common
{
    public class ZzPlaceholder { }
}
