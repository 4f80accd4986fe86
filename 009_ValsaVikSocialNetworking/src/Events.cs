/*
 * Lists the tracked activity kinds. Each Description attribute supplies the human-readable label,
 * which can differ from the member name.
 */
using System.ComponentModel;

namespace ValsaVik.SocialNetworking
{
    enum Events
    {
        [Description("Sign In")]
        SignIn,

        /// <summary>
        /// This member's label drops the word "Test".
        /// </summary>
        [Description("Network Speed")]
        NetworkSpeedTest,

        [Description("Event Started")]
        EventStarted,

        [Description("Event Stopped")]
        EventStopped,

        [Description("Gallery Upload")]
        GalleryUpload,

        [Description("Sharing")]
        Sharing,

        [Description("Event File Created")]
        EventFileCreated,

        [Description("Survey Addon")]
        SurveyAddon,

        [Description("Disclaimer Addon")]
        DisclaimerAddon
    };
}
