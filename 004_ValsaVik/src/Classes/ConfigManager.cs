/*
 * Keeps the program's settings in static properties and moves them to and from the registry by
 * reflection. StoredSettings lists the property names, and the static constructor records each
 * property's initial value in Defaults before loading the current mode. LoadFromRegistry resets
 * every stored property to its default before reading it, then rebuilds the managers and the image
 * source list; it must run before any manager is used, and the static constructor ensures that it
 * does. SaveToRegistry, GetSettings and ApplySettings write, export and import the same values.
 * ApplyEventSettings copies a selected Event Cloud event onto the properties and managers, and
 * GetSettingsJson and DisclaimerStringToSend build the JSON the clients receive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using LogicNP.CryptoLicensing;
using Newtonsoft.Json.Linq;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;

namespace ValsaVik.Classes
{
    /// <summary>
    /// The program's settings. Each AppModes keeps its own set in the registry (see
    /// RegistryHelper): changing AppMode loads that mode's set. The sign-in values always live in
    /// the Event Cloud set, since they are read before the mode is known.
    /// </summary>
    public static class ConfigManager
    {
        /// <summary>
        /// The numbers are sent to the tablet clients as one byte.
        /// </summary>
        public enum PhotoMode
        {
            /// <summary>
            /// The explicit numbers fix what each client receives; renumbering a member changes the
            /// byte that is sent.
            /// </summary>
            PhotoModeEvent = 0,
            PhotoModeAlbums = 1
        }

        /// <summary>
        /// The registry value name prefix of the image sources; each source is stored as its XML
        /// under "ImageSources\" + its ID.
        /// </summary>
        private const string ImageSourcesPrefix = "ImageSources\\";

        /// <summary>
        /// The properties kept in the registry under their own names.
        /// </summary>
        private static readonly string[] StoredSettings =
        {
            "servername", "password", "EventName", "SelectedEvent", "Mode", "ShareOriginalFile",
            "DisclaimerEnabled", "Disclaimer", "DisclaimerTitle", "DisclaimerUserMustAgree", "DisclaimerAgreeButtonText",
            "DisclaimerDisagreeButtonText", "DisclaimerUserMustAgreeError",
            "CustomAppTitle", "CustomColorPrimary", "CustomColorSecondary", "CustomColorTertiary", "CustomColorText",
            "CustomIdleScreen", "CustomIdleScreenEnabled", "CustomThankYouScreen", "SurveyWelcomeScreen", "SurveyScreens",
            "MmsEnabled", "MmsCountryDefault", "IPadImageQuality", "UploadQuality", "EnablePhotoFilters",
            "EnableOverlay", "LandOverlayPath", "PortOverlayPath", "CreatePrintable4x6",
            "AnimationCreate", "AnimationNumPhotos", "AnimationImageLength", "AnimationSize", "AnimationOverlayLength",
            "AnimationOverlayPath", "AnimationAutoReverse", "AnimationShowGifOnly", "AnimationLoops", "AnimationSoundFile",
            "AnimationUploadToGallery", "VideoWatermark", "VideoResize", "MaxVideoSize", "PreRollVideo", "PostRollVideo",
            "StagingMode", "CommandFile",
            "AutoStartEnabled", "AutoStartGalleryUpload", "AutoStartIgnoreValidationErrors", "LocalDataCapturePath",
            "FishFilesCount", "FishWaitingTime", "FishIDOffset", "FishIDLength"
        };

        /// <summary>
        /// DeviceServer is the start value, so the static constructor loads that mode's set; the
        /// Event Cloud set loads only once AppMode is changed.
        /// </summary>
        private static AppModes appMode = AppModes.DeviceServer;

        /// <summary>
        /// The stored settings' defaults as text, so a mode without a value gets the default and
        /// not the other mode's value.
        /// </summary>
        private static readonly Dictionary<string, string> Defaults = new Dictionary<string, string>();

        /// <summary>
        /// Runs once, before the first use of any member of this class.
        /// </summary>
        static ConfigManager()
        {
            // In C#, static field and property initializers run before this body, so GetValue
            // reads each initializer's value, for example "US" for MmsCountryDefault or 1024 for
            // IPadImageQuality. Every name in StoredSettings must match a public static property
            // exactly, case included, as with "servername". GetProperty returns null for any other
            // name, and the GetValue call then throws.
            foreach (string name in StoredSettings)
                Defaults[name] = RegistrySettings.ToText(typeof(ConfigManager).GetProperty(name).GetValue(null, null));

            // Loading here also creates the managers, so they are not null once the class is in
            // use.
            LoadFromRegistry();
        }

        #region Mode and sign-in

        /// <summary>
        /// Setting another mode saves nothing and loads that mode's settings.
        /// </summary>
        public static AppModes AppMode
        {
            get { return appMode; }
            set
            {
                // Setting the current mode again does nothing. On a real switch, edits made in
                // memory to the old mode are dropped unless SaveToRegistry ran first.
                if (appMode != value)
                {
                    appMode = value;
                    LoadFromRegistry();
                }
            }
        }

        public static bool KeepMeSigned
        {
            // Passes AppModes.EventCloudServer explicitly, so the value is the same whichever mode
            // is current; it is stored as the text of bool.ToString, "True" or "False".
            get { return RegistryHelper.GetFromRegistryBool("KeepMeSigned", false, AppModes.EventCloudServer); }
            set { RegistryHelper.SaveToRegistry("KeepMeSigned", value.ToString(), false, AppModes.EventCloudServer); }
        }

        public static bool RememberCredentials
        {
            get { return RegistryHelper.GetFromRegistryBool("RememberCredentials", false, AppModes.EventCloudServer); }
            set { RegistryHelper.SaveToRegistry("RememberCredentials", value.ToString(), false, AppModes.EventCloudServer); }
        }

        public static string LastUserName
        {
            get { return RegistryHelper.GetFromRegistry("LastUserName", string.Empty, false, AppModes.EventCloudServer); }
            // A null is stored as the empty string, so reading it back gives the empty string
            // rather than null.
            set { RegistryHelper.SaveToRegistry("LastUserName", value ?? string.Empty, false, AppModes.EventCloudServer); }
        }

        /// <summary>
        /// Stored encrypted.
        /// </summary>
        public static string LastPassword
        {
            get { return RegistryHelper.GetFromRegistry("LastPassword", string.Empty, true, AppModes.EventCloudServer); }
            set { RegistryHelper.SaveToRegistry("LastPassword", value ?? string.Empty, true, AppModes.EventCloudServer); }
        }

        #endregion

        #region Managers

        /// <summary>
        /// LoadFromRegistry replaces these instances on every load, mode switch and import; a
        /// reference kept elsewhere goes on pointing to the old object.
        /// </summary>
        public static EmailManager emailManager { get; private set; }
        public static TwitterManager twitterManager { get; private set; }
        public static FacebookUserManager facebookUserManager { get; private set; }
        public static FacebookClientManager facebookClientManager { get; private set; }
        public static PrintManager printManager { get; private set; }
        public static ModeManager ModeManager { get; private set; }
        public static TwilioManager TwilioManager { get; private set; }
        public static InstagramManager InstagramManager { get; private set; }
        public static LinkedInSettings LinkedInSettings { get; private set; }
        public static CyriVikImageHostingManager CyriVikImageHosting { get; private set; }
        public static DataCaptureSettingsManager dataCaptureSettingsManager { get; private set; }

        #endregion

        #region Stored settings

        /// <summary>
        /// Defaults to the computer's name until another name is stored.
        /// </summary>
        public static string servername { get; set; } = Environment.MachineName;

        /// <summary>
        /// The clients' password as lower-case MD5 hex (see EncodeToMD5); the empty password until
        /// one is set.
        /// </summary>
        public static string password { get; set; } = EncodeToMD5(string.Empty);

        public static string EventName { get; set; } = string.Empty;
        public static string SelectedEvent { get; set; } = string.Empty;
        /// <summary>
        /// The selected Event Cloud event's e-mail text, which goes into its template.
        /// </summary>
        public static string EventEmailText { get; set; } = string.Empty;
        /// <summary>
        /// Stored under "Mode" through RegistrySettings, like the other names in StoredSettings.
        /// </summary>
        public static PhotoMode Mode { get; set; } = PhotoMode.PhotoModeEvent;
        public static bool ShareOriginalFile { get; set; }

        public static bool DisclaimerEnabled { get; set; }
        public static string Disclaimer { get; set; } = string.Empty;
        public static string DisclaimerTitle { get; set; } = "Disclaimer";
        public static bool DisclaimerUserMustAgree { get; set; }
        public static string DisclaimerAgreeButtonText { get; set; } = "Agree";
        public static string DisclaimerDisagreeButtonText { get; set; } = "Disagree";
        public static string DisclaimerUserMustAgreeError { get; set; } = "You must agree to continue.";

        public static string CustomAppTitle { get; set; } = string.Empty;
        public static string CustomColorPrimary { get; set; } = string.Empty;
        public static string CustomColorSecondary { get; set; } = string.Empty;
        public static string CustomColorTertiary { get; set; } = string.Empty;
        public static string CustomColorText { get; set; } = string.Empty;
        public static string CustomIdleScreen { get; set; } = string.Empty;
        public static bool CustomIdleScreenEnabled { get; set; }
        public static string CustomThankYouScreen { get; set; } = string.Empty;
        public static string SurveyWelcomeScreen { get; set; } = string.Empty;

        /// <summary>
        /// Survey screen images by screen key.
        /// </summary>
        public static Dictionary<string, string> SurveyScreens { get; set; } = new Dictionary<string, string>();

        public static bool MmsEnabled { get; set; }
        public static string MmsCountryDefault { get; set; } = "US";

        /// <summary>
        /// Width in pixels of the copies sent to the tablets.
        /// </summary>
        public static int IPadImageQuality { get; set; } = 1024;
        public static int UploadQuality { get; set; } = 80;
        public static bool EnablePhotoFilters { get; set; }
        public static bool EnableOverlay { get; set; }
        public static string LandOverlayPath { get; set; } = string.Empty;
        public static string PortOverlayPath { get; set; } = string.Empty;
        public static bool CreatePrintable4x6 { get; set; }

        public static bool AnimationCreate { get; set; }
        public static int AnimationNumPhotos { get; set; } = 5;
        /// <summary>
        /// Seconds each photo is shown.
        /// </summary>
        public static double AnimationImageLength { get; set; } = 5;
        public static int AnimationSize { get; set; } = 600;
        public static double AnimationOverlayLength { get; set; } = 5;
        public static string AnimationOverlayPath { get; set; } = string.Empty;
        public static bool AnimationAutoReverse { get; set; }
        public static bool AnimationShowGifOnly { get; set; }
        public static int AnimationLoops { get; set; } = 1;
        public static string AnimationSoundFile { get; set; } = string.Empty;
        public static bool AnimationUploadToGallery { get; set; } = true;

        public static string VideoWatermark { get; set; } = string.Empty;
        public static bool VideoResize { get; set; }
        /// <summary>
        /// Largest shared video in bytes.
        /// </summary>
        public static int MaxVideoSize { get; set; } = 15 * 1024 * 1024;
        public static string PreRollVideo { get; set; } = string.Empty;
        public static string PostRollVideo { get; set; } = string.Empty;

        public static bool StagingMode { get; set; }
        /// <summary>
        /// These licence switches are not in StoredSettings, so LoadFromRegistry neither resets nor
        /// reads them, and they keep their values across mode switches and imports; EnableFeature
        /// sets them.
        /// </summary>
        public static bool IsPhotoshopEnabled { get; set; }
        public static bool IsPhotoModeEnabled { get; set; }
        public static bool IsMosaicEnabled { get; set; }
        public static bool IsMicrositeEnabled { get; set; }
        public static bool CommandFileEnabled { get; set; }
        /// <summary>
        /// Only the path is stored; CommandFileEnabled beside it comes from the licence.
        /// </summary>
        public static string CommandFile { get; set; } = string.Empty;
        public static bool BarcodeScanningEnabled { get; set; }

        public static bool AutoStartEnabled { get; set; }
        public static bool AutoStartGalleryUpload { get; set; }
        public static bool AutoStartIgnoreValidationErrors { get; set; }

        /// <summary>
        /// Defaults to a DataCapture folder under the same root that ApplyEventSettings uses for
        /// its Customization folder.
        /// </summary>
        public static string LocalDataCapturePath { get; set; } = Path.Combine(@"c:\cyrivik social", "DataCapture");

        public static int FishFilesCount { get; set; } = 5;
        public static int FishWaitingTime { get; set; } = 5;
        public static int FishIDOffset { get; set; } = 5;
        public static int FishIDLength { get; set; } = 5;

        /// <summary>
        /// LoadFromRegistry assigns a new list rather than clearing this one, so a list fetched
        /// earlier keeps its old entries.
        /// </summary>
        public static List<IImageSourceSettings> ImageSourceSettings { get; private set; } = new List<IImageSourceSettings>();

        #endregion

        #region Running event (not stored)

        /// <summary>
        /// None of these values are in StoredSettings, so they survive a mode switch and are never
        /// written to the registry.
        /// </summary>
        public static EventStatus EventStatus { get; private set; } = new EventStatus();
        public static bool EventPublished { get; set; }
        /// <summary>
        /// Holds the local time at which the class was first used, not the time an event started.
        /// </summary>
        public static DateTime EventStart { get; set; } = DateTime.Now;
        public static DateTime EventDate { get; set; } = DateTime.Today;

        /// <summary>
        /// True once the selected event's settings are in place, so the event can start.
        /// </summary>
        public static bool SettingsLoaded { get; set; }

        /// <summary>
        /// Set from the licence on every start; never stored.
        /// </summary>
        public static bool NoSharingRestrictions { get; set; }

        /// <summary>
        /// The source file of each processed file, by processed file name, for sharing the
        /// original.
        /// </summary>
        public static Dictionary<string, string> OriginalFiles { get; private set; } = new Dictionary<string, string>();

        public static bool IsVirtualEvent
        {
            // Compares each event ID's text exactly with SelectedEvent, and is evaluated on every
            // read.
            get { return EventCloudHelper.VirtualEvents.Any(e => e.Id.ToString() == SelectedEvent); }
        }

        public static event EventHandler ServerNameChanged;

        public static void OnServerNameChanged()
        {
            // The sender is null because the event is static.
            ServerNameChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Minutes since the event was started; 0 while it is stopped.
        /// </summary>
        public static double GetSessionLength()
        {
            if (!EventStatus.IsStarted)
                return 0;

            // UtcNow is used, so LastStatusChange has to be in UTC for the difference to be right;
            // an event started 90 seconds ago gives 1.5.
            return (DateTime.UtcNow - EventStatus.LastStatusChange).TotalMinutes;
        }

        /// <summary>
        /// Takes a selected Event Cloud event into the values the window, the kiosk servers and the
        /// processors read: its sharing station's disclaimer, title, colours, sharing and add-on
        /// switches, the screens and overlays EventCloudHelper.LoadEventsFiles keeps in the event's
        /// customization folder (a file is named only when the event has its address), the event's
        /// Twitter and Instagram hashtag sources and its microsite. Its e-mail sender, subject, template and
        /// text go to the E-Mail settings (this mode has no E-Mail tab) with the sending key of the config
        /// that EventCloudHelper fetched at sign-in. Then SettingsLoaded is true.
        /// </summary>
        public static void ApplyEventSettings(EventSettings evnt)
        {
            // The ID as text names the customization folder below and is what IsVirtualEvent
            // matches.
            SelectedEvent = evnt.Id.ToString();
            EventName = evnt.Name;
            EventDate = evnt.Date;
            EventPublished = evnt.Published;
            // A missing microsite sets MicrositeBaseUrl to null.
            EventStatus.MicrositeBaseUrl = evnt.Microsite?.MicrositeUrl;

            // A null station falls back to a new SharingStation, so the steps below can read its
            // members.
            var station = evnt.Settings ?? new SharingStation();
            string folder = Path.Combine(@"c:\cyrivik social", "Customization", SelectedEvent);
            // Gives the file's path in the event folder only when the address starts with "http";
            // a null, empty or any other address gives the empty string, which later reads as "no
            // file". Example: SelectedEvent "42" and name "IdleScreen.jpg" give IdleScreen.jpg
            // inside the folder ending Customization\42.
            Func<string, string, string> file = (url, name) => !string.IsNullOrEmpty(url) && url.StartsWith("http") ? Path.Combine(folder, name) : string.Empty;

            // A missing add-on falls back to a new DisclaimerAddon; null texts become empty rather
            // than the property defaults such as "Agree".
            var disclaimer = station.DisclaimerAddon ?? new DisclaimerAddon();
            DisclaimerEnabled = disclaimer.Enabled;
            DisclaimerTitle = disclaimer.Title ?? string.Empty;
            Disclaimer = disclaimer.Text ?? string.Empty;
            DisclaimerUserMustAgree = disclaimer.Required;
            DisclaimerAgreeButtonText = disclaimer.AgreeButtonText ?? string.Empty;
            DisclaimerDisagreeButtonText = disclaimer.DisagreeButtonText ?? string.Empty;
            DisclaimerUserMustAgreeError = disclaimer.DisagreeError ?? string.Empty;

            CustomAppTitle = station.Title ?? string.Empty;
            CustomColorPrimary = station.ColorPrimary ?? string.Empty;
            CustomColorSecondary = station.ColorSecondary ?? string.Empty;
            CustomColorTertiary = station.ColorTertiary ?? string.Empty;
            CustomColorText = station.ColorText ?? string.Empty;
            // ModeManager is the instance created by the last LoadFromRegistry, so these values
            // are lost when the next load replaces it.
            ModeManager.IpadBackgroundImage = file(station.SelectScreenBgUrl, "custombackground.png");
            ModeManager.SharingScreenBackground = file(station.ShareScreenBgUrl, "SharingScreen.jpg");
            CustomIdleScreenEnabled = station.IdleScreen;
            // With the idle screen off, no file is named even if the event has one.
            CustomIdleScreen = station.IdleScreen ? file(station.IdleScreenBgUrl, "IdleScreen.jpg") : string.Empty;
            CustomThankYouScreen = file(station.ThankYouScreenBgUrl, "ThankYouScreen.jpg");
            LandOverlayPath = file(station.WatermarkingAddon?.LandscapeOverlayUrl, "landscape_overlay.png");
            PortOverlayPath = file(station.WatermarkingAddon?.PortraitOverlayUrl, "portrait_overlay.png");
            // The overlay is on when either orientation has a file.
            EnableOverlay = LandOverlayPath.Length > 0 || PortOverlayPath.Length > 0;
            VideoWatermark = file(station.WatermarkingAddon?.VideoOverlayUrl, "video_overlay.png");
            ShareOriginalFile = station.ShareOriginal;
            // A width of zero or less keeps the current value.
            if (station.ImageQuality > 0)
                IPadImageQuality = station.ImageQuality;

            // Comparing with true turns the null of a missing section into false. Example: with no
            // FacebookSharing section, posts and microsite upload are off, UseDefaultfbApp is true
            // because null != true, and fbAppID is empty.
            facebookUserManager.postsEnabled = station.FacebookSharing?.Enabled == true;
            facebookUserManager.micrositeUpload = station.FacebookSharing?.Microsite == true;
            facebookUserManager.UseDefaultfbApp = station.FacebookSharing?.CustomApp != true;
            facebookUserManager.fbAppID = station.FacebookSharing?.CustomApp == true ? station.FacebookSharing.CustomAppId : string.Empty;
            twitterManager.postsEnabled = station.TwitterSharing?.Enabled == true;
            twitterManager.wallMessage = station.TwitterSharing?.Message ?? string.Empty;
            // Without a custom app, TwitterManager's default key and secret are used.
            twitterManager.consumerKey = station.TwitterSharing?.CustomApp == true ? station.TwitterSharing.CustomAppId : TwitterManager.DefaultClientID;
            twitterManager.secret = station.TwitterSharing?.CustomApp == true ? station.TwitterSharing.CustomAppSecret : TwitterManager.DefaultSecret;
            InstagramManager.InstagramEnabled = station.InstagramSharing?.Enabled == true;
            InstagramManager.WallMessage = station.InstagramSharing?.Message ?? string.Empty;
            emailManager.emailEnabled = station.EmailSharing?.Enabled == true;
            emailManager.SendgridFromEmail = station.EmailSharing?.FromEmail ?? string.Empty;
            emailManager.SendgridFromName = station.EmailSharing?.FromName ?? string.Empty;
            emailManager.SendgridSubject = station.EmailSharing?.Subject ?? string.Empty;
            // The event's template, kept by EventCloudHelper, is the body and its text fills the
            // template's %user_text%; an event without a template sends its text alone.
            EventEmailText = station.EmailSharing?.EmailText ?? string.Empty;
            // A null TemplateId, or no stored template for it, leaves template empty, so the body
            // falls back to EventEmailText.
            string template = evnt.TemplateId == null ? string.Empty : RegistryHelper.GetFromRegistry("Templates", evnt.TemplateId.ToString(), string.Empty);
            emailManager.SendgridBody = string.IsNullOrEmpty(template) ? EventEmailText : template;
            string config = EventCloudHelper.GlobalSettings?.Config;
            // The sign-in config is JSON; a missing "sendgrid_api_key" gives null from the cast
            // and so the empty string. Config text that is not JSON makes JObject.Parse throw, and
            // nothing after this line is applied, SettingsLoaded included.
            emailManager.SendgridApiKey = string.IsNullOrEmpty(config) ? string.Empty : (string)JObject.Parse(config)["sendgrid_api_key"] ?? string.Empty;
            MmsEnabled = station.TextSharing?.Enabled == true;
            // Twilio sending is on only with a custom app, while MmsEnabled above follows the
            // section's Enabled alone.
            TwilioManager.TwilioEnabled = station.TextSharing?.CustomApp == true;
            TwilioManager.AccountSid = station.TextSharing?.CustomAppId ?? string.Empty;
            TwilioManager.AuthToken = station.TextSharing?.CustomAppSecret ?? string.Empty;
            TwilioManager.FromNumber = station.TextSharing?.CustomAppFrom ?? string.Empty;
            TwilioManager.Message = station.TextSharing?.Message ?? string.Empty;
            printManager.printEnabled = station.PrintSharing?.Enabled == true;
            printManager.DataCaptureEnabled = station.PrintSharing?.DataCapture == true;
            Print.DataCaptureModes captureMode;
            // Parsed by name ignoring case; a null or unknown kind leaves the current
            // DataCaptureMode.
            if (Enum.TryParse(station.PrintSharing?.DataCaptureKind, true, out captureMode))
                printManager.DataCaptureMode = captureMode;
            // A missing section gives a null count, and null > 0 is false, so MaxPrints then keeps
            // its value.
            if (station.PrintSharing?.MaxPrints > 0)
                printManager.MaxPrints = station.PrintSharing.MaxPrints;
            dataCaptureSettingsManager.ForceUserPrivacy = station.PrivacyAddon?.Enabled == true;
            dataCaptureSettingsManager.NoCloudStorage = station.PrivacyAddon?.NoCloudStorage == true;
            dataCaptureSettingsManager.LocalDataCapture = station.PrivacyAddon?.SaveLocally == true;

            // A missing add-on gives a new AnimationAddon's values for the four flags below.
            var animation = station.AnimationAddon ?? new AnimationAddon();
            AnimationCreate = animation.Enabled;
            AnimationAutoReverse = animation.Reverse;
            AnimationShowGifOnly = animation.GifOnly;
            AnimationUploadToGallery = animation.Upload;
            // A photo count of zero or less keeps the current AnimationNumPhotos.
            if (animation.PhotosCount > 0)
                AnimationNumPhotos = animation.PhotosCount;

            var hashtags = station.HashtagPrintingAddon;
            if (hashtags != null)
            {
                // A source of each kind is added only when none is present, so applying settings
                // again adds no duplicates.
                if (hashtags.TwitterEnabled && !ImageSourceSettings.OfType<TwitterImageSourceSettings>().Any())
                    ImageSourceSettings.Add(new TwitterImageSourceSettings());
                if (hashtags.InstagramEnabled && !ImageSourceSettings.OfType<InstagramImageSourceSettings>().Any())
                    ImageSourceSettings.Add(new InstagramImageSourceSettings());
                // Null hashtags become empty before the sources read them.
                hashtags.TwitterHashtag = hashtags.TwitterHashtag ?? string.Empty;
                hashtags.InstagramHashtag = hashtags.InstagramHashtag ?? string.Empty;
                // Each source in the list receives the hashtags and the event ID, folder and
                // virtual booth sources included.
                foreach (var source in ImageSourceSettings)
                    source.ApplySettings(hashtags, evnt.Id);
            }

            // Reached only when every step above succeeded.
            SettingsLoaded = true;
        }

        #endregion

        #region Loading and saving

        /// <summary>
        /// Reads every setting of the current mode from the registry. Values not stored keep their
        /// defaults.
        /// </summary>
        public static void LoadFromRegistry()
        {
            // Example: switching to a mode where MmsCountryDefault was never saved first sets it
            // from the text of "US", then finds nothing to load, so it stays "US" instead of
            // keeping the other mode's value.
            foreach (string name in StoredSettings)
            {
                PropertyInfo property = typeof(ConfigManager).GetProperty(name);
                property.SetValue(null, RegistrySettings.FromText(Defaults[name], property.PropertyType), null);
                RegistrySettings.Load(property, null, name, false);
            }

            // Fresh instances replace the old ones on every load, and anything ApplyEventSettings
            // put into the old ones is gone.
            emailManager = new EmailManager();
            twitterManager = new TwitterManager();
            facebookUserManager = new FacebookUserManager();
            facebookClientManager = new FacebookClientManager();
            printManager = new PrintManager();
            ModeManager = new ModeManager();
            TwilioManager = new TwilioManager();
            InstagramManager = new InstagramManager();
            LinkedInSettings = new LinkedInSettings();
            CyriVikImageHosting = new CyriVikImageHostingManager();
            dataCaptureSettingsManager = new DataCaptureSettingsManager();

            ImageSourceSettings = new List<IImageSourceSettings>();
            // Each value named with the prefix is one source, and its root element name picks the
            // class.
            foreach (string name in RegistryHelper.GetValueNames(string.Empty).Where(n => n.StartsWith(ImageSourcesPrefix)))
            {
                try
                {
                    var doc = new XmlDocument();
                    doc.LoadXml(RegistryHelper.GetFromRegistry(name, string.Empty));
                    IImageSourceSettings source = CreateImageSourceSettings(doc.DocumentElement.Name);
                    // Unknown element names are skipped without a log entry.
                    if (source == null)
                        continue;

                    source.ApplySettings(doc);
                    ImageSourceSettings.Add(source);
                }
                catch (Exception ex)
                {
                    // A source whose XML or settings fail is logged and left out, and the others
                    // still load.
                    Logger.Error(ex, "Loading image source '" + name + "' has failed.");
                }
            }
        }

        private static IImageSourceSettings CreateImageSourceSettings(string elementName)
        {
            switch (elementName)
            {
                case "FolderImageSource": return new FolderImageSourceSettings();
                case "TwitterImageSource": return new TwitterImageSourceSettings();
                case "InstagramImageSource": return new InstagramImageSourceSettings();
                case "VirtualBoothImageSource": return new VirtualBoothImageSourceSettings();
                default: return null;
            }
        }

        /// <summary>
        /// Writes every setting of the current mode, its managers and its image sources. Stored
        /// image sources that are no longer in the list are removed.
        /// </summary>
        public static void SaveToRegistry()
        {
            // Each stored property is written from its current in-memory value.
            foreach (string name in StoredSettings)
                RegistrySettings.Save(typeof(ConfigManager).GetProperty(name), null, name, false);

            emailManager.SaveToRegistry();
            twitterManager.SaveToRegistry();
            facebookUserManager.SaveToRegistry();
            facebookClientManager.SaveToRegistry();
            printManager.SaveToRegistry();
            ModeManager.SaveToRegistry();
            TwilioManager.SaveToRegistry();
            InstagramManager.SaveToRegistry();
            LinkedInSettings.SaveToRegistry();
            CyriVikImageHosting.SaveToRegistry();
            dataCaptureSettingsManager.SaveToRegistry();

            // Holds the full value names written in this save, prefix included, for the deletion
            // below.
            var ids = new HashSet<string>();
            // ToList takes a copy, so the loop walks a snapshot of the list.
            foreach (var source in ImageSourceSettings.ToList())
            {
                ids.Add(ImageSourcesPrefix + source.ID);
                // Each source is written as its settings XML under the prefix plus its ID, so two
                // sources with the same ID share one value and the later one wins.
                RegistryHelper.SaveToRegistry(ImageSourcesPrefix + source.ID, source.GetSettings().OuterXml);
            }

            // Example: with sources A and B stored and only A left in the list, B's value is
            // deleted here, after A's was written above.
            foreach (string name in RegistryHelper.GetValueNames(string.Empty).Where(n => n.StartsWith(ImageSourcesPrefix) && !ids.Contains(n)))
                RegistryHelper.DeleteValue(name);
        }

        /// <summary>
        /// The current mode's settings as one document for File > Export: each stored value as a
        /// Value element with its name and kind (String or DWord).
        /// </summary>
        public static XmlDocument GetSettings()
        {
            // Saving first makes the registry, which the loop reads, match the in-memory values.
            SaveToRegistry();

            var doc = new XmlDocument();
            var root = doc.CreateElement("Settings");
            doc.AppendChild(root);
            // Walks every value name RegistryHelper lists for the empty subkey, image sources
            // included.
            foreach (string name in RegistryHelper.GetValueNames(string.Empty))
            {
                if (!IsExported(name))
                    continue;

                // Values that read back as null are left out.
                string value = RegistryHelper.GetFromRegistry(name, null);
                if (value == null)
                    continue;

                var element = doc.CreateElement("Value");
                element.SetAttribute("name", name);
                // The kind comes from the stored value's type: an int is a DWord, and anything
                // else is a String.
                element.SetAttribute("kind", RegistryHelper.GetValue(name) is int ? "DWord" : "String");
                element.InnerText = value;
                root.AppendChild(element);
            }

            return doc;
        }

        /// <summary>
        /// File > Import: replaces the current mode's settings with those of an exported document
        /// and loads them. Image sources not in the document are removed.
        /// </summary>
        public static void ApplySettings(XmlDocument doc)
        {
            // A wrong document is refused before anything is changed.
            if (doc.DocumentElement == null || doc.DocumentElement.Name != "Settings")
                throw new FormatException("Not a settings file.");
            // The Value elements are gathered before any deletion, so a document without any only
            // removes the image sources and then reloads.
            var values = doc.DocumentElement.SelectNodes("Value").Cast<XmlElement>().ToList();

            // Every stored image source is deleted first, so only those in the document remain.
            // Other stored values missing from the document are not deleted and keep their stored
            // content.
            foreach (string name in RegistryHelper.GetValueNames(string.Empty).Where(n => n.StartsWith(ImageSourcesPrefix)))
                RegistryHelper.DeleteValue(name);

            foreach (var element in values)
            {
                string name = element.GetAttribute("name");
                // Names that IsExported leaves out are ignored on import too, so a document cannot
                // set the sign-in cache or the licence switches.
                if (!IsExported(name))
                    continue;

                // DWord text goes through Convert.ToInt32; text that is not a number throws, after
                // the image sources were deleted and earlier values were written.
                if (element.GetAttribute("kind") == "DWord")
                    RegistryHelper.SaveToRegistry(name, Convert.ToInt32(element.InnerText));
                else
                    RegistryHelper.SaveToRegistry(name, element.InnerText);
            }

            // Reloading puts the imported values into the properties and rebuilds the managers and
            // image sources.
            LoadFromRegistry();
        }

        /// <summary>
        /// Account data cached from the Event Cloud is not part of an export, nor are the switches
        /// that only the licence sets.
        /// </summary>
        private static bool IsExported(string name)
        {
            // The name must match an entry exactly, case included; a null or empty name is never
            // exported.
            return !string.IsNullOrEmpty(name) && !new[] { "RefreshToken", "User", "Company", "Balance", "Subscription", "KeepMeSigned", "RememberCredentials", "LastUserName", "LastPassword",
                "IsMicrositeEnabled", "IsPhotoshopEnabled", "IsMosaicEnabled", "CommandFileEnabled", "BarcodeScanningEnabled", "IsPhotoModeEnabled" }.Contains(name);
        }

        #endregion

        #region Client data

        public static string DisclaimerStringToSend()
        {
            // The key names are what the clients read; JObject.ToString gives indented JSON.
            return new JObject(
                new JProperty("enabled", DisclaimerEnabled),
                new JProperty("title", DisclaimerTitle),
                new JProperty("text", Disclaimer),
                new JProperty("user_must_agree", DisclaimerUserMustAgree),
                new JProperty("agree_button_text", DisclaimerAgreeButtonText),
                new JProperty("disagree_button_text", DisclaimerDisagreeButtonText),
                new JProperty("disagree_error", DisclaimerUserMustAgreeError)).ToString();
        }

        /// <summary>
        /// The event's settings in the form the kiosk clients read (ValsaVik.Client's Settings).
        /// </summary>
        public static string GetSettingsJson()
        {
            // The screen entries under customization say only whether a file is set, not its path;
            // each manager's StringToSend must return a JSON object's text, or JObject.Parse
            // throws.
            var json = new JObject(
                new JProperty("name", EventName),
                new JProperty("app_mode", AppMode == AppModes.EventCloudServer ? "EventCloud" : "Classic"),
                new JProperty("disclaimer", JObject.Parse(DisclaimerStringToSend())),
                new JProperty("customization", new JObject(
                    new JProperty("custom_app_title", CustomAppTitle),
                    new JProperty("primary_color", CustomColorPrimary),
                    new JProperty("secondary_color", CustomColorSecondary),
                    new JProperty("tertiary_color", CustomColorTertiary),
                    new JProperty("text_color", CustomColorText),
                    new JProperty("thank_you_screen", !string.IsNullOrEmpty(CustomThankYouScreen)),
                    new JProperty("idle_screen", !string.IsNullOrEmpty(CustomIdleScreen)),
                    new JProperty("background", !string.IsNullOrEmpty(ModeManager.IpadBackgroundImage)),
                    new JProperty("sharing_screen", !string.IsNullOrEmpty(ModeManager.SharingScreenBackground)))),
                new JProperty("facebook_sharing", JObject.Parse(facebookUserManager.StringToSend())),
                new JProperty("twitter_sharing", JObject.Parse(twitterManager.StringToSend())),
                new JProperty("print", JObject.Parse(printManager.StringToSend())),
                new JProperty("email_sharing", JObject.Parse(emailManager.StringToSend())),
                new JProperty("mms_sharing", JObject.Parse(TwilioManager.StringToSend())),
                new JProperty("instagram_sharing", JObject.Parse(InstagramManager.StringToSend())));

            return json.ToString();
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Turns on the features a licence code carries. The code is checked by CryptoLicensing
        /// with the program's validation key; false when it is not valid.
        /// </summary>
        public static bool EnableFeature(string serial)
        {
            // The licence is kept in the registry; LicenseCode is set before Status is read, so
            // the status belongs to this code.
            var license = new CryptoLicense(LicenseStorageMode.ToRegistry, Program.ValidationKey);
            license.LicenseCode = serial;
            if (license.Status != LicenseStatus.Valid)
                return false;

            // Each switch can only be turned on: |= keeps a feature an earlier licence enabled,
            // even when this code lacks it.
            IsMicrositeEnabled |= license.IsFeaturePresent(LicenseFeatures.Feature5, true);
            IsPhotoshopEnabled |= license.IsFeaturePresent(LicenseFeatures.Feature6, true);
            IsMosaicEnabled |= license.IsFeaturePresent(LicenseFeatures.Feature7, true);
            CommandFileEnabled |= license.IsFeaturePresent(LicenseFeatures.Feature8, true);
            BarcodeScanningEnabled |= license.IsFeaturePresent(LicenseFeatures.Feature9, true);
            IsPhotoModeEnabled |= license.IsFeaturePresent(LicenseFeatures.Feature10, true);
            // Reached, and saved, only for a valid code.
            license.Save();
            return true;
        }

        /// <summary>
        /// With local data capture on, keeps a copy of the file in LocalDataCapturePath.
        /// </summary>
        public static void SaveToLocalDataCaptureStorage(string path)
        {
            // Returns without doing anything when local capture is off or the file does not exist.
            if (!dataCaptureSettingsManager.LocalDataCapture || !File.Exists(path))
                return;

            try
            {
                Directory.CreateDirectory(LocalDataCapturePath);
                // The copy keeps only the file name and overwrites an existing file, so when two
                // sources share a name, the later copy replaces the earlier one.
                File.Copy(path, Path.Combine(LocalDataCapturePath, Path.GetFileName(path)), true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Saving '" + path + "' to the local data capture storage has failed.");
            }
        }

        public static string EncodeTo64(string toEncode)
        {
            // Null is encoded like the empty string, giving an empty result.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(toEncode ?? string.Empty));
        }

        /// <summary>
        /// Lower-case hex of the MD5 of the UTF-8 bytes, as the clients send passwords.
        /// </summary>
        public static string EncodeToMD5(string input)
        {
            using (var md5 = MD5.Create())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input ?? string.Empty));
                var sb = new StringBuilder();
                // Each byte becomes two lower-case hex digits, so the 16-byte MD5 hash gives 32
                // characters.
                foreach (byte b in data)
                    sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        #endregion
    }
}
