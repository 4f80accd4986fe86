/*
 * Holds the LinkedIn app keys, redirect URL and wall message, which use the LinkedIn. prefix in
 * their RegistrySettings base.
 */
namespace ValsaVik.Classes
{
    /// <summary>
    /// LinkedIn sharing settings: the app and the message.
    /// </summary>
    public class LinkedInSettings : RegistrySettings
    {
        protected override string Prefix { get { return "LinkedIn."; } }

        /// <summary>
        /// Names SecretKey, by property name, as the only secret among these settings.
        /// </summary>
        protected override string[] Secrets { get { return new[] { "SecretKey" }; } }

        public bool Enabled { get; set; }
        public string ApiKey { get; set; } = string.Empty;
        public string SecretKey { get; set; } = string.Empty;
        public string RedirectUrl { get; set; } = string.Empty;
        public string WallMessage { get; set; } = string.Empty;
        public bool AllowUserMessage { get; set; } = true;
    }
}
