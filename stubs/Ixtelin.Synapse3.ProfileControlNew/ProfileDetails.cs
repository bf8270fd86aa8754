// Stand-in for the configurator host: its profile drop-down (new style).
namespace Ixtelin.Synapse3.ProfileControlNew
{
    /// <summary>The same profile drop-down as ProfileControl's.</summary>
    public class ProfileDetails : Ixtelin.Synapse3.ProfileControl.ProfileDetails
    {
    }
}
