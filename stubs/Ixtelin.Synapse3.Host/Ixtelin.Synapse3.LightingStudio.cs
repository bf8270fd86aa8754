// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.LightingStudio
{
    public class ZzPlaceholder { }
}
