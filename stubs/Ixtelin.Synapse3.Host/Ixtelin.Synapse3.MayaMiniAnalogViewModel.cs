// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.MayaMiniAnalogViewModel
{
    public class ZzPlaceholder { }
}
