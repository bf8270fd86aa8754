// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonViews.ButtonAssignment.Helper
{
    public class ZzPlaceholder { }
}
