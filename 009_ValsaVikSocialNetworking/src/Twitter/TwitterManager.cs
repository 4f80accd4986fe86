/*
 * Posts to one Twitter account through RestSharp; Execute builds and OAuth 1.0a-signs every
 * request with the four keys given to the constructor. Text goes through Post to
 * statuses/update.json. An image or GIF is first sent to the upload host, and the returned media
 * id string goes with that status. A video is not sent to Twitter: AWSManager stores it with a
 * thumbnail and a player page, and the tweet carries the page link. The User property reads the
 * signed-in account and splits its name and location into parts.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.SocialNetworking.Bitly;
using ValsaVik.SocialNetworking.FFMPEG;
using ValsaVik.SocialNetworking.Properties;

namespace ValsaVik.SocialNetworking.Twitter
{
    /// <summary>
    /// Posts to Twitter as one user, signing each request with OAuth 1.0a. In test mode
    /// (TestModeOverrides.SkipSharing) nothing is sent.
    /// </summary>
    public class TwitterManager
    {
        private string consumerKey;
        private string consumerSecret;
        private string token;
        private string tokenSecret;
        private string user;
        /// <summary>
        /// May be null, and then video links are posted unshortened.
        /// </summary>
        private IUrlHandler urlHandler;

        public TwitterManager(string consumerKey, string consumerSecret, string token, string tokenSecret, string user, IUrlHandler urlHandler)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
            this.token = token;
            this.tokenSecret = tokenSecret;
            this.user = user;
            this.urlHandler = urlHandler;
        }

        /// <summary>
        /// The signed-in user's names, e-mail, location ("City, State") and follower count. In test
        /// mode only the screen name given to the constructor is set.
        /// </summary>
        public UserData User
        {
            get
            {
                // Starting from the constructor's screen name gives test mode a value; a live
                // answer overwrites it.
                var userData = new TwitterUserData() { ScreenName = user };
                if (!TestModeOverrides.SkipSharing)
                {
                    var request = new RestRequest("account/verify_credentials.json", Method.GET);
                    request.AddParameter("include_email", "true");
                    var json = Execute(Settings.Default.TwitterApiUrl, request);

                    userData.ScreenName = (string)json["screen_name"];
                    // A missing field casts to null, so Email stays null when the answer has no
                    // e-mail.
                    userData.Email = (string)json["email"];
                    // A missing follower count becomes 0.
                    userData.SocialReach = (int?)json["followers_count"] ?? 0;

                    // Splits at the first space only, so "Ana Maria Lopez" gives FirstName "Ana"
                    // and LastName "Maria Lopez". One word leaves LastName null, and an empty name
                    // leaves both null.
                    var names = ((string)json["name"] ?? string.Empty).Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    userData.FirstName = names.FirstOrDefault();
                    userData.LastName = names.Skip(1).FirstOrDefault();

                    // Comma split with trimming: "Austin, TX" gives City "Austin" and State "TX".
                    // A third part and any after it are dropped.
                    var location = ((string)json["location"] ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    userData.City = location.FirstOrDefault()?.Trim();
                    userData.State = location.Skip(1).FirstOrDefault()?.Trim();
                }
                return userData;
            }
        }

        public void PostMessage(string message)
        {
            Post(message, null);
        }

        /// <summary>
        /// Uploads the image or GIF and posts it with the message.
        /// </summary>
        public void UploadImage(string message, string file)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            var request = new RestRequest("media/upload.json", Method.POST);
            // The whole file is read into memory and sent as the multipart field "media" under its
            // file name.
            request.AddFile("media", File.ReadAllBytes(file), Path.GetFileName(file));
            // Uploads use their own base URL setting. The answer's media_id_string is then
            // attached to the status.
            var media = Execute(Settings.Default.TwitterUploadUrl, request);

            Post(message, (string)media["media_id_string"]);
        }

        /// <summary>
        /// The video and its thumbnail go to event storage with a player page, and the message is
        /// posted with the page's link, shortened when a URL handler is set.
        /// </summary>
        public void UploadVideo(string message, string file, string eventID, DateTime eventDate, DateTime eventStart)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            var videoUrl = AWSManager.UploadEventFile(file, eventID, eventDate, eventStart);
            // The thumbnail is stored as NAME_thumb.jpg next to the video, and the player page
            // links both.
            var thumbnailUrl = AWSManager.UploadEventFile(FFMPEGHelper.GetVideoImage(file, 1024), eventID, eventDate, eventStart, Path.GetFileNameWithoutExtension(file) + "_thumb.jpg");
            var pageUrl = AWSManager.CreateVideoPage(file, eventID, eventDate, eventStart, videoUrl, thumbnailUrl, message);

            if (urlHandler != null)
                pageUrl = urlHandler.Shorten(pageUrl);

            // Trim drops the leading space when the message is null or empty, so only the link is
            // posted.
            PostMessage(string.Format("{0} {1}", message, pageUrl).Trim());
        }

        private void Post(string message, string mediaId)
        {
            if (TestModeOverrides.SkipSharing)
                return;

            var request = new RestRequest("statuses/update.json", Method.POST);
            request.AddParameter("status", message);
            // With no media id, the status is text only.
            if (!string.IsNullOrEmpty(mediaId))
                request.AddParameter("media_ids", mediaId);
            Execute(Settings.Default.TwitterApiUrl, request);
        }

        /// <summary>
        /// A failed request throws with Twitter's first error message.
        /// </summary>
        private JObject Execute(string baseUrl, RestRequest request)
        {
            // A new client is made for every call, each signed with the same four keys.
            var client = new RestClient(baseUrl)
            {
                Authenticator = OAuth1Authenticator.ForProtectedResource(consumerKey, consumerSecret, token, tokenSecret)
            };
            request.Timeout = 10 * 60 * 1000;

            IRestResponse response = client.Execute(request);
            JObject json = null;
            try
            {
                // Any parse failure, such as an empty body or a JSON array, leaves json null.
                json = JObject.Parse(response.Content);
            }
            catch (Exception)
            {
            }

            // A successful status with a body that is not an object also throws. The message is
            // taken from errors[0].message, then the transport error, then the raw body.
            if (!response.IsSuccessful || json == null)
                throw new Exception(string.Format("Twitter request has failed: {0} ({1})",
                    (string)json?.SelectToken("errors[0].message") ?? response.ErrorMessage ?? response.Content, response.StatusDescription));

            return json;
        }
    }
}
