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
        private AssignmentFunctions assignmentFunctionsSelectedItem;
        private List<AssignmentFunctions> assignmentFunctionsItemsSource = new List<AssignmentFunctions>();
        private object assignmentContent;
        private bool saveEnabled;
        private bool assignmentCancelEnabled;
        private Visibility saveVisiblity;
        private Visibility cancelVisiblity;
        private Ixtelin.Synapse3.Model.TurboModeModel turboModeDataContext = new Ixtelin.Synapse3.Model.TurboModeModel();

        public ButtonAssignmentsVM(DeviceInfo device, int mappingIndex, double maxActuation, double minActuation, MappingClient mappingClient, AssignmentFunctionsAssembler assignmentFunctionsAssembler, Ixtelin.Synapse3.CommonVMs.Actuationpoint.ActuationPointAssembler actuationPointAssembler)
        {
            MappingIndex = mappingIndex;
            AssignmentFunctionsAssembler = assignmentFunctionsAssembler;
            ActuationPointDataContext = new ActuationPointVM(mappingIndex);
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
        public ActuationPointVM ActuationPointDataContext { get; set; }

        /// <summary>The turbo settings the panel's turbo controls edit.</summary>
        public Ixtelin.Synapse3.Model.TurboModeModel TurboModeDataContext
        {
            get { return turboModeDataContext; }
            set { SetValue(ref turboModeDataContext, value); }
        }

        public List<AssignmentFunctions> AssignmentFunctions { get; set; } = new List<AssignmentFunctions>();

        public List<AssignmentFunctions> AssignmentFunctionsItemsSource
        {
            get { return assignmentFunctionsItemsSource; }
            set { SetValue(ref assignmentFunctionsItemsSource, value); }
        }

        /// <summary>The function chosen in the panel; a change is reported through AssignmentFunctionsSelectionChanged.</summary>
        public AssignmentFunctions AssignmentFunctionsSelectedItem
        {
            get { return assignmentFunctionsSelectedItem; }
            set
            {
                assignmentFunctionsSelectedItem = value;
                OnPropertyChanged(nameof(AssignmentFunctionsSelectedItem));
                AssignmentFunctionsSelectionChanged?.Invoke(MappingIndex);
            }
        }

        /// <summary>The editor of the chosen function, shown in the panel's ButtonAssignmentContent.</summary>
        public object AssignmentContent
        {
            get { return assignmentContent; }
            set { SetValue(ref assignmentContent, value); }
        }

        private object assignmentContentDC;

        /// <summary>The model the editor in AssignmentContent edits; the panel hands it to the editor as its DataContext.</summary>
        public object AssignmentContentDC
        {
            get { return assignmentContentDC; }
            set { SetValue(ref assignmentContentDC, value); }
        }
        public CanSwitchProfilesMessage CanSwitchProfilesTag { get; set; }
        public bool ActuationEnabled { get; set; }

        public bool SaveEnabled
        {
            get { return saveEnabled; }
            set { SetValue(ref saveEnabled, value); }
        }

        public bool AssignmentCancelEnabled
        {
            get { return assignmentCancelEnabled; }
            set { SetValue(ref assignmentCancelEnabled, value); }
        }

        public Visibility SaveVisiblity
        {
            get { return saveVisiblity; }
            set { SetValue(ref saveVisiblity, value); }
        }

        public Visibility CancelVisiblity
        {
            get { return cancelVisiblity; }
            set { SetValue(ref cancelVisiblity, value); }
        }

        public bool AddSecondaryFunctionEnabled { get; set; }
        public Visibility ActuationVisibilty { get; set; }
        public Visibility AddSecondaryFunctionVisiblity { get; set; }
        public Visibility RemoveSecondaryFunctionVisiblity { get; set; }
        public Visibility ConfigureLightpacsVisibility { get; set; }
        public Visibility ConfigureMacrosVisibility { get; set; }
        public Visibility InvalidOBMFunctionMsgVisibility { get; set; }
        public Visibility OntheflyVisibility { get; set; }
        public Visibility RazerhypershiftVisibility { get; set; }
        public Visibility TurboModeControlVisibility { get; set; }

        public void AttachButtonAssignmentSubject(Ixtelin.Synapse3.MayaMiniAnalogViewModel.ButtonAssignmentObserver observer) { }

        // What the panel's controls report, each with this panel's mapping index.
        public void OnSaveClick() { SaveClick?.Invoke(MappingIndex); }
        public void OnAssignmentCancelClick() { AssignmentCancelClick?.Invoke(MappingIndex); }
        public void OnCloseActionPanelClick() { CloseActionPanelClick?.Invoke(MappingIndex); }
        public void OnConfigureMacrosClick() { ConfigureMacrosClick?.Invoke(MappingIndex); }
        public void OnConfigureLightpacsClick() { ConfigureLightpacsClick?.Invoke(MappingIndex); }
        public void OnLaunchCharacterMapClick() { LaunchCharacterMapClick?.Invoke(MappingIndex); }
        public void OnAddSecondaryFunction() { AddSecondaryFunction?.Invoke(MappingIndex); }
        public void OnRemoveSecondaryFunction() { RemoveSecondaryFunction?.Invoke(MappingIndex); }
        public void OnAssignmentsKeyDown(KeyEventArgs e) { AssignmentsKeyDown?.Invoke(MappingIndex, e); }
        public void OnAssignmentContentPreviewMouseDown(MouseButtonEventArgs e) { AssignmentContentPreviewMouseDown?.Invoke(MappingIndex, e); }
    }

    /// <summary>The actuation-point part of a button-assignment panel; level changes are reported with its mapping index.</summary>
    public class ActuationPointVM : ObservableObjectModel
    {
        private double peakMeter;

        public ActuationPointVM(int mappingIndex)
        {
            MappingIndex = mappingIndex;
            ActuationPoint.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(Ixtelin.Synapse3.CommonVMs.Customize.ActuationPoint.PrimaryActuationLevel):
                        PrimaryActuationLevelChanged?.Invoke(MappingIndex, ActuationPoint.PrimaryActuationLevel);
                        break;
                    case nameof(Ixtelin.Synapse3.CommonVMs.Customize.ActuationPoint.CustomReleaseLevel):
                        CustomReleaseLevelChanged?.Invoke(MappingIndex, ActuationPoint.CustomReleaseLevel);
                        break;
                    case nameof(Ixtelin.Synapse3.CommonVMs.Customize.ActuationPoint.CustomReleaseEnabled):
                        CustomReleaseStateChanged?.Invoke(MappingIndex, ActuationPoint.CustomReleaseEnabled);
                        break;
                }
            };
        }

        public int MappingIndex { get; }
        public ActuationPoint ActuationPoint { get; } = new ActuationPoint();
        public Visibility SyncActuationVisibility { get; set; }

        /// <summary>The live travel of the selected key, 0 to 100.</summary>
        public double PeakMeter
        {
            get { return peakMeter; }
            set { SetValue(ref peakMeter, value); }
        }

        public event Action<int, bool> ActuationSynced;
        public event Action<int, bool> CustomReleaseStateChanged;
        public event Action<int, double> PrimaryActuationLevelChanged;
        public event Action<int, double> CustomReleaseLevelChanged;
    }

    public class ActuationPoint : ObservableObjectModel
    {
        private double primaryActuationLevel;
        private double customReleaseLevel;
        private bool customReleaseEnabled;

        public double PrimaryActuationLevel
        {
            get { return primaryActuationLevel; }
            set { SetValue(ref primaryActuationLevel, value); }
        }

        public double CustomReleaseLevel
        {
            get { return customReleaseLevel; }
            set { SetValue(ref customReleaseLevel, value); }
        }

        public bool CustomReleaseEnabled
        {
            get { return customReleaseEnabled; }
            set { SetValue(ref customReleaseEnabled, value); }
        }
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

        public static bool IsButtonAssignmentValueChanged(IBaseModel previousValue, IBaseModel currentValue) { return previousValue == null ? currentValue != null : !previousValue.Compare(currentValue); }
    }
}
