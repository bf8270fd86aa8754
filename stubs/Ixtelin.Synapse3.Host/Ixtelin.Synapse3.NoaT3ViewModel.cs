// Stand-in for the configurator host: the NoaT3 plug-in's view model.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using Ixtelin.Synapse3.NoaT3Model;

namespace Ixtelin.Synapse3.NoaT3ViewModel
{
    public class NoaT3ViewModel : INotifyPropertyChanged
    {
        private NoaT3Profile selectedProfile;

        public NoaT3ViewModel(SynchronizationContext context) { }

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<NoaT3Profile> GetProfileList { get; set; } = new ObservableCollection<NoaT3Profile>();

        public NoaT3Profile SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        public object BrightnessDataContext { get; set; } = new object();

        public object LightingDataContext { get; set; } = new object();

        public int SelectedTabIndex { get; set; }

        /// <summary>The device picture: a blank placeholder here.</summary>
        public string GetNoaT3ImageURL() { return "pack://application:,,,/Ixtelin.Synapse3.Host;component/Images/Blank.png"; }

        public void SetBusyCheckBox(CheckBox busyCheckBox) { }

        public void ReloadProfiles() { }

        public void LanguageChanged() { }
    }
}
