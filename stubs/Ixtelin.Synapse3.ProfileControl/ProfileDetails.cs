// Stand-in for the configurator host: its profile drop-down.
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ProfileControl
{
    public class ProfileDetails : UserControl
    {
        public delegate void ReloadProfilesEvent();

        public event ReloadProfilesEvent ReloadProfiles;

        public event System.Func<bool> InvokeProfileActions;

        public void SetProfile(string profileName) { }

        public bool IsProfileWindowFocused() { return false; }
    }
}
