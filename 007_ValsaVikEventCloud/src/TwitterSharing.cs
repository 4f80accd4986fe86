/*
 * Holds Twitter sharing settings: a switch, optional custom app credentials, an optional custom
 * message and a microsite switch.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class TwitterSharing
    {
        [DefaultValue(false)]
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }



        [DefaultValue(false)]
        [JsonProperty("custom_app")]
        public bool CustomApp { get; set; }

        /// <summary>
        /// CustomAppId and CustomAppSecret have no DefaultValue, so an absent key leaves them null,
        /// while Message below has a DefaultValue of "".
        /// </summary>
        [JsonProperty("custom_app_id")]
        public string CustomAppId { get; set; }

        [JsonProperty("custom_app_secret")]
        public string CustomAppSecret { get; set; }




        [DefaultValue(false)]
        [JsonProperty("custom_message")]
        public bool CustomMessage { get; set; }

        [DefaultValue("")]
        [JsonProperty("message")]
        public string Message { get; set; }

        [DefaultValue(false)]
        [JsonProperty("microsite")]
        public bool Microsite { get; set; }
    }
}
