/*
 * Enumerates the states a cloud event file passes through, including an error state.
 */
namespace ValsaVik
{
    public enum EventCloudFileStatus
    {
        Pending,
        Uploading,
        Downloading,
        Error,
        Printing
    }
}
