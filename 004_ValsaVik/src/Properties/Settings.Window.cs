namespace ValsaVik.Properties {
    
    
    /// <summary>
    /// The Mailchimp address the e-mail tab's list refresh uses, defaulting to the real one, and the
    /// address the kiosk servers listen on.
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
    
        /// <summary>
        /// The address the REST, socket and broadcast servers listen on; 0.0.0.0 is every address of
        /// the machine, so kiosks on the event's network reach them.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0.0.0.0")]
        public string ListenAddress {
            get {
                return ((string)(this["ListenAddress"]));
            }
        }
    }
}
