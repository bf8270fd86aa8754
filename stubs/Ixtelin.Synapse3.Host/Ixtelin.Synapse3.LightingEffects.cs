// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.LightingEffects
{
    public class ZzPlaceholder { }
}
