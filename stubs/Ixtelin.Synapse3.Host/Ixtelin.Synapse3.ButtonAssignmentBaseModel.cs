// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ButtonAssignmentBaseModel
{
    public class ZzPlaceholder { }
}
