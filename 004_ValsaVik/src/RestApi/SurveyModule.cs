/*
 * REST endpoints for the active event survey: a GET returns the survey as JSON for the kiosk, and
 * a POST stores one set of answers through SurveyManager. Both routes require a valid token
 * through DefaultHandler from BaseModule. Get_Survey reshapes the survey and its questions into
 * snake_case JSON, mapping question kinds with KioskKind and adding options only to choice
 * questions. CanShare decides whether a media file may go to a given share channel from the app
 * mode and the file type.
 */
namespace ValsaVik.RestApi
{
    using Nancy;
    using Nancy.ModelBinding;
    using Newtonsoft.Json.Linq;
    using ValsaVik.Classes;
    using ValsaVik.Common.Helpers;
    using ValsaVik.EventCloud;
    using ValsaVik.Properties;
    using ValsaVik.Surveys;
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using static ValsaVik.RestApi.BaseModule;

    public class SurveyModule : BaseModule
    {
        public SurveyModule() : base()
        {
            // Token is checked with the default Basic privilege level.
            Get[API_V1 + "/event/survey"] = parameters =>
            {
                return DefaultHandler(true, () =>
                {
                    return Get_Survey();
                });
            };
            Post[API_V1 + "/event/survey"] = parameters =>
            {
                return DefaultHandler(true, () =>
                {
                    // Read through JsonBody so that fields are matched by their JSON names.
                    var survey = JsonBody().ToObject<Surveys.SurveyAnswers>();
                    return Post_Survey(survey);
                });
            };
        }

        /// <summary>
        /// Checks are case-insensitive because shareType is lowercased. Event cloud servers, or any
        /// setup without sharing restrictions, allow any image, GIF or video. Device servers never
        /// share 360 images, allow all three kinds for facebook and twitter, and allow plain images
        /// only for instagram, email, mms and print. Any other mode or channel gives false.
        /// </summary>
        private bool CanShare(string path, string shareType)
        {
            shareType = shareType.ToLower();
            var image = ImageHelper.IsImage(path);
            var gif = ImageHelper.IsGif(path);
            var video = ImageHelper.IsVideo(path);

            var canShare = false;
            if (ConfigManager.AppMode == AppModes.EventCloudServer || ConfigManager.NoSharingRestrictions)
            {
                canShare = image || gif || video;
            }
            else if (ConfigManager.AppMode == AppModes.DeviceServer)
            {
                if (Common.Imaging.ImagingTools.Is360Image(path))
                {
                    canShare = false;
                }
                else if (string.Equals(shareType, "facebook") || string.Equals(shareType, "twitter"))
                {
                    canShare = image || gif || video;
                }
                else if (string.Equals(shareType, "instagram") || string.Equals(shareType, "email")
                    || string.Equals(shareType, "mms") || string.Equals(shareType, "print"))
                {
                    canShare = image;
                }
            }
            return canShare;
        }

        /// <summary>
        /// The question's kind by the name the kiosk reads: the enum's aliases make ToString unreliable.
        /// </summary>
        private static string KioskKind(EventCloud.SurveyQuestonType kind)
        {
            // Any kind besides these three is sent as "string".
            switch (kind)
            {
                case EventCloud.SurveyQuestonType.Select1: return "radio";
                case EventCloud.SurveyQuestonType.SelectMany: return "multiselect";
                case EventCloud.SurveyQuestonType.Text: return "text";
                default: return "string";
            }
        }

        private Response Get_Survey()
        {
            JObject doc = null;
            var activeSurvey = SurveyManager.Instance.GetActiveSurvey();
            // With no active survey the response is still 200, with an empty JSON object.
            if (activeSurvey != null)
            {
                doc = new JObject(
                        new JProperty("id", activeSurvey.ID),
                        new JProperty("title", activeSurvey.Title),
                        new JProperty("description", activeSurvey.Description),
                        new JProperty("mandatory", activeSurvey.Mandatory),
                        new JProperty("show_on", JToken.FromObject(activeSurvey.ShowOn)),
                        new JProperty("welcome_screen", !string.IsNullOrEmpty(activeSurvey.WelcomeScreenUrl)));
                var questions = new JArray();
                doc.Add("questions", questions);
                foreach (var question in activeSurvey.Questions)
                {
                    var q = new JObject();
                    questions.Add(q);
                    q.Add(new JProperty("id", question.ID));
                    q.Add(new JProperty("kind", KioskKind(question.Kind)));
                    q.Add(new JProperty("description", question.Description));
                    q.Add(new JProperty("question_screen", !string.IsNullOrEmpty(question.QuestionScreenUrl)));
                    // Only choice questions get an "options" array; text and other kinds have no
                    // such key.
                    if (question.Kind == EventCloud.SurveyQuestonType.Select1 || question.Kind == EventCloud.SurveyQuestonType.SelectMany)
                    {
                        var options = new JArray();
                        q.Add("options", options);
                        foreach (var option in question.Options)
                        {
                            options.Add(new JObject(
                                new JProperty("id", option.ID),
                                new JProperty("text", option.Value)));
                        }
                    }
                }
            }
            else
            {
                doc = new JObject();
            }
            return CreateJsonResponse(doc, HttpStatusCode.OK);
        }

        private Response Post_Survey(SurveyAnswers response)
        {
            SurveyManager.Instance.AddSurveyAnswers(response);
            // The status code converts to a Nancy Response, so the client gets 201 with an empty
            // body.
            return HttpStatusCode.Created;
        }
    }
}
