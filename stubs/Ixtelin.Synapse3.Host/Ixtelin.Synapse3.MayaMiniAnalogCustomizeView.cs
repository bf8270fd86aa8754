// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.MayaMiniAnalogCustomizeView
{
    public class ZzPlaceholder { }
}
