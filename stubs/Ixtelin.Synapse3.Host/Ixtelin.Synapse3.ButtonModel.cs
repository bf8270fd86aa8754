// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.ButtonModel
{
    public class ZzPlaceholder { }
}
