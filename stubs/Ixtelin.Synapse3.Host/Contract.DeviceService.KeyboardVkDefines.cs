// Stand-in for the configurator host: the service's virtual-key names.
namespace Contract.DeviceService.KeyboardVkDefines
{
    public enum VKName
    {
        None,
        MACRO_ASGN
    }
}
