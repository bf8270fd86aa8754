// Stand-in for the configurator host: the turbo-mode pop-up's model.
namespace Ixtelin.Synapse3.TurboModePopUp
{
    public class TurboModeModel
    {
    }
}
