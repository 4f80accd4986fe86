/*
 * Serves a photo-event's data to remote clients over HTTP as a Nancy module: event status, the
 * list of captured files, individual files and thumbnails, custom screen assets, an upload URL for
 * sharing, and the full settings bundle. The constructor registers every route, and each route
 * binds its query values into a small private request class and hands off to one private handler
 * wrapped in DefaultHandler. Handlers read everything from ConfigManager and the ImageHelper
 * folders and either build a JObject returned through CreateJsonResponse or stream file bytes.
 * File endpoints resolve an id through ConfigManager.EventStatus.GetFile first, then look for that
 * file name on disk, answering 404 when either step fails.
 */
using Nancy;
using Nancy.ModelBinding;
using Newtonsoft.Json.Linq;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.Surveys;
using System;
using System.IO;
using System.Linq;

namespace ValsaVik.RestApi
{
    /// <summary>
    /// All routes are read-only GETs under the same versioned prefix; the module keeps no state of
    /// its own between requests.
    /// </summary>
    public class EventModule : BaseModule
    {
        /// <summary>
        /// Nancy route tables are filled here once per module instance, so adding an endpoint means
        /// adding an entry in this constructor.
        /// </summary>
        public EventModule()
        {
            // ====================================
            // status

            Get["/cyrivik/api/v1/event/status"] = _ => DefaultHandler(false, () => Get_Event_Status());

            // ====================================
            // files

			Get["/cyrivik/api/v1/event/files"] = _ => DefaultHandler(() => {
                // Bind fills the request object from the request's fields by property name; when
                // Preffer_Gif is absent its initializer keeps it true.
                var request = this.Bind<Request_Get_Files>();
                return Get_Files(request.From_id, request.Preffer_Gif);
            });

            Get["/cyrivik/api/v1/event/files/{id}"] = parameters => DefaultHandler(() => {
                var request = this.Bind<Request_Get_File>();
                // Only the exact string "1" turns the no-overlay variant on; an absent value,
                // "true" or "yes" all mean false.
                return Get_File(parameters.id, request?.NoOverlay == "1");
            });

            Get["/cyrivik/api/v1/event/thumbnails/{id}"] = parameters => DefaultHandler(() => {
                return Get_Thumbnail(parameters.id);
            });

            Get["/cyrivik/api/v1/event/customfiles/{id}"] = parameters => DefaultHandler(() => {
                var request = this.Bind<Request_Get_CustomFiles>();
                // The id picks which configured asset to return; see Get_CustomFile for the
                // accepted ids.
                return Get_CustomFile(parameters.id, request.Lang);
            });

            Get["/cyrivik/api/v1/event/files/{id}/url"] = parameters => DefaultHandler(() => {
                var request = this.Bind<Request_Get_File_Url>();
                // Service is passed unchanged; Get_FileUrl lowercases it before comparing.
                return Get_FileUrl(parameters.id, request.Service);
            });

            // ====================================
            // settings

            Get["/cyrivik/api/v1/event/settings"] = _ => DefaultHandler(() => Get_Settings());
        }

		/// <summary>
		/// Returns an empty JSON object while the event is not started, so clients must treat
		/// missing keys as "no running event".
		/// </summary>
		private Response Get_Event_Status()
        {

            JObject json = null;

            if (ConfigManager.EventStatus.IsStarted)
            {
                // company_id becomes a JSON null when EventCloudHelper.User is null, because of
                // the null-conditional access.
                json = new JObject(
                        new JProperty("server_id", ReceiveBroadcast.ServerID),
                        new JProperty("company_id", EventCloudHelper.User?.CompanyId),
                        new JProperty("id", ConfigManager.EventStatus.ID.ToString()),
				        new JProperty("name", ConfigManager.EventName),
				        new JProperty("status", ConfigManager.EventStatus.IsStarted ? "started" : "stopped"),
				        new JProperty("last_status_change", ConfigManager.EventStatus.LastStatusChange),
				        new JProperty("last_settings_change", ConfigManager.EventStatus.LastSettingsChange),
				        new JProperty("file_count", ConfigManager.EventStatus.FileCount)
			        );
            }
            else
            {
                json = new JObject();
            }


            return CreateJsonResponse(json);
        }

