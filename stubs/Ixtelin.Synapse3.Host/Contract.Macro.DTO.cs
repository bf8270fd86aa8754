// Stand-in for the configurator host: the macro service's transfer objects.
namespace Contract.Macro.DTO
{
    public class MacroInfo
    {
    }

    public class MacroParameterKeysOut
    {
    }

    public class MacroParameterEventsOut
    {
    }

    public class MacroParameterMousePositionOut
    {
    }
}
