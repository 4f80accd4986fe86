/*
 * WCF data contract for the device settings sent to clients, for example through the
 * SettingsUpdated callback. Only [DataMember] properties are serialized, and the groups cover
 * event details, disclaimers, orientation and per-channel sharing switches. Facebook, Twitter,
 * Mandrill, Instagram and Twilio settings, colors, print data capture and a free-form Other string
 * make up the rest. The class only carries values and has no logic.
 */
namespace ValsaVik.Service
{
    using ValsaVik.Classes;
    using System.Runtime.Serialization;
    using static ValsaVik.Classes.FacebookUserManager;

    [DataContract]
    public class DeviceServiceSettings
    {
        #region General
        [DataMember]
        public string EventName { get; set; }
        /// <summary>
        /// Same AppModes enum that SurveyModule.CanShare reads to choose sharing rules.
        /// </summary>
        [DataMember]
        public AppModes AppMode { get; set; }
        #endregion

        #region Disclaimers
        /// <summary>
        /// Switch that goes with the Disclaimer text below.
        /// </summary>
        [DataMember]
        public bool DisclaimerEnabled { get; set; }
        [DataMember]
        public string Disclaimer { get; set; }
        /// <summary>
        /// Separate from DisclaimerEnabled, with its own must-agree flag after it.
        /// </summary>
        [DataMember]
        public bool AdvancedDisclaimerEnabled { get; set; }
        [DataMember]
        public bool AdvancedDisclamerUserMustAgree { get; set; }
        #endregion

        #region General
        /// <summary>
        /// Orientation comes from ValsaVik.Classes.
        /// </summary>
        [DataMember]
        public Orientation CustomOrientation { get; set; }
        #endregion

        #region Facebook
        /// <summary>
        /// Each Enable flag turns one sharing channel on or off; the settings for that channel are
        /// grouped further down.
        /// </summary>
        [DataMember]
        public bool EnableFacebook { get; set; }
        #endregion

        #region Twitter
        [DataMember]
        public bool EnableTwitter { get; set; }
        #endregion

        #region Instgram
        [DataMember]
        public bool EnableInstagram { get; set; }
        #endregion

        #region Print
        [DataMember]
        public bool EnablePrint { get; set; }
        #endregion

        #region Email
        [DataMember]
        public bool EnableEmail { get; set; }
        #endregion

        #region Data Capture
        [DataMember]
        public bool EnableDataCapture { get; set; }
        #endregion

        #region MMS
        [DataMember]
        public bool EnableMms { get; set; }
        #endregion

        #region Facebook
        [DataMember]
        public string FacebookAppId { get; set; }
        [DataMember]
        public string FacebookAlbum { get; set; }
        [DataMember]
        public string FacebookWallMessage { get; set; }
        [DataMember]
        public bool FacebookUserCanEditMessage { get; set; }
        [DataMember]
        public string FacebookLikeWebpage { get; set; }
        /// <summary>
        /// LikeOption is the nested enum of FacebookUserManager, reached through the using static
        /// directive.
        /// </summary>
        [DataMember]
        public LikeOption FacebookLikeMode { get; set; }
        /// <summary>
        /// Used together with FacebookLikeMessage and FacebookLikeWebpage.
        /// </summary>
        [DataMember]
        public bool FacebookEnableLikeGate { get; set; }
        [DataMember]
        public string FacebookLikeMessage { get; set; }
        #endregion

        #region Twitter
        /// <summary>
        /// Twitter app credentials, sent to clients with the rest of the settings.
        /// </summary>
        [DataMember]
        public string TwitterConsumerKey { get; set; }
        [DataMember]
        public string TwitterConsumerSecret { get; set; }

        [DataMember]
        public string TwitterStatusMessage { get; set; }
        [DataMember]
        public bool TwitterUserCanEditMessage { get; set; }
        #endregion

        #region Mandrill
        /// <summary>
        /// Settings for sending email through the Mandrill service: key, template, sender and
        /// subject.
        /// </summary>
        [DataMember]
        public string MandrillApiKey { get; set; }
        [DataMember]
        public string MandrillTemplate { get; set; }
        [DataMember]
        public string MandrillFromEmail { get; set; }
        [DataMember]
        public string MandrillEmailFromName { get; set; }
        [DataMember]
        public string MandrillEmailSubject { get; set; }
        #endregion

        #region Instagram
        [DataMember]
        public string InstagramWallMessage { get; set; }
        [DataMember]
        public bool InstagramUserCanEditMessage { get; set; }
        #endregion

        #region Twilio
        /// <summary>
        /// Twilio account details and the text sent when sharing by MMS.
        /// </summary>
        [DataMember]
        public string TwilioAccountSid { get; set; }
        [DataMember]
        public string TwilioToken { get; set; }
        [DataMember]
        public string TwilioFromNumber { get; set; }
        [DataMember]
        public string TwilioMessage { get; set; }
        #endregion

        #region Custom colors
        /// <summary>
        /// Colors are kept as strings; nothing here checks their format.
        /// </summary>
        [DataMember]
        public string CustomColorPrimary { get; set; }
        [DataMember]
        public string CustomColorSecondary1 { get; set; }
        [DataMember]
        public string CustomColorSecondary2 { get; set; }
        [DataMember]
        public string CustomColorText1 { get; set; }
        [DataMember]
        public string CustomColorText2 { get; set; }
        #endregion

        #region Survey Integration
        /// <summary>
        /// Boolean that goes with the email settings.
        /// </summary>
        [DataMember]
        public bool EmailAskName { get; set; }
        #endregion

        #region Print Data Capture
        [DataMember]
        public bool PrintDataCaptureEnabled { get; set; }
        /// <summary>
        /// DataCaptureModes is the enum nested in Print.
        /// </summary>
        [DataMember]
        public Print.DataCaptureModes PrintDataCaptureMode { get; set; }
        #endregion

        #region MMS
        /// <summary>
        /// Plain int with no range check in this contract.
        /// </summary>
        [DataMember]
        public int MaxPrints { get; set; }
        #endregion

        #region Other
        /// <summary>
        /// Free-form string sent without any fixed structure.
        /// </summary>
        [DataMember]
        public string Other { get; set; }
        #endregion
    }
}
