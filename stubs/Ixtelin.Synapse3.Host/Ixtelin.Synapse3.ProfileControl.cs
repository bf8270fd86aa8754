// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ProfileControl
{
    public class ZzPlaceholder { }
}
