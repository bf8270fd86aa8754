// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.GamingModeModel
{
    public class ZzPlaceholder { }
}
