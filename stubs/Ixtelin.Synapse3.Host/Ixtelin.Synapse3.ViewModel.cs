// Stand-in for the configurator host: the device view model of the customize screen.
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.ViewModel
{
    public class MayaMiniAnalogVM : Ixtelin.Synapse3.Common.ObservableObjectModel
    {
        public MayaMiniAnalogVM(UIElement busyAnimation, UserControl owner, UIElement memoryIcon)
        {
        }

        public Ixtelin.Synapse3.MayaMiniAnalogModel.MayaMiniAnalog GetMayaMiniAnalog { get; set; } = new Ixtelin.Synapse3.MayaMiniAnalogModel.MayaMiniAnalog();

        public MayaMiniAnalogProfile SelectedProfile
        {
            get { return GetMayaMiniAnalog.SelectedProfile; }
            set { GetMayaMiniAnalog.SelectedProfile = value; }
        }

        public ObservableCollection<MayaMiniAnalogProfile> GetProfileList { get; set; } = new ObservableCollection<MayaMiniAnalogProfile>();

        public Ixtelin.Synapse3.CommonVMs.QuickMapping.QuickMappingVm QuickMappingVm { get; set; }

        public Task UpdateStoredMacrosList() { return Task.CompletedTask; }

        public Task InitializeOBM() { return Task.CompletedTask; }

        public void SetMemoryIconColor(Contract.Common.Profile profile) { }

        public void AddDragHereText() { }

        public void UnScbScribeEvents() { }
    }
}
