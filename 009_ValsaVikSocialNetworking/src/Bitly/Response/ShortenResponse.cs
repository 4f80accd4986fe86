using Newtonsoft.Json;

namespace ValsaVik.SocialNetworking.Bitly.Response
{
    /// <summary>
    /// Bitly's answer to a shorten request.
    /// </summary>
    public class ShortenResponse
    {
        [JsonProperty("link")]
        public string Link { get; set; }

        [JsonProperty("long_url")]
        public string LongUrl { get; set; }
    }
}
