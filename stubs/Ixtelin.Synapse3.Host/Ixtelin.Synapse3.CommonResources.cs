// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonResources
{
    public class ZzPlaceholder { }
}
