/*
 * Holds text message sharing settings: a switch, optional custom app credentials with a sender, an
 * optional custom message, a microsite switch and a number prefix.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class TextSharing
    {
        [DefaultValue(false)]
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }




        [DefaultValue(false)]
        [JsonProperty("custom_app")]
        public bool CustomApp { get; set; }

        /// <summary>
        /// Like the other string defaults here, "" applies only when defaults are populated;
        /// otherwise a missing key leaves null.
        /// </summary>
        [DefaultValue("")]
        [JsonProperty("custom_app_from")]
        public string CustomAppFrom { get; set; }

        [DefaultValue("")]
        [JsonProperty("custom_app_id")]
        public string CustomAppId { get; set; }

        [DefaultValue("")]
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

        /// <summary>
        /// Prefix falls back to "+1" only when defaults are populated; otherwise a missing key
        /// leaves it null.
        /// </summary>
        [DefaultValue("+1")]
        [JsonProperty("prefix")]
        public string Prefix { get; set; }



    }
}
