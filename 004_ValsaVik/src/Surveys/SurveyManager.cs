/*
 * Keeps the survey definitions for an event and queues submitted answers for processing in the
 * background. Surveys, the enabled flag and the active survey ID are loaded either from a single
 * event's settings or from stored JSON in the registry, and every read or write of them takes
 * SyncRoot. Incoming answers, given as JSON or as objects, become SurveyManagerJob items passed to
 * AddJob. ProcessJob then sends each job to the event cloud service or appends it to a per-event
 * spreadsheet, depending on the job's mode. The active survey can also be read as JSON in either
 * the current shape or a legacy one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Common.Helpers;
using ValsaVik.Surveys;
using ValsaVik.Classes;

namespace ValsaVik.Surveys
{
    /// <summary>
    /// Runs as a single shared job runner whose jobs are survey answer submissions, each carrying
    /// the survey it belongs to.
    /// </summary>
    public sealed class SurveyManager : AbstractJobRunner<SurveyManagerJob>
    {
        /// <summary>
        /// Backing field for Instance, created on first access and reused afterwards.
        /// </summary>
        private static SurveyManager instance;

        private const string SurveysKey = 
            @"Surveys";

        private const string EnabledKey = 
            @"SurveyEnabled";

        private const string ActiveSurveyKey = 
            @"SurveyActiveId";

        /// <summary>
        /// Guards Surveys, ActiveSurvey and Enabled as a group so that loading, saving and lookups
        /// see a consistent set.
        /// </summary>
        public object SyncRoot { get; private set; } = new object();

        public List<Survey> Surveys { get; private set; } = new List<Survey>();

        /// <summary>
        /// -1 means no active survey; CanAddJob treats it that way.
        /// </summary>
        public int ActiveSurvey { get; set; } = -1;

        public event SharingQueue.CapturedUserDataHandler CapturedUserData;

        private SurveyManager() : base("SurveyManager", 1, Int32.MaxValue, TimeSpan.FromSeconds(60), 1000, 1000, true)
        {
        }

        public static SurveyManager Instance
        {
            get 
            {
                if (instance == null)
                    instance = new SurveyManager();

                return instance;
            }
        }

        public bool Enabled { get; set; }

        /// <summary>
        /// Fixed base folder; EventSurveyLocation adds a subfolder per event, so each event's
        /// spreadsheets are kept apart.
        /// </summary>
        public static string SurveysLocation => Path.Combine(@"c:\cyrivik social", SurveysKey);

        public static string EventSurveyLocation => Path.Combine(SurveysLocation, ImageHelper.SafeEventName);
        
        /// <summary>
        /// Replaces all state with at most one survey, the one named by the event's SurveyId.
        /// </summary>
        public void LoadSurvey(EventSettings eventSettings)
        {
            try
            {
                lock (SyncRoot)
                {
                    // State is reset before anything is read, so a failure below leaves the
                    // manager disabled with an empty list and ActiveSurvey at -1.
                    Enabled = false;
                    Surveys.Clear();
                    ActiveSurvey = -1;

                    // With no SurveyId the manager simply stays disabled and empty.
                    if (eventSettings.SurveyId!=null)
                    {
                        var surveyJson = RegistryHelper.GetFromRegistry(SurveysKey, eventSettings.SurveyId?.ToString(), string.Empty);
                        Survey survey = JsonConvert.DeserializeObject<Survey>(surveyJson);
                        // The loaded survey's own ID becomes the active one, so GetActiveSurvey
                        // finds it in the one-item list.
                        ActiveSurvey = survey.ID;
                        Surveys.Add(survey);
                        Enabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SurveyManager: Loading surveys from json has failed");
            }
        }

        
        /// <summary>
        /// Restores the state written by SaveToRegistry, using the same three keys.
        /// </summary>
        public void LoadFromRegistry()
        {
            try
            {
                lock (SyncRoot)
                {
                    Enabled = RegistryHelper.GetFromRegistryBool(EnabledKey, false);
                    ActiveSurvey = RegistryHelper.GetFromRegistryInt(ActiveSurveyKey, -1);

                    var surveysJson = RegistryHelper.GetFromRegistry(SurveysKey, string.Empty);

                    if (!string.IsNullOrEmpty(surveysJson))
                    {
                        // Surveys is given a new list rather than cleared, so a reference to the
                        // old list obtained earlier keeps its old contents.
                        Surveys = JsonConvert.DeserializeObject<List<Survey>>(surveysJson);
                    }
                    else
                    {
                        Surveys = new List<Survey>();
                    }
                }
            }
            catch (Exception ex)
            {
                // After a failure the survey list is emptied, but Enabled and ActiveSurvey keep
                // whatever values were read before the exception.
                Surveys = new List<Survey>();
                Logger.Error(ex, "SurveyManager: Loading surveys from registry has failed");
            }
        }

        public void SaveToRegistry()
        {
            try
            {
                lock (SyncRoot)
                {
                    RegistryHelper.SaveToRegistry(EnabledKey, Enabled);
                    RegistryHelper.SaveToRegistry(ActiveSurveyKey, ActiveSurvey);

                    // The whole list is stored as one JSON string under the Surveys key, the form
                    // LoadFromRegistry reads back.
                    RegistryHelper.SaveToRegistry(SurveysKey, JsonConvert.SerializeObject(Surveys));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SurveyManager: Saving surveys to registry has failed");
            }
        }

        /// <summary>
        /// Returns an empty JSON object, not null, when no survey in the list has an ID equal to
        /// ActiveSurvey.
        /// </summary>
        public JObject GetActiveSurveyAsJObject()
        {
            JObject surveyJObject = new JObject();

            lock (SyncRoot)
            {
                Survey survey = GetActiveSurvey();

                if (survey != null)
                {
                    surveyJObject = JObject.FromObject(survey);
                }
            }

            return surveyJObject;
        }

        /// <summary>
        /// Copies the active survey field by field into the Legacy2 types and returns it as JSON,
        /// or an empty object when there is none.
        /// </summary>
        public JObject GetActiveSurveyAsJObjectLegacy()
        {
            JObject surveyLegacyJObject = new JObject();

            lock (SyncRoot)
            {
                Survey survey = GetActiveSurvey();

                if (survey != null)
                {
                    ValsaVik.Surveys.Legacy2.Survey surveyLegacy = new ValsaVik.Surveys.Legacy2.Survey();

                    surveyLegacy.ID = survey.ID;
                    surveyLegacy.Title = survey.Title;
                    surveyLegacy.Description = survey.Description;
                    surveyLegacy.Mandatory = survey.Mandatory;
                    surveyLegacy.WelcomeScreenUrl = survey.WelcomeScreenUrl;

                    // Any ShowOn value other than AfterSharing is written as "before_sharing".
                    if (survey.ShowOn == SuveyShowOn.AfterSharing)
                        surveyLegacy.ShowOn = "after_sharing";
                    else
                        surveyLegacy.ShowOn = "before_sharing";

                    surveyLegacy.Questions = new List<Legacy2.SurveyQuestion>();

                    foreach (EventCloud.SurveyQuestion question in survey.Questions)
                    {
                        ValsaVik.Surveys.Legacy2.SurveyQuestion questionLegacy = new ValsaVik.Surveys.Legacy2.SurveyQuestion();
                        // The question is added before its fields are filled; it is the same
                        // object, so the list sees the values set below.
                        surveyLegacy.Questions.Add(questionLegacy);

                        questionLegacy.ID = question.ID;
                        questionLegacy.Description = question.Description;
                        questionLegacy.QuestionScreenUrl = question.QuestionScreenUrl;

                        // A kind not listed here leaves the legacy Kind at its default value.
                        if (question.Kind == SurveyQuestonType.Text)
                            questionLegacy.Kind = Legacy2.SurveyQuestonType.Text;
                        else if (question.Kind == SurveyQuestonType.String)
                            questionLegacy.Kind = Legacy2.SurveyQuestonType.String;
                        else if (question.Kind == SurveyQuestonType.Radio)
                            questionLegacy.Kind = Legacy2.SurveyQuestonType.Radio;
                        else if (question.Kind == SurveyQuestonType.Checkbox)
                            questionLegacy.Kind = Legacy2.SurveyQuestonType.Checkbox;

                        questionLegacy.Options = new List<Legacy2.SurveyOption>();

                        foreach (EventCloud.SurveyQuestionOption option in question.Options)
                        {
                            var optionLegacy = new Legacy2.SurveyOption();
                            questionLegacy.Options.Add(optionLegacy);

                            optionLegacy.ID = option.ID;
                            optionLegacy.Value = option.Value;
                        }
                    }

                    surveyLegacyJObject = JObject.FromObject(surveyLegacy);
                }
            }

            return surveyLegacyJObject;
        }

        public Survey GetActiveSurvey()
        {
            lock (SyncRoot)
            {
                // The lock is reentrant, so the callers above can call this while already holding
                // SyncRoot.
                return Surveys.FirstOrDefault(s => s.ID == ActiveSurvey);
            }
        }

        /// <summary>
        /// Empty input is ignored without logging; JSON that fails to parse is logged and nothing
        /// is queued.
        /// </summary>
        public void AddSurveyAnswers(string surveyAnswersJson, AppModes? mode = null)
        {
            if (string.IsNullOrEmpty(surveyAnswersJson))
                return;

            try
            {
                JObject surveyAnswersJObject = JObject.Parse(surveyAnswersJson);
                SurveyAnswers surveyAnswers = surveyAnswersJObject.ToObject<SurveyAnswers>();

                AddSurveyAnswers(surveyAnswers, mode);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SurveyManager: Adding survey response has failed");
            }
        }

        public void AddSurveyAnswers(SurveyAnswers surveyAnswers, AppModes? mode = null)
        {
            try
            {
                // The active survey is captured at queue time and may be null; in that case
                // CanAddJob accepts the job only if ActiveSurvey is not -1.
                SurveyManagerJob job = new SurveyManagerJob
                {
                    Survey = GetActiveSurvey(),
                    Answers = surveyAnswers,
                    Mode = mode ?? ConfigManager.AppMode,
                };

                AddJob(job);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SurveyManager: Processing survey response has failed");
            }
        }

        /// <summary>
        /// Pins the survey that is active at call time to the job, before handing off to the full
        /// overload.
        /// </summary>
        public void AddSurveyAnswers(string surveyAnswersJson, UserData userData, FileUrl fileUrl, AppModes? mode = null,
            bool performDataCapture = false)
        {
            AddSurveyAnswers(GetActiveSurvey(), surveyAnswersJson, userData, fileUrl, mode, performDataCapture);
        }

        public void AddSurveyAnswers(string surveyJson, string surveyAnsweresJson, UserData userData, FileUrl fileUrl,
            AppModes? mode, bool performDataCapture = false, bool forceUserPrivacy = false, bool noCloudStorage = false, bool localDataCapture = false)
        {
            // The survey JSON is parsed outside any try, so malformed survey JSON throws to the
            // caller, while bad answer JSON is caught and logged below.
            JObject surveyJObject = JObject.Parse(surveyJson);
            Survey survey = surveyJObject.ToObject<Survey>();

            AddSurveyAnswers(survey, surveyAnsweresJson, userData, fileUrl, mode, performDataCapture, forceUserPrivacy, noCloudStorage, localDataCapture);
        }

        /// <summary>
        /// Builds the full job, including user data and the capture flags that ProcessJob uses in
        /// cloud mode.
        /// </summary>
        private void AddSurveyAnswers(Survey surveyJson, string surveyAnswersJson, UserData userData, FileUrl fileUrl,
            AppModes? mode, bool performDataCapture = false, bool forceUserPrivacy = false, bool noCloudStorage = false, bool localDataCapture = false)
        {
            try
            {
                JObject surveyAnswersJObject = JObject.Parse(surveyAnswersJson);
                SurveyAnswers surveyAnswers = surveyAnswersJObject.ToObject<SurveyAnswers>();

                SurveyManagerJob job = new SurveyManagerJob
                {
                    Survey = surveyJson,
                    Answers = surveyAnswers,
                    UserData = userData,
                    FileUrl = fileUrl,
                    Mode = mode ?? ConfigManager.AppMode,
                    PerformDataCapture = performDataCapture,
                    ForceUserPrivacy = forceUserPrivacy,
                    NoCloudStorage = noCloudStorage,
                    LocalDataCapture = localDataCapture
                };

                AddJob(job);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SurveyManager: Processing survey response has failed");
            }
        }

        protected override bool CanAddJob(SurveyManagerJob job)
        {
            // A job is accepted only while the runner is running and there is some survey to
            // attach it to. For example, with ActiveSurvey at -1 and job.Survey null, the job is
            // refused.
            return IsRunning && (ActiveSurvey != -1 || job.Survey != null);
        }

        protected override void Started()
        {
            base.Started();
        }

        /// <summary>
        /// Logs the failure and sets repeatJob to false, so a failed submission is not requested
        /// again.
        /// </summary>
        protected override void JobProcessingError(Exception ex, SurveyManagerJob job, out bool repeatJob)
        {
            repeatJob = false;
            Logger.Error(ex, "SurveyManager: Processing survey response has failed");
        }

        /// <summary>
        /// In cloud mode the answers go to the event service, and the response ID it returns is
        /// stored on job.UserData before the capture handlers run, so they receive it. A survey
        /// answered on its own (a kiosk's survey POST) has no UserData and only goes to the service.
        /// </summary>
        protected override void ProcessJob(SurveyManagerJob job)
        {
            if (job.Mode == AppModes.EventCloudServer)
            {
                // The service is called even when UserData is null; only storing the response ID
                // depends on it.
                int surveyResponseID = EventCloudHelper.SendSurvey(job.Survey, job.Answers, job.UserData, job.FileUrl);
                if (job.UserData != null)
                    job.UserData.SurveyResponseID = surveyResponseID;

                // Capture runs only when the caller asked for it, after the response ID has been
                // set on UserData.
                if (job.PerformDataCapture)
                    CapturedUserData?.Invoke(job.UserData, Modes.SurveyResponse, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);
            }
            else
            {
                // Outside cloud mode the survey carried by the job is passed to the spreadsheet
                // writer, falling back to the survey active at processing time. With neither,
                // the answers are not written.
                Survey survey = job.Survey ?? GetActiveSurvey();
                if (survey != null)
                {
                    // The name is "Survey" followed by the event start as
                    // _year_month_day_hour_minute_second and ".xlsx", so all answers for one event
                    // start go to the same workbook.
                    var fileName = Path.Combine(EventSurveyLocation, "Survey" + ConfigManager.EventStart.ToString("_yyyy_MM_dd_HH_mm_ss") + ".xlsx");
                    SurveyDbHelper.AddAnswer(survey, job.Answers, fileName);
                }
            }
        }
    }

    /// <summary>
    /// JSON shape of one submitted response; the snake_case property names are mapped to these
    /// members when the answer JSON is converted.
    /// </summary>
    public class SurveyAnswers
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "answers")]
        public List<SurveyAnswer> Answers { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "started")]
        public DateTime Started { get; set; }

        [JsonProperty(PropertyName = "time_spent")]
        public int TimeSpent { get; set; }
    }

    /// <summary>
    /// One entry of a response, an id paired with a value that is a string for every question kind.
    /// </summary>
    public class SurveyAnswer
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }
}
