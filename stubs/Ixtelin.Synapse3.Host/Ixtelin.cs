// Stand-in for the configurator host: its menu of plug-in kinds.
namespace Ixtelin
{
    public enum Menu
    {
        Device
    }
}
