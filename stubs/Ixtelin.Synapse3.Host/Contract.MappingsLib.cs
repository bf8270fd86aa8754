// Stand-in for the configurator host: the service's saved button mappings.
using System;
using System.Collections.Generic;

namespace Contract.MappingsLib
{
    public class MappingClient { }

    public class Mappings
    {
        public List<Mapping> MappingList { get; set; } = new List<Mapping>();
    }

    public class Mapping
    {
        public bool IsHyperShift { get; set; }
        public bool IsDefault { get; set; }
        public string MouseInput { get; set; }
        public string DKMInput { get; set; }
        public MappingGroup MappingGroup { get; set; }
        public SensitivityGroup SensitivityGroup { get; set; } = new SensitivityGroup();
        public MouseGroup MouseGroup { get; set; } = new MouseGroup();
        public Windows8CharmsGroup Windows8CharmsGroup { get; set; } = new Windows8CharmsGroup();
        public WindowsShortcutGroup WindowsShortcutGroup { get; set; } = new WindowsShortcutGroup();
        public ProfileGroup ProfileGroup { get; set; } = new ProfileGroup();
        public MacroGroup MacroGroup { get; set; } = new MacroGroup();
        public MultimediaGroup MultimediaGroup { get; set; } = new MultimediaGroup();
        public KeyGroup KeyGroup { get; set; } = new KeyGroup();
        public LaunchGroup LaunchGroup { get; set; } = new LaunchGroup();
    }

    public class TurboMode
    {
        public bool IsTurbo { get; set; }
        public int KeysPerSecond { get; set; }
    }

    public class SensitivityGroup
    {
        public SensitivityAssignment SensitivityAssignment { get; set; }
        public bool Independent { get; set; }
        public int X { get; set; }
        public int Y { get; set; }
    }

    public class MouseGroup
    {
        public MouseAssignment MouseAssignment { get; set; }
        public TurboMode TurboMode { get; set; } = new TurboMode();
    }

    public class Windows8CharmsGroup
    {
        public Windows8CharmsAssignment Windows8CharmsAssignment { get; set; }
    }

    public class WindowsShortcutGroup
    {
        public WindowsShortcutAssignment WindowsShortcutAssignment { get; set; }
    }

    public class ProfileGroup
    {
        public string Name { get; set; }
    }

    public class MacroGroup
    {
        public Guid Id { get; set; }
        public int RepeatCount { get; set; }
        public MacroPlaybackOption MacroPlaybackOption { get; set; }
    }

    public class MultimediaGroup
    {
        public MultimediaAssignment MultimediaAssignment { get; set; }
    }

    public class KeyGroup
    {
        public KeyAssignment KeyAssignment { get; set; } = new KeyAssignment();
        public TurboMode TurboMode { get; set; } = new TurboMode();
    }

    public class KeyAssignment
    {
        public int Scancode { get; set; }
    }

    public class LaunchGroup
    {
        public string Path { get; set; }
        public string Url { get; set; }
    }

    public enum MappingGroup { SensitivityGroup, MouseGroup, Windows8CharmsGroup, WindowsShortcutsGroup, ProfileGroup, MacroGroup, MultimediaGroup, KeyGroup, DisableGroup, LaunchGroup, HyperShift_Group }

    public enum SensitivityAssignment { SensorResolutionX, SensorResolutionY, SensitivityStageDown, SensitivityStageDownCycle, SensitivityStageUp, SensitivityStageUpCycle }

    public enum MouseAssignment { LeftClick, MiddleClick, RightClick, MouseButton4, MouseButton5, MouseScrollDown, MouseScrollUp, ClickNoCycle, RightClickNoCycle, DoubleClick }

    public enum Windows8CharmsAssignment { None, OpenCharmsBar, DeviceCharm, GameClipCommandCharm, ScreenCaptureCharm, GameBroadcastingCharm, SearchCharm, ShareCharm, ShowExtendedQuickLaunchCharmLeft, ShowExtendedQuickLaunchCharmRight, WindowsStartScreen, WindowsSwitcherLeft, WindowsSwitcherRight }

    public enum WindowsShortcutAssignment { None, TaskViewWindowsshortcut, DisplaySwitcherWindowsshortcut, VoiceCapture, Settings, SearchWindows, OpenWindows, FileExplorer, All }

    public enum MultimediaAssignment { PlayPauseMedia, StopMedia, MuteVolume, NextTrack, PreviousTrack, VolumeDown, VolumeUp, LaunchMedia, CalculatorLaunch, ChangeMediaApp, WebBrowser }

    public enum MacroPlaybackOption { UntilReleases, DontRepeat, RepeatSpecific, RepeatUntilReleases, Repeat }
}
