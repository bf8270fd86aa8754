// Stand-in for the configurator host: the contract types the service shares with plug-ins.
using System;
using System.Collections.Generic;
namespace Contract.Common
{
    public class Device
    {
        public string Name { get; set; }

        public uint Handle { get; set; }

        public uint Product_ID { get; set; }

        public uint Edition_ID { get; set; }

        public uint Layout { get; set; }

        public Device Clone() { return (Device)MemberwiseClone(); }
    }

    public class Profile
    {
        public string Name { get; set; }

        public Guid ProfileId { get; set; }
    }

    /// <summary>The service's device events (profile, mapping and on-board memory changes).</summary>
    public class DeviceEventsClient
    {
        private static readonly DeviceEventsClient instance = new DeviceEventsClient();

        public static DeviceEventsClient getInstance() { return instance; }

        public event Action<Device, Guid> OnProfileChanged;

        public event Action<Contract.MappingsLib.Mappings> OnMappingsChanged;

        public event Action<Device, bool> OnEventResetOnboardMemChanged;

        public event Action<Device> OnEventLoadingOnboardMemCompleted;

        public event Action<Device, Guid, bool> OnEventSetProfileChanged;

        public event Action<Device, Guid, bool> OnEventRenameProfileChanged;

        public event Action<Device, int, Guid, bool> OnEventDeleteProfileChanged;

        public event Action<Device, int, Guid, bool> OnEventAddProfileChanged;

        public event Action<Device, int, Guid, Contract.MappingsLib.Mappings, bool> OnEventSetMappingsChanged;
    }

    public class ProfileControllerClient : IDisposable
    {
        public List<Profile> GetProfilesByDeviceHandle(uint handle) { return new List<Profile>(); }

        public Profile GetActiveProfileByDeviceHandle(uint handle) { return new Profile(); }

        public void Dispose() { }
    }

    public class MacroClient : IDisposable
    {
        public Contract.MacroLib.Macro Get(Guid macroId) { return new Contract.MacroLib.Macro(); }

        public void Dispose() { }
    }

    public class KeyboardKeysClient : IDisposable
    {
        public string GetKeyName(ushort scancode, bool isExtended, uint layout) { return string.Empty; }

        public void Dispose() { }
    }
}
