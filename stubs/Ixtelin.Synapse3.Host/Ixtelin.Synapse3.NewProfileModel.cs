// Stand-in for the configurator host: its device profile model.
namespace Ixtelin.Synapse3.NewProfileModel
{
    public class NewDeviceProfile
    {
    }
}
