/*
 * Holds the hashtag printing settings read from JSON. Twitter and Instagram each get the same
 * block of fields: a switch, a hashtag, a custom app switch, an app id and a secret. An overlay
 * URL, an initial count and an autoprint flag follow.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class HashtagPrintingAddon
    {
        [DefaultValue(false)]
        [JsonProperty("twitter_enabled")]
        public bool TwitterEnabled { get; set; }

        /// <summary>
        /// DefaultValue("") takes effect only under serializer settings that honour it; otherwise a
        /// missing key leaves the string null rather than empty, so readers should allow for both.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty("twitter_hashtag")]
        public string TwitterHashtag { get; set; }


        [DefaultValue(false)]
        [JsonProperty("twitter_custom_app")]
        public bool TwitterCustomApp { get; set; }

        [DefaultValue("")]
        [JsonProperty("twitter_custom_app_id")]
        public string TwitterCustomAppId { get; set; }

        [DefaultValue("")]
        [JsonProperty("twitter_custom_app_secret")]
        public string TwitterCustomAppSecret { get; set; }


        [DefaultValue(false)]
        [JsonProperty("instagram_enabled")]
        public bool InstagramEnabled { get; set; }

        [DefaultValue("")]
        [JsonProperty("instagram_hashtag")]
        public string InstagramHashtag { get; set; }


        [DefaultValue(false)]
        [JsonProperty("instagram_custom_app")]
        public bool InstagramCustomApp { get; set; }

        [DefaultValue("")]
        [JsonProperty("instagram_custom_app_id")]
        public string InstagramCustomAppId { get; set; }

        [DefaultValue("")]
        [JsonProperty("instagram_custom_app_secret")]
        public string InstagramCustomAppSecret { get; set; }


        [DefaultValue("")]
        [JsonProperty("overlay_url")]
        public string OverlayUrl { get; set; }


        /// <summary>
        /// InitialCount falls back to 3 only when defaults are populated; a plain new instance, or
        /// a missing key under other settings, leaves it at 0.
        /// </summary>
        [DefaultValue(3)]
        [JsonProperty("initial_count")]
        public int InitialCount { get; set; }


        [JsonProperty("autoprint")]
        public bool Autoprint { get; set; }
    }


}
