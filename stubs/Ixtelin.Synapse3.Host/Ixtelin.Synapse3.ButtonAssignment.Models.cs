// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ButtonAssignment.Models
{
    public class ZzPlaceholder { }
}
