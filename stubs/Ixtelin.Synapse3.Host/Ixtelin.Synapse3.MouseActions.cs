// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.MouseActions
{
    public class ZzPlaceholder { }
}
