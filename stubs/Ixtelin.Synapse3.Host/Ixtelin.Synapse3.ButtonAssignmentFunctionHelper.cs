// Stand-in for the configurator host: helpers for key assignment.
namespace Ixtelin.Synapse3.ButtonAssignmentFunctionHelper
{
    public class KeyHelper
    {
    }
}
