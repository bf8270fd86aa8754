// Stand-in for the configurator host: the switch-profile editor helper.
namespace Ixtelin.Synapse3.SwitchProfile
{
    public static class SwitchProfileHelper
    {
        public static string GetAssignmentFromSwitchProfileSecondaryButtonModel(Ixtelin.Synapse3.Model.ButtonModel buttonModel, int mappingIndex) { return string.Empty; }
    }
}
