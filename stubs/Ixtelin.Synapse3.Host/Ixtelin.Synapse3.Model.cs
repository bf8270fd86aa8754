// Stand-in for the configurator host: the models it hands to plug-ins.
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
}
