/*
 * Exposes a POST endpoint that takes a sharing type and a list of event files, resolves each file
 * to a path on disk, and passes the surviving paths to a job for that type. Social, MMS and email
 * jobs go to SharingQueue, while print records data capture and survey answers and then prints.
 * The constructor registers the route. Post_Sharing validates input with the CheckArgument
 * overloads, resolves paths, filters them through CanShare, and then dispatches on the lowercased
 * type. Survey answers are serialized once to a JSON string and passed to whichever job runs.
 */
using Nancy.ModelBinding;
using Newtonsoft.Json.Linq;
using ValsaVik.Classes;
using ValsaVik.Common.Imaging;
using ValsaVik.Common.Logging;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Surveys;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ValsaVik.RestApi
{
    public class SharigModule : BaseModule
    {
        public SharigModule()
            : base()
        {
            Post["/cyrivik/api/v1/event/share"] = parameters =>
            {
                return DefaultHandler(true, Privileges.FullTrust, () =>
                {
                    var request = this.Bind<Request_Post_Sharing>();
                    // survey_answers is read straight from the raw JSON body and overwrites
                    // whatever Bind produced for it; if the key is absent, the null-conditional
                    // leaves it null.
                    request.survey_answers = JsonBody()["survey_answers"]?.ToObject<SurveyAnswers>();
                    return Post_Sharing(request);
                });
            };
        }

        /// <summary>
        /// Decides per file whether the sharing type accepts it, based on the IsImage, IsGif and
        /// IsVideo checks and the app mode. For example, in DeviceServer mode a video is allowed
        /// for "twitter" but rejected for "instagram", which only takes the IsImage case. In
        /// DeviceServer mode, a 360 image or any type outside the six listed ones yields false. In
        /// any other mode, without the no-restrictions flag, the result stays false.
        /// </summary>
        bool CanShare(string path, string shareType)
        {
            // Lowercasing makes "Facebook" and "facebook" match the literals below; a null
            // shareType would throw here.
            shareType = shareType.ToLower();
            var isEvent = ImageHelper.IsImage(path);
            var isGif = ImageHelper.IsGif(path);
            var isVideo = ImageHelper.IsVideo(path);
            var canShare = false;

            // The cloud-server mode or the no-restrictions flag ignores the type entirely and
            // accepts any image, GIF or video.
            if (ConfigManager.AppMode == AppModes.EventCloudServer || ConfigManager.NoSharingRestrictions)
            {
                canShare = isEvent || isGif || isVideo;
            }
            else if (ConfigManager.AppMode == AppModes.DeviceServer)
            {
                if (ImagingTools.Is360Image(path))
                {
                    canShare = false;
                }
                else
                {
                    if (String.Equals(shareType, "facebook") || String.Equals(shareType, "twitter"))
                    {
                        canShare = isEvent || isGif || isVideo;
                    }
                    else if (String.Equals(shareType, "instagram") || String.Equals(shareType, "email") || String.Equals(shareType, "mms") || String.Equals(shareType, "print"))
                    {
                        canShare = isEvent;
                    }
                }
            }

            return canShare;
        }

        Nancy.Response Post_Sharing(Request_Post_Sharing request)
        {
            // Both checks run before ToLower so that a missing Type raises an ApiArgumentException
            // instead of a null reference error. Files is a string array, so it resolves to the
            // object[] overload and an empty array is rejected.
            CheckArgument("Type", request.Type);

            CheckArgument("Files", request.Files);
            request.Type = request.Type.ToLower();

            var paths = new List<string>();
            foreach (string filePath in request.Files)
            {
                // Entries that GetFile cannot find are silently dropped, as are files for which no
                // path is found or that CanShare rejects.
                var file = ConfigManager.EventStatus.GetFile(filePath);
                if (file != null)
                {
                    // When an alternative file exists, it is shared in place of the requested one,
                    // and all name lookups below use its name.
                    if (file.AlternativeFile != null)
                        file = file.AlternativeFile;

                    string path = string.Empty;
                    // The original-file map is consulted only when ShareOriginalFile is on.
                    // Otherwise, or when the mapped value is empty, the event folder is tried
                    // first, then the iPad cache. Missing in both means an empty path, and the
                    // file is skipped.
                    if (ConfigManager.ShareOriginalFile && ConfigManager.OriginalFiles.ContainsKey(file.Name))
                    {
                        path = ConfigManager.OriginalFiles[file.Name];
                    }

                    if (string.IsNullOrEmpty(path))
                    {
                        path = Path.Combine(ImageHelper.EventPath, file.Name);
                        if (!File.Exists(path))
                        {
                            path = Path.Combine(ImageHelper.IPadCache, file.Name);
                            if (!File.Exists(path)) path = string.Empty;
                        }
                    }

                    if (!string.IsNullOrEmpty(path) && CanShare(path, request.Type)) paths.Add(path);
                }
            }

            Logger.Info("Received Share Request: {0}, Files: {1}", request.Type, string.Join(",", paths));

            // If no path survives, nothing is queued and no type-specific argument is checked, yet
            // the response is still Created. An unrecognized type is also rejected only inside
            // this branch.
            if (paths.Count > 0)
            {
                string answers = string.Empty;
                if (request.survey_answers != null)
                {
                    // The answers object is turned into a JSON string once here and reused by
                    // every job below; with no answers the string stays empty.
                    JObject jobj = JObject.FromObject(request.survey_answers);
                    answers = jobj.ToString();
                }

                if (object.Equals(request.Type, "facebook"))
                {
                    CheckArgument("Access Token", request.Access_Token);
                    SharingQueue.Instance.AddFacebookJob(paths, request.Access_Token, request.Message, false, request.Opt_in.ToString(), answers);
                }
                else if (object.Equals(request.Type, "twitter"))
                {
                    CheckArgument("Access Token", request.Access_Token);
                    CheckArgument("Token secret", request.Token_secret);
                    CheckArgument("Username", request.Username);
                    SharingQueue.Instance.AddTwitterJob(paths, request.Access_Token, request.Token_secret, request.Message, request.Username, request.Opt_in.ToString(), false, answers);
                }
                else if (object.Equals(request.Type, "linkedin"))
                {
                    CheckArgument("Access Token", request.Access_Token);
                    CheckArgument("Username", request.Username);
                    SharingQueue.Instance.AddLinkedInJob(paths, request.Access_Token, request.Message, request.Username, request.Opt_in.ToString(), answers);
                }
                else if (object.Equals(request.Type, "instagram"))
                {
                    CheckArgument("Username", request.Username);
                    CheckArgument("Password", request.Password);
                    // The password arrives encrypted and is decrypted with a fixed key before it
                    // is queued.
                    SharingQueue.Instance.AddInstagramJob(paths, request.Username, ValsaVik.Common.Helpers.Crypto2.Decrypt(request.Password, "PASSWORD_DECRYPTION_KEY_PLACEHOLDER"), request.Message, request.Opt_in.ToString(), answers);
                }
                else if (object.Equals(request.Type, "weibo"))
                {
                    CheckArgument("Access Token", request.Access_Token);
                    CheckArgument("Username", request.Username);
                    SharingQueue.Instance.AddWeiboJob(paths, request.Access_Token, request.Message, request.Username, request.Opt_in.ToString(), answers);
                }
                else if (string.Equals(request.Type, "mms"))
                {
                    // Numbers is a string array, so an empty list fails the object[] overload
                    // check.
                    CheckArgument("Numbers", request.Numbers);
                    SharingQueue.Instance.AddMMSJob(paths, request.Numbers, request.Opt_in.ToString(), answers);
                }
                else if (object.Equals(request.Type, "email"))
                {
                    // Emails must hold at least one entry for email sharing, unlike print, where
                    // it is optional.
                    CheckArgument("Emails", request.Emails);
                    var emails = new List<EmailInfo>();
                    foreach (var email in request.Emails)
                    {
                        emails.Add(new EmailInfo
                        {
                            Email = email.Email,
                            FullName = email.Full_Name
                        });
                    }

                    string body = string.Empty;
                    // The body template follows the configured email service; any other service
                    // leaves the body empty.
                    if (ConfigManager.emailManager.EmailService == EmailManager.EmailServices.Sendgrid)
                        body = ConfigManager.emailManager.SendgridBody;
                    else if (ConfigManager.emailManager.EmailService == EmailManager.EmailServices.SMTP)
                        body = ConfigManager.emailManager.SMTPBody;

                    SharingQueue.Instance.AddEmailJob(paths, emails, body, request.Opt_in.ToString(), ConfigManager.ShareOriginalFile, answers);
                }
                else if (string.Equals(request.Type, "print"))
                {
                    // One data capture job is queued per email address, each covering all the
                    // paths.
                    if (request.Emails != null)
                    {
                        foreach (var email in request.Emails)
                        {
                            var prmts = new Dictionary<CaptureData, string>();
                            prmts.Add(CaptureData.Email, email.Email);
                            if (!string.IsNullOrEmpty(email.Full_Name)) prmts.Add(CaptureData.FullName, email.Full_Name);
                            if (!string.IsNullOrEmpty(request.Opt_in.ToString())) prmts.Add(CaptureData.Opt_in, request.Opt_in.ToString());
                            DataCaptureManager.Instance.AddJob(CaptureType.Print, paths, prmts, ConfigManager.SelectedEvent, ConfigManager.AppMode);
                        }
                    }

                    if (!string.IsNullOrEmpty(answers))
                    {
                        // In DeviceServer mode the answers are stored once. In cloud mode they are
                        // stored per path and per email, so 2 paths and 3 emails give 6 calls, or
                        // one call per path with empty user data when there are no emails.
                        if (ConfigManager.AppMode == AppModes.DeviceServer)
                        {
                            SurveyManager.Instance.AddSurveyAnswers(answers);
                        }
                        else if (ConfigManager.AppMode == AppModes.EventCloudServer)
                        {
                            foreach (string id in paths)
                            {
                                // Builds a FileUrl from the path and the cached URL for the
                                // selected event, its start and device storage.
                                var file = new FileUrl(id, UrlCache.Instance.Get(ConfigManager.SelectedEvent, ConfigManager.EventStart, id, FileStorage.Device));
                                if (request.Emails != null && request.Emails.Length > 0)
                                {
                                    foreach (var email in request.Emails)
                                        SurveyManager.Instance.AddSurveyAnswers(answers, new PrintUserData
                                        {
                                            Email = email.Email,
                                            FullName = email.Full_Name
                                        }, file);
                                }
                                else
                                {
                                    SurveyManager.Instance.AddSurveyAnswers(answers, new PrintUserData(), file);
                                }
                            }
                        }
                    }

                    Track.Sharing(ConfigManager.SelectedEvent, ConfigManager.EventPublished, "Print", false);

                    // Each resolved path is printed Count times, as sent in the request; printing
                    // happens after data capture, survey storage and tracking.
                    foreach (string path in paths)
                        PrintHelper.IPadPrint(path, request.Count);
                }
                else
                {
                    // This branch is reached for unknown types only when some file passed
                    // CanShare, which for such types happens in the unrestricted modes.
                    throw new ApiArgumentException("Invalid sharing type");
                }
            }

            return Nancy.HttpStatusCode.Created;
        }

        /// <summary>
        /// Handles single values: null, or a value whose ToString is empty, raises "&lt;name&gt;
        /// not specified". For example, an empty Type gives "Type not specified".
        /// </summary>
        void CheckArgument(string argumentName, object argumentValue)
        {
            if (argumentValue == null || string.IsNullOrEmpty(argumentValue.ToString()))
                throw new ApiArgumentException(argumentName + " not specified");
        }

        /// <summary>
        /// Array arguments bind to this overload rather than the object one, because object[] is
        /// the more specific match. A null or zero-length array raises "No &lt;name&gt; specified".
        /// </summary>
        void CheckArgument(string argumentName, object[] argumentValue)
        {
            if (argumentValue == null || argumentValue.Length == 0)
                throw new ApiArgumentException("No " + argumentName + " specified");
        }

        /// <summary>
        /// Shape of the JSON body bound by Nancy. Only the fields needed by the chosen Type are
        /// checked, and Count is used only when printing.
        /// </summary>
        class Request_Post_Sharing
        {
            public string Type { get; set; }
            public string[] Files { get; set; }
            public bool Opt_in { get; set; }
            public string Message { get; set; }
            public string Token { get; set; }
            public string Access_Token { get; set; }
            public string Token_secret { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public string[] Numbers { get; set; }
            public string Language { get; set; }
            public Request_Post_Sharing_Email[] Emails { get; set; }
            public short Count { get; set; }
            public SurveyAnswers survey_answers { get; set; }
        }

        class Request_Post_Sharing_Email
        {
            public string Email { get; set; }
            public string Full_Name { get; set; }
        }
    }
}
