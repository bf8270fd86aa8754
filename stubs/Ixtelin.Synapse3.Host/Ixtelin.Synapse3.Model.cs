// Stand-in for the configurator host: the models it hands to plug-ins.
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using Ixtelin.Synapse3.Common;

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

        /// <summary>The current device's active profile from the profile service, as a view model selects it.</summary>
        internal static DeviceProfileModel OfActiveProfile()
        {
            using (var client = new ProfileControllerClient())
            {
                Contract.Common.Profile active = client.GetActiveProfileByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
                return new DeviceProfileModel { DeviceProfile = active, ProfileNameLocal = active.Name };
            }
        }
    }

    /// <summary>A model shown in a button-assignment panel.</summary>
    public interface IBaseModel
    {
        IBaseModel Copy();
        void UpdateTranslations();
        bool Compare(IBaseModel model);
    }

    /// <summary>One key of the device as the customize screen lists it.</summary>
    public class ButtonModel : ObservableObjectModel
    {
        private bool isFocused;

        public string ButtonKey { get; set; }
        public string HID { get; set; }
        public string PageID { get; set; }
        public string Assignment { get; set; }
        public string AssignmentValue { get; set; }
        public string DefaultValue { get; set; }
        public string SecondaryAssignmentValue { get; set; }
        public string DialFunctionKey { get; set; }
        public bool IsMapped { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsMacro { get; set; }
        public bool IsInvalidForOBM { get; set; }
        public bool IsInterDeviceNotConnected { get; set; }

        public bool IsFocused
        {
            get { return isFocused; }
            set { SetValue(ref isFocused, value); }
        }

        public List<AssignmentFunctions> FunctionList { get; set; } = new List<AssignmentFunctions>();
        public List<IBaseModel> ButtonAssignmentModelList { get; set; } = new List<IBaseModel>();
        public List<TurboModeModel> TurboModeList { get; set; } = new List<TurboModeModel>();
        public List<TurboModeModel> TurboModeMouseList { get; set; } = new List<TurboModeModel>();
        public List<TurboModeModel> TurboModeKeyboardList { get; set; } = new List<TurboModeModel>();
        public List<ActuationPointModel> ActuationPointList { get; set; } = new List<ActuationPointModel>();
        public List<AssignmentModel> AssignmentList { get; set; } = new List<AssignmentModel>();
        public ViewDataModel AssignmentFunctionsModel { get; set; } = new ViewDataModel();

        public object ButtonAssignmentModel { get; set; }


        public TurboModeModel TurboMode { get; set; } = new TurboModeModel();
    }

    /// <summary>A part of the customize screen whose data the host reloads from the service.</summary>
    public class ViewDataModel : ObservableObjectModel
    {
        public Task RefreshViewData_Async(bool isForced) { return Task.CompletedTask; }
    }

    /// <summary>A function a key can be assigned.</summary>
    public class AssignmentFunctions
    {
        public string FunctionName { get; set; }
        public string FunctionKey { get; set; }
        public bool IsSelected { get; set; }
        public bool IsDisabled { get; set; }
    }

    /// <summary>
    /// An inter-device assignment. It offers what the other connected device (a keypad) offers: switching its
    /// profile or its keymap, with its two profiles and two keymaps, the first option, profile and keymap
    /// selected and no action chosen until another option is. SelectedDevice starts as an empty entry, which a
    /// stored mapping's product and edition ids are written into.
    /// </summary>
    public class InterdeviceModel : ObservableObjectModel, IBaseModel
    {
        private static readonly List<InterdeviceOptions> otherDeviceOptions = new List<InterdeviceOptions>
        {
            new InterdeviceOptions { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHPROFILE") as string },
            new InterdeviceOptions { Option = Application.Current.TryFindResource("INTERDEVICE_OPTION_SWITCHKEYMAP") as string }
        };

        private static readonly List<Contract.Common.Profile> otherDeviceProfiles = new List<Contract.Common.Profile>
        {
            new Contract.Common.Profile { Name = "Default", ProfileId = System.Guid.NewGuid() },
            new Contract.Common.Profile { Name = "Profile 2", ProfileId = System.Guid.NewGuid() }
        };

        private static readonly List<Contract.KeymappingsLib.Keymapping> otherDeviceKeymaps = new List<Contract.KeymappingsLib.Keymapping>
        {
            new Contract.KeymappingsLib.Keymapping { Name = "Keymap 1", Id = System.Guid.NewGuid() },
            new Contract.KeymappingsLib.Keymapping { Name = "Keymap 2", Id = System.Guid.NewGuid() }
        };

        private InterDevice_ProfileNavigationAssignment selectedProfileAction = InterDevice_ProfileNavigationAssignment.None;
        private InterdeviceOptions selectedOption;
        private Contract.Common.Profile selectedProfile;
        private ConnectedDevice selectedDevice = new ConnectedDevice { Device = new Contract.Common.Device() };
        private Contract.KeymappingsLib.Keymapping selectedKeyMappingProfile;

        public InterdeviceModel() : this(false) { }

        public InterdeviceModel(bool isHyperShift)
        {
            SelectedOption = Options[0];
            SelectedProfile = DeviceProfiles[0];
            SelectedKeyMappingProfile = KeyMappingProfiles[0];
        }

        public InterDevice_ProfileNavigationAssignment SelectedProfileAction { get { return selectedProfileAction; } set { SetValue(ref selectedProfileAction, value); } }
        public SensitivityModel ObjSensitivityModel { get; set; } = new SensitivityModel();
        /// <summary>
        /// The chosen option; choosing another one chooses that option's first action, as each option has actions of
        /// its own: the profile option's Switch_Profile, the keymap option's Switch_KeyMapping.
        /// </summary>
        public InterdeviceOptions SelectedOption
        {
            get { return selectedOption; }
            set
            {
                bool otherOption = selectedOption != null && !selectedOption.Equals(value);
                SetValue(ref selectedOption, value);
                if (otherOption)
                {
                    SelectedProfileAction = otherDeviceOptions[1].Equals(value) ? InterDevice_ProfileNavigationAssignment.Switch_KeyMapping
                        : otherDeviceOptions[0].Equals(value) ? InterDevice_ProfileNavigationAssignment.Switch_Profile : InterDevice_ProfileNavigationAssignment.None;
                }
            }
        }
        public List<InterdeviceOptions> Options { get; set; } = otherDeviceOptions;
        /// <summary>The chosen profile: the device's profile with the Id of the one given, or the one given where the device holds none with that Id.</summary>
        public Contract.Common.Profile SelectedProfile { get { return selectedProfile; } set { SetValue(ref selectedProfile, DeviceProfiles.Find(profile => profile.ProfileId == value?.ProfileId) ?? value); } }
        public ConnectedDevice SelectedDevice { get { return selectedDevice; } set { SetValue(ref selectedDevice, value); } }
        public List<ConnectedDevice> ConnectedDevices { get; set; } = new List<ConnectedDevice>();
        /// <summary>The chosen keymap: the device's keymap with the Id of the one given, or the one given where the device holds none with that Id.</summary>
        public Contract.KeymappingsLib.Keymapping SelectedKeyMappingProfile { get { return selectedKeyMappingProfile; } set { SetValue(ref selectedKeyMappingProfile, KeyMappingProfiles.Find(keymap => keymap.Id == value?.Id) ?? value); } }
        public List<Contract.KeymappingsLib.Keymapping> KeyMappingProfiles { get; set; } = otherDeviceKeymaps;
        public List<Contract.Common.Profile> DeviceProfiles { get; set; } = otherDeviceProfiles;
        public Contract.LightingEffectsLib.LightingEffects SelectedLightPac { get; set; }
        public bool IsSelectedDeviceMapped { get; set; }
        public bool SwitchLightpacsProfile { get; set; }
        public bool SwitchLightpacsKeymap { get; set; }
        public bool ValuesToBeLoaded { get; set; }
        public bool ShowKeymaps { get; set; }
        public bool IsCallBackFromEdit { get; set; }

        public IBaseModel Copy() { return (InterdeviceModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    /// <summary>
    /// Holds the host's joystick functions: the buttons by their codes ("01" to "24") and the directions by
    /// their texts (the Left, Right, Up, Down, TopLeft, ... resources with their axes).
    /// Button mode with the first button selected, and the first direction selected.
    /// </summary>
    public class JoystickModel : ObservableObjectModel, IBaseModel
    {
        private static readonly List<FunctionDetails> buttonFunctions = new List<int>(System.Linq.Enumerable.Range(1, 24)).ConvertAll(code => new FunctionDetails { Id = code, Function = code.ToString("00") });

        private static readonly List<FunctionDetails> directionFunctions = new List<string>
        {
            "Right (X+)", "Left (X-)", "Up (Y-)", "Down (Y+)", "Top Right (X+, Y-)", "Top Left (X-, Y-)", "Bottom Right (X+, Y+)", "Bottom Left (X-, Y+)",
            "Z+", "Z-", "rX+", "rX-", "rY+", "rY-", "rZ+", "rZ-"
        }.ConvertAll(function => new FunctionDetails { Function = function });

        private FunctionDetails selectedButtonFunction;
        private FunctionDetails selectedDirectionFunction;
        private Contract.MappingsLib.JoystickMode joystickModeProp;
        private bool disableDirection;

        public JoystickModel()
        {
            JoystickModeProp = Contract.MappingsLib.JoystickMode.Buttons;
            SelectedButtonFunction = JoystickButtonFunctions[0];
            SelectedDirectionFunction = JoystickDirectionFunctions[0];
        }

        public FunctionDetails SelectedButtonFunction { get { return selectedButtonFunction; } set { SetValue(ref selectedButtonFunction, value); } }
        public FunctionDetails SelectedDirectionFunction { get { return selectedDirectionFunction; } set { SetValue(ref selectedDirectionFunction, value); } }
        public Contract.MappingsLib.JoystickMode JoystickModeProp { get { return joystickModeProp; } set { SetValue(ref joystickModeProp, value); } }
        public bool DisableDirection { get { return disableDirection; } set { SetValue(ref disableDirection, value); } }
        public List<FunctionDetails> JoystickButtonFunctions { get; set; } = buttonFunctions;
        public List<FunctionDetails> JoystickDirectionFunctions { get; set; } = directionFunctions;

        public IBaseModel Copy() { return (JoystickModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        /// <summary>The same mode and functions (the secondary layer's DisableDirection is not a value of the assignment).</summary>
        public bool Compare(IBaseModel model) { var other = model as JoystickModel; return other != null && other.JoystickModeProp == JoystickModeProp && other.SelectedButtonFunction?.Function == SelectedButtonFunction?.Function && other.SelectedDirectionFunction?.Function == SelectedDirectionFunction?.Function; }
    }

    /// <summary>Offers the host's controller functions (every ControllerAssignment but None); None selected.</summary>
    public class ControllerAssignmentModel : ObservableObjectModel, IBaseModel
    {
        private static readonly List<Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment> controllerAssignments = new List<Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment>(
            (Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment[])System.Enum.GetValues(typeof(Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment)))
            .FindAll(assignment => assignment != Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment.None);

        private Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment selectedControllerAssignment = Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment.None;
        private bool isAnalogMode;
        private bool disableAnalog;

        public List<Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment> ControllerAssignments { get; } = controllerAssignments;
        public Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment SelectedControllerAssignment { get { return selectedControllerAssignment; } set { SetValue(ref selectedControllerAssignment, value); } }
        public bool IsAnalogMode { get { return isAnalogMode; } set { SetValue(ref isAnalogMode, value); } }
        public Point Point1 { get; set; }
        public Point Point2 { get; set; }
        public Point Point3 { get; set; }
        public Point Point4 { get; set; }
        public Contract.MappingsLib.AnalogSensitivityType SelectedAnalogSensitivity { get; set; }
        public List<string> MappedJoystickFunctions { get; set; } = new List<string>();
        public byte AnimationValue { get; set; }
        public bool DisableAnalog { get { return disableAnalog; } set { SetValue(ref disableAnalog, value); } }

        /// <summary>Takes the curve's points, in order, from the service's points (the same scale as the UI's).</summary>
        public void SetPointsFromBE(List<Contract.MappingsLib.AnalogSensitivityAssignment> points)
        {
            if (points.Count > 0) Point1 = new Point(points[0].x, points[0].y);
            if (points.Count > 1) Point2 = new Point(points[1].x, points[1].y);
            if (points.Count > 2) Point3 = new Point(points[2].x, points[2].y);
            if (points.Count > 3) Point4 = new Point(points[3].x, points[3].y);
        }


        public IBaseModel Copy() { return (ControllerAssignmentModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        /// <summary>The same function, mode, sensitivity and curve (the joystick exclusions and the secondary layer's DisableAnalog are not values of the assignment).</summary>
        public bool Compare(IBaseModel model)
        {
            var other = model as ControllerAssignmentModel;
            return other != null && other.SelectedControllerAssignment == SelectedControllerAssignment && other.IsAnalogMode == IsAnalogMode && other.SelectedAnalogSensitivity == SelectedAnalogSensitivity
                && other.Point1 == Point1 && other.Point2 == Point2 && other.Point3 == Point3 && other.Point4 == Point4;
        }
    }

    /// <summary>Holds the host's Windows shortcuts, the first one selected.</summary>
    public class WindowsShortcutsModel : ObservableObjectModel, IBaseModel
    {
        private ShortcutDetails selectedShortcut;

        public WindowsShortcutsModel() { SelectedShortcut = ShortcutsList[0]; }

        public ShortcutDetails SelectedShortcut { get { return selectedShortcut; } set { SetValue(ref selectedShortcut, value); } }
        public List<ShortcutDetails> ShortcutsList { get; set; } = new List<ShortcutDetails>
        {
            new ShortcutDetails { Shourtcut = "CalculatorApplication" }, new ShortcutDetails { Shourtcut = "Copy" }, new ShortcutDetails { Shourtcut = "Cut" }
        };

        public IBaseModel Copy() { return (WindowsShortcutsModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    /// <summary>Holds the host's mouse functions, the first one selected.</summary>
    public class MouseFunctionModel : ObservableObjectModel, IBaseModel
    {
        private FunctionDetails selectedFunction;

        public MouseFunctionModel() { SelectedFunction = Functions[0]; }

        public FunctionDetails SelectedFunction { get { return selectedFunction; } set { SetValue(ref selectedFunction, value); } }
        public List<FunctionDetails> Functions { get; set; } = new List<FunctionDetails>
        {
            new FunctionDetails { Id = 0, Function = "LeftClick" }, new FunctionDetails { Id = 1, Function = "RightClick" },
            new FunctionDetails { Id = 5, Function = "ScrollUp" }, new FunctionDetails { Id = 6, Function = "ScrollDown" },
            new FunctionDetails { Id = 8, Function = "Back" }, new FunctionDetails { Id = 9, Function = "Forward" }
        };
        public TurboModeModel TurboMode { get; set; } = new TurboModeModel();

        /// <summary>A copy holding its own selected function (the list is shared), so renaming the copy's selection leaves the list as it is.</summary>
        public IBaseModel Copy()
        {
            var copy = (MouseFunctionModel)MemberwiseClone();
            copy.selectedFunction = selectedFunction == null ? null : new FunctionDetails { Id = selectedFunction.Id, Function = selectedFunction.Function };
            return copy;
        }
    
        public void UpdateTranslations() { }

        /// <summary>The same function and turbo settings (the turbo model itself is a copy).</summary>
        public bool Compare(IBaseModel model) { var other = model as MouseFunctionModel; return other != null && other.SelectedFunction?.Function == SelectedFunction?.Function && other.TurboMode.IsEnabled == TurboMode.IsEnabled && other.TurboMode.TurboSpeed == TurboMode.TurboSpeed; }
    }

    public class LaunchProgramsModel : ObservableObjectModel, IBaseModel
    {
        private string siteAddress;
        private string programPath;
        private bool selectedWebsite;
        private bool selectedProgram;

        public string SiteAddress { get { return siteAddress; } set { SetValue(ref siteAddress, value); } }
        public string ProgramPath { get { return programPath; } set { SetValue(ref programPath, value); } }
        public string FileName { get; set; }
        public bool SelectedWebsite { get { return selectedWebsite; } set { SetValue(ref selectedWebsite, value); } }
        public bool SelectedProgram { get { return selectedProgram; } set { SetValue(ref selectedProgram, value); } }

        public IBaseModel Copy() { return (LaunchProgramsModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class Windows8CharmsModel : ObservableObjectModel, IBaseModel
    {
        public CharmDetails SelectedCharm { get; set; }
        public List<CharmDetails> CharmsList { get; set; } = new List<CharmDetails>();

        public IBaseModel Copy() { return (Windows8CharmsModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    /// <summary>Holds the host's multimedia functions, the first one selected.</summary>
    public class MultimediaModel : ObservableObjectModel, IBaseModel
    {
        private FunctionDetails selectedFunction;

        public MultimediaModel() { SelectedFunction = MultimediaFunctions[0]; }

        public FunctionDetails SelectedFunction { get { return selectedFunction; } set { SetValue(ref selectedFunction, value); } }
        public List<FunctionDetails> MultimediaFunctions { get; set; } = new List<FunctionDetails>
        {
            new FunctionDetails { Id = 0, Function = "PlayPause" }, new FunctionDetails { Id = 1, Function = "Mute" },
            new FunctionDetails { Id = 3, Function = "Stop" }, new FunctionDetails { Id = 4, Function = "Next" },
            new FunctionDetails { Id = 5, Function = "Previous" }, new FunctionDetails { Id = 6, Function = "VolumeUp" },
            new FunctionDetails { Id = 7, Function = "VolumeDown" }
        };

        public IBaseModel Copy() { return (MultimediaModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class SensitivityModel : ObservableObjectModel, IBaseModel
    {
        public SensitivityModel() { }

        public SensitivityModel(bool isHyperShift) { }

        public SensitivityTypeDetails SelectedType { get; set; }
        public List<SensitivityTypeDetails> SensitivityTypes { get; set; } = new List<SensitivityTypeDetails>();
        public SensitivityStage Stage { get; set; } = new SensitivityStage();
        public List<SensitivityStage> SensitivityStages { get; set; } = new List<SensitivityStage>();

        public IBaseModel Copy() { return (SensitivityModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class MacrosConfigrationModel : ObservableObjectModel, IBaseModel
    {
        private PlaybackOptionDetails selectedPlybackOption = new PlaybackOptionDetails();
        private Contract.MacroLib.Macro selectedMacro;
        private uint repeatCount;

        public PlaybackOptionDetails SelectedPlybackOption { get { return selectedPlybackOption; } set { SetValue(ref selectedPlybackOption, value); } }
        public List<PlaybackOptionDetails> PlaybackOptions { get; set; } = new List<PlaybackOptionDetails>();
        public Contract.MacroLib.Macro SelectedMacro { get { return selectedMacro; } set { SetValue(ref selectedMacro, value); } }
        public List<Contract.MacroLib.Macro> AvailableMacros { get; set; } = new List<Contract.MacroLib.Macro>();
        public uint RepeatCount { get { return repeatCount; } set { SetValue(ref repeatCount, value); } }

        public IBaseModel Copy() { return (MacrosConfigrationModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    /// <summary>Offers the switch-profile actions (a chosen profile, next, previous, cycle and cycle back); no action selected.</summary>
    public class SwitchProfileModel : ObservableObjectModel, IBaseModel
    {
        private static readonly List<InterDevice_ProfileNavigationAssignment> profileActions = new List<InterDevice_ProfileNavigationAssignment>
        {
            InterDevice_ProfileNavigationAssignment.Switch_Profile, InterDevice_ProfileNavigationAssignment.Cycle_Next, InterDevice_ProfileNavigationAssignment.Cycle_Previous,
            InterDevice_ProfileNavigationAssignment.Cycle_Loop, InterDevice_ProfileNavigationAssignment.Cycle_Reverse
        };

        private InterDevice_ProfileNavigationAssignment selectedProfileAction = InterDevice_ProfileNavigationAssignment.None;
        private Contract.Common.Profile selectedProfile;

        public List<InterDevice_ProfileNavigationAssignment> ProfileActions { get; } = profileActions;
        public InterDevice_ProfileNavigationAssignment SelectedProfileAction { get { return selectedProfileAction; } set { SetValue(ref selectedProfileAction, value); } }
        public List<Contract.Common.Profile> AllProfiles { get; set; } = new List<Contract.Common.Profile>();
        public Contract.Common.Profile SelectedProfile { get { return selectedProfile; } set { SetValue(ref selectedProfile, value); } }
        public List<Contract.LightingEffectsLib.LightingEffects> LightPacs { get; set; } = new List<Contract.LightingEffectsLib.LightingEffects>();
        public Contract.LightingEffectsLib.LightingEffects SelectedLightPac { get; set; }
        public bool SwitchLightpacsProfile { get; set; }
        public bool IsCallBackFromEdit { get; set; }

        public IBaseModel Copy() { return (SwitchProfileModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        /// <summary>The same action, profile and lightpack switch (the lists offered are not values of the assignment).</summary>
        public bool Compare(IBaseModel model)
        {
            var other = model as SwitchProfileModel;
            return other != null && other.SelectedProfileAction == SelectedProfileAction && other.SelectedProfile?.ProfileId == SelectedProfile?.ProfileId
                && other.SwitchLightpacsProfile == SwitchLightpacsProfile && other.SelectedLightPac?.Guid == SelectedLightPac?.Guid;
        }
    }

    public class DefaultModel : ObservableObjectModel, IBaseModel
    {
        public string DefaultKey { get; set; }

        public void UpdateTranslations(string defaultValue) { }

        public IBaseModel Copy() { return (DefaultModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    /// <summary>Holds the device's brightness levels, each named by its level.</summary>
    public class LightingBrightnessModel : ObservableObjectModel, IBaseModel
    {
        private LightingAssignmentDetails selectedLightingAssignment;

        public LightingAssignmentDetails SelectedLightingAssignment { get { return selectedLightingAssignment; } set { SetValue(ref selectedLightingAssignment, value); } }
        public List<LightingAssignmentDetails> AllLightingAssignments { get; set; } = new List<LightingAssignmentDetails>
        {
            new LightingAssignmentDetails { Key = 0, Function = "0" }, new LightingAssignmentDetails { Key = 25, Function = "25" },
            new LightingAssignmentDetails { Key = 50, Function = "50" }, new LightingAssignmentDetails { Key = 75, Function = "75" },
            new LightingAssignmentDetails { Key = 100, Function = "100" }
        };

        public IBaseModel Copy() { return (LightingBrightnessModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class KeyboardFunctionModel : ObservableObjectModel, IBaseModel
    {
        public string RebindKeyTo { get; set; }
        public TurboModeModel TurboMode { get; set; } = new TurboModeModel();

        public IBaseModel Copy() { return (KeyboardFunctionModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        /// <summary>The same key and turbo settings (the turbo model itself is a copy).</summary>
        public bool Compare(IBaseModel model) { var other = model as KeyboardFunctionModel; return other != null && other.RebindKeyTo == RebindKeyTo && other.TurboMode.IsEnabled == TurboMode.IsEnabled && other.TurboMode.TurboSpeed == TurboMode.TurboSpeed; }
    }

    public class SwitchLightingModel : ObservableObjectModel, IBaseModel
    {
        private Contract.LightingEffectsLib.LightingEffects selectedLightpac;

        public Contract.LightingEffectsLib.LightingEffects SelectedLightpac { get { return selectedLightpac; } set { SetValue(ref selectedLightpac, value); } }
        public List<Contract.LightingEffectsLib.LightingEffects> AllLightpacs { get; set; } = new List<Contract.LightingEffectsLib.LightingEffects>();

        public IBaseModel Copy() { return (SwitchLightingModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class TextFunctionModel : ObservableObjectModel, IBaseModel
    {
        private string textValue;

        public string TextValue { get { return textValue; } set { SetValue(ref textValue, value); } }

        public IBaseModel Copy() { return (TextFunctionModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class DialMultiFunctionModel : ObservableObjectModel, IBaseModel
    {
        public FunctionDetails SelectedFunction { get; set; }
        public List<FunctionDetails> DialMultiFunctions { get; set; } = new List<FunctionDetails>();
        public Dictionary<int, List<IDialMultiFunctionModel>> DialMultiFunctionsDetails { get; set; } = new Dictionary<int, List<IDialMultiFunctionModel>>();

        public IBaseModel Copy() { return (DialMultiFunctionModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class HypershiftModel : ObservableObjectModel, IBaseModel
    {
        public IBaseModel Copy() { return (HypershiftModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class DisableModel : ObservableObjectModel, IBaseModel
    {
        public IBaseModel Copy() { return (DisableModel)MemberwiseClone(); }
    
        public void UpdateTranslations() { }

        public bool Compare(IBaseModel model) { return HasSameValues(model); }
    }

    public class TurboModeModel
    {
        public bool IsEnabled { get; set; }
        public uint TurboSpeed { get; set; }
    }

    public class ButtonGroup
    {
        public string GroupName { get; set; }
        public ObservableCollection<ButtonModel> ButtonList { get; set; } = new ObservableCollection<ButtonModel>();
    }

    public class MayaMiniAnalogProfile : ObservableObjectModel
    {
        private ObservableCollection<ButtonGroup> getSetButtonGroup = new ObservableCollection<ButtonGroup>();
        private bool isDualMode;

        public Contract.Common.Profile DeviceProfile { get; set; } = new Contract.Common.Profile();
        public string ProfileNameLocal { get; set; }

        public ObservableCollection<ButtonGroup> GetSetButtonGroup
        {
            get { return getSetButtonGroup; }
            set { SetValue(ref getSetButtonGroup, value); }
        }

        public bool IsDualMode
        {
            get { return isDualMode; }
            set { SetValue(ref isDualMode, value); }
        }

        public bool IsTopViewActive { get; set; }
        public System.Guid ProfileID { get; set; }
        public GamingModeModel GetGamingMode { get; set; } = new GamingModeModel();
        public BrightnessModel GetBrightness { get; set; } = new BrightnessModel();
        public object GetLighting { get; set; }

        public void UpdateTranslations() { }
    }

    public class MayaMiniAnalogOnBoardMemory
    {
        public int Index { get; set; }
        public bool IsEnabled { get; set; }
        public MayaMiniAnalogProfile Profile { get; set; }
    }

    /// <summary>An option of the inter-device function; two with the same text are one.</summary>
    public class InterdeviceOptions
    {
        public string Option { get; set; }

        public override bool Equals(object obj) { return obj is InterdeviceOptions other && other.Option == Option; }

        public override int GetHashCode() { return Option?.GetHashCode() ?? 0; }
    }

    public class ConnectedDevice
    {
        public Contract.Common.Device Device { get; set; }
        public bool Enabled { get; set; }

        public int CompareTo(ConnectedDevice other) { return string.Compare(Device?.Name, other?.Device?.Name, System.StringComparison.Ordinal); }
    }

    public interface IDialMultiFunctionModel
    {
        string DialType { get; }
        AssignmentType AssignmentType { get; }
        Contract.MappingsLib.MappingGroup MappingGroup { get; }
        string DialFunctionName { get; }
    }

    public class ButtonKeyAssignment
    {
        public string ButtonKey { get; set; }
        public bool IsHyperShift { get; set; }
    }

    public enum CanSwitchProfilesMessage
    {
        Visible,
        NoProfile,
        NoLightPac
    }

    /// <summary>One function an editor offers (mouse, multimedia, joystick, dial).</summary>
    public class FunctionDetails
    {
        public int Id { get; set; }
        public string Function { get; set; }
    }

    public class CharmDetails
    {
        public int Id { get; set; }
        public string Name { get; set; }
    }

    public class ShortcutDetails
    {
        public int Id { get; set; }
        public string Shourtcut { get; set; }
    }

    public class PlaybackOptionDetails
    {
        public int Id { get; set; }
        public string Option { get; set; }
    }

    public class SensitivityTypeDetails
    {
        public string Type { get; set; }
    }

    public class SensitivityStage
    {
        public bool IsXYSensitivityEnabled { get; set; }
        public int XValue { get; set; }
        public int YValue { get; set; }
    }

    public class LightingAssignmentDetails
    {
        public uint Key { get; set; }
        public string Function { get; set; }
    }

    /// <summary>A dial function that maps to a mouse function.</summary>
    public class MouseFunctionMappingDetails : IDialMultiFunctionModel
    {
        public string DialType { get; set; }
        public AssignmentType AssignmentType { get; set; }
        public Contract.MappingsLib.MappingGroup MappingGroup { get; set; }
        public string DialFunctionName { get; set; }
        public Contract.MappingsLib.MouseAssignment DialAssignment { get; set; }

        public Contract.MappingsLib.MouseGroup GetGroupType() { return new Contract.MappingsLib.MouseGroup(); }
    }

    public class MultiMediaFunctionMappingDetails : IDialMultiFunctionModel
    {
        public string DialType { get; set; }
        public AssignmentType AssignmentType { get; set; }
        public Contract.MappingsLib.MappingGroup MappingGroup { get; set; }
        public string DialFunctionName { get; set; }
        public Contract.MappingsLib.MultimediaAssignment DialAssignment { get; set; }

        public Contract.MappingsLib.MultimediaGroup GetGroupType() { return new Contract.MappingsLib.MultimediaGroup(); }
    }

    public class WindowsShortcutFunctionMappingDetails : IDialMultiFunctionModel
    {
        public string DialType { get; set; }
        public AssignmentType AssignmentType { get; set; }
        public Contract.MappingsLib.MappingGroup MappingGroup { get; set; }
        public string DialFunctionName { get; set; }
        public Contract.MappingsLib.WindowsShortcutAssignment DialAssignment { get; set; }

        public Contract.MappingsLib.WindowsShortcutGroup GetGroupType() { return new Contract.MappingsLib.WindowsShortcutGroup(); }
    }

    public class BrightnessFunctionMappingDetails : IDialMultiFunctionModel
    {
        public string DialType { get; set; }
        public AssignmentType AssignmentType { get; set; }
        public Contract.MappingsLib.MappingGroup MappingGroup { get; set; }
        public string DialFunctionName { get; set; }
        public uint DialAssignment { get; set; }

        public Contract.MappingsLib.LightingGroup GetGroupType() { return new Contract.MappingsLib.LightingGroup(); }
    }

    public static class DialMultiFunctionMappings
    {
        public static ButtonModel GetDialModel(ButtonModel buttonModel) { return buttonModel; }
    }

    public class GamingModeModel : ObservableObjectModel
    {
        public int GamingModeState { get; set; }
        public bool IsDisableWindowsKey { get; set; }
        public bool IsDisableAltTab { get; set; }
        public bool IsDisableAltF4 { get; set; }
    }

    public class BrightnessModel : ObservableObjectModel
    {
        public bool IsAnimation { get; set; }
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

    /// <summary>One panel's assignment of a key; reports a change of its value, which the key list shows.</summary>
    public class AssignmentModel : ObservableObjectModel
    {
        private string assignmentValue;

        public AssignmentModel(AssignmentDataAssembler assignmentDataAssembler) { }

        public string Assignment { get; set; }
        public string AssignmentValue { get { return assignmentValue; } set { SetValue(ref assignmentValue, value); } }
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
