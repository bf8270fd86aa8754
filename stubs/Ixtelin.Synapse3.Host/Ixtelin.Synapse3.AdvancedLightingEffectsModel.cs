// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.AdvancedLightingEffectsModel
{
    public class ZzPlaceholder { }
}
