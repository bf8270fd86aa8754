// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.InterdeviceControl
{
    public class ZzPlaceholder { }
}
