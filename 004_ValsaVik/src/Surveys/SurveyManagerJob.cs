/*
 * Holds the settings and data for one survey job as settable properties on an AbstractJob
 * subclass: the survey, its answers, user data, a file location, the app mode, and flags for data
 * capture, privacy and storage.
 */
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using ValsaVik.Classes;
using ValsaVik.EventCloud;
using ValsaVik.SocialNetworking;

namespace ValsaVik.Surveys
{
    public class SurveyManagerJob : AbstractJob
    {
        public SurveyManagerJob()
        {
        }

        public Survey Survey { get; set; }
        public SurveyAnswers Answers { get; set; }
        public UserData UserData { get; set; }
        public FileUrl FileUrl { get; set; }
        public AppModes Mode { get; set; }
        public bool PerformDataCapture { get; set; }
        public bool ForceUserPrivacy { get; set; }
        public bool NoCloudStorage { get; set; }
        public bool LocalDataCapture { get; set; }
    }
}
