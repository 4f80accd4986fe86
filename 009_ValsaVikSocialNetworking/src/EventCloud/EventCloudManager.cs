using System;
using System.IO;
using System.Threading;
using ValsaVik.EventCloud;
using ValsaVik.SocialNetworking.FFMPEG;
using ValsaVik.SocialNetworking.Properties;

namespace ValsaVik.SocialNetworking.EventCloud
{
    /// <summary>
    /// Uploads event files to the microsite through the Event Cloud API, signed in with a refresh
    /// token. Uploaded URLs are kept in UrlCache under FileStorage.EC, so the same file is uploaded
    /// once per event.
    /// </summary>
    public class EventCloudManager
    {
        private ApiClient apiClient;

        /// <summary>
        /// Chooses the staging API instead of the production one, for every new manager.
        /// </summary>
        public static bool StagingMode { get; set; }

        public EventCloudManager(string token)
        {
            apiClient = new ApiClient(StagingMode ? Settings.Default.EventCloudStagingUrl : Settings.Default.EventCloudUrl, token);
        }

        /// <summary>
        /// Uploads an image or GIF; the URL is its microsite page.
        /// </summary>
        public MediaUrl AddPhoto(string eventID, DateTime eventDate, DateTime eventStart, string file)
        {
            return Upload(eventID, eventStart, file, () => apiClient.PostImage(int.Parse(eventID), file, CancellationToken.None));
        }

        /// <summary>
        /// Uploads a video with a preview taken from its middle; the URL is its microsite page.
        /// </summary>
        public MediaUrl AddVideo(string eventID, DateTime eventDate, DateTime eventStart, string file)
        {
            return Upload(eventID, eventStart, file, () =>
            {
                var folder = FFMPEGHelper.GetWorkingFolder();
                try
                {
                    var preview = Path.Combine(folder, Path.GetFileNameWithoutExtension(file) + ".jpg");
                    File.WriteAllBytes(preview, FFMPEGHelper.GetVideoImage(file));
                    return apiClient.PostVideo(int.Parse(eventID), file, preview, CancellationToken.None);
                }
                finally
                {
                    FFMPEGHelper.DeleteWorkingFolder(folder);
                }
            });
        }

        /// <summary>
        /// The thumbnail is cached under the file's name with "_thumb" added, beside the file's URL.
        /// </summary>
        private MediaUrl Upload(string eventID, DateTime eventStart, string file, Func<EventCloudUploadResult> post)
        {
            var hash = UrlCache.Instance.GetFileHash(file);
            var name = Path.GetFileName(file);
            var thumbName = Path.GetFileNameWithoutExtension(file) + "_thumb" + Path.GetExtension(file);

            var url = new MediaUrl()
            {
                Url = UrlCache.Instance.Get(eventID, eventStart, hash, name, FileStorage.EC),
                ThumbnailUrl = UrlCache.Instance.Get(eventID, eventStart, hash, thumbName, FileStorage.EC)
            };

            if (string.IsNullOrEmpty(url.Url) || string.IsNullOrEmpty(url.ThumbnailUrl))
            {
                var result = post();
                url.Url = result.MicrositeUrl;
                url.ThumbnailUrl = result.ThumbnailUrl;
                UrlCache.Instance.Add(eventID, eventStart, hash, name, FileStorage.EC, url.Url);
                UrlCache.Instance.Add(eventID, eventStart, hash, thumbName, FileStorage.EC, url.ThumbnailUrl);
            }

            return url;
        }
    }
}
