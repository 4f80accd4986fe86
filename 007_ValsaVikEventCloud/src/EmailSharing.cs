/*
 * Json.NET model for email sharing settings, mapping snake_case keys such as from_email or
 * microsite to properties. The DefaultValue attributes record fallbacks, including empty strings
 * for the text fields. They take effect only when the serializer's DefaultValueHandling populates
 * defaults; otherwise a missing key gives null or false.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class EmailSharing
    {
        /// <summary><c>enabled</c> </summary>
        [JsonProperty("enabled")]
        [DefaultValue(false)]
        public bool Enabled { get; set; }

        /// <summary><c>email_text</c> </summary>
        [JsonProperty("email_text")]
        [DefaultValue("")]
        public string EmailText { get; set; }

        /// <summary><c>from_email</c> </summary>
        [JsonProperty("from_email")]
        [DefaultValue("no-reply@sharing-mail.example")]
        public string FromEmail { get; set; }

        /// <summary><c>from_name</c> </summary>
        [JsonProperty("from_name")]
        [DefaultValue("")]
        public string FromName { get; set; }

        /// <summary><c>microsite</c> </summary>
        [JsonProperty("microsite")]
        [DefaultValue(false)]
        public bool Microsite { get; set; }

        /// <summary><c>subject</c> </summary>
        [JsonProperty("subject")]
        [DefaultValue("")]
        public string Subject { get; set; }
    }
}
