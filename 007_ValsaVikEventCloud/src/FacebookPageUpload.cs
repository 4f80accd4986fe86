/*
 * Maps one Facebook page upload settings block from JSON onto properties through Json.NET
 * attributes: the target page's id, name and access token, an album, a contact email, optional
 * custom app credentials and a sent flag.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class FacebookPageUpload
    {
        /// <summary>
        /// DefaultValue only matters under serializer settings that honour it, and false is also
        /// the bool's own default, so an absent "enabled" key reads as false either way.
        /// </summary>
        [DefaultValue(false)]
        [JsonProperty("enabled")]
        public bool Enabled { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("facebook_page_id")]
        public string FacebookPageId { get; set; }

        [JsonProperty("facebook_page_name")]
        public string FacebookPageName { get; set; }

        [JsonProperty("facebook_page_access_token")]
        public string FacebookPageAccessToken { get; set; }

        [JsonProperty("album")]
        public string Album { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }


        [DefaultValue(false)]
        [JsonProperty("custom_app")]
        public bool CustomApp { get; set; }

        [JsonProperty("custom_app_id")]
        public string CustomAppId { get; set; }

        [JsonProperty("custom_app_secret")]
        public string CustomAppSecret { get; set; }

        [JsonProperty("sent")]
        public bool Sent { get; set; }

    }
}
