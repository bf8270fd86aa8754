// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.TurboModePopUp
{
    public class ZzPlaceholder { }
}
