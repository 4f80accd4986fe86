/*
 * Holds the Facebook sharing switches read from JSON: whether sharing is on, whether the microsite
 * is used, and whether a custom app named by CustomAppId is used.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class FacebookSharing
    {
        [DefaultValue(false)]
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }


        [DefaultValue(false)]
        [JsonProperty("microsite")]
        public bool Microsite { get; set; }


        [DefaultValue(false)]
        [JsonProperty("custom_app")]
        public bool CustomApp { get; set; }

        [JsonProperty("custom_app_id")]
        public string CustomAppId { get; set; }

    }




}
