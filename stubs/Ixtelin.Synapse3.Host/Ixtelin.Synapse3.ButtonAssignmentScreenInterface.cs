// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ButtonAssignmentScreenInterface
{
    public class ZzPlaceholder { }
}
