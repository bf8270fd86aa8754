// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ModelsAndVMs
{
    public class ZzPlaceholder { }
}
