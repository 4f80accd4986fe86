namespace ValsaVik.Properties {
    
    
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
        /// The TCP port of the WCF device service the PC kiosks use.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8733")]
        public int ServicePort {
            get {
                return ((int)(this["ServicePort"]));
            }
        }
        
        /// <summary>
        /// The port of the REST server for the kiosk and phone clients.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8734")]
        public int RestApiPort {
            get {
                return ((int)(this["RestApiPort"]));
            }
        }
        
        /// <summary>
        /// The port of the legacy socket clients' requests.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8735")]
        public int SocketPort {
            get {
                return ((int)(this["SocketPort"]));
            }
        }
        
        /// <summary>
        /// The port of the legacy socket clients' event notifications.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("8736")]
        public int EventSocketPort {
            get {
                return ((int)(this["EventSocketPort"]));
            }
        }
        
        /// <summary>
        /// The PC kiosk program, beside this one.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ValsaVik.PCKiosk.exe")]
        public string PCKioskExecutable {
            get {
                return ((string)(this["PCKioskExecutable"]));
            }
        }
        
        /// <summary>
        /// The update description the auto updater reads.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://vendor.example/Updates/UpdateVersionPPS.xml")]
        public string AutoUpdateConfigUrl {
            get {
                return ((string)(this["AutoUpdateConfigUrl"]));
            }
        }
        
        /// <summary>
        /// The licence service (activation and speed test).
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://vendor.example/LicenseService/Service.asmx")]
        public string LicenseServiceUrl {
            get {
                return ((string)(this["LicenseServiceUrl"]));
            }
        }
        
        /// <summary>
        /// The Event Cloud API.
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
        /// The Event Cloud API in staging mode.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://staging.valsavik.com/api/v2/")]
        public string EventCloudStagingUrl {
            get {
                return ((string)(this["EventCloudStagingUrl"]));
            }
        }
        
        /// <summary>
        /// The microsites (image hosting) API.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://vendor.example/microsites/api/")]
        public string MicrositesUrl {
            get {
                return ((string)(this["MicrositesUrl"]));
            }
        }
        
        /// <summary>
        /// The Fish service the barcode tab's guests and photos are reported to, and the
        /// account's ids there.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://api.fish.example/")]
        public string FishApiUrl {
            get {
                return ((string)(this["FishApiUrl"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FishAuthID {
            get {
                return ((string)(this["FishAuthID"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string FishClientID {
            get {
                return ((string)(this["FishClientID"]));
            }
        }
        
        /// <summary>
        /// The product's home page.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://vendor.example/")]
        public string HomepageUrl {
            get {
                return ((string)(this["HomepageUrl"]));
            }
        }
        
        /// <summary>
        /// The help pages; a topic name is appended.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://vendor.example/help/")]
        public string HelpUrl {
            get {
                return ((string)(this["HelpUrl"]));
            }
        }
        
        /// <summary>
        /// Where a Twitter app is created.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://developer.twitter.com/")]
        public string TwitterDeveloperUrl {
            get {
                return ((string)(this["TwitterDeveloperUrl"]));
            }
        }
        
        /// <summary>
        /// Where a Facebook app is created.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://developers.facebook.com/")]
        public string FacebookDeveloperUrl {
            get {
                return ((string)(this["FacebookDeveloperUrl"]));
            }
        }
        
        /// <summary>
        /// Where a Twilio account is opened.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://www.twilio.com/")]
        public string TwilioSignupUrl {
            get {
                return ((string)(this["TwilioSignupUrl"]));
            }
        }
        
        /// <summary>
        /// Where a SendGrid account is opened.
        /// </summary>
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://sendgrid.com/")]
        public string SendgridSignupUrl {
            get {
                return ((string)(this["SendgridSignupUrl"]));
            }
        }
    }
}
