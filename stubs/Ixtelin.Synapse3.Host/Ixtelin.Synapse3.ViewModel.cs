// Stand-in for the configurator host: its profile view model and the view models it hands to customize views.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using Ixtelin.Synapse3.Model;
using Ixtelin.Synapse3.NewProfileModel;

namespace Ixtelin.Synapse3.ViewModel
{
    public class ProfileViewModel
    {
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
        public GamingModeModel GamingModeModel { get; set; } = new GamingModeModel();
    }
}
