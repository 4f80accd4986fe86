using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.SocialNetworking.EventCloud;
using ValsaVik.SocialNetworking.FFMPEG;
using ValsaVik.SocialNetworking.Properties;

namespace ValsaVik.SocialNetworking.LinkedIn
{
    /// <summary>
    /// Shares links on the member's LinkedIn feed with an OAuth 2 access token. In test mode
    /// (TestModeOverrides.SkipSharing) nothing is sent.
    /// </summary>
    public class LinkedInManager
    {
        private string apiKey;
        private string secretKey;
        private string accessToken;

        public LinkedInManager(string apiKey, string secretKey, string accessToken)
        {
            this.apiKey = apiKey;
            this.secretKey = secretKey;
            this.accessToken = accessToken;
        }

        /// <summary>
        /// Shares the URL as an article titled with the event name, with its thumbnail when it
        /// has one, and the message as the comment.
        /// </summary>
        public void Post(string message, string eventName, MediaUrl url)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            var me = Execute(new RestRequest("me", Method.GET));

            var media = new JObject(
                new JProperty("status", "READY"),
                new JProperty("originalUrl", url.Url),
                new JProperty("title", new JObject(new JProperty("text", eventName ?? string.Empty))));
            if (!string.IsNullOrEmpty(url.ThumbnailUrl))
                media.Add("thumbnails", new JArray(new JObject(new JProperty("url", url.ThumbnailUrl))));

            var post = new JObject(
                new JProperty("author", "urn:li:person:" + (string)me["id"]),
                new JProperty("lifecycleState", "PUBLISHED"),
                new JProperty("specificContent", new JObject(
                    new JProperty("com.linkedin.ugc.ShareContent", new JObject(
                        new JProperty("shareCommentary", new JObject(new JProperty("text", message ?? string.Empty))),
                        new JProperty("shareMediaCategory", "ARTICLE"),
                        new JProperty("media", new JArray(media)))))),
                new JProperty("visibility", new JObject(
                    new JProperty("com.linkedin.ugc.MemberNetworkVisibility", "PUBLIC"))));

            var request = new RestRequest("ugcPosts", Method.POST);
            request.AddParameter("application/json", post.ToString(Formatting.None), ParameterType.RequestBody);
            Execute(request);
        }

        /// <summary>
        /// Puts the file in event storage and shares its link: an image is its own thumbnail, a
        /// GIF gets its first frame, and a video gets a player page and its middle frame.
        /// </summary>
        public void Post(string message, string eventName, string file, string eventID, DateTime eventDate, DateTime eventStart)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            var url = new MediaUrl() { Url = AWSManager.UploadEventFile(file, eventID, eventDate, eventStart) };
            var thumbName = System.IO.Path.GetFileNameWithoutExtension(file) + "_thumb.jpg";

            if (ImagingTools.IsImage(file))
                url.ThumbnailUrl = url.Url;
            else if (ImagingTools.IsGif(file))
                url.ThumbnailUrl = AWSManager.UploadEventFile(FFMPEGHelper.GetVideoImage(file, 0, 1200), eventID, eventDate, eventStart, thumbName);
            else if (ImagingTools.IsVideo(file))
            {
                url.ThumbnailUrl = AWSManager.UploadEventFile(FFMPEGHelper.GetVideoImage(file, 1200), eventID, eventDate, eventStart, thumbName);
                url.Url = AWSManager.CreateVideoPage(file, eventID, eventDate, eventStart, url.Url, url.ThumbnailUrl, message);
            }

            Post(message, eventName, url);
        }

        /// <summary>
        /// A failed request throws with LinkedIn's message.
        /// </summary>
        private JObject Execute(RestRequest request)
        {
            var client = new RestClient(Settings.Default.LinkedInApiUrl);
            request.AddHeader("Authorization", "Bearer " + accessToken);
            request.AddHeader("X-Restli-Protocol-Version", "2.0.0");
            request.Timeout = 2 * 60 * 1000;

            IRestResponse response = client.Execute(request);
            if (!response.IsSuccessful)
                throw new Exception(string.Format("LinkedIn request has failed: {0} ({1})", response.Content, response.ErrorMessage ?? response.StatusDescription));

            return string.IsNullOrWhiteSpace(response.Content) ? new JObject() : JObject.Parse(response.Content);
        }
    }
}