        /// <summary>
        /// Produces {"files":[...]} from EventStatus.GetFiles, forwarding fromFile and prefferGif
        /// untouched; an empty sequence yields an empty array rather than 404.
        /// </summary>
        private Response Get_Files(string fromFile = "", bool prefferGif = true)
        {
			JObject json = new JObject();
			JArray array = new JArray();
			json.Add("files", array);

			foreach (var fileInfo in ConfigManager.EventStatus.GetFiles(fromFile, prefferGif))
			{
				JObject o = new JObject();
				// Adding the object before filling it works because JArray holds the JObject
				// reference, so properties added afterwards appear in the output.
				array.Add(o);

				o.Add(new JProperty("id", fileInfo.ID));
				o.Add(new JProperty("length", fileInfo.Length));
				o.Add(new JProperty("lastWriteTime", fileInfo.LastWriteTime));
				o.Add(new JProperty("micrositeUrl", fileInfo.MicrositeUrl));
				// These two flags are written only when true, so a missing key in a file entry
				// means false.
				if (fileInfo.Is360) o.Add(new JProperty("is_360", fileInfo.Is360));
				if (fileInfo.AvailableWithoutOverlay) o.Add(new JProperty("available_without_overlay", fileInfo.AvailableWithoutOverlay));
			}
            return CreateJsonResponse(json);
		}

        /// <summary>
        /// Serves the file bytes for an id, choosing between the no-overlay copy and the regular
        /// copy and inferring a content type from the extension.
        /// </summary>
        private Response Get_File(string id, bool noOverlay = false)
        {
			var fileInfo = ConfigManager.EventStatus.GetFile(id);
			if (fileInfo == null) return HttpStatusCode.NotFound;

            // avoid accessing none no-overlay files
			if (noOverlay && !fileInfo.AvailableWithoutOverlay) return HttpStatusCode.NotFound;

            string path = string.Empty;

            // no overlay image
			if (noOverlay)
			{
                // The no-overlay copy has no fallback folder; if it is missing here the request
                // gets 404 even when the regular copy exists.
                path = Path.Combine(ImageHelper.NoOverlayPath, fileInfo.Name);
                if (!File.Exists(path))
                {
                    return HttpStatusCode.NotFound;
                }
            }
            // greenscreen image
			else
			{
                // The regular copy is looked up in IPadCache first and only then in EventPath;
                // Get_FileUrl uses the opposite order.
                path = Path.Combine(ImageHelper.IPadCache, fileInfo.Name);
                if (!File.Exists(path))
                {
					path = Path.Combine(ImageHelper.EventPath, fileInfo.Name);
					if (!File.Exists(path))
					{
						return HttpStatusCode.NotFound;
					}
                }
			}

            string contentType = "application/octet-stream";

			// Content type comes from the extension, e.g. "shot.JPG" gives ".JPG", Remove(0,1)
			// gives "JPG", ToLower gives "jpg", so "image/jpg"; names that match none of the
			// checks stay application/octet-stream.
			if (ImagingTools.IsImage(fileInfo.Name) || ImagingTools.IsGif(fileInfo.Name)) contentType = "image/" + Path.GetExtension(fileInfo.Name).Remove(0, 1).ToLower();
			else if (ImagingTools.IsVideo(fileInfo.Name)) contentType = "video/" + Path.GetExtension(fileInfo.Name).Remove(0, 1).ToLower();

            // Unlike the thumbnail and custom-file paths, the file is opened straight from disk
            // and not read under FileHelper.LockFile.
            FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read);

            return this.Response.FromStream(stream, contentType);
		}

