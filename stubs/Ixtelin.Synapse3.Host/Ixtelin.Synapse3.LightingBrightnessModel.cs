// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.LightingBrightnessModel
{
    public class ZzPlaceholder { }
}
