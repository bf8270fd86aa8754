// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.LightingAndBrightness
{
    public class ZzPlaceholder { }
}
