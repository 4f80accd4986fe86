// Stand-in for LinqToTwitter (the library is not served): the Twitter addresses, read from the
// program's configuration section "LinqToTwitter.Properties.Settings".
namespace LinqToTwitter.Properties
{
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The REST API the queries go to.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.twitter.com/1.1/")]
        public string TwitterApiUrl
        {
            get { return ((string)(this["TwitterApiUrl"])); }
        }

        /// <summary>
        /// The application-only token endpoint.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.twitter.com/oauth2/token")]
        public string TwitterOAuthUrl
        {
            get { return ((string)(this["TwitterOAuthUrl"])); }
        }
    }
}