        /// <summary>
        /// Thumbnails are always labelled image/jpg whatever the stored extension, and only the
        /// Thumbnails folder is checked.
        /// </summary>
        private Response Get_Thumbnail(string id)
        {
			var fileInfo = ConfigManager.EventStatus.GetFile(id);
			if (fileInfo == null) return HttpStatusCode.NotFound;

            string path = Path.Combine(ImageHelper.Thumbnails, fileInfo.Name);
			if (!File.Exists(path)) return HttpStatusCode.NotFound;

            string contentType = "image/jpg";

            MemoryStream stream = null;

            // Reading all bytes into memory inside the lock means the file handle is closed before
            // the response starts writing.
            FileHelper.LockFile(path, () => {
                stream = new MemoryStream(File.ReadAllBytes(path));
            });

            return this.Response.FromStream(stream, contentType);
        }

        /// <summary>
        /// Maps a fixed set of case-insensitive ids to configured asset paths; Disclaimer is
        /// generated as HTML instead of read from disk. An id that matches nothing leaves path
        /// empty, which File.Exists reports as missing, so the caller gets 404.
        /// </summary>
        private Response Get_CustomFile(string id, string lang)
        {
            string path = string.Empty;

            // These three-argument calls go to the private Equals helper below, comparing
            // culture-invariantly and ignoring case.
            if (Equals(id, "ThankYouScreen", true)) path = ConfigManager.CustomThankYouScreen;
            else if (ConfigManager.CustomIdleScreenEnabled && Equals(id, "IdleScreen", true)) path = ConfigManager.CustomIdleScreen;
            else if (Equals(id, "Background", true)) path = ConfigManager.ModeManager.IpadBackgroundImage;
            else if (Equals(id, "SharingScreenBackground", true)) path = ConfigManager.ModeManager.SharingScreenBackground;
            else if (Equals(id, "Disclaimer", true))
            {
                var text = ConfigManager.Disclaimer;

				// The configured text color becomes the body's CSS color and the disclaimer text
				// is placed inside a single paragraph.
				var html =
@"<!DOCTYPE html>
<html>
<body style=""color: " + ConfigManager.CustomColorText + @";"">
<p>" + text + @"</p>
</body>
</html>";
                MemoryStream htmlStream = new MemoryStream();
                byte[] data = System.Text.Encoding.UTF8.GetBytes(html);
                htmlStream.Write(data, 0, data.Length);
                // Rewinding is required: after Write the position sits at the end, and without
                // Seek the response would read zero bytes.
                htmlStream.Seek(0, SeekOrigin.Begin);

                return this.Response.FromStream(htmlStream, "text/html; charset=UTF-8");
            }
            else if (Equals(id, "SurveyWelcomeScreen", true)) path = ConfigManager.SurveyWelcomeScreen;
            else if (StartsWith(id, "SurveyScreen", true))
            {
                // The prefix is stripped to get the dictionary key, e.g. "SurveyScreen_Q1" looks
                // up "Q1"; a key not in SurveyScreens leaves path empty and ends in 404.
                string key = id.Replace("SurveyScreen_", "");
                if (ConfigManager.SurveyScreens.ContainsKey(key)) path = ConfigManager.SurveyScreens[key];
            }

            if (!File.Exists(path)) return HttpStatusCode.NotFound;

            string contentType = "application/octet-stream";

			if (ImagingTools.IsImage(path) || ImagingTools.IsGif(path)) contentType = "image/" + Path.GetExtension(path).Remove(0, 1).ToLower();
			else if (ImagingTools.IsVideo(path)) contentType = "video/" + Path.GetExtension(path).Remove(0, 1).ToLower();

            MemoryStream stream = null;

            FileHelper.LockFile(path, () => {
                stream = new MemoryStream(File.ReadAllBytes(path));
            });

            return this.Response.FromStream(stream, contentType);
		}

