using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Twitter sharing settings. A consumer key or secret equal to the defaults means the
    /// program's own Twitter app is used.
    /// </summary>
    public class TwitterManager : RegistrySettings
    {
        /// <summary>
        /// The program's own Twitter app for tablet clients; the real keys are not kept in the
        /// source.
        /// </summary>
        public const string DefaultClientID = "YOUR_TWITTER_CONSUMER_KEY";
        public const string DefaultSecret = "YOUR_TWITTER_CONSUMER_SECRET";

        /// <summary>
        /// The Twitter app that PC kiosks sign in with.
        /// </summary>
        public const string DefaultClientIDPc = "YOUR_TWITTER_PC_CONSUMER_KEY";
        public const string DefaultSecretPc = "YOUR_TWITTER_PC_CONSUMER_SECRET";

        protected override string Prefix { get { return "Twitter."; } }

        protected override string[] Secrets { get { return new[] { "secret" }; } }

        public bool postsEnabled { get; set; }
        public string wallMessage { get; set; } = string.Empty;
        public bool disableUserWallMessage { get; set; }
        public string consumerKey { get; set; } = DefaultClientID;
        public string secret { get; set; } = DefaultSecret;
        /// <summary>
        /// The address the Twitter app is registered to send the kiosk's web sign-in back to.
        /// </summary>
        public string RedirectUrl { get; set; } = string.Empty;

        public string StringToSend()
        {
            return new JObject(
                new JProperty("enabled", postsEnabled),
                new JProperty("app_key", consumerKey),
                new JProperty("app_secret", secret),
                new JProperty("message", wallMessage),
                new JProperty("message_editable", !disableUserWallMessage)).ToString();
        }
    }
}
