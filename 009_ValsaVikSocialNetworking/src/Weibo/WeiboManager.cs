/*
 * Posts text, images, GIFs and video thumbnails to the Weibo REST API, and reads a user's profile
 * from it, using an access token given at construction. The constructor loads province and city
 * tables from embedded resources, and GetUser uses them to turn the profile's numeric location
 * codes into names. The image and video entry points check the file, produce the bytes to send,
 * and hand them to the private Upload, which builds the multipart request. When
 * TestModeOverrides.SkipSharing is set, no request is sent.
 */
using Newtonsoft.Json.Linq;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Imaging;
using ValsaVik.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using RestSharp;
using System.Reflection;
using ValsaVik.SocialNetworking.FFMPEG;

namespace ValsaVik.SocialNetworking.Weibo
{
    public class WeiboManager
    {
        /// <summary>
        /// Endpoint paths such as "statuses/update.json" are appended directly to this value, so it
        /// needs a trailing separator.
        /// </summary>
        public static readonly string baseUrl = Properties.Settings.Default.WeiboApiUrl;

        private string _token = string.Empty;

        private bool _initialized = false;
        /// <summary>
        /// Filled once by Initialize and only read afterwards by GetUser.
        /// </summary>
        private List<WeiboProvince> _provinces = new List<WeiboProvince>();
        private List<WeiboCity> _cities = new List<WeiboCity>();

        public WeiboManager(string token)
        {
            _token = token;

            // The lookup tables are loaded here, so GetUser can rely on them without further
            // setup.
            Initialize();
        }

        /// <summary>
        /// Image types are tested before GIF, and GIFs are sent as raw file bytes. A file that is
        /// neither is ignored without an error.
        /// </summary>
        public void UploadImage(string message, string file)
        {
            if (!File.Exists(file))
                throw new Exception("File does not exists.");

            if (ImagingTools.IsImage(file))
            {
                // The prepared stream is copied with ToArray before being disposed, and the
                // original path is passed on so Upload can derive the file name and MIME type.
                using (MemoryStream data = ImagingTools.PrepareImageForUpload(file, 80))
                {
                    this.Upload(message, data.ToArray(), file);
                }
            }
            else if (ImagingTools.IsGif(file))
            {
                this.Upload(message, File.ReadAllBytes(file), file);
            }
        }

        /// <summary>
        /// Only a single frame is sent as a JPEG named after the video, for example "clip.mp4"
        /// becomes "clip.jpg". A file that is not a video is ignored.
        /// </summary>
        public void UploadVideo(string message, string file)
        {
            if (!File.Exists(file))
                throw new Exception("File does not exists.");

            if (ImagingTools.IsVideo(file))
            {
                string filename = Path.GetFileNameWithoutExtension(file) + ".jpg";
                this.Upload(message, FFMPEGHelper.GetVideoImage(file), filename);
            }
        }

        public void PostMessage(string message)
        {
            // Messages are cut to their first 140 characters, so a 200-character message sends
            // characters 0 to 139.
            message = message.Length > 140 ? message.Substring(0, 140) : message;

            RestClient client = new RestClient(baseUrl + "statuses/update.json");
            RestRequest request = new RestRequest(Method.POST);
            request.AddParameter("access_token", _token);
            request.AddParameter("status", message);
            // The timeout is in milliseconds: 10 * 60 * 1000 = 600000, or ten minutes.
            request.Timeout = 10 * 60 * 1000;

            if (!TestModeOverrides.SkipSharing)
            {
                IRestResponse response = client.Execute(request);

                // The body is parsed before the status is checked, so a reply that is not JSON
                // throws a parse exception instead of the formatted error below.
                dynamic content = JObject.Parse(response.Content);

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    // The message prefers the API's "error" field, then the transport error, then
                    // a fixed text, and appends the HTTP status description, as in "msg (Bad
                    // Request)".
                    throw new Exception(string.Format("{0} ({1})", content.error != null ? content.error : (string.IsNullOrEmpty(response.ErrorMessage) ? "Unexpected server response" : response.ErrorMessage), response.StatusDescription));
                }
            }


        }

