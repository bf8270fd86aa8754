// Stand-in for the configurator host: TODO.
namespace RSy3_MapCtrlRecorder
{
    public class ZzPlaceholder { }
}
