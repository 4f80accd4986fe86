namespace ValsaVik.Classes
{
    /// <summary>
    /// The two ways the program runs: DeviceServer is the "Classic" mode with local settings,
    /// EventCloudServer takes its events from the Event Cloud after a sign-in.
    /// </summary>
    public enum AppModes
    {
        DeviceServer,
        EventCloudServer
    }
}
