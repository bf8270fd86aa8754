// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.TurboModeControl
{
    public class ZzPlaceholder { }
}
