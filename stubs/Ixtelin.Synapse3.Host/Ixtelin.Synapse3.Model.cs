// Stand-in for the configurator host: the models it hands to plug-ins.
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Ixtelin.Synapse3.Model
{
    public class PluginModel
    {
        public string Name { get; set; }

        public string PluginCode { get; set; }

        public string Type { get; set; }
    }

    /// <summary>A profile as a device view model lists it.</summary>
    public class DeviceProfileModel
    {
        public Contract.Common.Profile DeviceProfile { get; set; }
    }

    /// <summary>A profile as the Rhonda view model lists it.</summary>
    public class RhondaProfile
    {
        public Contract.Common.Profile DeviceProfile { get; set; }

        public string ProfileNameLocal { get; set; }
    }

    /// <summary>The Rhonda device's profiles and selection.</summary>
    public class RhondaModel : INotifyPropertyChanged
    {
        private RhondaProfile selectedProfile;

        public event PropertyChangedEventHandler PropertyChanged;

        public ObservableCollection<RhondaProfile> GetProfileList { get; set; } = new ObservableCollection<RhondaProfile>();

        public RhondaProfile SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        public bool IsCallFromUI { get; set; } = true;
    }
}
