// Stand-in for the configurator host: its profile view model and the view models it hands to customize views.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.NewProfileModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ViewModel
{
    public class ProfileViewModel
    {
        /// <summary>The profile view model built last, the one the plug-in shows: it alone follows the device's profile switch.</summary>
        private static ProfileViewModel shown;

        /// <summary>Reports the device's profile switch, on the UI thread, as a change of the selected profile.</summary>
        public ProfileViewModel()
        {
            if (shown == null)
            {
                Ixtelin.Synapse3.Common.DeviceEventsClient.getInstance().OnProfileChanged += (device, profileId) =>
                    Application.Current.Dispatcher.Invoke(() => shown.SelectedProfileChangedEvent?.Invoke(new NewDeviceProfile(), true));
            }
            shown = this;
        }

        public event Action<NewDeviceProfile, bool> SelectedProfileChangedEvent;
    }

    public class JamieChromaVM : INotifyPropertyChanged
    {
        private bool consolViewChecked;

        public event PropertyChangedEventHandler PropertyChanged;

        public JamieChromaModel GetJamieChroma { get; set; } = new JamieChromaModel();

        public JamieChromaProfile SelectedProfile { get; set; }

        /// <summary>The device's profile list, as the view model shows it.</summary>
        public ObservableCollection<JamieChromaProfile> GetProfileList => GetJamieChroma.GetProfileList;

        public GameModeVM GameModeVm { get; set; } = new GameModeVM();

        public bool ConsolViewChecked
        {
            get { return consolViewChecked; }
            set { consolViewChecked = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ConsolViewChecked))); }
        }
    }

    public class GameModeVM
    {
        public Model.GamingModeModel GamingModeModel { get; set; } = new Model.GamingModeModel();
    }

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

        /// <summary>The device's profile list, as the view model shows it.</summary>
        public ObservableCollection<MayaMiniAnalogProfile> GetProfileList
        {
            get { return GetMayaMiniAnalog.GetProfileList; }
            set { GetMayaMiniAnalog.GetProfileList = value; }
        }

        public Ixtelin.Synapse3.CommonVMs.QuickMapping.QuickMappingVm QuickMappingVm { get; set; }

        public Task UpdateStoredMacrosList() { return Task.CompletedTask; }

        public Task InitializeOBM() { return Task.CompletedTask; }

        public void SetMemoryIconColor(Contract.Common.Profile profile) { }

        public void AddDragHereText() { }

        public void UnScbScribeEvents() { }
    }
}
