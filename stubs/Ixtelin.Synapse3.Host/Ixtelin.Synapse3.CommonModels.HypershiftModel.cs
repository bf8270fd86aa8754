// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonModels.HypershiftModel
{
    public class ZzPlaceholder { }
}
