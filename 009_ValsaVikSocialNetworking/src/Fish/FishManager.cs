/*
 * Uploads each qualifying event media file and a JPEG thumbnail of it to AWS storage, then posts
 * one JSON batch describing all of them to a REST endpoint. UploadFiles builds a FishMedia per
 * video, GIF or image, holding its URL, extension-derived type and hash, plus the thumbnail's URL
 * and hash. Every media entry in the payload carries the same guest list, keyed by badge ID. A
 * static counter shared by all instances gives each call its own transaction number. When
 * TestModeOverrides.SkipSharing is set the uploads still happen but the POST is skipped, and any
 * status other than 200 OK throws.
 */
using Newtonsoft.Json.Linq;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.SocialNetworking.FFMPEG;
using RestSharp;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace ValsaVik.SocialNetworking.Fish
{
    public class FishManager
    {
        /// <summary>
        /// Set only in the constructor: apiUrl is the POST target, authId is sent once as auth_id,
        /// and clientId is repeated inside every media entry.
        /// </summary>
        private string apiUrl;
        private string authId;
        private string clientId;
        /// <summary>
        /// Static, so every FishManager shares it; it starts at 0 and is pre-incremented, so the
        /// first call sends "1".
        /// </summary>
        private static int transactionId;

        public FishManager(string apiUrl, string authId, string clientId)
        {
            this.apiUrl = apiUrl;
            this.authId = authId;
            this.clientId = clientId;
        }

        public void UploadFiles(List<string> files, List<Guest> guests, string eventID, DateTime eventDate, DateTime eventStart)
        {
            //Upload (and resize) the images/videos to the AWS cloud and retrieve their links
            var fishFiles = new List<FishMedia>();

            // Files of any other kind are skipped silently; if none qualify, media_list is empty
            // but the request is still sent.
            foreach (var file in files)
                if (ImagingTools.IsVideo(file) || ImagingTools.IsGif(file) || ImagingTools.IsImage(file))
                {
                    var fishFile = new FishMedia();
                    // If any upload below throws, the exception leaves UploadFiles and nothing is
                    // posted.
                    fishFiles.Add(fishFile);
                    fishFile.Url = AWSManager.UploadEventFile(file, eventID, eventDate, eventStart);
                    // For example, "clip.mp4" gives "mp4".
                    fishFile.Type = Path.GetExtension(file).Replace(".", "");
                    fishFile.Hash = UrlCache.Instance.GetFileHash(file);

                    // Every file reaching here passed one of these same three checks, so the
                    // else-if chain gives it exactly one thumbnail.
                    if (ImagingTools.IsVideo(file))
                    {
                        byte[] imageContent = FFMPEGHelper.GetVideoImage(file, 1200);
                        fishFile.ThumbnailType = "jpg";
                        fishFile.ThumbnailHash = UrlCache.Instance.GetHash(imageContent);
                        // The thumbnail name comes from the source name, so "party.mp4" is stored
                        // as "party_thumb.jpg".
                        fishFile.ThumbnailUrl = AWSManager.UploadEventFile(imageContent, eventID, eventDate, eventStart, $"{Path.GetFileNameWithoutExtension(file)}_thumb.jpg");
                    }
                    else if (ImagingTools.IsGif(file))
                    {
                        byte[] imageContent = FFMPEGHelper.GetVideoImage(file, 0, 1200);
                        fishFile.ThumbnailType = "jpg";
                        fishFile.ThumbnailHash = UrlCache.Instance.GetHash(imageContent);
                        fishFile.ThumbnailUrl = AWSManager.UploadEventFile(imageContent, eventID, eventDate, eventStart, $"{Path.GetFileNameWithoutExtension(file)}_thumb.jpg");
                    }
                    else if (ImagingTools.IsImage(file))
                    {
                        using (var ms = ImagingTools.GetImageThumbnail(file, 1200))
                        {
                            fishFile.ThumbnailType = "jpg";
                            fishFile.ThumbnailHash = UrlCache.Instance.GetHash(ms);
                            fishFile.ThumbnailUrl = AWSManager.UploadEventFile(ms, eventID, eventDate, eventStart, $"{Path.GetFileNameWithoutExtension(file)}_thumb.jpg");
                        }
                    }
                }

            var jobject = new JObject
            (
                new JProperty("auth_id", authId),
                new JProperty("transaction_id", (++transactionId).ToString()),
                new JProperty("media_list",
                    new JArray(fishFiles.Select(m =>
                        new JObject(
                            new JProperty("client_id", clientId),
                            new JProperty("guests", new JArray
                                (
                                    from g in guests
                                    select new JObject(
                                        new JProperty("guest_id_type", "badge_id"),
                                        new JProperty("guest_id_value", g.Id))
                                )
                            ),
                            new JProperty("media_id", Guid.NewGuid().ToString()),
                            new JProperty("media_type", m.Type),
                            new JProperty("media_url", m.Url),
                            new JProperty("media_hash", m.Hash),
                            new JProperty("thumbnail_media_id", Guid.NewGuid().ToString()),
                            new JProperty("thumbnail_media_type", m.ThumbnailType),
                            new JProperty("thumbnail_media_url", m.ThumbnailUrl),
                            new JProperty("thumbnail_media_hash", m.ThumbnailHash)))))
            );

            var client = new RestClient(apiUrl);
            var request = new RestRequest(Method.POST);
            // 120000 ms is two minutes.
            request.Timeout = 120000;

            // Sent as compact JSON in the raw body with content type "text/json".
            request.AddParameter("text/json", jobject.ToString(Newtonsoft.Json.Formatting.None), ParameterType.RequestBody);

            if (!TestModeOverrides.SkipSharing)
            {
                var response = client.Execute(request);

                // Only 200 counts as success; any other status, even another 2xx, throws with the
                // response body and status description.
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    dynamic saveResponse = JObject.Parse(response.Content);

                    var success = saveResponse.success;
                }
                else
                    throw new Exception(response.Content + " (" + response.StatusDescription + ")");
            }
        }
    }

    public class Guest
    {
        public GuestIdType IdType { get; set; }

        public string Id { get; set; }
    }
}
