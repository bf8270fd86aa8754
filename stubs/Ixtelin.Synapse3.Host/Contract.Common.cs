// Stand-in for the configurator host: the contract types the service shares with plug-ins.
using System;

namespace Contract.Common
{
    public class Device
    {
        public string Name { get; set; }

        public uint Product_ID { get; set; }

        public long Handle { get; set; }
    }

    public class Profile
    {
        public string Name { get; set; }

        public Guid ProfileId { get; set; }

        public Device Device { get; set; }
    }
}
