// Stand-in for the configurator host: its log writer.
namespace Ixtelin.Synapse3.Logging
{
    public static class RzLogger
    {
        public static void WriteLine(string message) { System.Diagnostics.Trace.WriteLine(message); }

        public static void WriteLogs(string message) { System.Diagnostics.Trace.WriteLine(message); }

        public static void UIPerformanceTimeLog(string message) { System.Diagnostics.Trace.WriteLine(message); }

        public static void Info(string message) { System.Diagnostics.Trace.WriteLine(message); }
    }

    public static class Logger
    {
    }
}
