// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonResources.DPIConverter
{
    public class ZzPlaceholder { }
}
