// Stand-in for the configurator host: the device model the customize screen binds to.
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.MayaMiniAnalogModel
{
    /// <summary>The device's state on the customize screen: profiles, panels and on-board memory.</summary>
    public class MayaMiniAnalog : Ixtelin.Synapse3.Common.ObservableObjectModel
    {
        private MayaMiniAnalogProfile selectedProfile = new MayaMiniAnalogProfile();
        private bool isButtonActionVisible;
        private bool isButtonListVisible;

        public MayaMiniAnalogProfile SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; OnPropertyChanged(nameof(SelectedProfile)); }
        }

        public bool IsButtonActionVisible
        {
            get { return isButtonActionVisible; }
            set { isButtonActionVisible = value; OnPropertyChanged(nameof(IsButtonActionVisible)); }
        }

        public bool IsButtonListVisible
        {
            get { return isButtonListVisible; }
            set { isButtonListVisible = value; OnPropertyChanged(nameof(IsButtonListVisible)); }
        }

        /// <summary>The key whose assignment is being edited, as the host records the selected key.</summary>
        public string ButtonActionName { get { return Ixtelin.Synapse3.Common.ApplicationSetting.GetApplicationSettingInstance().ButtonAction; } }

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
        public ObservableCollection<Contract.MappingsLib.Mapping> GetDisabledCloneMappingCollection() { return new ObservableCollection<Contract.MappingsLib.Mapping>(); }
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
            AvailableMacros = new Ixtelin.Synapse3.Common.MacroClient().GetAllNameAndIdOnly(),
            PlaybackOptions = new System.Collections.Generic.List<PlaybackOptionDetails>
            {
                new PlaybackOptionDetails { Id = (int)Contract.MappingsLib.MacroPlaybackOption.RepeatCount, Option = Ixtelin.Synapse3.Common.UtilityFunctions.GetLocalizedValue(Contract.MappingsLib.PlayBackOptionsEnum.RepeatCountOption) },
                new PlaybackOptionDetails { Id = (int)Contract.MappingsLib.MacroPlaybackOption.RepeatWhileHeld, Option = Ixtelin.Synapse3.Common.UtilityFunctions.GetLocalizedValue(Contract.MappingsLib.PlayBackOptionsEnum.RepeatWhileHeldOption) },
                new PlaybackOptionDetails { Id = (int)Contract.MappingsLib.MacroPlaybackOption.UntilKeyUp, Option = Ixtelin.Synapse3.Common.UtilityFunctions.GetLocalizedValue(Contract.MappingsLib.PlayBackOptionsEnum.UntilKeyUpOption) },
                new PlaybackOptionDetails { Id = (int)Contract.MappingsLib.MacroPlaybackOption.UntilKeyDown, Option = Ixtelin.Synapse3.Common.UtilityFunctions.GetLocalizedValue(Contract.MappingsLib.PlayBackOptionsEnum.UntilKeyDownOption) },
                new PlaybackOptionDetails { Id = (int)Contract.MappingsLib.MacroPlaybackOption.Continuous, Option = Ixtelin.Synapse3.Common.UtilityFunctions.GetLocalizedValue(Contract.MappingsLib.PlayBackOptionsEnum.ContinuousOption) }
            },
            RepeatCount = 1
        };
    }
}
