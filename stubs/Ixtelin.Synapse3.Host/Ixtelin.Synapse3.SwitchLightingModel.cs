// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.SwitchLightingModel
{
    public class ZzPlaceholder { }
}
