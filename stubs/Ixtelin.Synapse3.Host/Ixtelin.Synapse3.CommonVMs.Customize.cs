// Stand-in for the configurator host: the view models of the button-assignment panels.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using Ixtelin.Synapse3.Common;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.CommonVMs.Customize
{
    /// <summary>The view model of one button-assignment panel (primary or secondary function).</summary>
    public class ButtonAssignmentsVM : ObservableObjectModel
    {
        public ButtonAssignmentsVM(DeviceInfo device, int mappingIndex, double maxActuation, double minActuation, MappingClient mappingClient, AssignmentFunctionsAssembler assignmentFunctionsAssembler, Ixtelin.Synapse3.CommonVMs.Actuationpoint.ActuationPointAssembler actuationPointAssembler)
        {
            MappingIndex = mappingIndex;
            AssignmentFunctionsAssembler = assignmentFunctionsAssembler;
        }

        public int MappingIndex { get; }

        public event Action<int, KeyEventArgs> AssignmentsKeyDown;
        public event Action<int> AssignmentFunctionsSelectionChanged;
        public event Action<int> CloseActionPanelClick;
        public event Action<int> AssignmentCancelClick;
        public event Action<int> SaveClick;
        public event Action<int> ConfigureMacrosClick;
        public event Action<int> ConfigureLightpacsClick;
        public event Action<int> LaunchCharacterMapClick;
        public event Action<int, MouseButtonEventArgs> AssignmentContentPreviewMouseDown;
        public event Action<int> AddSecondaryFunction;
        public event Action<int> RemoveSecondaryFunction;

        public AssignmentFunctionsAssembler AssignmentFunctionsAssembler { get; set; }
        public ActuationPointVM ActuationPointDataContext { get; set; } = new ActuationPointVM();
        public Ixtelin.Synapse3.Model.TurboModeModel TurboModeDataContext { get; set; } = new Ixtelin.Synapse3.Model.TurboModeModel();
        public List<AssignmentFunctions> AssignmentFunctions { get; set; } = new List<AssignmentFunctions>();
        public List<AssignmentFunctions> AssignmentFunctionsItemsSource { get; set; } = new List<AssignmentFunctions>();
        public AssignmentFunctions AssignmentFunctionsSelectedItem { get; set; }
        public object AssignmentContent { get; set; }
        public object AssignmentContentDC { get; set; }
        public CanSwitchProfilesMessage CanSwitchProfilesTag { get; set; }
        public bool ActuationEnabled { get; set; }
        public bool SaveEnabled { get; set; }
        public bool AssignmentCancelEnabled { get; set; }
        public bool AddSecondaryFunctionEnabled { get; set; }
        public Visibility ActuationVisibilty { get; set; }
        public Visibility AddSecondaryFunctionVisiblity { get; set; }
        public Visibility RemoveSecondaryFunctionVisiblity { get; set; }
        public Visibility CancelVisiblity { get; set; }
        public Visibility SaveVisiblity { get; set; }
        public Visibility ConfigureLightpacsVisibility { get; set; }
        public Visibility ConfigureMacrosVisibility { get; set; }
        public Visibility InvalidOBMFunctionMsgVisibility { get; set; }
        public Visibility OntheflyVisibility { get; set; }
        public Visibility RazerhypershiftVisibility { get; set; }
        public Visibility TurboModeControlVisibility { get; set; }

        public void AttachButtonAssignmentSubject(Ixtelin.Synapse3.MayaMiniAnalogViewModel.ButtonAssignmentObserver observer) { }
    }

    /// <summary>The actuation-point part of a button-assignment panel.</summary>
    public class ActuationPointVM : ObservableObjectModel
    {
        public ActuationPoint ActuationPoint { get; set; } = new ActuationPoint();
        public double PeakMeter { get; set; }
        public Visibility SyncActuationVisibility { get; set; }

        public event Action<int, bool> ActuationSynced;
        public event Action<int, bool> CustomReleaseStateChanged;
        public event Action<int, double> PrimaryActuationLevelChanged;
        public event Action<int, double> CustomReleaseLevelChanged;
    }

    public class ActuationPoint
    {
        public double PrimaryActuationLevel { get; set; }
        public double CustomReleaseLevel { get; set; }
        public bool CustomReleaseEnabled { get; set; }
    }

    /// <summary>Builds the function list of a button-assignment panel.</summary>
    public class AssignmentFunctionsAssembler
    {
        public List<string> FilterCriteria { get; set; }
        public bool IsSecondary { get; set; }
    }

    public static class ButtonAssignmentFunctionHelper
    {
        public static void HideFunctionBasedOnModulesInstalledSecondary(ObservableCollection<ButtonGroup> buttonGroups) { }

        public static bool IsButtonAssignmentValueChanged(IBaseModel previousValue, IBaseModel currentValue) { return !Equals(previousValue, currentValue); }
    }
}
