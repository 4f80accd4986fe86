/*
 * Json.NET model for disclaimer add-on settings, mapping snake_case keys to properties. The
 * DefaultValue attributes hold fallback texts and flags. They apply only when the serializer's
 * DefaultValueHandling populates defaults; otherwise a missing key leaves strings null and flags
 * false.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class DisclaimerAddon
    {

        [JsonProperty("agree_button_text")]
        [DefaultValue("Agree")]
        public string AgreeButtonText { get; set; }

        [JsonProperty("disagree_button_text")]
        [DefaultValue("Disagree")]
        public string DisagreeButtonText { get; set; }

        [JsonProperty("disagree_error")]
        [DefaultValue("You must agree to the disclaimer before you can share.")]
        public string DisagreeError { get; set; }

        [JsonProperty("enabled")]
        [DefaultValue(false)]
        public bool Enabled { get; set; }

        [JsonProperty("required")]
        [DefaultValue(false)]
        public bool Required { get; set; }

        [JsonProperty("text")]
        [DefaultValue("I agree to the terms and conditions")]
        public string Text { get; set; }

        [JsonProperty("title")]
        [DefaultValue("")]
        public string Title { get; set; }
    }
}
