using System;
using System.Diagnostics;

namespace ValsaVik.Common.Logging
{
    /// <summary>
    /// The application-wide log. Each entry goes to the trace listeners and to the subscribers of
    /// <see cref="LogEntryAdded"/> (a <see cref="FileLog"/>, for one).
    /// </summary>
    public static class Logger
    {
        public static event LogEntryAddedHandler LogEntryAdded;

        public static void Error(string message)
        {
            Add(LogItemTypes.Error, null, message);
        }

        public static void Error(Exception exception, string message, params object[] args)
        {
            Add(LogItemTypes.Error, exception, Format(message, args));
        }

        public static void Warning(Exception exception, string message, params object[] args)
        {
            Add(LogItemTypes.Warning, exception, Format(message, args));
        }

        public static void Info(string message, params object[] args)
        {
            Add(LogItemTypes.Info, null, Format(message, args));
        }

        /// <summary>
        /// Logs the message only when <paramref name="enabled"/> is set (detailed logging).
        /// </summary>
        public static void Info(bool enabled, string message)
        {
            if (enabled)
            {
                Add(LogItemTypes.Info, null, message);
            }
        }

        private static string Format(string message, object[] args)
        {
            return args == null || args.Length == 0 ? message : string.Format(message, args);
        }

        private static void Add(LogItemTypes type, Exception exception, string message)
        {
            var entry = new LogEntry(type, message, exception);
            Trace.WriteLine(entry.ToString());
            LogEntryAdded?.Invoke(entry);
        }
    }
}
