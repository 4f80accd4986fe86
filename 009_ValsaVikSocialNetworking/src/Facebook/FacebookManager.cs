using ValsaVik.SocialNetworking.AmazonWebServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Facebook;
using ValsaVik.SocialNetworking.FFMPEG;
using System.Dynamic;

namespace ValsaVik.SocialNetworking.Facebook
{
    /// <summary>
    /// Facebook manager
    /// </summary>
    public class FacebookManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="oAuth">Facebook OAuth result</param>
        public FacebookManager(FacebookOAuthResult oAuth)
            : this(oAuth.AccessToken)
        {
        }

        /// <summary>
        /// Facebook client
        /// </summary>
        FacebookClient fb = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="accessToken">Access token</param>
        public FacebookManager(string accessToken)
        {
            // Every Facebook client goes to the Graph API address from the settings.
            FacebookClient.DefaultGraphUrl = Properties.Settings.Default.FacebookGraphUrl;
            fb = new FacebookClient(accessToken);
        }

        /// <summary>
        /// Post message to wall
        /// </summary>
        /// <param name="text">Text</param>
        /// <param name="videoUrl">URL of the video</param>
        public void PostMessage(string text, string videoUrl)
        {
            if (!TestModeOverrides.SkipSharing)
            {
                fb.Post("/me/feed", new { message = text, link = videoUrl });
            }
        }

        /// <summary>
        /// Upload image
        /// </summary>
        /// <param name="albumName">Album name, null = upload to the profile</param>
        /// <param name="imageMessage">The user described image (caption), The message can not be an empty string</param>
        /// <param name="path">Image path</param>
        public void UploadImage(string albumName, string imageMessage, string path)
        {
            if (!TestModeOverrides.SkipSharing)
            {
                using (FileStream filestream = new FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    InternalUploadImage(fb, "me", albumName, imageMessage, System.IO.Path.GetFileName(path), filestream);
                }
            }
        }

        /// <summary>
        /// Upload image
        /// </summary>
        /// <param name="albumName">Album name, null = upload to the profile</param>
        /// <param name="imageMessage">The user described image (caption), The message can not be an empty string</param>
        /// <param name="fileName">Image file name</param>
        /// <param name="image">Image stream</param>
        public void UploadImage(string albumName, string imageMessage, string fileName, Stream image)
        {
            if (!TestModeOverrides.SkipSharing)
            {
                InternalUploadImage(fb, "me", albumName, imageMessage, fileName, image);
            }
        }

        /// <summary>
        /// Upload image
        /// </summary>
        /// <param name="fanpage">Fanpage to post to</param>
        /// <param name="albumName">Album name, null = upload to the profile</param>
        /// <param name="imageMessage">The user described image (caption), The message can not be an empty string</param>
        /// <param name="fileName">Image file name</param>
        /// <param name="image">Image stream</param>
        public void UploadImage(string fanpage, string albumName, string imageMessage, string fileName, Stream image)
        {
            if (!TestModeOverrides.SkipSharing)
            {
                // Single throws when no managed page has this exact name, or when more than one
                // does, so the fan page name must match one page exactly.
                FacebookPage page = GetPages().Single(p => p.PageName == fanpage);
                // Page uploads use a client built from the page's own token rather than the
                // user's, so the photo is posted as the page.
                InternalUploadImage(new FacebookClient(page.PageAuthToken), page.PageId, albumName, imageMessage, fileName, image);
            }
        }

