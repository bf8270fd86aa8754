// Stand-in for the configurator host: the contract types the service shares with plug-ins.
namespace Contract.Common
{
    public class Device
    {
        public string Name { get; set; }
    }

    public class Profile
    {
        public string Name { get; set; }
    }

    /// <summary>The service's device events (profile, mapping and on-board memory changes).</summary>
    public class DeviceEventsClient
    {
        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public static DeviceEventsClient getInstance() { return instance; }
    }

    public class ProfileControllerClient
    {
    }

    public class MacroClient
    {
    }

    public class KeyboardKeysClient
    {
    }
}
