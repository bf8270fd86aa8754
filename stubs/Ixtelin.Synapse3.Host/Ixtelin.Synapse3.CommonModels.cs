// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonModels
{
    public class ZzPlaceholder { }
}
