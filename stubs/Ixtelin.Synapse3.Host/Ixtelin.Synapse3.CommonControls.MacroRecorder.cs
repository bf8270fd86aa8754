// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.CommonControls.MacroRecorder
{
    public class ZzPlaceholder { }
}
