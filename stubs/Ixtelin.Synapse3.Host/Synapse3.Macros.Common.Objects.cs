// Stand-in for the configurator host: namespace Synapse3.Macros.Common.Objects, which part 012 imports without using any of its types.
namespace Synapse3.Macros.Common.Objects
{
    /// <summary>Keeps the namespace in the stand-in; the parts use none of its types.</summary>
    internal static class NamespaceMarker
    {
    }
}
