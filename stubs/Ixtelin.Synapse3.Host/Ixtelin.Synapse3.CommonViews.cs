// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonViews
{
    public class ZzPlaceholder { }
}