        /// <summary>
        /// Uploads an event file to a sharing backend and returns {"url": ...}; outside
        /// EventCloudServer mode it throws ApiException instead of returning a status code.
        /// </summary>
        private Response Get_FileUrl(string id, string service)
        {
			if (ConfigManager.AppMode != AppModes.EventCloudServer) throw new ApiException("This call is available only in EC mode.");
			// Lowercasing makes the exact comparisons below case-insensitive; a null or empty
			// service skips this and falls to the AWS branch.
			if (!string.IsNullOrEmpty(service)) service = service.ToLower();

			var fileInfo = ConfigManager.EventStatus.GetFile(id);
			if (fileInfo == null) return HttpStatusCode.NotFound;

			// EventPath is checked before IPadCache here, the reverse of Get_File.
			string path = Path.Combine(ImageHelper.EventPath, fileInfo.Name);
			if (!File.Exists(path))
			{
				path = Path.Combine(ImageHelper.IPadCache, fileInfo.Name);
				if (!File.Exists(path))
				{
					return HttpStatusCode.NotFound;
				}
			}

            string url = string.Empty;

            // && binds tighter than ||, so this reads (facebook and micrositeUpload) or wechat;
            // e.g. service "facebook" with micrositeUpload false goes to AWS.
            if (string.Equals(service, "facebook") && ConfigManager.facebookUserManager.micrositeUpload || string.Equals(service, "wechat"))
            {
				// Photos are registered with EventStart only while videos also pass EventDate; a
				// file that is neither leaves url empty and the response carries "url": "".
				if (ImageHelper.IsImage(path) || ImageHelper.IsGif(path)) url = EventCloudHelper.AddPhoto(ConfigManager.SelectedEvent, ConfigManager.EventStart, Path.GetFileName(path), path);
				else if (ImageHelper.IsVideo(path)) url = EventCloudHelper.AddVideo(ConfigManager.SelectedEvent, ConfigManager.EventDate, ConfigManager.EventStart, path);
			}
            else
			{
                url = AWSManager.UploadEventFile(path, ConfigManager.SelectedEvent, ConfigManager.EventDate, ConfigManager.EventStart);
			}

			JObject json = new JObject(new JProperty("url", url));

			return CreateJsonResponse(json);
		}

