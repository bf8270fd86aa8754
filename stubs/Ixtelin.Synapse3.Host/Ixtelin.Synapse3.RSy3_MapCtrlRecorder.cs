// Stand-in for the configurator host: TODO.
namespace Ixtelin.Synapse3.RSy3_MapCtrlRecorder
{
    public class ZzPlaceholder { }
}
