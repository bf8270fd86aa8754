// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Macro
{
    public class ZzPlaceholder { }
}
