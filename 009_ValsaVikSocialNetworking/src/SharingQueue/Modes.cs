namespace ValsaVik.SocialNetworking.SharingQueue
{
    /// <summary>
    /// Members have implicit values, so DeviceServer is the default.
    /// </summary>
    public enum Modes { DeviceServer, EventCloudServer }
}
