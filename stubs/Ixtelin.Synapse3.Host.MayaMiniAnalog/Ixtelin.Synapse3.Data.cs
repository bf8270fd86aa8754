// Stand-in for the configurator host: namespace Ixtelin.Synapse3.Data, which part 012 imports without using any of its types.
namespace Ixtelin.Synapse3.Data
{
    /// <summary>Keeps the namespace in the stand-in; the parts use none of its types.</summary>
    internal static class NamespaceMarker
    {
    }
}
