// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Diagnostics
{
    public class ZzPlaceholder { }
}
