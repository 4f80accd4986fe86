/*
 * Gathers one sharing station's configuration as Json.NET reads it: brand colors, one nested
 * settings object per sharing channel and add-on, screen background URLs, a title and a few output
 * flags. Each nested block is its own class, deserialized from the matching snake_case key.
 * Defaults given by DefaultValue apply only under serializer settings that honour them, so a fresh
 * instance has null strings, false flags and zero numbers until JSON fills them.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    public class SharingStation
    {
        [JsonProperty("id")]
        public int Id { get; set; }


        /// <summary>
        /// The default colors are #RRGGBB hex strings and are used only when defaults are populated
        /// during deserialization.
        /// </summary>
        [DefaultValue("#00ABF8")]
        [JsonProperty("color_primary")]
        public string ColorPrimary { get; set; }

        [DefaultValue("#182830")]
        [JsonProperty("color_secondary")]
        public string ColorSecondary { get; set; }

        [DefaultValue("#273742")]
        [JsonProperty("color_tertiary")]
        public string ColorTertiary { get; set; }

        [DefaultValue("#FFFFFF")]
        [JsonProperty("color_text")]
        public string ColorText { get; set; }


        /// <summary>
        /// Each channel and add-on object stays null when its key is absent from the JSON, so
        /// reading Enabled on a missing block throws NullReferenceException.
        /// </summary>
        [JsonProperty("facebook_sharing")]
        public FacebookSharing FacebookSharing { get; set; }

        [JsonProperty("twitter_sharing")]
        public TwitterSharing TwitterSharing { get; set; }

        [JsonProperty("instagram_sharing")]
        public InstagramSharing InstagramSharing { get; set; }

        [JsonProperty("text_sharing")]
        public TextSharing TextSharing { get; set; }

        [JsonProperty("email_sharing")]
        public EmailSharing EmailSharing { get; set; }

        [JsonProperty("print_sharing")]
        public PrintSharing PrintSharing { get; set; }

        [JsonProperty("hashtag_printing_addon")]
        public HashtagPrintingAddon HashtagPrintingAddon { get; set; }

        [JsonProperty("privacy_addon")]
        public PrivacyAddon PrivacyAddon { get; set; }

        [JsonProperty("photoshop_addon")]
        public PhotoshopAddon PhotoshopAddon { get; set; }

        /// <summary>
        /// Typed as object, so whatever JSON sits under "direct_share_addon" is kept without
        /// conversion to a settings class.
        /// </summary>
        [JsonProperty("direct_share_addon")]
        public object DirectShareAddon { get; set; }

        [JsonProperty("animation_addon")]
        public AnimationAddon AnimationAddon { get; set; }

        [JsonProperty("watermarking_addon")]
        public WatermarkingAddon WatermarkingAddon { get; set; }

        [JsonProperty("fb_page_upload_addon")]
        public FacebookPageUpload FacebookPageUpload { get; set; }

        [JsonProperty("disclaimer_addon")]
        public DisclaimerAddon DisclaimerAddon { get; set; }


        [DefaultValue("")]
        [JsonProperty("idle_screen_bg_url")]
        public string IdleScreenBgUrl { get; set; }



        [JsonProperty("idle_screen")]
        public bool IdleScreen { get; set; }







        [DefaultValue("")]
        [JsonProperty("share_screen_bg_url")]
        public string ShareScreenBgUrl { get; set; }


        [DefaultValue(false)]
        [JsonProperty("share_original")]
        public bool ShareOriginal { get; set; }


        /// <summary>
        /// ImageQuality falls back to 1024 only when defaults are populated; otherwise an absent
        /// key leaves it at 0.
        /// </summary>
        [DefaultValue(1024)]
        [JsonProperty("image_quality")]
        public int ImageQuality { get; set; }



        [DefaultValue(false)]
        [JsonProperty("upload_all")]
        public bool UploadAll { get; set; }






        [DefaultValue("")]
        [JsonProperty("select_screen_bg_url")]
        public string SelectScreenBgUrl { get; set; }


        [DefaultValue("")]
        [JsonProperty("thank_you_screen_bg_url")]
        public string ThankYouScreenBgUrl { get; set; }


        [JsonProperty("title")]
        public string Title { get; set; }

    }
}
