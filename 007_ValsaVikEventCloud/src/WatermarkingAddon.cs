using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    /// <summary>
    /// Watermarking add-on: remote URLs of the overlays laid over landscape and portrait photos and over videos.
    /// </summary>
    public class WatermarkingAddon
    {
        [JsonProperty("landscape_overlay_url")]
        public string LandscapeOverlayUrl { get; set; }

        [JsonProperty("portrait_overlay_url")]
        public string PortraitOverlayUrl { get; set; }

        [JsonProperty("video_overlay_url")]
        public string VideoOverlayUrl { get; set; }
    }
}
