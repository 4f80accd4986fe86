/*
 * EventCloudFile receives a file record from the API's JSON, and ApiClient copies its fields into
 * EventCloudUploadResult after each upload.
 */
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class EventCloudFile
    {
        [JsonProperty("id")]
        public int ID { get; set; }

        [JsonProperty("image_file_name")]
        public string ImageFileName { get; set; }
        
        [JsonProperty("video_url")]
        public string VideoUrl { get; set; }

        [JsonProperty("thumbnail_url")]
        public string ThumbnailUrl { get; set; }

        [JsonProperty("image_url")]
        public string ImageUrl { get; set; }

        [JsonProperty("microsite_photo_url")]
        public string MicrositeUrl { get; set; }
    }
    public class EventCloudUploadResult
    {
        public int ID { get; set; }
        /// <summary>
        /// Holds image_url for image and 360 uploads, and video_url for video uploads.
        /// </summary>
        public string Url { get; set; }
        public string ThumbnailUrl { get; set; }
        public string MicrositeUrl { get; set; }
    }
}
