// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.MacroCreation
{
    public class ZzPlaceholder { }
}
