// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.DynamicTabMenu
{
    public class ZzPlaceholder { }
}
