// Stand-in for the configurator host: the mouse view model it hands to the mouse customize view.
using System.Collections.ObjectModel;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.Advanced.ViewModel
{
    public class MouseVM
    {
        public MouseModel GetMouse { get; set; } = new MouseModel();

        public MouseProfile SelectedProfile { get; set; }

        /// <summary>The device's profile list, as the view model shows it.</summary>
        public ObservableCollection<MouseProfile> GetProfileList => GetMouse.GetProfileList;
    }
}
