// Stand-in for the configurator host: the per-panel parts of a key model.
namespace Ixtelin.Synapse3.ButtonModel
{
    /// <summary>One panel's assignment of a key.</summary>
    public class AssignmentModel
    {
        public AssignmentModel(AssignmentDataAssembler assignmentDataAssembler) { }

        public string Assignment { get; set; }
        public string AssignmentValue { get; set; }
    }

    public class AssignmentDataAssembler
    {
    }

    /// <summary>One panel's actuation settings of a key.</summary>
    public class ActuationPointModel
    {
        public double PrimaryActuationLevel { get; set; }
        public double CustomReleaseLevel { get; set; }
        public bool CustomReleaseEnabled { get; set; }
    }
}
