// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.DefaultFunctions.Mappings
{
    public class ZzPlaceholder { }
}
