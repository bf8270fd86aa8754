// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.KeysAssignmentModel
{
    public class ZzPlaceholder { }
}
