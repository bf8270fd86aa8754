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
}
