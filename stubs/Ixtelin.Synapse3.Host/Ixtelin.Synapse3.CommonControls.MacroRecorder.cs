// Stand-in for the configurator host: the macro recorder's dial-function helpers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace Ixtelin.Synapse3.CommonControls.MacroRecorder
{
    public class MasterVM
    {
        public Task RefreshViewDataAction_Async(bool isForced) { return Task.CompletedTask; }
    }

    public class MappingHelper
    {
        public Contract.MappingsLib.Mapping GetButtonMapping(Contract.MappingsLib.HardwareKeyType hardwareKeyType, ObservableCollection<Contract.MappingsLib.Mapping> mappings) { return new Contract.MappingsLib.Mapping(); }
    }

    public interface IDialMultiFunctionInterface
    {
        void UpdateDialMultiFunctionAction(List<string> dialKeyDetails, Ixtelin.Synapse3.Model.ButtonModel buttonModel);
        void SaveDialMultiFunctions(Guid profileId, string buttonKey, string serialId);
    }

    public class SelectedDevice
    {
        public DeviceInformation DeviceInformation { get; set; } = new DeviceInformation();
    }

    public class DeviceInformation
    {
        public string SerialID { get; set; }
    }
}