        /// <summary>
        /// A blank message is replaced with a default caption before it is truncated.
        /// </summary>
        private void Upload(string message, byte[] data, string file)
        {
            if (string.IsNullOrWhiteSpace(message))
                message = "Shared using CyriVik Social";

            message = message.Length > 140 ? message.Substring(0, 140) : message;

            RestClient client = new RestClient(baseUrl + "statuses/upload.json");
            RestRequest request = new RestRequest(Method.POST);
            request.AddParameter("access_token", _token);
            // Unlike PostMessage, the status is URL-escaped after being truncated, so the escaped
            // text can be longer than 140 characters.
            request.AddParameter("status", Uri.EscapeDataString(message));
            // The MIME subtype is the lowercased extension without its dot, so "photo.PNG" is sent
            // as "image/png". A file name with no extension makes Remove throw.
            request.AddFile("pic", data, FileHelper.FixFilename(Path.GetFileName(file)), "image/" + Path.GetExtension(file).Remove(0, 1).ToLower());
            request.Timeout = 10 * 60 * 1000;

            if (!TestModeOverrides.SkipSharing)
            {
                IRestResponse response = client.Execute(request);

                dynamic content = JObject.Parse(response.Content);

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    throw new Exception(string.Format("{0} ({1})", content.error != null ? content.error : (string.IsNullOrEmpty(response.ErrorMessage) ? "Unexpected server response" : response.ErrorMessage), response.StatusDescription));
                }
            }

        }

        /// <summary>
        /// In skip mode this returns an empty WeiboUserData. Any failure during the request or
        /// while reading fields is logged and returns null.
        /// </summary>
        public WeiboUserData GetUser(string userId)
        {
            WeiboUserData user = new WeiboUserData();

            if (!TestModeOverrides.SkipSharing)
            {

                try
                {
                    RestClient client = new RestClient(baseUrl + "users/show.json");
                    RestRequest request = new RestRequest(Method.GET);
                    request.AddParameter("access_token", _token);
                    request.AddParameter("uid", Uri.EscapeDataString(userId));
                    request.Timeout = 10 * 60 * 1000;

                    IRestResponse response = client.Execute(request);

                    dynamic content = JObject.Parse(response.Content);

                    user.FullName = content.name.Value;
                    user.Username = content.screen_name.Value;
                    user.FriendCount = (int)content.friends_count.Value;

                    // The comparison is made through dynamic values against ProvinceID strings
                    // from the resource file. No match sets the name to "Unknown".
                    WeiboProvince province = _provinces.FirstOrDefault(p => p.ProvinceID == content.province.Value);

                    if (province != null)
                        user.Province = province.Name;
                    else
                        user.Province = "Unknown";

                    // A city matches only when both its province and city IDs match, because the
                    // same city ID can appear under different provinces.
                    WeiboCity city = _cities.FirstOrDefault(p => p.ProvinceID == content.province.Value && p.CityID == content.city.Value);

                    if (city != null)
                        user.City = city.Name;
                    else
                        user.City = "Unknown";
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "WeiboManager: Getting user info has failed.");
                    user = null;
                }
            }
            return user;
        }

        /// <summary>
        /// Each resource line is split on commas and its quotes are stripped, so a line like
        /// "11","Name" gives ID 11 and Name. A field containing a comma would shift the columns.
        /// </summary>
        private void Initialize()
        {
            if (!_initialized)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();

                using (Stream stream = assembly.GetManifestResourceStream("ValsaVik.SocialNetworking.Weibo.weibo_provinces.txt"))
                using (StreamReader sr = new StreamReader(stream))
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        string[] splitted = line.Split(',');

                        _provinces.Add(new WeiboProvince
                        {
                            ProvinceID = splitted[0].Replace("\"", ""),
                            Name = splitted[1].Replace("\"", "")
                        });
                    }
                }

                using (Stream stream = assembly.GetManifestResourceStream("ValsaVik.SocialNetworking.Weibo.weibo_cities.txt"))
                using (StreamReader sr = new StreamReader(stream))
                {
                    while (!sr.EndOfStream)
                    {
                        string line = sr.ReadLine();
                        string[] splitted = line.Split(',');

                        _cities.Add(new WeiboCity
                        {
                            ProvinceID = splitted[0].Replace("\"", ""),
                            CityID = splitted[1].Replace("\"", ""),
                            Name = splitted[2].Replace("\"", "")
                        });
                    }
                }

                // Setting this flag after both tables load makes any later call add nothing. If
                // loading throws, the flag stays false.
                _initialized = true;
            }
        }

        private class WeiboProvince
        {
            public string ProvinceID { get; set; }
            public string Name { get; set; }
        }

        private class WeiboCity
        {
            public string ProvinceID { get; set; }
            public string CityID { get; set; }
            public string Name { get; set; }
        }
    }
}
