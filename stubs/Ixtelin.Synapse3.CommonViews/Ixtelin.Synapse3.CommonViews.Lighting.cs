// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonViews.Lighting
{
    public class ZzPlaceholder { }
}
