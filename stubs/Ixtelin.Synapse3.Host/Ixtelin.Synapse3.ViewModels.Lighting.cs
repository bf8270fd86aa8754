// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ViewModels.Lighting
{
    public class ZzPlaceholder { }
}
