// Stand-in for the configurator host: the keyboard view model part 005 binds to.
using System;
using System.ComponentModel;
using System.Threading;
using Ixtelin.Synapse3.Common.Helper;
using Ixtelin.Synapse3.ViewModel;
using Unity;

namespace Ixtelin.Synapse3.KeyboardViewModel
{
    public class KeyboardViewModel : INotifyPropertyChanged
    {
        private int selectedTabIndex;

        public KeyboardViewModel(IUnityContainer container, SynchronizationContext context, Utility utility, KeyMappingOBMMacroValidation validation) { }

        public KeyboardViewModel(bool isMacro)
        {
            IsMacro = isMacro;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public event Action ConfigureMacrosAction;

        public event Action ConfigureLightpacsAction;

        public bool IsMacro { get; set; }

        public int SelectedTabIndex
        {
            get { return selectedTabIndex; }
            set { selectedTabIndex = value; PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(SelectedTabIndex))); }
        }

        public ProfileViewModel ProfileVM { get; } = new ProfileViewModel();
    }

    public class KeyMappingOBMMacroValidation
    {
    }
}
