/*
 * Callback signature that takes one LogEntry and returns nothing.
 */
namespace ValsaVik.Common.Logging
{
    public delegate void LogEntryAddedHandler(LogEntry logEntry);
}
