// Stand-in for the configurator host: the key-group choices of the keyboard-function editor.
namespace Ixtelin.Synapse3.KeysAssignmentModel
{
    public class KeysInfo
    {
        public Contract.DeviceService.KeyboardVkDefines.VKName KeysGroup { get; set; }
    }
}
