// Stand-in for the configurator host: the controller-assignment editor's model.
namespace Ixtelin.Synapse3.ControllerAssignmentModel
{
    public enum ControllerAssignment { None = -1 }
}
