using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    /// <summary>
    /// Company settings from the company endpoint. These include messaging credentials and a stored
    /// card's last four digits, so instances should not be logged. ReferrerDiscountEnd is left as
    /// object, so its JSON shape is passed through unparsed.
    /// </summary>
    public class Company
    {                
        /// <summary> <c>business_type</c> Business Type choices: </summary>
        [JsonProperty("business_type")]
        public string BusinessType { get; set; }
        
        /// <summary> <c>email</c> Company's email </summary>
        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary> <c>last4</c> Last 4 digits of stored stripe card </summary>
        [JsonProperty("last4")]
        public string Last4 { get; set; }
        
        /// <summary> <c>logo_url</c> Remote URL to an image file for the company's logo </summary>
        [JsonProperty("logo_url")]
        public string LogoUrl { get; set; }

        /// <summary> <c>name</c> Company's Name </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary> <c>referrer_coupon_percent_off</c> Percentage off customer will give the person who recommends them </summary>
        [JsonProperty("referrer_coupon_percent_off")]
        public int ReferrerCouponPercentOff { get; set; }
        
        /// <summary> <c>referrer_discount_end</c></summary>
        [JsonProperty("referrer_discount_end")]
        public object ReferrerDiscountEnd { get; set; }

        /// <summary> <c>reports_footer</c> The custom footer text for a particular company's emailed reports </summary>
        [JsonProperty("reports_footer")]
        public string ReportsFooter { get; set; }

        /// <summary> <c>rest_hook_api_key</c> </summary>
        [JsonProperty("rest_hook_api_key")]
        public string RestHookApiKey { get; set; }

        /// <summary> <c>time_zone</c> Time zone. Time zones are defined here: http://en.wikipedia.org/wiki/List_of_tz_zones_by_name. We are looking for the second column TZ database name to specify it via the API. </summary>
        [JsonProperty("time_zone")]
        public string TimeZone { get; set; }

        /// <summary> <c>twilio_account_sid</c> Twilio Account SID </summary>
        [JsonProperty("twilio_account_sid")]
        public string TwilioAccountSid { get; set; }

        /// <summary> <c>twilio_auth_token</c> Twilio Auth Token </summary>
        [JsonProperty("twilio_auth_token")]
        public string TwilioAuthToken { get; set; }

        /// <summary> <c>twilio_from</c> Company's Text Messaging Number</summary>
        [JsonProperty("twilio_from")]
        public string TwilioFrom { get; set; }
    }
}
