// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Interfaces.Package
{
    public class ZzPlaceholder { }
}
