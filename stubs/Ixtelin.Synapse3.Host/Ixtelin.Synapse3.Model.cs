// Stand-in for the configurator host: the models it hands to plug-ins.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
namespace Ixtelin.Synapse3.Model
{
    public class PluginModel
    {
        public string Name { get; set; }
    }

    /// <summary>A profile as a device view model lists it.</summary>
    public class DeviceProfileModel
    {
        public Contract.Common.Profile DeviceProfile { get; set; }
    }

    /// <summary>A model shown in a button-assignment panel.</summary>
    public interface IBaseModel
    {
    }

    /// <summary>One key of the device as the customize screen lists it.</summary>
    public class ButtonModel
    {
        public string ButtonKey { get; set; }
        public string HID { get; set; }
        public string PageID { get; set; }
        public string AssignmentValue { get; set; }
    }

    /// <summary>A function a key can be assigned.</summary>
    public class AssignmentFunctions
    {
    }
}
