// Stand-in for the POS host's plugin API: the host program doesn't run here. Only the members that
// the plugin calls; the log writes each message as one line to standard output.
using System;

namespace Resto.Front.Api
{
    public interface ILog
    {
        void Error(string message);
        void Error(string message, Exception exception);
        void Info(string message);
        void Warn(string message);
    }

    public static class PluginContext
    {
        public static ILog Log { get; set; } = new ConsoleLog();

        private sealed class ConsoleLog : ILog
        {
            public void Error(string message) => Console.WriteLine($"ERROR {message}");
            public void Error(string message, Exception exception) => Console.WriteLine($"ERROR {message} {exception.Message}");
            public void Info(string message) => Console.WriteLine($"INFO {message}");
            public void Warn(string message) => Console.WriteLine($"WARN {message}");
        }
    }
}
