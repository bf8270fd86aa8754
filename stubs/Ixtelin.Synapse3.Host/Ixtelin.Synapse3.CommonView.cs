// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonView
{
    public class ZzPlaceholder { }
}