        /// <summary>
        /// Upload image internal
        /// </summary>
        /// <param name="fbClient">Facebook client</param>
        /// <param name="id">Facebook page id</param>
        /// <param name="albumName">Album name</param>
        /// <param name="imageMessage">Image message</param>
        /// <param name="fileName">Image file name</param>
        /// <param name="image">Image stream</param>
        private void InternalUploadImage(FacebookClient fbClient, string id, string albumName, string imageMessage, string fileName, Stream image)
        {
            string albumId = string.Empty;

            if (!string.IsNullOrWhiteSpace(albumName))
            {
                // get all albums to check the if the target album exists
                JsonObject result = fbClient.Get(string.Format("{0}/albums", id)) as JsonObject;
                dynamic album = null;

                object data;
                // Only the first page of albums returned by the call is searched, so an album
                // outside it is not found and a new one with the same name is created.
                if (result.TryGetValue("data", out data))
                {
                    JsonArray albums = data as JsonArray;
                    foreach (JsonObject obj in albums)
                    {
                        // The match is exact and case-sensitive on the album name; when several
                        // albums share the name, the last one in the returned list wins.
                        if (Equals(obj["name"], albumName))
                        {
                            album = obj;
                        }
                    }
                }

                if (album == null)
                {
                    // create it
                    dynamic parameters = new ExpandoObject();
                    parameters.name = albumName;
                    // A newly created album is used straight away through the "id" in the reply
                    // from this call.
                    album = fbClient.Post(string.Format("/{0}/albums", id), parameters) as JsonObject;
                }

                // Both branches yield a photos edge, for example "12345/photos" for an album whose
                // id is 12345, so the upload below posts the same way.
                albumId = string.Format("{0}/photos", album["id"]);
            }
            else
            {
                // upload directly to profile with sharable link
                albumId = string.Format("{0}/photos", id);
            }

            // The content type comes from the file extension, so "Party.JPG" becomes "image/jpg";
            // a name with no extension gives just "image/".
            FacebookMediaStream fbFileContent = new FacebookMediaStream { ContentType = "image/" + System.IO.Path.GetExtension(fileName).Replace(".", "").ToLower(), FileName = fileName };

            // Now we must read the file into the stream
            using (var fileContent = fbFileContent)
            {
                fileContent.SetValue(image);

                // no_story is set so the upload does not also make a feed story of its own.
                fbClient.Post(albumId, new { image = fileContent, message = imageMessage, no_story = true });
            }

        }

