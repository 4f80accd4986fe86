namespace ValsaVik.Properties {
    
    
    /// <summary>
    /// The Mailchimp address the e-mail tab's list refresh uses; it defaults to the real one.
    /// </summary>
    internal sealed partial class Settings {
        
        /// <summary>
        /// The Mailchimp API; {0} is the data centre the API key ends with.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://{0}.api.mailchimp.com/3.0/")]
        public string MailchimpApiUrl {
            get {
                return ((string)(this["MailchimpApiUrl"]));
            }
        }
    }
}
