// Stand-in for the configurator host: TODO.
namespace Contract.ControllerAssignmentModel
{
    public class ZzPlaceholder { }
}
