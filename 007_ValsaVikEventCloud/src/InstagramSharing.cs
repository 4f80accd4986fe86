/*
 * Holds the Instagram sharing switch, a custom message flag and the message text, all read from
 * JSON.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class InstagramSharing
    {
        [DefaultValue(false)]
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }


        [DefaultValue(false)]
        [JsonProperty("custom_message")]
        public bool CustomMessage { get; set; }

        [DefaultValue("")]
        [JsonProperty("message")]
        public string Message { get; set; }



    }




}
