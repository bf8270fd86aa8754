// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonVMs.Peripheral
{
    public class ZzPlaceholder { }
}
