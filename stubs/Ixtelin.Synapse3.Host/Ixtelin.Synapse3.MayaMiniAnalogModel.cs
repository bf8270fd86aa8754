// Stand-in for the configurator host: the device model the customize screen binds to.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Contract.MappingsLib;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.MayaMiniAnalogModel
{
    /// <summary>The device's state on the customize screen: profiles, panels and on-board memory.</summary>
    public class MayaMiniAnalog : ObservableObjectModel
    {
        private MayaMiniAnalogProfile selectedProfile = new MayaMiniAnalogProfile();
        private bool isButtonActionVisible;
        private bool isButtonListVisible;

        public MayaMiniAnalogProfile SelectedProfile
        {
            get { return selectedProfile; }
            set { SetValue(ref selectedProfile, value); }
        }

        public bool IsButtonActionVisible
        {
            get { return isButtonActionVisible; }
            set { SetValue(ref isButtonActionVisible, value); }
        }

        public bool IsButtonListVisible
        {
            get { return isButtonListVisible; }
            set { SetValue(ref isButtonListVisible, value); }
        }

        /// <summary>The key whose assignment is being edited, as the host records the selected key.</summary>
        public string ButtonActionName { get { return ApplicationSetting.GetApplicationSettingInstance().ButtonAction; } }

        public AssignmentVM GetAssignment { get; set; } = new AssignmentVM();

        public MacrosVM GetMacros { get; set; } = new MacrosVM();

        public ViewDataModel GetTurbo { get; set; } = new ViewDataModel();

        public ViewDataModel GetSensitivity { get; set; } = new ViewDataModel();

        public bool IsCallFromUI { get; set; } = true;

        public ObservableCollection<MayaMiniAnalogProfile> GetProfileList { get; set; } = new ObservableCollection<MayaMiniAnalogProfile>();

        public ObservableCollection<MayaMiniAnalogOnBoardMemory> MayaMiniAnalogOnBoardMemoryList { get; set; } = new ObservableCollection<MayaMiniAnalogOnBoardMemory>();

        public Task UIControlActivated_Async(CancellationToken token) { return Task.CompletedTask; }

        public Task ControlActivated_Async(CancellationToken token) { return Task.CompletedTask; }
    }

    public class AssignmentVM : ViewDataModel
    {
        public ObservableCollection<Mapping> GetDisabledCloneMappingCollection() { return new ObservableCollection<Mapping>(); }
    }

    public class MacrosVM : ViewDataModel
    {
        public bool isEnabled { get; set; }

        /// <summary>
        /// The macros the service holds and the playback options a macro key offers, each by the text
        /// it is shown by and, as its Id, its playback value; played once.
        /// </summary>
        public MacrosConfigrationModel MacroModel { get; set; } = new MacrosConfigrationModel
        {
            AvailableMacros = new MacroClient().GetAllNameAndIdOnly(),
            PlaybackOptions = new List<PlaybackOptionDetails>
            {
                new PlaybackOptionDetails { Id = (int)MacroPlaybackOption.RepeatCount, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.RepeatCountOption) },
                new PlaybackOptionDetails { Id = (int)MacroPlaybackOption.RepeatWhileHeld, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.RepeatWhileHeldOption) },
                new PlaybackOptionDetails { Id = (int)MacroPlaybackOption.UntilKeyUp, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UntilKeyUpOption) },
                new PlaybackOptionDetails { Id = (int)MacroPlaybackOption.UntilKeyDown, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.UntilKeyDownOption) },
                new PlaybackOptionDetails { Id = (int)MacroPlaybackOption.Continuous, Option = UtilityFunctions.GetLocalizedValue(PlayBackOptionsEnum.ContinuousOption) }
            },
            RepeatCount = 1
        };
    }
}
