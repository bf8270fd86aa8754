// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.TurboMode
{
    public class ZzPlaceholder { }
}
