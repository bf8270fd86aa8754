// Stand-in for the configurator host: the switch-profile editor helper.
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.SwitchProfile
{
    public static class SwitchProfileHelper
    {
        /// <summary>
        /// The switch-profile assignment the key's model holds on the layer, as the editor reads it back: the action's
        /// text for a navigation, "profile name|profile id" for a chosen profile (with "|lightpack id" when a lightpack
        /// switches too), or empty when no action is held.
        /// </summary>
        public static string GetAssignmentFromSwitchProfileSecondaryButtonModel(ButtonModel buttonModel, int mappingIndex)
        {
            var model = (SwitchProfileModel)buttonModel.ButtonAssignmentModelList[mappingIndex];
            switch (model.SelectedProfileAction)
            {
                case InterDevice_ProfileNavigationAssignment.None:
                    return string.Empty;
                case InterDevice_ProfileNavigationAssignment.Specific_Profile:
                    string profile = model.SelectedProfile.Name + "|" + model.SelectedProfile.ProfileId;
                    return model.SwitchLightpacsProfile && model.SelectedLightPac != null ? profile + "|" + model.SelectedLightPac.Guid : profile;
                default:
                    return UtilityFunctions.GetLocalizedValue(model.SelectedProfileAction);
            }
        }
    }
}