        /// <summary>
        /// Collects all client-facing settings into one object, grouped per feature under fixed key
        /// names that clients read directly.
        /// </summary>
        private Response Get_Settings()
        {
            var json = new JObject(
				new JProperty("name", ConfigManager.EventName),
				new JProperty("app_mode", ConfigManager.AppMode == AppModes.EventCloudServer ? "EventCloud" : "Classic"),
				new JProperty("orientation", "Landscape"),
				new JProperty("survey_enabled", SurveyManager.Instance.Enabled),
				new JProperty("event_id", ConfigManager.SelectedEvent),
				new JProperty("is_published", ConfigManager.EventPublished),
				new JProperty("tracking", Track.Enabled)
            );

            json.Add("disclaimer", new JObject(
				new JProperty("enabled", ConfigManager.DisclaimerEnabled),
				new JProperty("title", ConfigManager.DisclaimerTitle),
				new JProperty("text", ConfigManager.Disclaimer),
				new JProperty("user_must_agree", ConfigManager.DisclaimerUserMustAgree),
				new JProperty("agree_button_text", ConfigManager.DisclaimerAgreeButtonText),
				new JProperty("disagree_button_text", ConfigManager.DisclaimerDisagreeButtonText),
				new JProperty("disagree_error", ConfigManager.DisclaimerUserMustAgreeError)
            ));

			json.Add("customization", new JObject(
				new JProperty("custom_app_title", ConfigManager.CustomAppTitle),
				new JProperty("primary_color", !string.IsNullOrEmpty(ConfigManager.CustomColorPrimary) ? ConfigManager.CustomColorPrimary : "#00ABF8"),
				new JProperty("secondary_color",  !string.IsNullOrEmpty(ConfigManager.CustomColorSecondary) ? ConfigManager.CustomColorSecondary : "#182830"),
				new JProperty("tertiary_color", !string.IsNullOrEmpty(ConfigManager.CustomColorTertiary) ? ConfigManager.CustomColorTertiary : "#273742"),
				new JProperty("text_color", !string.IsNullOrEmpty(ConfigManager.CustomColorText) ? ConfigManager.CustomColorText : "#FFFFFF"),
				new JProperty("thank_you_screen", !string.IsNullOrEmpty(ConfigManager.CustomThankYouScreen)),
				new JProperty("idle_screen", !string.IsNullOrEmpty(ConfigManager.CustomIdleScreen)),
				new JProperty("background", !string.IsNullOrEmpty(ConfigManager.ModeManager.IpadBackgroundImage)),
				new JProperty("sharing_screen", !string.IsNullOrEmpty(ConfigManager.ModeManager.SharingScreenBackground))
            ));

			json.Add("facebook_sharing", new JObject(
				new JProperty("enabled", ConfigManager.facebookUserManager.postsEnabled),
				new JProperty("app_id", ConfigManager.facebookUserManager.fbAppID),
				new JProperty("message", ConfigManager.facebookUserManager.wallMessage),
				new JProperty("message_editable", !ConfigManager.facebookUserManager.disableUserWallMessage),
				new JProperty("like_gate", ConfigManager.facebookUserManager.likePage),
				new JProperty("like_mode", ConfigManager.facebookUserManager.likeOption),
				new JProperty("like_webpage", ConfigManager.facebookUserManager.pageURL),
				new JProperty("like_message", ConfigManager.facebookUserManager.askMessage))
            );

			json.Add("twitter_sharing", new JObject(
				new JProperty("enabled", ConfigManager.twitterManager.postsEnabled),
				new JProperty("app_key", ConfigManager.twitterManager.consumerKey),
				new JProperty("app_secret", ConfigManager.twitterManager.secret),
				new JProperty("message", ConfigManager.twitterManager.wallMessage),
				new JProperty("message_editable", !ConfigManager.twitterManager.disableUserWallMessage),
				new JProperty("redirect_url", ConfigManager.twitterManager.RedirectUrl)
            ));

			json.Add("linkedin_sharing", new JObject(
				new JProperty("enabled", ConfigManager.LinkedInSettings.Enabled),
				new JProperty("app_key", ConfigManager.LinkedInSettings.ApiKey),
				new JProperty("app_secret", ConfigManager.LinkedInSettings.SecretKey),
				new JProperty("redirect_url", ConfigManager.LinkedInSettings.RedirectUrl),
				new JProperty("message", ConfigManager.LinkedInSettings.WallMessage),
				new JProperty("message_editable", ConfigManager.LinkedInSettings.AllowUserMessage)
            ));

			json.Add("print", new JObject(
				new JProperty("enabled", ConfigManager.printManager.printEnabled),
				new JProperty("single_print_only", ConfigManager.printManager.singlePrintOnly),
				new JProperty("data_capture_enabled", ConfigManager.printManager.DataCaptureEnabled),
				new JProperty("data_capture_mode", ConfigManager.printManager.DataCaptureMode.ToString()),
				new JProperty("max_prints", ConfigManager.printManager.MaxPrints),
				new JProperty("printing_strips",ConfigManager.CreatePrintable4x6)
            ));

			json.Add("email_sharing", new JObject(
				new JProperty("enabled", ConfigManager.emailManager.emailEnabled),
				new JProperty("ask_name", ConfigManager.emailManager.EmailAskName)
            ));

			json.Add("mms_sharing", new JObject(
				new JProperty("enabled", ConfigManager.MmsEnabled),
				new JProperty("country_default", ConfigManager.MmsCountryDefault)
            ));

			json.Add("instagram_sharing", new JObject(
				new JProperty("enabled", ConfigManager.InstagramManager.InstagramEnabled),
				new JProperty("message_editable", ConfigManager.InstagramManager.AllowUserMessage),
				new JProperty("message", ConfigManager.InstagramManager.WallMessage)
            ));

            // WeChat and Weibo sections are constant, with enabled sent as the string "false"
            // rather than a JSON boolean.
            json.Add("wechat_sharing", new JObject(
                new JProperty("enabled", "false")
                ));

            json.Add("weibo_sharing", new JObject(
                new JProperty("enabled", "false"),
                new JProperty("app_key", ""),
                new JProperty("app_secret", ""),
                new JProperty("redirect_url", ""),
                new JProperty("message", ""),
                new JProperty("message_editable", "")
            ));

            // Takes the first Instagram or Twitter image-source entry in list order; only that one
            // produces an overlay, and the key is omitted when neither type is present.
            var overlaySettings = ConfigManager.ImageSourceSettings.FirstOrDefault(i => (i is InstagramImageSourceSettings || i is TwitterImageSourceSettings));
			if (overlaySettings != null)
			{
				if (overlaySettings is InstagramImageSourceSettings)
				{
					var settings = ((InstagramImageSourceSettings)overlaySettings).Layout;
					// Both branches emit the same shape: the canvas size plus the placed image's
					// rectangle, rotation and border width.
					json.Add("overlay", new JObject(
						new JProperty("width", settings.Width),
						new JProperty("height", settings.Height),
						new JProperty("image", new JObject(
							new JProperty("left", settings.Image.Left),
							new JProperty("top", settings.Image.Top),
							new JProperty("width", settings.Image.Width),
							new JProperty("height", settings.Image.Height),
							new JProperty("rotation", settings.Image.Rotation),
							new JProperty("border_width", settings.Image.BorderWidth)
                            ))
                        ));
				}
				else if (overlaySettings is TwitterImageSourceSettings)
				{
					var settings = ((TwitterImageSourceSettings)overlaySettings).Layout;
					json.Add("overlay", new JObject(
						new JProperty("width", settings.Width),
						new JProperty("height", settings.Height),
						new JProperty("image", new JObject(
							new JProperty("left", settings.Image.Left),
							new JProperty("top", settings.Image.Top),
							new JProperty("width", settings.Image.Width),
							new JProperty("height", settings.Image.Height),
							new JProperty("rotation", settings.Image.Rotation),
							new JProperty("border_width", settings.Image.BorderWidth)
                            ))
                        ));
				}
			}

            return CreateJsonResponse(json);
        }








