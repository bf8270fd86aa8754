// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.MayaMiniAnalogModel
{
    public class ZzPlaceholder { }
}
