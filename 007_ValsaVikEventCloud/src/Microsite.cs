/*
 * Holds the microsite settings read from JSON: an enabled flag and four address strings (custom
 * domain, embed URL, microsite URL and URL). None of them has a default, so any that are absent
 * stay null.
 */
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class Microsite
    {
        [JsonProperty("custom_domain")]
        public string CustomDomain { get; set; }

        [JsonProperty("embed_url")]
        public string EmbedUrl { get; set; }

        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("microsite_url")]
        public string MicrositeUrl { get; set; }

        [JsonProperty("url")]
        public string Url { get; set; }
    }
}
