// Stand-in for the configurator host: namespace Contract.ControllerAssignmentModel, which part 012 imports without using any of its types.
namespace Contract.ControllerAssignmentModel
{
    /// <summary>Keeps the namespace in the stand-in; the parts use none of its types.</summary>
    internal static class NamespaceMarker
    {
    }
}
