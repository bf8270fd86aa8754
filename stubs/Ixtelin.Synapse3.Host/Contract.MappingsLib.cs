// Stand-in for the configurator host: the mapping contract the service shares with plug-ins.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Contract.MappingsLib
{
    public class KeyInput
    {
        public ushort HID_Id { get; set; }
        public ushort HID_Page { get; set; }
        public List<AnalogActuationPoint> Actuations { get; set; } = new List<AnalogActuationPoint>();
        public List<AnalogActuationReleasePoint> ActuationReleases { get; set; } = new List<AnalogActuationReleasePoint>();
    }

    public class AnalogActuationPoint
    {
        public uint Level { get; set; }
        public uint State { get; set; }
        public uint Value { get; set; }
    }

    public class AnalogActuationReleasePoint
    {
        public uint Level { get; set; }
        public uint State { get; set; }
        public uint Value { get; set; }
    }

    public class TurboMode
    {
        public bool IsTurbo { get; set; }
        public uint KeysPerSecond { get; set; }
    }

    public class KeyAssignment
    {
        public ushort Scancode { get; set; }
        public ushort VirtualKey { get; set; }
        public ExtendedKey ExtendedKey { get; set; }
        public Modifier Modifier { get; set; }
    }

    public class KeyGroup
    {
        public KeyAssignment KeyAssignment { get; set; } = new KeyAssignment();
        public TurboMode TurboMode { get; set; } = new TurboMode();
    }

    public class JoystickAxisAssignment
    {
        public JoysticAxis JoysticAxis { get; set; }
        public JoysticAxis JoysticAxis2 { get; set; }
        public JoysticAxis JoysticAxis3 { get; set; }
        public JoysticMovement JoysticMovement { get; set; }
        public JoysticMovement JoysticMovement2 { get; set; }
        public JoysticMovement JoysticMovement3 { get; set; }
    }

    public class JoystickGroup
    {
        public JoystickAxisAssignment JoystickAxisAssignment { get; set; } = new JoystickAxisAssignment();
        public JoystickButtonAssignment JoystickButtonAssignment { get; set; }
        public JoystickMode JoystickMode { get; set; }
    }

    public class WindowsShortcutGroup
    {
        public WindowsShortcutAssignment WindowsShortcutAssignment { get; set; }
    }

    public class MouseGroup
    {
        public MouseAssignment MouseAssignment { get; set; }
        public TurboMode TurboMode { get; set; } = new TurboMode();
    }

    public class MultimediaGroup
    {
        public MultimediaAssignment MultimediaAssignment { get; set; }
    }

    public class Windows8CharmsGroup
    {
        public Windows8CharmsAssignment Windows8CharmsAssignment { get; set; }
    }

    public class SensitivityGroup
    {
        public SensitivityAssignment SensitivityAssignment { get; set; }
        public bool Independent { get; set; }
        public uint X { get; set; }
        public uint Y { get; set; }
    }

    public class MacroGroup
    {
        public Guid Id { get; set; }
        public MacroPlaybackOption MacroPlaybackOption { get; set; }
        public uint RepeatCount { get; set; }
    }

    public class ProfileNavigationGroup
    {
        public ProfileNavigationAssignment ProfileNavigationAssignment { get; set; }
    }

    public class LaunchGroup
    {
        public Guid Id { get; set; }
        public string Path { get; set; }
        public string Url { get; set; }
    }

    public class LightingGroup
    {
        public uint LightingAssignment { get; set; }
    }

    public class TextBlockGroup
    {
        public Guid Id { get; set; }
        public string Text { get; set; }
    }

    public class KeymapGroup
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public Ixtelin.Synapse3.Common.KeymapAssignmentType KeymapAssignmentType { get; set; }
        public Guid LightpackGuid { get; set; }
    }

    public class InterDeviceGroup
    {
        public uint PID { get; set; }
        public uint EID { get; set; }
        public Guid Guid { get; set; }
        public Guid LightpackGuid { get; set; }
        public InterDeviceType InterDeviceType { get; set; }
        public KeymapGroup KeymapGroup { get; set; }
        public Contract.Common.Profile ProfileGroup { get; set; }
        public ProfileNavigationGroup ProfileNavigationGroup { get; set; }
        public SensitivityGroup SensitivityGroup { get; set; }
    }

    public class AnalogMode
    {
        public bool IsAnalog { get; set; }
    }

    public class AnalogSensitivityAssignment
    {
        public int x { get; set; }
        public int y { get; set; }
    }

    public class ControllerGroup
    {
        public AnalogMode AnalogMode { get; set; }
        public ControllerAssignment ControllerAssignment { get; set; }
        public AnalogSensitivityType AnalogSensitivityType { get; set; }
        public List<AnalogSensitivityAssignment> AnalogSensitivityList { get; set; }
    }

    public class Mapping
    {
        public Mapping() { }

        /// <summary>A copy of the given mapping (its groups and lists are shared with it).</summary>
        public Mapping(Mapping mapping)
        {
            foreach (var property in typeof(Mapping).GetProperties())
            {
                property.SetValue(this, property.GetValue(mapping));
            }
        }

        public KeyInput KeyInputAnalog { get; set; } = new KeyInput();
        public InputType InputType { get; set; }
        public MappingGroup MappingGroup { get; set; }
        public ControllerGroup ControllerGroup { get; set; }
        public bool IsHyperShift { get; set; }
        public bool IsDefault { get; set; }
        public uint Level { get; set; }
        public List<Mapping> ActuationMappingList { get; set; } = new List<Mapping>();
        /// <summary>The actuation entry's level under the name the key-status reader uses.</summary>
        public int ActuationXValue { get { return (int)Level; } set { Level = (uint)value; } }
        public bool CloneProperties { get; set; }
        public bool IsInitialized { get; set; }
        public HardwareKeyType DKMInput { get; set; }
        public ushort MouseInput { get; set; }
        public int HIDInput { get; set; }
        public int PageInput { get; set; }
        public KeyGroup KeyGroup { get; set; } = new KeyGroup();
        public JoystickGroup JoystickGroup { get; set; } = new JoystickGroup();
        public WindowsShortcutGroup WindowsShortcutGroup { get; set; } = new WindowsShortcutGroup();
        public InterDeviceGroup InterDeviceGroup { get; set; } = new InterDeviceGroup();
        public MouseGroup MouseGroup { get; set; } = new MouseGroup();
        public MultimediaGroup MultimediaGroup { get; set; } = new MultimediaGroup();
        public Windows8CharmsGroup Windows8CharmsGroup { get; set; } = new Windows8CharmsGroup();
        public SensitivityGroup SensitivityGroup { get; set; } = new SensitivityGroup();
        public MacroGroup MacroGroup { get; set; } = new MacroGroup();
        public ProfileNavigationGroup ProfileNavigationGroup { get; set; } = new ProfileNavigationGroup();
        public Contract.LightingEffectsLib.LightingEffects LightpacGroup { get; set; } = new Contract.LightingEffectsLib.LightingEffects();
        public LaunchGroup LaunchGroup { get; set; } = new LaunchGroup();
        public LightingGroup LightingGroup { get; set; } = new LightingGroup();
        public TextBlockGroup TextBlockGroup { get; set; } = new TextBlockGroup();
        public Contract.Common.Profile ProfileGroup { get; set; } = new Contract.Common.Profile();
        public KeymapGroup KeymapGroup { get; set; } = new KeymapGroup();

        public bool IsValid() { return true; }

        public bool IsSameKey(Mapping mapping) { return mapping != null && KeyInputAnalog.HID_Id == mapping.KeyInputAnalog.HID_Id && KeyInputAnalog.HID_Page == mapping.KeyInputAnalog.HID_Page; }

        public Mapping Copy() { return new Mapping(this) { ActuationMappingList = new List<Mapping>(ActuationMappingList) }; }
    }

    public class Mappings
    {
        public Contract.Common.Device Device { get; set; }
        public Contract.Common.Profile Profile { get; set; }
        public List<Mapping> MappingList { get; set; } = new List<Mapping>();
    }

    public enum HardwareKeyType
    {
        BUTTON_1,
        BUTTON_2,
        BUTTON_3,
        BUTTON_4,
        BUTTON_5,
        BUTTON_7,
        COMBINED_LEFT_KEY,
        COMBINED_RIGHT_KEY,
        CombinedDpiKey,
        CombinedScrollWheel,
        Dial_Clockwise,
        Dial_CounterClockwise,
        DpiKey2,
        Joystick_Hold,
        Joystick_Option_A,
        Joystick_Option_B,
        Joystick_Push,
        LeftButtonPress,
        MAYHEM_DIAL_CLOCKWISE,
        MAYHEM_DIAL_COUNTER_CLOCKWISE,
        MAYHEM_DIAL_LEFT,
        MAYHEM_DIAL_RIGHT,
        PostAngleMMRight,
        PreAngleMMLeft,
        RightButtonPress,
        ScrollClickLeftMM,
        ScrollClickRightMM,
        ThumbKey4,
        ThumbKey5,
        LeftClick, RightClick, Scroll, ScrollUp, ScrollDown, ThumbButtonForward, ThumbButtonBackward, DPIStageUp, DPICycle, DPIStageTarget, DPIStageDirect
    }

    public enum JoysticMovement
    {
        None,
        Forward,
        Backward,
        Invalid
    }

    public enum JoysticAxis
    {
        None,
        X,
        Y,
        Z,
        rX,
        rY,
        rZ,
        Invalid
    }

    /// <summary>The Windows shortcuts by the names shown for them; a member named twice carries the other name's text.</summary>
    public enum WindowsShortcutAssignmentType
    {
        AccessBrowserBackButton,
        AccessBrowserForwardButton,
        AlwaysOnTop,
        AppsKeyMenu,
        BrowserHome,
        BrowserRefresh,
        BrowserSearch,
        [Ixtelin.Synapse3.Common.StringValue("CalculatorApplication")] Calculator,
        CalculatorApplication,
        CapsLock,
        ClearFocus,
        ClipboardHistory,
        CloseMenusOrDialog,
        ClosedCurrentWindow,
        ControlPanel,
        Copy,
        [Ixtelin.Synapse3.Common.StringValue("Copy")] CopyHotkey,
        Cortana,
        Cut,
        [Ixtelin.Synapse3.Common.StringValue("Cut")] CutHotkey,
        CycleThroughAllOpenWindows,
        DecreaseBrightness,
        DesktopNavigation,
        DesktopSwitch,
        DisplaySwitch,
        DisplaySwitchingMenu,
        DuplicateDesktop,
        Emoji,
        ExtendDesktop,
        ExternalDisplayOnly,
        FileExplorer,
        Find,
        GameBar,
        Granularundo,
        Help,
        IncreaseBrightness,
        ItemProperties,
        LockWindows,
        Logoff,
        MagnifyShortcuts,
        MagnifyZoomIn,
        MagnifyZoomOut,
        Minimize,
        MinimizeAll,
        MouseKeys,
        MoveFocusDown,
        MoveFocusUp,
        NarratorToggle,
        OpenSettings,
        SynapseToggle,
        None, TaskView, DisplaySwitcher, VoiceCapture, Settings, SearchWindows, OpenWindows, All
    }

    /// <summary>The mouse functions a key can do; the names on the last line are other names of members above.</summary>
    public enum MouseAssignment
    {
        Back,
        DPIDown,
        DPI_Loop,
        DPI_Up,
        Double_Click,
        Forward,
        Left,
        Left_Button,
        Left_Click,
        Middle,
        Middle_Button,
        MouseAfterMouseScroll,
        MouseLeftButton,
        MouseLeftDiagDown,
        MouseMiddleButton,
        MouseMisc01Button,
        MouseMisc02Button,
        MouseRightButton,
        MouseRightDiagDown,
        MouseScrollDown,
        MouseScrollUp,
        Mouse_Backward,
        Mouse_Forward,
        Right,
        Right_Button,
        Right_Click,
        ScrollDown,
        ScrollLeft,
        ScrollRight,
        ScrollUp,
        Scroll_Left,
        Scroll_Right,
        LeftClick, MiddleClick, RightClick, MouseButton4, MouseButton5, ClickNoCycle, RightClickNoCycle, DoubleClick,
        Back_Button_Press = Back, Forward_Button_Press = Forward, Left_Button_Press = Left, Right_Button_Press = Right, Scroll_Down = ScrollDown, Scroll_Up = ScrollUp
    }

    /// <summary>The multimedia functions a key can do; the names on the last line are other names of members above.</summary>
    public enum MultimediaAssignment
    {
        Copy,
        Disable,
        Eep,
        Enable,
        Lauch_Window_Media_Player,
        Launch_Safari,
        MEDIA_DOWN,
        MEDIA_MAIL_LAUNCH,
        MEDIA_MUTE,
        MEDIA_NEXT_TRACK,
        MEDIA_PLAYER_LAUNCH,
        MEDIA_PLAY_PAUSE,
        MEDIA_PREVIOUS_TRACK,
        MEDIA_STOP_PLAY_BACK,
        MEDIA_UP,
        MEDIA_WEBSITE_LAUNCH,
        Mute,
        Pause,
        PlayOrPause,
        Play_or_Pause_Song,
        Save,
        Show_Media_Player,
        Sleep_Mac,
        Stop,
        TrackNext,
        TrackPrevious,
        VolumeDown,
        VoulmeUp,
        Wake_Mac,
        PlayPauseMedia, StopMedia, MuteVolume, NextTrack, PreviousTrack, VolumeUp, LaunchMedia, CalculatorLaunch, ChangeMediaApp, WebBrowser,
        Next_Track = TrackNext, Play_Pause = PlayOrPause, Previous_Track = TrackPrevious, Volume_Down = VolumeDown, Volume_Mute = Mute, Volume_Up = VoulmeUp
    }

    public enum Windows8CharmsAssignment
    {
        AppCommands,
        CloseApp,
        Connect,
        Devices,
        Full_Screen,
        Hot_Corner_Bottom_Left,
        Hot_Corner_Bottom_Right,
        Hot_Corner_Top_Left,
        Hot_Corner_Top_Right,
        Lock_Screen,
        Mandatory_AppClose,
        OpenWindowsSwitchingMenu,
        OpenWindowsSwitchingMenuOnLeft,
        OpenWindowsSwitchingMenuOnRight,
        PrivateMode,
        Search,
        Setting,
        Settings,
        Share,
        Start,
        StartMenu,
        SwitchApps,
        Switch_Apps,
        WINDOWS8_APP_COMMANDS,
        WINDOWS8_BACK,
        WINDOWS8_CONNECT,
        WINDOWS8_DEVICES,
        WINDOWS8_GME,
        WINDOWS8_SEARCH,
        WINDOWS8_SETTINGS,
        WINDOWS8_SHARE,
        WINDOWS8_SNAP_APPS,
        WINDOWS8_START,
        WINDOWS8_SWITCH_APPS,
        WINDOWS8_TAKE_SCREEN_SHOT,
        WINDOWS8_TOOLTIP,
        None, OpenCharmsBar, DeviceCharm, GameClipCommandCharm, ScreenCaptureCharm, GameBroadcastingCharm, SearchCharm, ShareCharm, ShowExtendedQuickLaunchCharmLeft, ShowExtendedQuickLaunchCharmRight, WindowsStartScreen, WindowsSwitcherLeft, WindowsSwitcherRight
    }

    public enum SensitivityAssignment
    {
        Decrement,
        DecrementIncrement,
        Direct,
        HighSensitivity,
        HoldToSwitch,
        Increment,
        IncrementDecrement,
        LowSensitivity,
        NormalSensitivity,
        Precision,
        Scroll,
        Toggle,
        SensorResolutionX, SensorResolutionY, SensitivityStageDown, SensitivityStageDownCycle, SensitivityStageUp, SensitivityStageUpCycle
    }

    /// <summary>The joystick buttons a key can press, valued by their codes: 01 to 08 the directions, 09 to 24 the buttons.</summary>
    public enum JoystickButtonAssignment
    {
        Button1 = 9,
        Button2,
        Button3,
        Button4,
        Button5,
        Button6,
        Button7,
        Button8,
        Button9,
        Button10,
        Button11,
        Button12,
        Button13,
        Button14,
        Button15,
        Button16,
        Up = 4,
        Down = 2,
        Left = 1,
        Right = 3,
        UpLeft = 5,
        UpRight = 6,
        DownLeft = 7,
        DownRight = 8
    }

    /// <summary>The mouse functions by the names shown for them; a member named twice carries the other name's text.</summary>
    public enum MouseAssignmentType
    {
        Back,
        DPIDown,
        DPIUP,
        DPI_Loop,
        Forward,
        LeftClick,
        [Ixtelin.Synapse3.Common.StringValue("LeftClick")] Left_Click,
        Middle,
        RightClick,
        [Ixtelin.Synapse3.Common.StringValue("RightClick")] Right_Click,
        ScrollDown,
        ScrollLeft,
        ScrollRight,
        ScrollUp,
        [Ixtelin.Synapse3.Common.StringValue("ScrollDown")] Scroll_Down,
        Scroll_Left,
        Scroll_Right,
        [Ixtelin.Synapse3.Common.StringValue("ScrollUp")] Scroll_Up,
        WheelDown,
        WheelUp,
        MiddleClick, MouseButton4, MouseButton5, ClickNoCycle, RightClickNoCycle, DoubleClick
    }

    /// <summary>The multimedia functions by the names shown for them; a member named twice carries the other name's text.</summary>
    public enum MultimediaAssignmentType
    {
        AudioEnable_Disable,
        Eep,
        Launch_Safari,
        Mute,
        Next,
        [Ixtelin.Synapse3.Common.StringValue("Next")] Next_Track,
        Pause,
        PlayPause,
        [Ixtelin.Synapse3.Common.StringValue("PlayPause")] Play_Pause,
        Previous,
        [Ixtelin.Synapse3.Common.StringValue("Previous")] Previous_Track,
        Sleep_Mac,
        Stop,
        VolumeDown,
        VolumeUp,
        [Ixtelin.Synapse3.Common.StringValue("VolumeDown")] Volume_Decrement,
        [Ixtelin.Synapse3.Common.StringValue("VolumeUp")] Volume_Increment,
        [Ixtelin.Synapse3.Common.StringValue("Mute")] Volume_Mute,
        Wake_Mac,
        StopMedia, MuteVolume, NextTrack, PrevTrack, LaunchMedia, MediaApp, WebBrowser
    }

    /// <summary>What an inter-device assignment switches on the other device; the names on the last line are other names of members above.</summary>
    public enum InterDeviceType
    {
        Activation,
        ActivationLightpac,
        Keymap,
        ProfileNavigation,
        Sensitivity,
        SwitchProfile = Activation, Lighting = ActivationLightpac, Keymapping = Keymap
    }

    /// <summary>The profile navigations a key can do; the names on the last line are other names of members above.</summary>
    public enum ProfileNavigationAssignment
    {
        None,
        Loop,
        Next,
        Previous,
        Reverse,
        NextProfile = Next, PreviousProfile = Previous, DirectionalUp = Loop, DirectionalDown = Reverse
    }

    public enum MacroPlaybackOption
    {
        Continuous,
        MACRO_PLAYBACK_OPTION_DO_NOT_REPEAT,
        MACRO_PLAYBACK_OPTION_REPEAT_DEFINED_NO_OF_TIMES,
        MACRO_PLAYBACK_OPTION_REPEAT_UNTIL_HELD_AGAIN,
        MACRO_PLAYBACK_OPTION_REPEAT_WHILE_HELD,
        PlayABC,
        RepeatCount,
        RepeatWhileHeld,
        ToggleOnOff,
        UntilKeyDown,
        UntilKeyIsPressedAgain,
        UntilKeyIsReleased,
        UntilKeyUp,
        UntilReleases, DontRepeat, RepeatSpecific, RepeatUntilReleases, Repeat
    }

    public enum PlayBackOptionsEnum
    {
        A_SPECIFIC_N_OF_TIMES,
        ContinuousOption,
        DO_NOT_REPEAT,
        PlayABC,
        RepeatCountOption,
        RepeatWhileHeld,
        RepeatWhileHeldOption,
        ToggleOnOff,
        UNTIL_NEXT_PRESS,
        UntilKeyDownOption,
        UntilKeyIsPressedAgain,
        UntilKeyIsReleased,
        UntilKeyUpOption,
        WHILE_HELD,
        UntilRelease, DontRepeat, RepeatX, RepeatUntilRelease, RepeatUnlimited
    }

    public enum Windows8CharmsAssignmentType
    {
        AppCommands,
        CloseApp,
        Connect,
        Devices,
        OpenWindowsSwitchingMenu,
        OpenWindowsSwitchingMenuOnLeft,
        OpenWindowsSwitchingMenuOnRight,
        PrivateMode,
        Search,
        Settings,
        Share,
        StartMenu,
        SwitchApps,
        None, OpenCharmsBar, DeviceCharm, GameClipCommandCharm, ScreenCaptureCharm, GameBroadcastingCharm, SearchCharm, ShareCharm, ShowExtendedQuickLaunchCharmLeft, ShowExtendedQuickLaunchCharmRight, WindowsStartScreen, WindowsSwitcherLeft, WindowsSwitcherRight
    }

    /// <summary>The joystick's button mode and direction (axis) mode, each under its other names.</summary>
    public enum JoystickMode
    {
        Analog,
        Button,
        ButtonMapping = Button, Buttons = Button, Mouse_Mode_Button = Button,
        Direction = Analog, DirectionMapping = Analog, Mouse_Mode_Directional = Analog
    }

    public enum HyperShiftAssignmentType
    {
        [Ixtelin.Synapse3.Common.StringValue("IXTELIN HYPERSHIFT")] HyperShift,
        [Ixtelin.Synapse3.Common.StringValue("IXTELIN HYPERSHIFT")] HyperShiftAssignment,
        [Ixtelin.Synapse3.Common.StringValue("Ixtelin HyperShift")] IxtelinHyperShift
    }

    /// <summary>The Windows shortcuts a key can do; the names on the last line are other names of members above.</summary>
    public enum WindowsShortcutAssignment
    {
        Aero_Peek,
        AlwaysOnTop,
        AppsKeyMenu,
        Back,
        BrowserHome,
        BrowserSearch,
        CalculatorApplication,
        CapsLock,
        ClearFocus,
        ClipboardHistory,
        Close,
        CloseMenusOrDialog,
        ControlPanel,
        Copy,
        Cortana,
        Cut,
        CycleThroughAllOpenWindows,
        DecreaseBrightness,
        Desktop,
        DesktopNavigation,
        DesktopSwitch,
        DisplaySwitch,
        DisplaySwitchingMenu,
        DuplicateDesktop,
        Emoji,
        ExtendDesktop,
        ExternalDisplayOnly,
        File_Explorer,
        Find,
        Forward,
        Game_Bar,
        Granularundo,
        Help,
        IncreaseBrightness,
        ItemProperties,
        LockWindows,
        Logoff,
        MagnifyShortcuts,
        MagnifyZoomIn,
        MagnifyZoomOut,
        Mandatory_Windows_Lock,
        Minimize,
        Minimize_All,
        Mouse_Keys,
        MoveFocusDown,
        MoveFocusUp,
        Move_Left,
        Move_Right,
        NarratorToggle,
        Next_PowerShell_Tab,
        OpenSettings,
        Open_PowerShell_Prompt,
        Refresh,
        Run,
        Start_Dictation,
        Switch_Virtual_Side,
        Switch_Window_Down,
        Switch_Window_Up,
        Switch_Windows,
        SynapseToggle,
        Task_Manager,
        Turn_Off_Display,
        View_As_Cascading_Windows,
        View_As_Stack,
        View_As_Tiles,
        WINDOWS_SHORTCUT_WINDOWS_TASK_APPLICATION_CLOSE,
        WINDOWS_SHORTCUT_WINDOWS_TASK_COPY,
        WINDOWS_SHORTCUT_WINDOWS_TASK_CUT,
        WINDOWS_SHORTCUT_WINDOWS_TASK_GME,
        WINDOWS_SHORTCUT_WINDOWS_TASK_MAXIMIZE_WINDOW,
        WINDOWS_SHORTCUT_WINDOWS_TASK_MINIMIZE_WINDOW,
        WINDOWS_SHORTCUT_WINDOWS_TASK_MODERN_APPLICATION_ALT_WIN_G,
        WINDOWS_SHORTCUT_WINDOWS_TASK_MODERN_APPLICATION_WIN_G,
        WINDOWS_SHORTCUT_WINDOWS_TASK_PASTE,
        WINDOWS_SHORTCUT_WINDOWS_TASK_SELECT_ALL,
        WINDOWS_SHORTCUT_WINDOWS_TASK_SHOW_DESKTOP,
        WINDOWS_SHORTCUT_WINDOWS_TASK_SWITCH_ALT_TAB,
        WINDOWS_SHORTCUT_WINDOWS_TASK_TAKE_SCREEN_SHOT,
        WINDOWS_SHORTCUT_WINDOWS_TASK_TASK_MANAGER,
        WINDOWS_SHORTCUT_WINDOWS_TASK_UNDO,
        WINDOWS_SHORTCUT_WINDOWS_TASK_WINDOWS,
        WINDOWS_SHORTCUT_WINDOWS_TASK_WINDOWS_EXPLORER,
        WINDOWS_SHORTCUT_WINDOWS_TASK_WINDOWS_RUN,
        None, TaskViewWindowsshortcut, DisplaySwitcherWindowsshortcut, VoiceCapture, Settings, SearchWindows, OpenWindows, FileExplorer, All,
        Calculator = CalculatorApplication, CopyHotkey = Copy, CutHotkey = Cut
    }

    public enum ControllerAssignmentType
    {
        /// <summary>No controller assignment chosen: ControllerAssignment.None.</summary>
        Invalid = -1
    }

    public enum DPADAssignmentTypeEnum
    {
        Default
    }

    public enum ExtendedKey
    {
        NONE,
        None = NONE,
        Default,
        Extended
    }

    public enum Modifier
    {
        NONE,
        None = NONE,
        Extended,
        Modifier_Fn = Extended
    }

    /// <summary>The kind of a mapping; the names on the last two lines are other names of members above.</summary>
    public enum MappingGroup
    {
        BrightnessDown,
        BrightnessGroup,
        BrightnessLighting,
        BrightnessUp,
        ChangeLightinggGroup,
        Controller,
        DPI,
        Disable,
        Disabled,
        Gamepad,
        GamingMode,
        HyperShift,
        InterDeviceMapping,
        Interdevice,
        Invalid,
        Joystick,
        Key,
        Keymap,
        Launch,
        Lighting,
        LightingBrightness,
        Lightpac,
        Lightpack,
        Macro,
        MacroMode,
        Mouse,
        MouseGroup,
        Multimedia,
        MultimediaGroup,
        PerformanceMode,
        PerformanceModeLegacy,
        Poll_Rate,
        Profile,
        ProfileControl,
        Sensitivity,
        SwitchLightPacGroup,
        Text,
        TextBlock,
        Windows8Charms,
        Windows8CharmsGroup,
        WindowsShortcut,
        WindowsShortcutGroup,
        WindowsShortcuts,
        SensitivityGroup, WindowsShortcutsGroup, ProfileGroup, MacroGroup, KeyGroup, DisableGroup, LaunchGroup, HyperShift_Group,
        ProfileActivation = ProfileControl, ProfileLightpacActivation = ProfileControl, ProfileNavigation = ProfileControl,
        AnalogMode = Controller, InterDevice = Interdevice, KeyboardFunction = Key, LightpacActivation = Lightpack, MacroHotKey = Macro, MouseFunction = Mouse, MultimediaFunction = Multimedia, TextBlockMapping = Text
    }

    /// <summary>The controller functions, valued as Ixtelin.Synapse3.ControllerAssignmentModel.ControllerAssignment.</summary>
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

    public enum AnalogSensitivityType
    {
        DEFAULT,
        Slow
    }

    public enum InputType
    {
        KEY,
        Range
    }

    public enum JoystickAnalogDPAD
    {
        None
    }

    public enum Windows8Charms
    {
        APP_COMMANDS,
        BACK,
        CONNECT,
        DEVICES,
        GME,
        SCREENSHOT,
        SEARCH,
        SETTINGS,
        SHARE,
        SNAP_APPS,
        START,
        SWITCH_APPS,
        TOOLTIP
    }

    public enum MultimediaFunctions
    {
        VOLUME_DOWN,
        VOLUME_UP,
        MUTE,
        LAUNCH_EMAIL,
        LAUNCH_MEDIA_Player,
        LAUNCH_WEBSITE,
        PLAY_PAUSE,
        STOP,
        NEXT_TRACK,
        PREVIOUS_TRACK
    }
}