		/// <summary>
		/// Posts a local video file to the user's own videos with a description; it does nothing
		/// when sharing is skipped.
		/// </summary>
		public void UploadVideo(string videoMessage, string path)
		{
			if (!TestModeOverrides.SkipSharing)
			{
				// The file stays open until the post returns, because the media stream reads from
				// it during the upload.
				using (FileStream filestream = new FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
				{
					// As with images, the content type is "video/" plus the lower-cased extension,
					// for example "clip.MP4" becomes "video/mp4".
					FacebookMediaStream fbFileContent = new FacebookMediaStream { ContentType = "video/" + System.IO.Path.GetExtension(path).Replace(".","").ToLower(), FileName = System.IO.Path.GetFileName(path) };

					using (var fileContent = fbFileContent)
					{
						fileContent.SetValue(filestream);

						fb.Post("me/videos", new { video = fileContent, description = videoMessage });
					}
				}
			}
		}

        /// <summary>
        /// Upload animated gif
        /// </summary>
        /// <param name="message">Message to post</param>
        /// <param name="path">File path</param>
        public void UploadGif(string message, string path, string eventId, DateTime eventDate, DateTime eventStart, bool shareAsLink = false)
        {
            // As a link, the GIF is uploaded to event storage and its URL is posted to the feed;
            // otherwise it is converted to an MP4 and posted as a video.
            if (shareAsLink)
            {
                string gifUrl = AWSManager.UploadEventFile(path, eventId, eventDate, eventStart);
                this.PostMessage(message, gifUrl);
            }
            else
            {
                // convert to video so we can share
                string workingFolder = FFMPEGHelper.GetWorkingFolder();
                // The MP4 keeps the GIF's base name, for example "party.gif" becomes "party.mp4"
                // in the working folder.
                string fileName = Path.Combine(workingFolder, Path.GetFileNameWithoutExtension(path) + ".mp4");
                try
                {
                    FFMPEGHelper.GifToMp4(path, fileName, 10, 1);
                    this.UploadVideo(message, fileName);
                }
                finally
                {
                    // The working folder is removed even when the conversion or upload throws, so
                    // no converted files are left behind.
                    FFMPEGHelper.DeleteWorkingFolder(workingFolder);
                }
            }
        }

        /// <summary>
        /// Check if a webpage is already liked
        /// </summary>
        /// <param name="webpage">The webpage url of the Facebook page</param>
        public bool PageAlreadyLiked(string webpage)
        {
            bool isLiked = false;

            JsonObject result = fb.Get("me/og.likes", new { website = webpage }) as JsonObject;

            object data;
            if (result.TryGetValue("data", out data))
            {
                // if non-empty then it's liked
                JsonArray albums = data as JsonArray;
                // Any entry at all counts as liked; the entries themselves are not inspected.
                if (albums.Count > 0)
                {
                    isLiked = true;
                }
            }

            return isLiked;
        }

        /// <summary>
        /// Like a page
        /// </summary>
        /// <param name="webpage">The webpage url of the Facebook page</param>
        public void LikePage(string webpage)
        {
            if (!TestModeOverrides.SkipSharing)
            {
                // The like is posted only when no existing like is found, so a page is not liked
                // twice.
                if (!PageAlreadyLiked(webpage))
                {
                    fb.Post("me/og.likes", new { website = webpage });
                }
            }
        }

        /// <summary>
        /// Get extended access token with a long expiry
        /// </summary>
        /// <param name="appId">Application id</param>
        /// <param name="appSecret">Application secret</param>
        /// <returns>Extended access token</returns>
        public string RequestExtendedToken(string appId, string appSecret)
        {
            Dictionary<string, object> parameters = new Dictionary<string, object>();
            parameters.Add("redirect_uri", @"https://www.facebook.com/connect/login_success.html");
            parameters.Add("client_id", appId);
            parameters.Add("client_secret", appSecret);
            parameters.Add("grant_type", "fb_exchange_token");
            // The current short-lived token is the one exchanged; the client's own token is not
            // replaced, so callers must keep the returned value.
            parameters.Add("fb_exchange_token", fb.AccessToken);

            JsonObject result = fb.Get("/oauth/access_token", parameters) as JsonObject;
            // Returns null when the reply has no string "access_token".
            return result["access_token"] as string;
        }

        /// <summary>
        /// Get Facebook pages that the user manages
        /// </summary>
        /// <returns>Facebook pages</returns>
        public List<FacebookPage> GetPages()
        {
            JsonObject result = fb.Get("/me/accounts") as JsonObject;

            // http://developers.facebook.com/docs/reference/api/user/#accounts
            List<FacebookPage> pages = new List<FacebookPage>();
            // Missing "data", or "data" that is not an array, gives an empty list rather than an
            // error.
            if (result != null)
            {
                object data = null;
                if (result.TryGetValue("data", out data))
                {
                    JsonArray accounts = data as JsonArray;
                    if (accounts != null)
                    {
                        foreach (JsonObject obj in accounts)
                        {
                            pages.Add(FacebookPage.FromJsonObject(obj));
                        }
                    }
                }
            }

            return pages;
        }

        /// <summary>
        /// Check whether the access token is valid
        /// </summary>
        /// <returns>True if valid</returns>
        public bool IsValid()
        {
            bool isValid = false;
            try
            {
                // check by getting the id of the user
                JsonObject result = fb.Get("me") as JsonObject;
                object data;
                // The id is read only to force the call; any exception from the request means the
                // token is treated as invalid.
                result.TryGetValue("id", out data);

                // no exception, means it's valid
                isValid = true;
            }
            catch { }

            return isValid;
        }

        /// <summary>
        /// Get user data
        /// </summary>
        public UserData User
        {
            get
            {
                FacebookUserData user = new FacebookUserData();
                // When sharing is skipped, an empty user object is returned with no calls made.
                if (!TestModeOverrides.SkipSharing)
                {
                    JsonObject result = fb.Get("me?fields=email,first_name,last_name,gender,friends") as JsonObject;

                    object data;
                    result.TryGetValue("email", out data);
                    // A field missing from the reply leaves data null, so the property is set to
                    // null.
                    user.Email = (string)data;

                    result.TryGetValue("first_name", out data);
                    user.FirstName = (string)data;

                    result.TryGetValue("last_name", out data);
                    user.LastName = (string)data;

                    result.TryGetValue("gender", out data);
                    user.Gender = (string)data;

                    // Birthday is not in the requested fields, so this branch runs only if the
                    // reply includes it anyway.
                    if (result.TryGetValue("birthday", out data))
                    {
                        user.DateOfBirth = Convert.ToDateTime(data);
                    }

                    if (result.TryGetValue("location", out data))
                    {
                        JsonObject location = data as JsonObject;
                        if (location.TryGetValue("name", out data))
                        {
                            // returned in 'city name, state/country'
                            string[] split = ((string)data).Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                            if(split.Length > 0)
								user.City = split[0].Trim();
                            if (split.Length > 1)
								user.State = split[1].Trim();
                        }
                    }

                    result = fb.Get("me/friends") as JsonObject;
                    if (result.TryGetValue("summary", out data))
                    {
                        // The reach is taken from the first value in the friends summary.
                        user.SocialReach = Convert.ToInt32(((JsonObject)data)[0]);
                    }
                }

                return user;
            }
        }
    }
}
