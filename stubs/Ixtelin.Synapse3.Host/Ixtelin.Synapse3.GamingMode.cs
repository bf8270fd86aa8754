// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.GamingMode
{
    public class ZzPlaceholder { }
}
