// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.Profile
{
    public class ZzPlaceholder { }
}
