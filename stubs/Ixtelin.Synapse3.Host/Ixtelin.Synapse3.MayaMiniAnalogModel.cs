// Stand-in for the configurator host: the device model the customize screen binds to.
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.MayaMiniAnalogModel
{
    /// <summary>The device's state on the customize screen: profiles, panels and on-board memory.</summary>
    public class MayaMiniAnalog : Ixtelin.Synapse3.Common.ObservableObjectModel
    {
        private MayaMiniAnalogProfile selectedProfile = new MayaMiniAnalogProfile();
        private bool isButtonActionVisible;
        private bool isButtonListVisible;

        public MayaMiniAnalogProfile SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; OnPropertyChanged(nameof(SelectedProfile)); }
        }

        public bool IsButtonActionVisible
        {
            get { return isButtonActionVisible; }
            set { isButtonActionVisible = value; OnPropertyChanged(nameof(IsButtonActionVisible)); }
        }

        public bool IsButtonListVisible
        {
            get { return isButtonListVisible; }
            set { isButtonListVisible = value; OnPropertyChanged(nameof(IsButtonListVisible)); }
        }

        public string ButtonActionName { get; set; }

        public bool IsCallFromUI { get; set; }

        public ObservableCollection<MayaMiniAnalogProfile> GetProfileList { get; set; } = new ObservableCollection<MayaMiniAnalogProfile>();

        public ObservableCollection<MayaMiniAnalogOnBoardMemory> MayaMiniAnalogOnBoardMemoryList { get; set; } = new ObservableCollection<MayaMiniAnalogOnBoardMemory>();

        public Task UIControlActivated_Async(CancellationToken token) { return Task.CompletedTask; }

        public Task ControlActivated_Async(CancellationToken token) { return Task.CompletedTask; }
    }
}
