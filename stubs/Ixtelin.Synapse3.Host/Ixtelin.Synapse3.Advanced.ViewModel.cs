// Stand-in for the configurator host: the view models of its advanced device plug-ins.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    /// <summary>The Rhonda plug-in's view model.</summary>
    public class RhondaVM
    {
        public RhondaVM(CheckBox busyCheckBox) { }

        public RhondaModel GetRhonda { get; set; } = new RhondaModel();

        public ObservableCollection<RhondaProfile> GetProfileList { get; set; } = new ObservableCollection<RhondaProfile>();

        public RhondaProfile SelectedProfile { get; set; }
    }

    public class MouseVM
    {
        public MouseModel GetMouse { get; set; } = new MouseModel();

        public MouseProfile SelectedProfile { get; set; }

        /// <summary>The device's profile list, as the view model shows it.</summary>
        public ObservableCollection<MouseProfile> GetProfileList => GetMouse.GetProfileList;
    }
}
