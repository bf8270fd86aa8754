// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Defines
{
    public class ZzPlaceholder { }
}
