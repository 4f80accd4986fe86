namespace ValsaVik.SocialNetworking.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.8.1.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// The Facebook Graph API address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://graph.facebook.com")]
        public string FacebookGraphUrl {
            get {
                return ((string)(this["FacebookGraphUrl"]));
            }
        }
        
        /// <summary>
        /// The Twitter REST API address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.twitter.com/1.1/")]
        public string TwitterApiUrl {
            get {
                return ((string)(this["TwitterApiUrl"]));
            }
        }
        
        /// <summary>
        /// The Twitter media upload address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://upload.twitter.com/1.1/")]
        public string TwitterUploadUrl {
            get {
                return ((string)(this["TwitterUploadUrl"]));
            }
        }
        
        /// <summary>
        /// The LinkedIn API address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.linkedin.com/v2/")]
        public string LinkedInApiUrl {
            get {
                return ((string)(this["LinkedInApiUrl"]));
            }
        }
        
        /// <summary>
        /// The Instagram web address, for sign-in, uploads and profile pages.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.instagram.com/")]
        public string InstagramUrl {
            get {
                return ((string)(this["InstagramUrl"]));
            }
        }
        
        /// <summary>
        /// The Weibo API address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.weibo.com/2/")]
        public string WeiboApiUrl {
            get {
                return ((string)(this["WeiboApiUrl"]));
            }
        }
        
        /// <summary>
        /// The Imgur API address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.imgur.com/3/")]
        public string ImgurApiUrl {
            get {
                return ((string)(this["ImgurApiUrl"]));
            }
        }
        
        /// <summary>
        /// The Bitly API address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api-ssl.bitly.com/v4/")]
        public string BitlyApiUrl {
            get {
                return ((string)(this["BitlyApiUrl"]));
            }
        }
        
        /// <summary>
        /// The Twilio API address; requests of the Twilio library go there.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.twilio.com")]
        public string TwilioApiUrl {
            get {
                return ((string)(this["TwilioApiUrl"]));
            }
        }
        
        /// <summary>
        /// The SendGrid API address.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.sendgrid.com")]
        public string SendGridApiUrl {
            get {
                return ((string)(this["SendGridApiUrl"]));
            }
        }
        
        /// <summary>
        /// The Amazon S3 address; {0} is the region, such as us-west-2.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://s3.{0}.amazonaws.com")]
        public string S3ServiceUrl {
            get {
                return ((string)(this["S3ServiceUrl"]));
            }
        }
        
        /// <summary>
        /// The Event Cloud API address that microsite uploads go to.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://cloud.valsavik.com/api/v2/")]
        public string EventCloudUrl {
            get {
                return ((string)(this["EventCloudUrl"]));
            }
        }
        
        /// <summary>
        /// The Event Cloud API address used in staging mode.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://staging.valsavik.com/api/v2/")]
        public string EventCloudStagingUrl {
            get {
                return ((string)(this["EventCloudStagingUrl"]));
            }
        }
    }
}
