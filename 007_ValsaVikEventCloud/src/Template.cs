/*
 * Holds a named template with its id and HTML text, read from JSON.
 */
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class Template
    {
        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("html")]
        public string Html { get; set; }
    }
}
