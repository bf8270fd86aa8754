// Stand-in for the configurator host: the contract types the service shares with plug-ins.
using System;

namespace Contract.Common
{
    public class Device
    {
        public string Name { get; set; }

        public uint Product_ID { get; set; }

        public uint Edition_ID { get; set; }

        public uint RegionId { get; set; }

        public uint Type { get; set; }

        public long Handle { get; set; }

        public uint Layout { get; set; }

        public Device Clone() { return (Device)MemberwiseClone(); }
    }

    public class Profile
    {
        public string Name { get; set; }

        public Guid ProfileId { get; set; }

        public Device Device { get; set; }
    }
}
