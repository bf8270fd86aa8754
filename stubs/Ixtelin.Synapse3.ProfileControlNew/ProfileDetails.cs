// Stand-in for the configurator host: its profile drop-down (new style).
using System.Windows.Controls;

namespace Ixtelin.Synapse3.ProfileControlNew
{
    public class ProfileDetails : UserControl
    {
    }
}
