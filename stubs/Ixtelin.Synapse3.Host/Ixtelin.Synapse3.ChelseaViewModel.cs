// Stand-in for the configurator host: the Chelsea view model and follow-up mode checker part 003 uses.
using System.ComponentModel;
using System.Threading;
using System.Windows.Controls;
using Ixtelin.Synapse3.Model;

namespace Ixtelin.Synapse3.ChelseaViewModel
{
    public class ChelseaViewModel : INotifyPropertyChanged
    {
        private DeviceProfileModel selectedProfile;
        private int selectedTabIndex;

        public ChelseaViewModel(SynchronizationContext synchronizationContext) { }

        public event PropertyChangedEventHandler PropertyChanged;

        public DeviceProfileModel SelectedProfile
        {
            get { return selectedProfile; }
            set { selectedProfile = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedProfile))); }
        }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { selectedTabIndex = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedTabIndex))); }
        }

        public void SetBusyCheckBox(CheckBox busyCheckBox) { }
    }

    public class FollowUpModeChecker
    {
        public static FollowUpModeChecker Instance { get; } = new FollowUpModeChecker();

        public void InitializeChecker() { }
    }
}
