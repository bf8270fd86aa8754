// Stand-in for the configurator host: namespace Ixtelin.Synapse3.ButtonModel, which part 012 imports; its key-model parts stand in Ixtelin.Synapse3.Model.
namespace Ixtelin.Synapse3.ButtonModel
{
    /// <summary>Keeps the namespace in the stand-in; the parts use none of its types.</summary>
    internal static class NamespaceMarker
    {
    }
}
