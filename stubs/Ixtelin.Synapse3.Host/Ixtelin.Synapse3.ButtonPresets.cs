// Stand-in for the configurator host: the region names quick-select presets are named after.
namespace Ixtelin.Synapse3.ButtonPresets
{
    public enum KeyboardRegionsTypes
    {
        All,
        FunctionKeys,
        NavigationKeys,
        AlphaKeys,
        LightBar,
        TopKeys,
        NumberKeys
    }

    public enum MouseRegionsTypes
    {
        All,
        Default,
        Logo
    }

    public enum ElsaRegionTypes
    {
        Pump,
        Fan,
        Advanced,
        AdvancedFans
    }
}
