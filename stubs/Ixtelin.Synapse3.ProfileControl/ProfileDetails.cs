// Stand-in for the configurator host: its profile drop-down.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Ixtelin.Synapse3.Common;

namespace Ixtelin.Synapse3.ProfileControl
{
    /// <summary>
    /// The profile drop-down: lists the current device's profiles from the profile service and shows the active one,
    /// again each time it is shown. Choosing another one asks the part first (InvokeProfileActions answers true to
    /// stay on the shown profile) and then makes it active through the service.
    /// </summary>
    public class ProfileDetails : UserControl
    {
        private readonly ComboBox profiles = new ComboBox { DisplayMemberPath = "Name", MinWidth = 160 };
        private bool isShowing;

        public ProfileDetails()
        {
            using (var client = new ProfileControllerClient())
            {
                profiles.ItemsSource = client.GetProfilesByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle);
            }
            ShowActiveProfile();
            profiles.SelectionChanged += Profiles_SelectionChanged;
            IsVisibleChanged += (sender, e) => { if (IsVisible) ShowActiveProfile(); };
            Content = profiles;
        }

        public delegate void ReloadProfilesEvent();

        public event ReloadProfilesEvent ReloadProfiles;

        public event System.Func<bool> InvokeProfileActions;

        /// <summary>Shows the profile with this name as the chosen one.</summary>
        public void SetProfile(string profileName)
        {
            isShowing = true;
            profiles.SelectedItem = ((List<Contract.Common.Profile>)profiles.ItemsSource).FirstOrDefault(profile => profile.Name == profileName);
            isShowing = false;
        }

        public bool IsProfileWindowFocused() { return false; }

        private void Profiles_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isShowing) return;
            using (var client = new ProfileControllerClient())
            {
                if (InvokeProfileActions?.Invoke() == true)
                {
                    ShowActiveProfile();
                    return;
                }
                client.Set((Contract.Common.Profile)profiles.SelectedItem);
            }
        }

        private void ShowActiveProfile()
        {
            using (var client = new ProfileControllerClient())
            {
                SetProfile(client.GetActiveProfileByDeviceHandle(ApplicationSetting.GetApplicationSettingInstance().CurrentDevice.Handle).Name);
            }
        }
    }
}
