// Stand-in for the configurator host: the NoaT3 device's models.
namespace Ixtelin.Synapse3.NoaT3Model
{
    /// <summary>A profile as the NoaT3 view model lists it.</summary>
    public class NoaT3Profile
    {
        public Contract.Common.Profile DeviceProfile { get; set; }
    }
}
