using System;

namespace ValsaVik.Common.Logging
{
    /// <summary>
    /// One line of the log: when it was written, its severity, its text and the exception behind it, if any.
    /// </summary>
    public class LogEntry
    {
        public LogEntry(LogItemTypes type, string message, Exception exception)
        {
            Time = DateTime.Now;
            Type = type;
            Message = message;
            Exception = exception;
        }

        public DateTime Time { get; private set; }
        public LogItemTypes Type { get; private set; }
        public string Message { get; private set; }
        public Exception Exception { get; private set; }

        public override string ToString()
        {
            var line = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", Time, Type, Message);
            return Exception == null ? line : line + Environment.NewLine + Exception;
        }
    }
}
