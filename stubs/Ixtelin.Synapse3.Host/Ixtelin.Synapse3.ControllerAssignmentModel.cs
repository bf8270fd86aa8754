// Stand-in for the configurator host: the controller-assignment editor's model.
namespace Ixtelin.Synapse3.ControllerAssignmentModel
{
    /// <summary>The controller functions, valued as Contract.MappingsLib.ControllerAssignment.</summary>
    public enum ControllerAssignment
    {
        None = -1,
        LeftTrigger,
        RightTrigger,
        ThumbDirectionAngle,
        ThumbDirectionMagnitude,
        ThumbLeftDirection,
        ThumbLeftTilt,
        ThumbRightDirection,
        ThumbRightTilt,
        ThumbTiltAngle,
        ThumbTiltMagnitude,
        ThumbLeftUp,
        ThumbLeftDown,
        ThumbLeftLeft,
        ThumbLeftRight
    }

    public static class AnalogInputPointConverter
    {
        public static System.Windows.Point ConvertFromUIPoints(System.Windows.Point point) { return point; }
    }
}
