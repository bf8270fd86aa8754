// Stand-in for the configurator host: the mapping contract the service shares with plug-ins.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Contract.MappingsLib
{
    public enum ExtendedKey { NONE = 0, None = NONE, EXTENDED }

    public enum Modifier { NONE = 0 }

    public enum InputType { KEY }

    public enum MappingGroup { AnalogMode }

    public enum ControllerAssignment { NONE = 0 }

    public enum AnalogSensitivityType { DEFAULT }

    public class KeyInput
    {
        public ushort HID_Id { get; set; }
        public ushort HID_Page { get; set; }
    }

    public class AnalogMode
    {
        public bool IsAnalog { get; set; }
    }

    public class AnalogSensitivityAssignment
    {
        public int x { get; set; }
        public int y { get; set; }
    }

    public class ControllerGroup
    {
        public AnalogMode AnalogMode { get; set; }
        public ControllerAssignment ControllerAssignment { get; set; }
        public AnalogSensitivityType AnalogSensitivityType { get; set; }
        public List<AnalogSensitivityAssignment> AnalogSensitivityList { get; set; }
    }

    public class Mapping
    {
        public Mapping() { }

        public Mapping(Mapping mapping)
        {
            KeyInputAnalog = mapping.KeyInputAnalog;
            InputType = mapping.InputType;
            MappingGroup = mapping.MappingGroup;
            ControllerGroup = mapping.ControllerGroup;
            IsHyperShift = mapping.IsHyperShift;
            IsDefault = mapping.IsDefault;
            Level = mapping.Level;
            ActuationMappingList = mapping.ActuationMappingList;
        }

        public KeyInput KeyInputAnalog { get; set; } = new KeyInput();
        public InputType InputType { get; set; }
        public MappingGroup MappingGroup { get; set; }
        public ControllerGroup ControllerGroup { get; set; }
        public bool IsHyperShift { get; set; }
        public bool IsDefault { get; set; }
        public uint Level { get; set; }
        public List<Mapping> ActuationMappingList { get; set; } = new List<Mapping>();

        public Mapping Copy() { return new Mapping(this) { ActuationMappingList = new List<Mapping>(ActuationMappingList) }; }
    }

    public class Mappings
    {
        public Contract.Common.Device Device { get; set; }
        public Contract.Common.Profile Profile { get; set; }
        public List<Mapping> MappingList { get; set; } = new List<Mapping>();
    }
}
