// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonViews.Brightness
{
    public class ZzPlaceholder { }
}
