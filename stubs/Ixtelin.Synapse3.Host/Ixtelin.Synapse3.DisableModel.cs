// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.DisableModel
{
    public class ZzPlaceholder { }
}
