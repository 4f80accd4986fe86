namespace ValsaVik.SocialNetworking.SharingQueue
{
    /// <summary>
    /// Members have implicit values, so DeviceServer is the default. Device and EventCloud are other
    /// names of the two server modes; SurveyResponse marks user data captured by a survey.
    /// </summary>
    public enum Modes { DeviceServer, EventCloudServer, SurveyResponse, Device = DeviceServer, EventCloud = EventCloudServer }
}
