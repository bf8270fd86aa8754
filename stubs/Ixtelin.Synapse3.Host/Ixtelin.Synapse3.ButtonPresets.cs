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
        LOGO = Logo,
        WholeBoard = -1,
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

    /// <summary>The strips of a Chroma box, by port.</summary>
    public enum LEDStripTypes
    {
        LEDStrip_0,
        LEDStrip_1,
        LEDStrip_2,
        LEDStrip_3,
        LEDStrip_4,
        LEDStrip_5
    }
}
