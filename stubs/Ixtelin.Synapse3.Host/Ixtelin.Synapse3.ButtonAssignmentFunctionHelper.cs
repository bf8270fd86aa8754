// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ButtonAssignmentFunctionHelper
{
    internal class ZzPlaceholder { }
}