		/// <summary>
		/// Culture-invariant string comparison; with three arguments calls resolve here rather than
		/// to object.Equals.
		/// </summary>
		private bool Equals(string a, string b, bool ignoreCase = true)
		{
			return string.Equals(a, b, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);
		}

		/// <summary>
		/// a must be non-null because it is the instance the call runs on; the caller passes the
		/// route id.
		/// </summary>
		private bool StartsWith(string a, string b, bool ignoreCase = true)
		{
			return a.StartsWith(b, ignoreCase ? StringComparison.InvariantCultureIgnoreCase : StringComparison.InvariantCulture);
		}


		/// <summary>
		/// Binding targets: property names match the incoming field names, so renaming a property
		/// changes the API.
		/// </summary>
		private class Request_Get_Files
		{
			public string From_id { get; set; }
			/// <summary>
			/// Defaults to true so a request without this field still prefers GIFs.
			/// </summary>
			public bool Preffer_Gif { get; set; } = true;
		}

		private class Request_Get_File
		{
			/// <summary>
			/// Kept as a string; Get_File checks it against "1".
			/// </summary>
			public string NoOverlay { get; set; }
		}

		private class Request_Get_File_Url
		{
			public string Service { get; set; }
		}

		private class Request_Get_CustomFiles
		{
			public string Lang { get; set; }
		}
	}
}
