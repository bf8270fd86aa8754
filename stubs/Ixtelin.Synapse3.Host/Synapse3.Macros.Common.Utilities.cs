// Stand-in for the configurator host: the macro utilities.
namespace Synapse3.Macros.Common.Utilities
{
    public static class RzKeyConverter
    {
        public static string GetRzModifierName(int modifier) { return string.Empty; }

        public static int GetRzModifierForMappings(int keyCode) { return 0; }
    }
}
