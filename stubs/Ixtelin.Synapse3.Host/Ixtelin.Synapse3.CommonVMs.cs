// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonVMs
{
    public class ZzPlaceholder { }
}
