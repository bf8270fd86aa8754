// Stand-in for the configurator host: the customize screen's button-assignment panel.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Ixtelin.Synapse3.CommonVMs.Customize;

namespace Ixtelin.Synapse3.CommonViews.Customize
{
    /// <summary>
    /// The host's button-assignment panel. Its DataContext is a ButtonAssignmentsVM; it holds the
    /// named controls plug-ins look up (ddlAssignmentFunctions, ButtonAssignmentContent,
    /// TurboModeControl with chkEnableTurbo, txtTurboSpeed and singleTickSlider, ddlKeysGroup, btnSave, btnButtonAssignmentCancel),
    /// shows the chosen function's editor over the model it edits, and reports its controls through the view model.
    /// </summary>
    public class ButtonAssignments : UserControl
    {
        private readonly NameScope nameScope = new NameScope();

        public ButtonAssignments()
        {
            NameScope.SetNameScope(this, nameScope);
            var panel = new StackPanel();

            var functions = Add(panel, "ddlAssignmentFunctions", new ComboBox { DisplayMemberPath = "FunctionName" });
            functions.SetBinding(ItemsControl.ItemsSourceProperty, nameof(ButtonAssignmentsVM.AssignmentFunctionsItemsSource));
            functions.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(ButtonAssignmentsVM.AssignmentFunctionsSelectedItem)) { Mode = BindingMode.TwoWay });

            // The editor edits the view model's AssignmentContentDC: the content's DataContext (a binding of
            // DataContext reads the panel's view model), while the editor itself is read from the panel's view model.
            var content = Add(panel, "ButtonAssignmentContent", new ContentControl());
            content.SetBinding(DataContextProperty, nameof(ButtonAssignmentsVM.AssignmentContentDC));
            content.SetBinding(ContentControl.ContentProperty, new Binding("DataContext." + nameof(ButtonAssignmentsVM.AssignmentContent)) { Source = this });
            content.PreviewMouseDown += (sender, e) => ViewModel?.OnAssignmentContentPreviewMouseDown(e);

            Add(panel, "ddlKeysGroup", new ComboBox());

            var turboPanel = new StackPanel();
            var turbo = Add(panel, "TurboModeControl", new ContentControl { Content = turboPanel });
            var enableTurbo = Add(turboPanel, "chkEnableTurbo", new CheckBox());
            enableTurbo.SetBinding(ToggleButton.IsCheckedProperty, new Binding("TurboModeDataContext.IsEnabled") { Mode = BindingMode.TwoWay });
            var turboSpeed = Add(turboPanel, "txtTurboSpeed", new TextBox());
            turboSpeed.SetBinding(TextBox.TextProperty, new Binding("TurboModeDataContext.TurboSpeed") { Mode = BindingMode.TwoWay });
            var turboSlider = Add(turboPanel, "singleTickSlider", new Slider { Minimum = 1, Maximum = 20 });
            turboSlider.SetBinding(RangeBase.ValueProperty, new Binding("TurboModeDataContext.TurboSpeed") { Mode = BindingMode.TwoWay });

            var actuation = Add(panel, "sldPrimaryActuation", new Slider { Minimum = 1.5, Maximum = 3.6 });
            actuation.SetBinding(RangeBase.ValueProperty, new Binding("ActuationPointDataContext.ActuationPoint.PrimaryActuationLevel") { Mode = BindingMode.TwoWay });
            var customRelease = Add(panel, "chkCustomRelease", new CheckBox());
            customRelease.SetBinding(ToggleButton.IsCheckedProperty, new Binding("ActuationPointDataContext.ActuationPoint.CustomReleaseEnabled") { Mode = BindingMode.TwoWay });
            var release = Add(panel, "sldCustomRelease", new Slider { Minimum = 1.5, Maximum = 3.6 });
            release.SetBinding(RangeBase.ValueProperty, new Binding("ActuationPointDataContext.ActuationPoint.CustomReleaseLevel") { Mode = BindingMode.TwoWay });
            var travel = Add(panel, "pbPeakMeter", new ProgressBar { Minimum = 0, Maximum = 100 });
            travel.SetBinding(RangeBase.ValueProperty, "ActuationPointDataContext.PeakMeter");

            var save = AddButton(panel, "btnSave", vm => vm.OnSaveClick());
            save.SetBinding(IsEnabledProperty, nameof(ButtonAssignmentsVM.SaveEnabled));
            save.SetBinding(VisibilityProperty, nameof(ButtonAssignmentsVM.SaveVisiblity));
            var cancel = AddButton(panel, "btnButtonAssignmentCancel", vm => vm.OnAssignmentCancelClick());
            cancel.SetBinding(IsEnabledProperty, nameof(ButtonAssignmentsVM.AssignmentCancelEnabled));
            cancel.SetBinding(VisibilityProperty, nameof(ButtonAssignmentsVM.CancelVisiblity));
            AddButton(panel, "btnCloseActionPanel", vm => vm.OnCloseActionPanelClick());
            AddButton(panel, "btnAddSecondaryFunction", vm => vm.OnAddSecondaryFunction());
            AddButton(panel, "btnRemoveSecondaryFunction", vm => vm.OnRemoveSecondaryFunction());
            AddButton(panel, "btnConfigureMacros", vm => vm.OnConfigureMacrosClick());
            AddButton(panel, "btnConfigureLightpacs", vm => vm.OnConfigureLightpacsClick());
            AddButton(panel, "btnLaunchCharacterMap", vm => vm.OnLaunchCharacterMapClick());

            KeyDown += (sender, e) => ViewModel?.OnAssignmentsKeyDown(e);
            Content = panel;
        }

        private ButtonAssignmentsVM ViewModel
        {
            get { return DataContext as ButtonAssignmentsVM; }
        }

        private T Add<T>(Panel panel, string name, T element) where T : FrameworkElement
        {
            element.Name = name;
            nameScope.RegisterName(name, element);
            panel.Children.Add(element);
            return element;
        }

        private Button AddButton(Panel panel, string name, System.Action<ButtonAssignmentsVM> click)
        {
            var button = Add(panel, name, new Button { Content = name });
            button.Click += (sender, e) =>
            {
                if (ViewModel != null) { click(ViewModel); }
            };
            return button;
        }
    }
}
