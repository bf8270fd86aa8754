// Stand-in for the configurator host: namespace Microsoft.Synapse.Common.Resources, which part 012 imports without using any of its types.
namespace Microsoft.Synapse.Common.Resources
{
    /// <summary>Keeps the namespace in the stand-in; the parts use none of its types.</summary>
    internal static class NamespaceMarker
    {
    }
}
