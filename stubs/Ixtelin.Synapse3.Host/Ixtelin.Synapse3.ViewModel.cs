// Stand-in for the configurator host: its profile view model.
using System;
using Ixtelin.Synapse3.NewProfileModel;

namespace Ixtelin.Synapse3.ViewModel
{
    public class ProfileViewModel
    {
        public event Action<NewDeviceProfile, bool> SelectedProfileChangedEvent;
    }
}
