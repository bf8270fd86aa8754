// Stand-in for the configurator host: the lighting-effects service client and its light packs.
namespace Contract.LightingEffectsLib
{
    public class LightingEffects
    {
    }

    public class LightingEffectsClient
    {
    }
}
