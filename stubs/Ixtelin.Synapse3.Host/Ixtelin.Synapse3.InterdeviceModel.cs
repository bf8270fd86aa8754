// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.InterdeviceModel
{
    public class ZzPlaceholder { }
}
