/*
 * Three levels of log item: info, warning and error.
 */
namespace ValsaVik.Common.Logging
{
    public enum LogItemTypes
    {
        Info,
        Warning,
        Error,
    }
}
