/*
 * Posts media to Instagram through its web endpoints, using one HttpClient whose cookie container
 * holds the session. SignIn runs once per manager: it fetches the start page so the server can set
 * a csrftoken cookie, then posts the login form. Each upload sends raw bytes to an rupload
 * endpoint, named after a millisecond upload id. It then posts a configure form with the same id
 * and the caption. A video sends two parts under one id, the video and a cover, before configure.
 * Every request goes through Send, which adds the CSRF token and turns a failed status or a JSON
 * status other than "ok" into an exception.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking.FFMPEG;
using ValsaVik.SocialNetworking.Properties;

namespace ValsaVik.SocialNetworking.Instagram
{
    /// <summary>
    /// Posts photos and videos to an Instagram account through Instagram's web pages, signed in
    /// with the user name and password on the first upload. In test mode
    /// (TestModeOverrides.SkipSharing) nothing is sent.
    /// </summary>
    public class InstagramManager
    {
        private string username;
        private string password;
        /// <summary>
        /// The handler built in the constructor shares this container, so cookies set by any
        /// response go out on later requests, and Send can read them.
        /// </summary>
        private CookieContainer cookies = new CookieContainer();
        private HttpClient client;
        /// <summary>
        /// Set only after an answer with authenticated true, so a failed sign-in is tried again on
        /// the next upload.
        /// </summary>
        private bool signedIn = false;

        public InstagramManager(string username, string password)
        {
            this.username = username;
            this.password = password;
            // Relative request paths resolve against this base address. The ten-minute timeout
            // applies to every request, including the single-part raw video upload.
            client = new HttpClient(new HttpClientHandler() { CookieContainer = cookies }) { BaseAddress = new Uri(Settings.Default.InstagramUrl), Timeout = TimeSpan.FromMinutes(10) };
            client.DefaultRequestHeaders.Add("X-Requested-With", "XMLHttpRequest");
            client.DefaultRequestHeaders.Referrer = client.BaseAddress;
        }

        /// <summary>
        /// Posts the image, sent as a JPEG, with the message as caption.
        /// </summary>
        public void UploadPhoto(string message, string file)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            SignIn();
            // The width and height sent in the upload parameters are read from the same prepared
            // image whose bytes are uploaded.
            using (var jpeg = ImagingTools.PrepareImageForUpload(file, 90))
            using (var image = Image.FromStream(jpeg))
            {
                // The same id names the part and is passed to configure. For example, an id of 123
                // gives the entity name fb_uploader_123.
                var uploadId = NewUploadId();
                UploadPart("rupload_igphoto", uploadId, jpeg.ToArray(), new JObject(
                    new JProperty("media_type", 1), new JProperty("upload_id", uploadId),
                    new JProperty("upload_media_width", image.Width), new JProperty("upload_media_height", image.Height)));
                // Configure names the media only by upload id, so it must come after the part
                // upload.
                Configure("create/configure/", uploadId, message);
            }
        }

        /// <summary>
        /// Posts the video with a cover from its first frame and the message as caption.
        /// </summary>
        public void UploadVideo(string message, string file)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            SignIn();
            // The rupload parameters are filled from this info. The duration goes in whole
            // milliseconds, so 12.5 s is sent as 12500.
            var info = FFMPEGHelper.GetVideoInfo(file);
            var uploadId = NewUploadId();
            // The whole video is read into memory and sent as one part.
            UploadPart("rupload_igvideo", uploadId, File.ReadAllBytes(file), new JObject(
                new JProperty("media_type", 2), new JProperty("upload_id", uploadId),
                new JProperty("upload_media_duration_ms", (long)info.Duration.TotalMilliseconds),
                new JProperty("upload_media_width", info.Width), new JProperty("upload_media_height", info.Height)));
            // The cover is frame 0, sent as a photo part with media_type 2 under the video's
            // upload id, which ties the two together.
            UploadPart("rupload_igphoto", uploadId, FFMPEGHelper.GetVideoImage(file, 0), new JObject(
                new JProperty("media_type", 2), new JProperty("upload_id", uploadId),
                new JProperty("upload_media_width", info.Width), new JProperty("upload_media_height", info.Height)));
            Configure("create/configure/?video=1", uploadId, message);
        }

        /// <summary>
        /// Instagram takes no GIFs, so the GIF is posted as a video playing it three times.
        /// </summary>
        public void UploadGif(string message, string file)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            // The converted MP4 lives in this working folder, which the finally block deletes
            // whether the conversion or the upload throws.
            var folder = FFMPEGHelper.GetWorkingFolder();
            try
            {
                // The MP4 keeps the GIF's base name, so party.gif becomes party.mp4.
                var video = Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + ".mp4");
                FFMPEGHelper.GifToMp4(file, video, null, 3);
                // UploadVideo signs in and checks test mode itself, so neither step is repeated
                // here.
                UploadVideo(message, video);
            }
            finally
            {
                FFMPEGHelper.DeleteWorkingFolder(folder);
            }
        }

        /// <summary>
        /// Reads the CSRF cookie from the start page, then signs in; refused credentials throw.
        /// </summary>
        private void SignIn()
        {
            if (signedIn)
                return;

            // The page's answer is not used; the request is made for the cookies it sets. Send
            // still throws if this request fails.
            Send(new HttpRequestMessage(HttpMethod.Get, ""));
            // The current Unix time in seconds goes into enc_password, in the fixed prefixed
            // format, next to the password.
            var time = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var result = Send(new HttpRequestMessage(HttpMethod.Post, "accounts/login/ajax/")
            {
                Content = new FormUrlEncodedContent(new Dictionary<string, string>()
                {
                    { "username", username },
                    { "enc_password", string.Format("#PWD_INSTAGRAM_BROWSER:0:{0}:{1}", time, password) },
                    { "queryParams", "{}" },
                    { "optIntoOneTap", "false" }
                })
            });

            // A missing authenticated field counts as failure. Instagram's message goes into the
            // exception, or a default text when there is none.
            if ((bool?)result["authenticated"] != true)
                throw new Exception(string.Format("Signing in to Instagram as {0} has failed: {1}", username, (string)result["message"] ?? "wrong user name or password"));
            signedIn = true;
        }

        private void UploadPart(string kind, string uploadId, byte[] data, JObject parameters)
        {
            var name = "fb_uploader_" + uploadId;
            var request = new HttpRequestMessage(HttpMethod.Post, kind + "/" + name) { Content = new ByteArrayContent(data) };
            request.Content.Headers.ContentType = new MediaTypeHeaderValue("application/octet-stream");
            // The parameters travel as compact single-line JSON in a header, not in the body.
            request.Headers.Add("X-Instagram-Rupload-Params", parameters.ToString(Formatting.None));
            request.Headers.Add("X-Entity-Name", name);
            // Offset is always 0 and the length is the whole array, so each part is sent in one
            // request from its first byte.
            request.Headers.Add("X-Entity-Length", data.Length.ToString());
            request.Headers.Add("Offset", "0");
            Send(request);
        }

        private void Configure(string path, string uploadId, string caption)
        {
            // A null caption is sent as an empty string.
            Send(new HttpRequestMessage(HttpMethod.Post, path)
            {
                Content = new FormUrlEncodedContent(new Dictionary<string, string>()
                {
                    { "upload_id", uploadId },
                    { "caption", caption ?? string.Empty }
                })
            });
        }

        /// <summary>
        /// Sends with the current CSRF token. A failed request, or an answer whose status is not
        /// "ok", throws with Instagram's message.
        /// </summary>
        private JObject Send(HttpRequestMessage request)
        {
            // The token is looked up again on every call because any response may replace the
            // cookie. Before the first response there is none, and the header is left out.
            var csrf = cookies.GetCookies(client.BaseAddress).Cast<Cookie>().FirstOrDefault(c => c.Name == "csrftoken");
            if (csrf != null)
                request.Headers.Add("X-CSRFToken", csrf.Value);

            // Blocks on .Result, so every public method runs synchronously.
            using (var response = client.SendAsync(request).Result)
            {
                var body = response.Content.ReadAsStringAsync().Result;
                JObject json = null;
                try
                {
                    // A body that is not a JSON object, such as an HTML page, leaves json null.
                    // Then only the status code decides, and a success returns an empty JObject.
                    json = JObject.Parse(body);
                }
                catch (JsonReaderException)
                {
                }

                // Worked cases: a 200 answer with {"status":"fail","message":"x"} throws with x. A
                // 200 answer with no status field passes. A 404 with an HTML body throws with the
                // raw body.
                if (!response.IsSuccessStatusCode || (json != null && json["status"] != null && (string)json["status"] != "ok"))
                    throw new Exception(string.Format("Instagram request {0} has failed: {1} ({2})", request.RequestUri, (string)json?["message"] ?? body, response.ReasonPhrase));

                return json ?? new JObject();
            }
        }

        private static string NewUploadId()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
        }
    }
}
