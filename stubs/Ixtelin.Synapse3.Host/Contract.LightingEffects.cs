// Stand-in for the configurator host: a namespace part 013 imports without using any of its types.
namespace Contract.LightingEffects
{
    /// <summary>Keeps the namespace in the stand-in so the import resolves.</summary>
    public static class LightingEffectsNamespace
    {
    }
}
