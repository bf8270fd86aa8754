// Stand-in for the configurator host: the models it hands to plug-ins.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ixtelin.Synapse3.Model
{
    public class PluginModel
    {
        public string Name { get; set; }

        public string PluginCode { get; set; }

        public string Type { get; set; }
    }

    /// <summary>A profile as a device view model lists it.</summary>
    public class DeviceProfileModel
    {
        public Contract.Common.Profile DeviceProfile { get; set; }

        public string ProfileNameLocal { get; set; }

        public bool IsDualMode { get; set; }

        public ObservableCollection<ButtonGroup> GetSetButtonGroup { get; set; } = new ObservableCollection<ButtonGroup>();
    }

    /// <summary>A named group of a device's remappable buttons.</summary>
    public class ButtonGroup
    {
        public string GroupName { get; set; }

        public ObservableCollection<ButtonModel> ButtonList { get; set; } = new ObservableCollection<ButtonModel>();
    }

    /// <summary>One remappable button and its current assignment.</summary>
    public class ButtonModel
    {
        public string ButtonKey { get; set; }
        public string DefaultValue { get; set; }
        public string Assignment { get; set; }
        public string AssignmentValue { get; set; }
        public object ButtonAssignmentModel { get; set; }
        public bool IsMapped { get; set; }
        public bool IsFocused { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsVisible { get; set; }
        public bool IsMacro { get; set; }
        public bool IsInvalidForOBM { get; set; }
        public bool IsInterDeviceNotConnected { get; set; }
        public List<AssignmentFunctions> FunctionList { get; set; } = new List<AssignmentFunctions>();
        public TurboModeModel TurboMode { get; set; } = new TurboModeModel();
    }

    public class AssignmentFunctions
    {
        public string FunctionName { get; set; }
        public bool IsSelected { get; set; }
    }

    public class TurboModeModel
    {
        public bool IsEnabled { get; set; }
        public int TurboSpeed { get; set; }
    }

    public class InterdeviceModel
    {
        public DeviceItem SelectedDevice { get; set; } = new DeviceItem();
    }

    /// <summary>A device an inter-device assignment targets.</summary>
    public class DeviceItem
    {
        public Contract.Common.Device Device { get; set; } = new Contract.Common.Device();
    }

    public class HypershiftModel { }

    public class DisableModel { }

    public class DefaultModel { }

    public class KeyboardFunctionModel { }

    public class SwitchProfileModel { }

    public class WindowsShortcutsModel { }

    public class Windows8CharmsModel { }

    public class LaunchProgramsModel
    {
        public bool SelectedProgram { get; set; }
        public bool SelectedWebsite { get; set; }
    }

    public class SensitivityModel
    {
        public SensitivityModel(bool isDefault) { }

        public SensitivityStage Stage { get; set; } = new SensitivityStage();
    }

    public class SensitivityStage
    {
        public bool IsXYSensitivityEnabled { get; set; }
        public int XValue { get; set; }
        public int YValue { get; set; }
    }

    public class MacrosConfigrationModel
    {
        public int RepeatCount { get; set; }
        public PlaybackOption SelectedPlybackOption { get; set; } = new PlaybackOption();
    }

    public class PlaybackOption
    {
        public string Option { get; set; }
    }

    public class GamingModeModel
    {
        public bool IsDisableAltF4 { get; set; }
        public bool IsDisableAltTab { get; set; }
        public bool IsDisableWindowsKey { get; set; }
    }

    /// <summary>A device as its customize view edits it; the host listens to ButtonActionName.</summary>
    public class DeviceModel<TProfile> : INotifyPropertyChanged where TProfile : DeviceProfileModel
    {
        private string buttonActionName;

        public event PropertyChangedEventHandler PropertyChanged;

        public TProfile SelectedProfile { get; set; }
        public ObservableCollection<TProfile> GetProfileList { get; } = new ObservableCollection<TProfile>();
        public bool IsFromMacro { get; set; }
        public bool IsButtonActionVisible { get; set; }
        public bool IsButtonListVisible { get; set; }

        public string ButtonActionName
        {
            get { return buttonActionName; }
            set { buttonActionName = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ButtonActionName))); }
        }
    }

    public class JamieChromaProfile : DeviceProfileModel { }

    public class JamieChromaModel : DeviceModel<JamieChromaProfile> { }

    public class MouseProfile : DeviceProfileModel { }

    public class MouseModel : DeviceModel<MouseProfile>
    {
        public bool IsRightHanded { get; set; }
    }

    /// <summary>A profile as the Rhonda view model lists it.</summary>
    public class RhondaProfile
    {
        public Contract.Common.Profile DeviceProfile { get; set; }

        public string ProfileNameLocal { get; set; }
    }

    /// <summary>The Rhonda device's profiles and selection.</summary>
    public class RhondaModel : INotifyPropertyChanged
    {
        private RhondaProfile selectedProfile;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<RhondaProfile> GetProfileList { get; set; } = new ObservableCollection<RhondaProfile>();

        public RhondaProfile SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        public bool IsCallFromUI { get; set; } = true;
    }
}
