// Stand-in for the configurator host: a namespace part 013 imports without using any of its types.
namespace Ixtelin.Synapse3.ChromaStudioViewModel.PreviewEffect
{
    /// <summary>Keeps the namespace in the stand-in so the import resolves.</summary>
    public static class PreviewEffectNamespace
    {
    }
}
