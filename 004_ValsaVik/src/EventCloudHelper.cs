/*
 * Keeps the desktop client in step with the event cloud service. It signs the user in and pulls
 * the event list, per-event settings, templates, surveys and account data into registry caches. It
 * also downloads each event's customization images into a folder per event, uploads photos and
 * videos, and posts tracking and survey data. ReloadEvents and ReloadSubscription refresh the
 * registry from the service when IsOnline reports it reachable, then always rebuild Events,
 * VirtualEvents, User, Company and Subscription from the registry, so the same path serves offline
 * start-ups. LoadEventsFiles relies on Events being current, and GetCurrentOverlay combines the
 * rebuilt Subscription with ConfigManager's event date and published flag to pick a watermark.
 */
using LogicNP.CryptoLicensing;
using Newtonsoft.Json;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Imaging;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.FFMPEG;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Surveys;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace ValsaVik
{
    /// <summary>
    /// Every member is static, so the event lists, subscription, online flag and API client are
    /// shared by the whole process; the static constructor fills the lists before any member is
    /// first used.
    /// </summary>
    public static class EventCloudHelper
    {
        #region Events Handler

        /// <summary>
        /// Raised by ReloadEvents, while it holds syncRoot, once for each event that was
        /// unpublished in the previous Events list and is published in the rebuilt one; the
        /// argument is the event id as text.
        /// </summary>
        public delegate void EventPublishedHandler(string eventId);
        public static event EventPublishedHandler EventPublished;

        /// <summary>
        /// Raised by SignIn(username, password) after a token is obtained and account data
        /// reloaded; newUser is true when the username differs from ConfigManager.LastUserName as
        /// it stood when that call began.
        /// </summary>
        public delegate void SignedInHandler(bool newUser);
        public static event SignedInHandler SignedIn;

        #endregion

        /// <summary>
        /// Watermark state returned by GetCurrentOverlay: None leaves captures unmarked, while
        /// Draft and Pending name the two overlays it can select.
        /// </summary>
        public enum Overlay {
            None = 0,
            Draft = 1,
            Pending = 2,
        }

        /// <summary>
        /// Lock taken by LoadEventsFiles, GetEventFilesCount, ReloadEvents, Status and the
        /// share-count handlers. ReloadEvents holds it across network calls and a possible sign-in
        /// dialog, so the other locked members wait until it returns.
        /// </summary>
        private static object syncRoot = new Object();

        /// <summary>
        /// Both base URLs are read from application settings once, at type initialization;
        /// CLOUD_URL picks between them on each read.
        /// </summary>
        public static readonly string STAGING_URL = Properties.Settings.Default.EventCloudStagingUrl;
        public static readonly string CLOUDURL = Properties.Settings.Default.EventCloudUrl;

        /// <summary>
        /// Result and time of the last reachability probe; IsOnline reuses the result for 30
        /// seconds, and MinValue makes the very first call probe.
        /// </summary>
        private static bool online = false;
        private static DateTime lastOnlineCheck = DateTime.MinValue;

        /// <summary>
        /// Share and print tallies keyed by event id text; an entry is created on first use by the
        /// SharingQueue or PrintHelper handler.
        /// </summary>
        private static Dictionary<string, Counts> eventShareCounts = new Dictionary<string, Counts>();

        public class Counts {
            public int ShareCount {
                get;
                set;
            }

            public int PrintCount {
                get;
                set;
            }
        }

        /// <summary>
        /// Returns the staging URL whenever ConfigManager.StagingMode is set. GetUtcTime reads it
        /// at call time, but _apiClient was built from whatever it returned during type
        /// initialization.
        /// </summary>
        public static string CLOUD_URL {
            get {
                return ConfigManager.StagingMode ? STAGING_URL : CLOUDURL;
            }
        }

        #region Properties
        /// <summary>
        /// Every cached event whose time window has not ended, virtual ones included, sorted by
        /// date; ReloadEvents clears and refills it.
        /// </summary>
        public static List<EventSettings> Events {
            get;
            private set;
        }

        /// <summary>
        /// The virtual events from Events, kept as a separate date-sorted list by ReloadEvents.
        /// </summary>
        public static List<EventSettings> VirtualEvents {
            get;
            private set;
        }

        /// <summary>
        /// Starts as a default Subscription; SignIn(username, password) swaps in NoSubscription
        /// before authenticating, and ReloadSubscription then rebuilds it from registry data.
        /// </summary>
        public static ValsaVik.Classes.Subscription Subscription {
            get;
            private set;
        } = new ValsaVik.Classes.Subscription();

        /// <summary>
        /// Set only by SignIn(username, password) from the token result; CheckToken reads it before
        /// each refresh from the service.
        /// </summary>
        public static bool IsLoggedIn {
            get;
            private set;
        }

        /// <summary>
        /// True after a refreshing ReloadEvents found the server offline and fell back to registry
        /// data; each refreshing reload first sets it false, and a non-refreshing reload leaves it
        /// as it was.
        /// </summary>
        public static bool CacheMode {
            get;
            private set;
        } = false;

        /// <summary>
        /// Reads Subscription under syncRoot. With no renew date it yields an empty string, with
        /// unlimited events a fixed sentence, otherwise the credit count, for example 'You have 3
        /// credits.'.
        /// </summary>
        public static string Status {
            get {
                lock (syncRoot) {
                    if (Subscription.RenewDate != null) {
                        if (Subscription.UnlimitedEvents)
                            return "You have unlimited events";
                        else
                            return string.Format("You have {0} credits.", Subscription.AvailableCredits);
                    }

                    return "";
                }
            }
        }

        /// <summary>
        /// Replaced by ReloadGlobalSettings during sign-in; that method substitutes an empty object
        /// when no value is set, so it is not null once sign-in has succeeded.
        /// </summary>
        internal static GlobalSettings GlobalSettings { get; private set; }
        /// <summary>
        /// User and Company are rebuilt from the registry by ReloadSubscription, falling back to
        /// empty objects when nothing is stored.
        /// </summary>
        internal static User User { get; private set; }
        internal static Company Company { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Static field initializers, including _apiClient at the end of the class, run in textual
        /// order before this body.
        /// </summary>
        static EventCloudHelper() {
            Events = new List<EventSettings>();
            VirtualEvents = new List<EventSettings>();
            LoadShareCounts();
        }
        #endregion

        #region Html Http error retireval

        /// <summary>
        /// Returns the HTTP status description carried by a WebException's response, or an empty
        /// string for any other exception, a non-HTTP response or a response with no description.
        /// </summary>
        internal static string GetWebError( Exception e ) {
            string res = string.Empty;
            if( e is WebException ) {
                HttpWebResponse response = ( ( WebException )e ).Response as HttpWebResponse;
                if( response != null && response.StatusDescription != null ) {
                    res = response.StatusDescription;
                }
            }

            return res;
        }

        #endregion

        #region Methods
        /// <summary>
        /// Reads the whole resource into memory and then writes it to path, replacing any existing
        /// file; a failure in either step is logged with the URL and rethrown to the caller.
        /// </summary>
        internal static void DownloadFile(string url, string path) {
            using (WebClient wc = new WebClient()) {
                try {
                    byte[] data = wc.DownloadData(new Uri(url));
                    System.IO.File.WriteAllBytes(path, data);
                }
                catch (Exception ex) {
                    Logger.Error(ex, "Downloading file '{0}' has failed.", url);
                    throw;
                }
            }
        }

        /// <summary>
        /// Downloads customization images into a folder per event id under the fixed customization
        /// root, for every event in Events or only the one whose id text equals eventId. Nothing
        /// happens while IsOnline is false. downloadProgress receives a running count shared across
        /// all processed events, starting at 1 and rising by one for each URL that
        /// DownloadEventFile attempts, whether or not the download succeeds.
        /// </summary>
        internal static void LoadEventsFiles(string eventId = "", Action<int> downloadProgress = null) {
            lock (syncRoot) {
                int downloadedFiles = 0;
                if (IsOnline()) {

                    try {
                        // Any failure while listing or deleting folders, such as the root not
                        // existing yet, is swallowed so the downloads below still run.
                        string settingsFolder = System.IO.Path.Combine("c:\\cyrivik social", "Customization");

                        //Cleaning up stray staff from previous saved events
                        string[] eventFolders = Directory.GetDirectories(settingsFolder);
                        for (int i = 0; i < eventFolders.Length; i++) {
                            var item = eventFolders[i];
                            // Folders are matched by their name, the event's id, so only folders
                            // of events currently in Events survive; run ReloadEvents first or all
                            // downloads are wiped.
                            if (!Events.Any(e => { return System.IO.Path.GetFileName(item) == e.Id.ToString(); })) {
                                Directory.Delete(item, true);
                            }
                        }
                    }
                    catch { }


                    // An empty eventId processes every event; otherwise only an exact,
                    // case-sensitive match on the id text is processed.
                    foreach (var evnt in Events) {
                        if (!string.IsNullOrEmpty(eventId)) {
                            if (!string.Equals(evnt.Id.ToString(), eventId)) {
                                continue;
                            }
                        }

                        // CreateDirectory also builds the customization root if it does not exist
                        // yet.
                        string eventFolder = System.IO.Path.Combine("c:\\cyrivik social", "Customization", evnt.Id.ToString());
                        if (!Directory.Exists(eventFolder)) Directory.CreateDirectory(eventFolder);

                        // Maps each setting key to the URL last downloaded for it;
                        // DownloadEventFile reads and edits this map so unchanged files are not
                        // fetched again.
                        Dictionary<string, string> eventCache = LoadEventCacheFile( eventFolder );

                        //First background
                        DownloadEventFile(evnt?.Settings?.SelectScreenBgUrl, "custom_background_image", evnt, isEnabled: null, fileName: "custombackground.png", eventCache: ref eventCache, downloadProgress:() => { downloadProgress?.Invoke(++downloadedFiles); } );

                        //Then share screen
                        DownloadEventFile(evnt?.Settings?.ShareScreenBgUrl, "Custom_share_screen", evnt, isEnabled: null, fileName: "SharingScreen.jpg", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); });

                        //Overlay landscape
                        DownloadEventFile(evnt?.Settings?.WatermarkingAddon?.LandscapeOverlayUrl, "watermarking_landscape_img", evnt, isEnabled: null, fileName: "landscape_overlay.png", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); });

                        //Overlay portrait
                        DownloadEventFile(evnt?.Settings?.WatermarkingAddon?.PortraitOverlayUrl, "watermarking_portrait_img", evnt, isEnabled: null, fileName: "portrait_overlay.png", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); });

                        //Hashtag printing overlay
                        DownloadEventFile(evnt?.Settings?.HashtagPrintingAddon?.OverlayUrl, "hashtag_printing_overlay", evnt, isEnabled: null, fileName: "HashtagPrintingOverlay.jpg", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); });

                        //Then idle screen
                        DownloadEventFile(evnt?.Settings?.IdleScreenBgUrl, "Custom_idle_screen", evnt, evnt?.Settings?.IdleScreen, "IdleScreen.jpg", ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); });

                        //Thank you screen
                        DownloadEventFile(evnt?.Settings?.ThankYouScreenBgUrl, "Custom_thankyou_screen", evnt, isEnabled: null, fileName: "ThankYouScreen.jpg", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); });

                        //Video overlay
                        DownloadEventFile(evnt?.Settings?.WatermarkingAddon?.VideoOverlayUrl, "watermarking_video", evnt, isEnabled: null, fileName: "video_overlay.png", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); });

                        //Pre-roll
                        DownloadEventFile(null, "video_pre_roll_video", evnt, isEnabled: null, fileName: "PreRollVideo.tmp", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); }, fileDownloaded: (path) => FFMPEGHelper.GenerateIntermediateVideo(path, System.IO.Path.Combine(eventFolder, "PreRollVideo.ts")));

                        //Post-roll
                        DownloadEventFile(null, "video_post_roll_video", evnt, isEnabled: null, fileName: "PostRollVideo.tmp", eventCache: ref eventCache, downloadProgress: () => { downloadProgress?.Invoke(++downloadedFiles); }, fileDownloaded: (path) => FFMPEGHelper.GenerateIntermediateVideo(path, System.IO.Path.Combine(eventFolder, "PostRollVideo.ts")));

                        // Written once per event after all its downloads, so the additions and
                        // removals made above persist together; a write failure is only logged and
                        // leaves the previous cache file in place.
                        SaveEventCacheFile( eventFolder, eventCache );
                    }
                }
            }
        }

        /// <summary>
        /// Keeps one customization file in step with its URL. For an http URL that is not
        /// explicitly disabled, it downloads into the event folder when the URL differs from the
        /// cached one or the file does not exist, records the URL under settingsValue and runs
        /// fileDownloaded on the new path. Otherwise it deletes the event's files whose names start
        /// with fileName's base name and drops the cache entry, so a cleared setting removes the
        /// old image.
        /// </summary>
        private static void DownloadEventFile(string url, string settingsValue, EventSettings eventSettings, bool? isEnabled, string fileName, ref Dictionary<string, string> eventCache, Action downloadProgress = null, Action<string> fileDownloaded = null )
        {
            string cachedUrl = string.Empty; 
            // An absent key leaves cachedUrl empty, which never equals an http URL, so the first
            // run for a setting always downloads.
            if( eventCache.ContainsKey( settingsValue ) ) cachedUrl = eventCache[ settingsValue ];

            // isEnabled null means the setting has no switch, and only an explicit false disables
            // it; a non-http value, even a non-empty one, falls to the delete branch.
            if (!string.IsNullOrEmpty(url) && url.StartsWith("http") && (isEnabled == null || isEnabled == true)) {
                try {
                    //Fix file path without extension
                    if (!fileName.Contains(".")) {
                        // Takes the extension from the URL before its query string: a URL ending
                        // in 'bg.png?v=2' gives '.png', turning a fileName of 'IdleScreen' into
                        // 'IdleScreen.png'.
                        string url2 = url.Remove(url.LastIndexOf("?"));
                        url2 = url2.Substring(url2.LastIndexOf("."));
                        fileName += url2;
                    }
                    // The folder is the one LoadEventsFiles created for this event id.
                    string filePath = System.IO.Path.Combine("c:\\cyrivik social", "Customization", eventSettings.Id.ToString(), fileName);
                        
                    //Download background only if changed
                    if(cachedUrl != url || !System.IO.File.Exists( filePath ) ) {
                        // DownloadFile logs and rethrows; the catch below logs again and leaves
                        // the cache entry unchanged, so the next run retries the URL.
                        DownloadFile(url, filePath);

                        //Save file name in event cache
                        if( !eventCache.ContainsKey( settingsValue ) ) eventCache.Add( settingsValue, url ); else eventCache[ settingsValue ] = url;

                        // Runs only after a fresh download, so the video conversion for pre-roll
                        // and post-roll is skipped when the cached file is current.
                        fileDownloaded?.Invoke(filePath);
                    }
                }
                catch (Exception ex) {
                    Logger.Error(ex, "Downloading " + fileName + " for event " + eventSettings.Name + " has failed");
                }
                // Counted even when the download failed or was skipped as unchanged, so the
                // running total equals the number of eligible URLs seen.
                downloadProgress();
            }
            else {
                try {
                    // The pattern matches any file whose name begins with the base name, so
                    // 'custombackground*' removes 'custombackground.png' as well as the same name
                    // with any other extension. A missing folder or locked file ends the cleanup
                    // silently.
                    foreach (var item in System.IO.Directory.GetFiles(System.IO.Path.Combine("c:\\cyrivik social", "Customization", eventSettings.Id.ToString()), System.IO.Path.GetFileNameWithoutExtension(fileName) + "*")) {
                        if (File.Exists(item)) File.Delete(item);
                    }
                    // With the entry gone, a URL set again later is always downloaded anew.
                    if( eventCache.ContainsKey( settingsValue ) ) eventCache.Remove( settingsValue );
                }
                catch { }
            }
        }

        /// <summary>
        /// Counts, for each selected event, how many of its customization URL settings are
        /// non-empty, or returns 0 when offline; only emptiness is tested here.
        /// </summary>
        internal static int GetEventFilesCount(string eventId = "") {
            int counter = 0;
            lock (syncRoot) {
                if (IsOnline()) {
                    foreach (var evnt in Events) {
                        if (!string.IsNullOrEmpty(eventId)) {
                            if (!string.Equals(evnt.Id.ToString(), eventId)) {
                                continue;
                            }
                        }

                        if (!string.IsNullOrEmpty(evnt?.Settings?.SelectScreenBgUrl)) counter++;
                        if (!string.IsNullOrEmpty(evnt?.Settings?.ShareScreenBgUrl)) counter++;
                        if (!string.IsNullOrEmpty(evnt?.Settings?.WatermarkingAddon?.LandscapeOverlayUrl)) counter++;
                        if (!string.IsNullOrEmpty(evnt?.Settings?.WatermarkingAddon?.PortraitOverlayUrl)) counter++;
                        if (!string.IsNullOrEmpty(evnt?.Settings?.HashtagPrintingAddon?.OverlayUrl)) counter++;
                        if (!string.IsNullOrEmpty(evnt?.Settings?.IdleScreenBgUrl)) counter++;
                        if (!string.IsNullOrEmpty(evnt?.Settings?.ThankYouScreenBgUrl)) counter++;
                        if (!string.IsNullOrEmpty(evnt?.Settings?.WatermarkingAddon?.VideoOverlayUrl)) counter++;
                        if (!string.IsNullOrEmpty(null)) counter++;
                        if (!string.IsNullOrEmpty(null)) counter++;
                    }
                }
            }

            return counter;
        }

        /// <summary>
        /// Reads the per-event URL cache, stored as JSON text in 'event.bin'. A missing,
        /// null-valued or unreadable file yields an empty map, so every file of that event is
        /// treated as changed and fetched again.
        /// </summary>
        private static Dictionary<string, string> LoadEventCacheFile( string eventFolder ) {
            Dictionary<string, string> eventCache = new Dictionary<string, string>();
            try {
                string filePath = System.IO.Path.Combine( eventFolder, "event.bin" );
                if( System.IO.File.Exists( filePath ) ) {
                    eventCache = JsonConvert.DeserializeObject<Dictionary<string, string>>( System.IO.File.ReadAllText( filePath ) ) ?? new Dictionary<string, string>();
                }
            }
            catch( Exception ex ) {
                Logger.Error( ex, "Loading event file from " + eventFolder + " has failed" );
            }

            return eventCache;
        }

        /// <summary>
        /// Overwrites 'event.bin' with the whole map as JSON; errors are logged, not thrown.
        /// </summary>
        private static void SaveEventCacheFile( string eventFolder, Dictionary<string, string> data ) {
            try {
                string filePath = System.IO.Path.Combine( eventFolder, "event.bin" );
                System.IO.File.WriteAllText( filePath, JsonConvert.SerializeObject( data ) );
            }
            catch( Exception ex ) {
                Logger.Error( ex, "Saving event file to " + eventFolder + " has failed" );
            }
        }

        /// <summary>
        /// Rebuilds Events and VirtualEvents. When refreshCache is true and the service is
        /// reachable, the registry cache is replaced first; otherwise the last cached data is used.
        /// Returns false when no cached event list exists. An event listed unpublished before that
        /// comes back published raises EventPublished.
        /// </summary>
        internal static bool ReloadEvents(bool refreshCache = true) {
            lock (syncRoot) {
                // Stays false unless a cached event list is found in the registry below; this is
                // the method's return value.
                bool refreshed = false;

                // Events listed as unpublished until now: those that come back published raise
                // EventPublished.
                var unpublished = Events.Where(e => !e.Published).Select(e => e.Id).ToList();

                // The lists are cleared before the try block, so an exception below leaves both
                // empty.
                Events.Clear();
                VirtualEvents.Clear();


                // Fetch age limits: with T as today's midnight, ordinary events dated from T minus
                // one day onward and virtual events dated from T minus seven days onward are
                // fetched from the service.
                DateTime minDate = DateTime.Now.Date - TimeSpan.FromDays(1);
                DateTime minVirtualDate = minDate - TimeSpan.FromDays(6);

                try {
                    if (refreshCache) {
                        CacheMode = false;
                        // When online, the three registry cache keys are dropped before fetching,
                        // so an event, template or survey no longer returned also leaves the
                        // cache.
                        if (IsOnline()) {
                            //clear cache
                            RegistryHelper.DeleteKey("Cache");
                            RegistryHelper.DeleteKey("Templates");
                            RegistryHelper.DeleteKey("Surveys");

                            // If no token can be obtained, the caches stay deleted, the list read
                            // below is empty and the method returns false.
                            if (CheckToken()) {
                                List<int> eventIds = new List<int>();
                                List<int> templateIds = new List<int>();
                                List<int> surveyIds = new List<int>();

                                // Each listed event is fetched in full and stored under its id; a
                                // failure on one event is logged and skipped, so the others still
                                // reach the cache.
                                foreach (EventSettings evnt in _apiClient.GetEventList()) {
                                    try {
                                        if ((!evnt.IsVirtualEvent && minDate <= evnt.Date) || (evnt.IsVirtualEvent && minVirtualDate <= evnt.Date)) {
                                            EventSettings ev = _apiClient.GetEvent(evnt.Id);
                                            RegistryHelper.SaveToRegistry("Cache", evnt.Id.ToString(), JsonConvert.SerializeObject(ev));
                                            // A referenced template's HTML and a survey's JSON are
                                            // cached under their own ids, so events sharing one
                                            // write the same registry value again.
                                            if (ev.TemplateId != null && !templateIds.Contains((int)ev.TemplateId)) {
                                                Template t = _apiClient.GetTemplate((int)ev.TemplateId);
                                                RegistryHelper.SaveToRegistry("Templates", ev.TemplateId.ToString(), t.Html);
                                            }
                                            if (ev.SurveyId != null && !surveyIds.Contains((int)ev.SurveyId)) {
                                                ValsaVik.EventCloud.Survey surv = _apiClient.GetSurvey((int)ev.SurveyId);
                                                RegistryHelper.SaveToRegistry("Surveys", surv.ID.ToString(), JsonConvert.SerializeObject(surv));
                                            }

                                            // Only ids whose full fetch succeeded enter the list
                                            // that every later read, online or offline, uses.
                                            eventIds.Add(evnt.Id);
                                        }
                                    }
                                    catch (Exception ex) {
                                        Logger.Error(ex, string.Format("Loading of event {0} has failed.", evnt.Id));
                                    }
                                }

                                // Saved after the loop, so the cached 'Events' value names only
                                // events stored above.
                                RegistryHelper.SaveToRegistry("Cache", "Events", JsonConvert.SerializeObject(eventIds));

                                // Account data is refreshed after the events, still within the
                                // online branch.
                                ReloadSubscription();
                            }
                        }
                        else {
                            // Offline: ReloadSubscription skips its own fetch and rebuilds from
                            // registry data, and the user is told that cached settings are used.
                            ReloadSubscription();

                            CacheMode = true;

                            MessageBox.Show(MainInterface.Instance, "Server is offline. Your last known settings will be loaded.");
                        }
                    }

                    // From here both paths read the registry; with refreshCache false nothing is
                    // fetched and CacheMode is left unchanged.
                    var data = RegistryHelper.GetFromRegistry("Cache", "Events", string.Empty);
                    if (!string.IsNullOrEmpty(data)) {
                        DateTime now = DateTime.Now;
                        var eventIds = JsonConvert.DeserializeObject<List<int>>(data);
                        foreach (int eventId in eventIds) {
                            var evntData = RegistryHelper.GetFromRegistry("Cache", eventId.ToString(), string.Empty);
                            var evnt = JsonConvert.DeserializeObject<EventSettings>(evntData);

                            DateTime start = evnt.Date;
                            // Window end: virtual events last seven days from their date, others
                            // one day plus eight hours. Since start always precedes stop, the test
                            // below keeps any event whose window has not ended: an ordinary event
                            // dated 09:00 on day D stays listed until 17:00 on day D+1.
                            DateTime stop = evnt.Date + (evnt.IsVirtualEvent ? TimeSpan.FromDays(7) : TimeSpan.FromDays(1) + TimeSpan.FromHours(8));
                            if ((start <= now && now < stop) || now < start) {
                                //Real events
                                if (evnt.IsVirtualEvent) VirtualEvents.Add(evnt);
                                // Virtual events appear in both lists.
                                Events.Add(evnt);
                            }
                        }

                        // Ascending by date; List.Sort is not stable, so events with equal dates
                        // may change order between reloads.
                        Events.Sort((x, y) => { return x.Date.CompareTo(y.Date); });
                        VirtualEvents.Sort((x, y) => { return x.Date.CompareTo(y.Date); });
                        // Fired after both lists are complete, so handlers see the rebuilt Events;
                        // the ToList snapshot lets a handler change Events without breaking this
                        // loop.
                        foreach (var evnt in Events.Where(e => e.Published && unpublished.Contains(e.Id)).ToList())
                            EventPublished?.Invoke(evnt.Id.ToString());

                        //Cleanup overlay keys for removed events
                        foreach (var eventId in RegistryHelper.GetKeyNames("Overlays")) {
                            // Overlay and mosaic registry keys are deleted for every event id no
                            // longer in Events, matched by the same id text.
                            if (!Events.Any(e => string.Equals(e.Id.ToString(), eventId))) {
                                RegistryHelper.DeleteKey(@"Overlays\" + eventId);
                                RegistryHelper.DeleteKey(@"Mosaic\" + eventId);
                            }
                        }

                        // True whenever a cached list exists, even if the window test filtered
                        // every event out.
                        refreshed = true;
                    }

                    return refreshed;
                }
                catch (Exception ex) {
                    // Any failure, including registry or JSON errors, is rethrown wrapped, with
                    // the original as inner exception.
                    throw new Exception("Reloading events has failed.", ex);
                }

            }
        }

        /// <summary>
        /// Lists the event's gallery as names or URLs. A file contributes its video URL when one
        /// exists and imagesOnly is false, else its image URL; files with neither are skipped.
        /// Without fullUrl the path and query are cut away, so '.../gallery/p1.jpg?sig=x' becomes
        /// 'p1.jpg'. A call with exactly (eventId, bool) binds to the other overload, since C#
        /// prefers the candidate needing no default arguments.
        /// </summary>
        internal static List<string> GetEventGalleryFiles(string eventId, bool imagesOnly = false, bool fullUrl = false) {
            List<string> files = new List<string>();
            try {

                EventCloudFile[] efiles = _apiClient.GetEventFiles(int.Parse(eventId));
                foreach (var ef in efiles) {
                    string file = ef.ImageUrl;
                    if (!imagesOnly && !string.IsNullOrEmpty(ef.VideoUrl)) file = ef.VideoUrl;
                    if (!string.IsNullOrEmpty(file)) {
                        if (!fullUrl) {
                            file = file.Substring(file.LastIndexOf("/") + 1);
                            if (file.Contains("?")) file = file.Substring(0, file.IndexOf("?"));
                        }
                        files.Add(file.Trim());
                    }
                }

                return files;
            }
            catch (Exception ex) {
                throw new Exception("Loading list of event gallery files has failed.", ex);
            }
        }

        /// <summary>
        /// Returns the raw file records, keeping only those with an image URL when imagesOnly is
        /// true; a non-numeric eventId or API failure is rethrown wrapped.
        /// </summary>
        internal static List<EventCloudFile> GetEventGalleryFiles(string eventId, bool imagesOnly) {
            try {

                EventCloudFile[] files = _apiClient.GetEventFiles(int.Parse(eventId));
                if (imagesOnly) {
                    return ((IEnumerable<EventCloudFile>)files).Where(e => (!string.IsNullOrEmpty(e.ImageUrl))).ToList();
                }
                else {
                    return ((IEnumerable<EventCloudFile>)files).ToList();
                }
            }
            catch (Exception ex) {
                throw new Exception("Loading list of event gallery files has failed.", ex);
            }
        }

        /// <summary>
        /// Form that discards whether the URL came from the cache.
        /// </summary>
        internal static string AddPhoto(string eventId, DateTime eventStart, string fileName, string image) {
            bool isCached = false;
            return AddPhoto(eventId, eventStart, fileName, image, out isCached);
        }

        /// <summary>
        /// Uploads one image for the event and returns its microsite URL, or the URL already
        /// recorded in UrlCache for that event, start time and image; isCached tells which case
        /// occurred. Any failure, including a file that does not exist, is rethrown wrapped with
        /// fileName in the message.
        /// </summary>
        internal static string AddPhoto(string eventId, DateTime eventStart, string fileName, string image, out bool isCached) {
            isCached = false;
            try {
                if (!System.IO.File.Exists(image)) throw new Exception("File does not exist.");

                String result = String.Empty;
                bool cached = false;

                // The work is passed to FileHelper.SyncAccessByFileName with the image path and
                // 'EC'; results leave through captured locals because a lambda cannot assign an
                // out parameter.
                FileHelper.SyncAccessByFileName(image, "EC", () => {
                    result = UrlCache.Instance.Get(eventId, eventStart, image, FileStorage.EventCloud);
                    if (string.IsNullOrEmpty(result)) {
                        //Wait for file to complete saving
                        FileHelper.WaitOnFile(image);

                        // Derived from the image's base name: 'IMG_12.png' gives
                        // 'IMG_12_thumb.jpg'.
                        string thumbFilename = string.Format("{0}_thumb.jpg", System.IO.Path.GetFileNameWithoutExtension(image));
                        // Hashed before upload; the hash keys the thumbnail URL entry below.
                        string imageHash = UrlCache.Instance.GetFileHash(image);

                        EventCloudUploadResult data;

                        //Some trick here
                        if (ImagingTools.Is360Image(image)) { //Get image thumb if this is panorama
                            // For 360 images the thumbnail is read from the thumbnails folder by
                            // fileName's base name, not the image path's, so fileName must match
                            // the stored thumbnail; a read failure is wrapped below.
                            string thumbPath = System.IO.Path.Combine(ImageHelper.Thumbnails, System.IO.Path.GetFileNameWithoutExtension(fileName) + ".jpg");
                            data = _apiClient.PostImage360(int.Parse(eventId), image, System.IO.File.ReadAllBytes(thumbPath), System.Threading.CancellationToken.None);
                        }
                        else {
                            data = _apiClient.PostImage(int.Parse(eventId), image, System.Threading.CancellationToken.None);
                        }

                        result = data.MicrositeUrl;
                        // Only microsite links on the events host named here are switched from
                        // http to https; other URLs pass unchanged.
                        if (!string.IsNullOrEmpty(result) && result.StartsWith(@"http://events.valsavik.com")) result = result.Replace("http:", "https:");

                        // Two cache entries: the microsite URL keyed by image path, and the
                        // thumbnail URL keyed by content hash and thumbnail name.
                        UrlCache.Instance.Add(eventId, eventStart, image, FileStorage.EventCloud, result);
                        UrlCache.Instance.Add(eventId, eventStart, imageHash, thumbFilename, FileStorage.EventCloudThumbnails, data.ThumbnailUrl);
                    }
                    else {
                        cached = true;
                    }
                });

                // Copied out only after the synchronized block has finished.
                isCached = cached;

                // Applied again so a URL returned from UrlCache gets the same https switch as a
                // fresh one.
                if (!string.IsNullOrEmpty(result) && result.StartsWith(@"http://events.valsavik.com")) result = result.Replace("http:", "https:");

                return result;
            }
            catch (Exception ex) {
                throw new Exception(string.Format("Uploading image {0} to Event Cloud has failed", fileName), ex);
            }
        }

        internal static string AddVideo(string eventId, DateTime eventDate, DateTime eventStart, string fileName) {
            bool isCached = false;
            return AddVideo(eventId, eventDate, eventStart, fileName, out isCached);
        }

        /// <summary>
        /// Same flow as AddPhoto for a video: a cached URL is returned as is; otherwise a thumbnail
        /// frame is written to a temporary file, the video and thumbnail are posted and the
        /// resulting URLs are cached.
        /// </summary>
        internal static string AddVideo(string eventId, DateTime eventDate, DateTime eventStart, string fileName, out bool isCached) {
            isCached = false;
            try {
                if (!System.IO.File.Exists(fileName)) throw new Exception("File does not exist.");

                String result = String.Empty;
                bool cached = false;

                FileHelper.SyncAccessByFileName(fileName, "EC", () => {
                    result = UrlCache.Instance.Get(eventId, eventStart, fileName, FileStorage.EventCloud);
                    if (string.IsNullOrEmpty(result)) {
                        string thumbFilename = string.Format("{0}_thumb.jpg", System.IO.Path.GetFileNameWithoutExtension(fileName));
                        string videoHash = UrlCache.Instance.GetFileHash(fileName);

                        //Generate thumbnail for video and save it to temporary directory
                        string tmpFolder = System.IO.Path.Combine(ImageHelper.CacheFolder, Guid.NewGuid().ToString());
                        // A fresh GUID-named folder under the image cache keeps thumbnails of
                        // videos with the same base name apart; the finally block deletes the file
                        // and clears the folder even when posting fails.
                        System.IO.Directory.CreateDirectory(tmpFolder);
                        string thumbPath = System.IO.Path.Combine(tmpFolder, thumbFilename);

                        try {
                            System.IO.File.WriteAllBytes(thumbPath, FFMPEGHelper.GetVideoImage(fileName, 400));

                            EventCloudUploadResult data = _apiClient.PostVideo(int.Parse(eventId), fileName, thumbPath, System.Threading.CancellationToken.None);

                            result = data.MicrositeUrl;
                            if (!string.IsNullOrEmpty(result) && result.StartsWith(@"http://events.valsavik.com")) result = result.Replace("http:", "https:");

                            // Three entries: the microsite URL by video path, the thumbnail URL by
                            // the temporary thumbnail path, and the thumbnail URL by content hash
                            // and thumbnail name.
                            UrlCache.Instance.Add(eventId, eventStart, fileName, FileStorage.EventCloud, result);
                            UrlCache.Instance.Add(eventId, eventStart, thumbPath, FileStorage.EventCloudThumbnails, data.ThumbnailUrl);
                            UrlCache.Instance.Add(eventId, eventStart, videoHash, thumbFilename, FileStorage.EventCloudThumbnails, data.ThumbnailUrl);
                        }
                        finally {
                            File.Delete(thumbPath);
                            ImageHelper.ClearDirectory(tmpFolder);
                        }
                    }
                    else {
                        cached = true;
                    }
                });

                // Copied out only after the synchronized block has finished.
                isCached = cached;

                if (!string.IsNullOrEmpty(result) && result.StartsWith(@"http://events.valsavik.com")) result = result.Replace("http:", "https:");

                return result;
            }
            catch (Exception ex) {
                throw new Exception(string.Format("Uploading video {0} to Event Cloud has failed", fileName), ex);
            }
        }

        /// <summary>
        /// Posts one tracking record per pair of file name and email address. Both loops are
        /// do-while, so with null or empty arrays exactly one record is sent, while 2 file names
        /// and 3 emails send 6 records, each file paired with each address. Parse errors in birth
        /// date or friend count values and API failures propagate to the caller.
        /// </summary>
        internal static void SendDataCapture(string eventId, CaptureType type, bool forceUserPrivacy, Dictionary<CaptureData, string> dict, string[] fileNames, string[] emails = null) {
            int fileCounter = 0;
            do {
                int emailCounter = 0;
                do {
                    TrackedData data = new TrackedData();
                    // A non-numeric eventId throws here, before anything is posted.
                    data.EventId = int.Parse(eventId);

                    // Capture types not listed here leave SharingType at its default.
                    if (type == CaptureType.Email)
                        data.SharingType = SharingType.Email;
                    else if (type == CaptureType.Facebook)
                        data.SharingType = SharingType.Facebook;
                    else if (type == CaptureType.Twitter)
                        data.SharingType = SharingType.Twitter;
                    else if (type == CaptureType.MMS)
                        data.SharingType = SharingType.Mms;
                    else if (type == CaptureType.Instagram)
                        data.SharingType = SharingType.Instagram;
                    else if(type == CaptureType.Print)
                        data.SharingType = SharingType.Print;
                    else if(type == CaptureType.Weibo)
                        data.SharingType = SharingType.Weibo;

                    foreach (var kvp in dict) {
                        CaptureData name = kvp.Key;
                        string value = kvp.Value;

                        // Null values are skipped, so a key with a null value never clears a
                        // field.
                        if (value != null) {
                            bool doIt = false;
                            // Privacy mode keeps only opt-in, the friend count for Facebook,
                            // Twitter and Instagram, and the channel's own contact field, whose
                            // value is replaced by a fixed literal so the real address or number
                            // is not sent.
                            if (forceUserPrivacy) {
                                if (name == CaptureData.Opt_in)
                                    doIt = true;
                                else if (type == CaptureType.Facebook && name == CaptureData.FriendCount)
                                    doIt = true;
                                else if (type == CaptureType.Twitter && name == CaptureData.FriendCount)
                                    doIt = true;
                                else if (type == CaptureType.Instagram && name == CaptureData.FriendCount)
                                    doIt = true;
                                else if (type == CaptureType.Email && name == CaptureData.Email) {
                                    doIt = true;
                                    value = "anon@anon.com";
                                }
                                else if (type == CaptureType.MMS && name == CaptureData.MobileNumber) {
                                    doIt = true;
                                    value = "5555";
                                }
                            }
                            else {
                                // Without privacy mode every non-null value is mapped.
                                doIt = true;
                            }

                            if (doIt) {
                                if (name == CaptureData.BirthDate)
                                    data.BirthDate = DateTime.Parse(value);
                                else if (name == CaptureData.City)
                                    data.City = value;
                                else if (name == CaptureData.FirstName)
                                    data.FirstName = value;
                                else if (name == CaptureData.FriendCount)
                                    data.FriendsCount = int.Parse(value);
                                else if (name == CaptureData.FullName)
                                    data.FullName = value;
                                else if (name == CaptureData.Gender)
                                    data.Gender = value;
                                else if (name == CaptureData.LastName)
                                    data.LastName = value;
                                else if (name == CaptureData.MobileNumber)
                                    data.MobileNumber = value;
                                else if (name == CaptureData.Opt_in) {
                                    bool isOptIn;
                                    // Text that bool.TryParse rejects counts as not opted in:
                                    // 'yes' gives false, 'True' gives true.
                                    data.OptIn = bool.TryParse(value, out isOptIn) ? isOptIn : false;
                                }
                                else if (name == CaptureData.Response_id)
                                    data.ResponseId = value;
                                else if (name == CaptureData.State)
                                    data.State = value;
                                else if (name == CaptureData.Username)
                                    data.Username = value;
                                else if (name == CaptureData.Email)
                                    data.Email = value;
                            }
                        }
                    }

                    // The length test keeps an empty array from being indexed; a null entry leaves
                    // FileName unset for that record.
                    if (fileNames != null && fileNames.Length > 0 && fileNames[fileCounter] != null) {
                        data.FileName = fileNames[fileCounter];
                    }

                    // Privacy mode never reads the emails list, yet the inner loop still posts
                    // once per entry.
                    if (!forceUserPrivacy && emails != null && emails.Length > 0 && emails[emailCounter] != null) {
                        // Outside privacy mode, a non-null address overrides any e-mail taken from
                        // the captured data.
                        data.Email = emails[emailCounter];
                    }

                    // Each record is posted in turn; an exception stops the remaining pairs.
                    _apiClient.PostTrack(data);
                    emailCounter++;
                } while (emails != null && emailCounter < emails.Length);
                fileCounter++;
            } while (fileNames != null && fileCounter < fileNames.Length);
        }

        /// <summary>
        /// Posts survey answers and returns the server's result, or 0 when the survey or answers
        /// are missing. A survey answered on its own has no file (fileUrl null) and no media URL.
        /// </summary>
        internal static int SendSurvey(ValsaVik.EventCloud.Survey survey, SurveyAnswers surveyAnswers, UserData userData, FileUrl fileUrl) {
            if (survey != null && surveyAnswers != null) {
                SurveyResponse resp = new SurveyResponse();
                resp.Started = surveyAnswers.Started;
                resp.TimeSpent = surveyAnswers.TimeSpent;
                resp.MediaUrl = fileUrl?.Url;

                // Service is chosen from userData's runtime type; an unlisted type or null leaves
                // it unset.
                if (userData is FacebookUserData)
                    resp.Service = "facebook";
                else if (userData is TwitterUserData)
                    resp.Service = "twitter";
                else if (userData is EmailUserData)
                    resp.Service = "email";
                else if (userData is MmsUserData)
                    resp.Service = "mms";
                else if (userData is InstagramUserData)
                    resp.Service = "instagram";
                else if (userData is WeiboUserData)
                    resp.Service = "weibo";
                else if (userData is PrintUserData)
                    resp.Service = "print";

                // Answers whose ID matches no question in the survey are dropped.
                foreach (var answer in surveyAnswers.Answers) {
                    var q = survey.Questions.FirstOrDefault(qu => qu.ID == answer.ID);
                    if (q != null) {
                        if (q.Kind == SurveyQuestonType.SingleChoice || q.Kind == SurveyQuestonType.MultipleChoice) {
                            // Choice answers arrive as comma-separated option ids and are sent as
                            // the matching option texts joined with ', ': '3,5' with options 3
                            // 'Red' and 5 'Blue' becomes 'Red, Blue'. Order follows q.Options, and
                            // an answer matching no option is omitted.
                            var options = answer.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                            var selectedOptions = q.Options.Where(o => options.Contains(o.ID.ToString()));
                            if (selectedOptions.Any()) resp.Answers.Add(new ValsaVik.EventCloud.SurveyAnswer() { ID = answer.ID, Value = String.Join(", ", selectedOptions.Select(o => o.Value)) });
                        }
                        else {
                            // Other question kinds pass the raw value through.
                            resp.Answers.Add(new ValsaVik.EventCloud.SurveyAnswer() { ID = answer.ID, Value = answer.Value });
                        }
                    }
                }

                int data = _apiClient.PostSurveyResponse(survey.ID, resp);
                return data;
            }

            return 0;
        }

        /// <summary>
        /// Refreshes cached account data when online and a token exists, then always rebuilds User,
        /// Company and Subscription from the registry, so it also serves ReloadEvents' offline
        /// path.
        /// </summary>
        internal static void ReloadSubscription() {
            if (IsOnline()) {
                // User, Balance and Subscription are cleared before fetching; Company is only
                // overwritten below.
                RegistryHelper.DeleteValue("User");
                RegistryHelper.DeleteValue("Balance");
                RegistryHelper.DeleteValue("Subscription");

                if (CheckToken()) {
                    User user = _apiClient.GetUser();
                    Company company = _apiClient.GetCompany();
                    Balance balance = _apiClient.GetBalance();
                    List<ValsaVik.EventCloud.Subscription> subscriptions = _apiClient.GetSubscriptions();

                    RegistryHelper.SaveToRegistry("User", JsonConvert.SerializeObject(user));
                    RegistryHelper.SaveToRegistry("Company", JsonConvert.SerializeObject(company));
                    RegistryHelper.SaveToRegistry("Balance", JsonConvert.SerializeObject(balance));

                    // Only the first subscription whose status reads 'Active', in any letter case,
                    // is cached; if none matches, no Subscription value is stored, which the
                    // rebuild below treats as per-event billing.
                    var subscription = subscriptions.FirstOrDefault(s => string.Equals(s.Status, "Active", StringComparison.OrdinalIgnoreCase));
                    if (subscription != null) RegistryHelper.SaveToRegistry("Subscription", JsonConvert.SerializeObject(subscription));
                }
            }

            // Runs whether or not the refresh above happened.
            try {
                var userData = RegistryHelper.GetFromRegistry("User");
                User = string.IsNullOrEmpty(userData) ? new User() : JsonConvert.DeserializeObject<User>(userData);

                userData = RegistryHelper.GetFromRegistry("Company");
                Company = string.IsNullOrEmpty(userData) ? new Company() : JsonConvert.DeserializeObject<Company>(userData);

                var balanceData = RegistryHelper.GetFromRegistry("Balance");
                Balance balance = JsonConvert.DeserializeObject<Balance>(balanceData);

                var subscriptionData = RegistryHelper.GetFromRegistry("Subscription");
                ValsaVik.EventCloud.Subscription subscription = string.IsNullOrEmpty(subscriptionData) ? null : JsonConvert.DeserializeObject<ValsaVik.EventCloud.Subscription>(subscriptionData);

                // No cached subscription means PerEvent; otherwise Active with its current period
                // end. Credits come from the balance, and unlimited events from the
                // 'unlimited_events' permission on the user.
                SubscriptionStatus status = subscription != null ? SubscriptionStatus.Active : SubscriptionStatus.PerEvent;
                Subscription = new ValsaVik.Classes.Subscription(status, subscription?.CurrentPeriodEnd, 0, balance.Credits, User.Permissions.Contains("unlimited_events"));
            }
            catch (Exception ex) {
                // Any exception while parsing or combining the cached data resets Subscription to
                // NoSubscription.
                Logger.Error(ex, "Parsing subscription has failed. Resetting to trial.");
                Subscription = ValsaVik.Classes.Subscription.NoSubscription;
            }
        }

        /// <summary>
        /// Reports whether the service answers its device_server endpoint with HTTP 200 within 10
        /// seconds, probing CLOUDURL even in staging mode. The result is reused for 30 seconds
        /// after each probe, so a burst of calls costs one request.
        /// </summary>
        internal static bool IsOnline() {
            if (lastOnlineCheck > DateTime.Now - TimeSpan.FromSeconds(30)) return online;

            online = false;
            try {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create( CLOUDURL + "device_server" );
                req.Timeout = 10000;
                HttpWebResponse resp = (HttpWebResponse)req.GetResponse();
                // Any other status or an exception, which HttpWebRequest throws for error statuses
                // and timeouts, leaves online false.
                if (resp.StatusCode == HttpStatusCode.OK) online = true;
                resp.Close();
            }
            catch { }

            // Set after failures too, so an unreachable server is not probed again for 30 seconds.
            lastOnlineCheck = DateTime.Now;

            return online;
        }

        /// <summary>
        /// Form that drops the explanation text.
        /// </summary>
        internal static Overlay GetCurrentOverlay(DateTime dateTime) {
            string explanation;
            return GetCurrentOverlay(dateTime, out explanation);
        }

        /// <summary>
        /// Decides the watermark for a capture taken at dateTime; outside EventCloudServer mode it
        /// returns None with an empty explanation. The event window runs 32 hours from midnight of
        /// ConfigManager.EventDate, from 00:00 on day D to 08:00 on day D+1. Whenever None is
        /// chosen, explanation stays empty.
        /// </summary>
        internal static Overlay GetCurrentOverlay(DateTime dateTime, out string explanation) {
            Overlay overlay = Overlay.None;
            explanation = string.Empty;

            if (ValsaVik.Classes.ConfigManager.AppMode == AppModes.EventCloudServer) {
                DateTime start = ConfigManager.EventDate.Date;
                DateTime stop = start + TimeSpan.FromHours(24) + TimeSpan.FromHours(8);
                bool isEvent = (start <= dateTime && dateTime < stop);
                bool isBefore = dateTime < start;

                // An Active subscription with unlimited events never gets an overlay.
                if (Subscription.Status == SubscriptionStatus.Active) {
                    if (!Subscription.UnlimitedEvents) {
                        // With credits left: inside the window a published event gets none and an
                        // unpublished one Draft; before it, fewer than 100 credits gives Pending
                        // (5 credits gives Pending, 150 gives none); after it, Draft.
                        if (Subscription.AvailableCredits > 0) {
                            if (isEvent) {
                                if (ConfigManager.EventPublished) {
                                    overlay = Overlay.None;
                                }
                                else {
                                    overlay = Overlay.Draft;
                                    explanation = string.Format("'Draft' overlay will be applied because event was not published yet.");
                                }
                            }
                            else {
                                //Before event
                                if (isBefore) {
                                    if (Subscription.AvailableCredits < 100) {
                                        overlay = Overlay.Pending;
                                        explanation = string.Format("'Pending' overlay will be applied because event date was not reached yet.");
                                    }
                                }
                                else {
                                    overlay = Overlay.Draft;
                                    explanation = string.Format("'Draft' overlay will be applied because event date was already reached.");
                                }
                            }
                        }
                        else {
                            // With no credits left only the published flag decides, whatever the
                            // date.
                            if (ConfigManager.EventPublished) {
                                overlay = Overlay.None;
                            }
                            else {
                                overlay = Overlay.Draft;
                                explanation = string.Format("'Draft' overlay will be applied because you don't have any remaining events in your subscription.");
                            }
                        }
                    }
                }
                else if (Subscription.Status == SubscriptionStatus.PerEvent) {
                    // Per-event billing follows the credits branch, except that an unpublished
                    // event gets Draft at any time.
                    if (ConfigManager.EventPublished) {
                        //Event published
                        if (isEvent) {
                            overlay = Overlay.None;
                        }
                        else {
                            //Before event
                            if (isBefore) {
                                if (Subscription.AvailableCredits < 100) {
                                    overlay = Overlay.Pending;
                                    explanation = string.Format("'Pending' overlay will be applied because event date was not reached yet.");
                                }
                            }
                            else
                            {
                                overlay = Overlay.Draft;
                                explanation = string.Format("'Draft' overlay will be applied because event date was already reached.");
                            }
                        }
                    }
                    else {
                        overlay = Overlay.Draft;
                        explanation = string.Format("'Draft' overlay will be applied because event was not published yet.");
                    }
                }
                else {
                    // Any other status gets Draft, described to the user as a trial.
                    overlay = Overlay.Draft;
                    explanation = string.Format("'Draft' overlay will be applied because your subscription is 'Trial'.");
                }
            }

            return overlay;
        }

        /// <summary>
        /// Returns the time from the 'time' field of the service's time endpoint, parsed with
        /// DateTime.Parse. When offline, or on any failure such as the 120-second timeout or a
        /// missing field, it returns the local UTC clock.
        /// </summary>
        internal static DateTime GetUtcTime() {
            if (IsOnline()) {
                try {
                    string url = CLOUD_URL + "subscription/time.json";
                    HttpWebRequest request = (HttpWebRequest)System.Net.WebRequest.Create(url);
                    request.Timeout = 120000;

                    WebResponse myResponse = request.GetResponse();
                    using (StreamReader myStreamReader = new StreamReader(myResponse.GetResponseStream())) {
                        string readToEnd = myStreamReader.ReadToEnd();
                        var data = Newtonsoft.Json.Linq.JObject.Parse(readToEnd);

                        return DateTime.Parse(data["time"].ToString());
                    }
                }
                catch {
                    return DateTime.UtcNow;
                }
            }

            return DateTime.UtcNow;
        }

        /// <summary>
        /// True when the time from GetUtcTime and the local UTC clock differ by less than 10
        /// minutes either way; when the service cannot be reached both come from the local clock,
        /// so the check passes.
        /// </summary>
        internal static bool DoTimeCheck() {
            DateTime clientTime = GetUtcTime();
            DateTime serverTime = DateTime.UtcNow;

            // The absolute tick count makes the test symmetric: a clock 9 minutes fast or slow
            // passes, 11 minutes either way fails.
            TimeSpan delta = TimeSpan.FromTicks(Math.Abs((clientTime - serverTime).Ticks));
            return delta < TimeSpan.FromMinutes(10);
        }

        #region SharingQueue
        /// <summary>
        /// Counts shares per event while the subscription is Active; other statuses record nothing.
        /// SignIn attaches this handler.
        /// </summary>
        private static void SharingQueue_JobAddedForProcessing(ValsaVik.SocialNetworking.SharingQueue.AbstractSharingQueueJob job) {
            lock (syncRoot) {
                if (Subscription.Status == SubscriptionStatus.Active) {
                    if (!eventShareCounts.ContainsKey(job.EventID)) eventShareCounts.Add(job.EventID, new Counts());
                    eventShareCounts[job.EventID].ShareCount++;
                    SaveShareCounts();
                }
            }
        }

        /// <summary>
        /// Attributes each print to ConfigManager.SelectedEvent at the moment the job is added, not
        /// to anything carried by the job.
        /// </summary>
        private static void PrintHelper_PrintJobAdded(PrintJob printjob) {
            lock (syncRoot) {
                if (Subscription.Status == SubscriptionStatus.Active) {
                    if (!eventShareCounts.ContainsKey(ConfigManager.SelectedEvent)) eventShareCounts.Add(ConfigManager.SelectedEvent, new Counts());
                    eventShareCounts[ConfigManager.SelectedEvent].PrintCount++;
                    SaveShareCounts();
                }
            }
        }

        private static void LoadShareCounts() {
        }

        private static void SaveShareCounts() {
        }
        #endregion

        #region Authentication

        /// <summary>
        /// Opens the sign-in flow when not logged in and returns whether a sign-in now holds;
        /// callers skip their fetch on false.
        /// </summary>
        private static bool CheckToken() {
            if (!IsLoggedIn) {
                //Should never end in here.
                //We've layer for user to sign in this point
                SignIn(false);
            }
            return IsLoggedIn;
        }

        private static bool sharingQueueHooked = false;

        /// <summary>
        /// Signs in interactively. With KeepMeSigned and a stored username it first tries the
        /// stored credentials silently; on failure it warns and falls through to the dialog. The
        /// dialog's choices are written back to ConfigManager, and AppMode is taken from the
        /// dialog.
        /// </summary>
        public static void SignIn(bool allowClassic = false) {
            bool doShowDialog = true;
            if (ConfigManager.KeepMeSigned && !string.IsNullOrEmpty(ConfigManager.LastUserName)) {
                doShowDialog = !SignIn(ConfigManager.LastUserName, ConfigManager.LastPassword);
                if (doShowDialog) {
                    MessageBox.Show(MainInterface.Instance, "Stored username or password is not valid.", "Login fail", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else {
                    ConfigManager.AppMode = AppModes.EventCloudServer;
                }
            }

            if (doShowDialog) {
                SignInDialog dlg = new SignInDialog();
                dlg.AllowClassic = allowClassic;
                dlg.KeepMeSigned = ConfigManager.KeepMeSigned;
                // Stored credentials prefill the dialog only when remembering was on.
                if (ConfigManager.RememberCredentials) {
                    dlg.Password = ConfigManager.LastPassword;
                    dlg.Username = ConfigManager.LastUserName;
                    dlg.RememberCredentials = ConfigManager.RememberCredentials;
                }

                if (MainInterface.Instance != null)
                    dlg.ShowDialog(MainInterface.Instance);
                else
                    dlg.ShowDialog();

                // Unchecking remember wipes the stored username and password.
                ConfigManager.KeepMeSigned = dlg.KeepMeSigned;
                if (dlg.RememberCredentials) {
                    ConfigManager.RememberCredentials = true;
                    ConfigManager.LastPassword = dlg.Password;
                    ConfigManager.LastUserName = dlg.Username;
                }
                else {
                    ConfigManager.RememberCredentials = false;
                    ConfigManager.LastPassword = string.Empty;
                    ConfigManager.LastUserName = string.Empty;
                }

                ConfigManager.AppMode = dlg.AppMode;
            }

            // The flag stops a second subscription to each event, which would count every share
            // and print twice.
            if (ConfigManager.AppMode == AppModes.EventCloudServer && !sharingQueueHooked) {
                sharingQueueHooked = true;
                SharingQueue.Instance.JobAddedForProcessing += SharingQueue_JobAddedForProcessing;
                PrintHelper.PrintJobAdded += PrintHelper_PrintJobAdded;
            }
        }

        /// <summary>
        /// Authenticates and, on success, stores the refresh token, reloads account data and global
        /// settings, records the sign-in and raises SignedIn. Subscription is reset to
        /// NoSubscription first, so it stays that way if authentication fails.
        /// </summary>
        internal static bool SignIn(string username, string password) {
            bool hasToken = false;
            bool newUser = false;

            //Reset subscription to none if user is changed
            Subscription = ValsaVik.Classes.Subscription.NoSubscription;
            // Compared with the username saved before this call; the stored-credentials path
            // passes that same name, so it reports false.
            if (ConfigManager.LastUserName != username) newUser = true;
            bool search = SignInInternal(username, password);
            IsLoggedIn = search;
            hasToken = search;


            if (hasToken) {
                // The refresh token goes to the sharing queue and is persisted in the registry for
                // EventCloudServer mode.
                SharingQueue.Instance.EventCloudToken = _apiClient.RefreshToken;
                RegistryHelper.SaveToRegistry("RefreshToken", _apiClient.RefreshToken, true, AppModes.EventCloudServer);
                // ReloadSubscription runs before Track.SignIn because that call reads
                // User.CompanyId, which ReloadSubscription sets.
                ReloadSubscription();
                ReloadGlobalSettings();

                Track.SignIn(User.CompanyId, username);
                
                SignedIn?.Invoke(newUser);

                // For a different user, the upload and data capture workers are stopped and
                // awaited after the SignedIn handlers have run.
                if (newUser) {
                    EventCloudUploadHelper.Instance.StopAndWait();
                    DataCaptureManager.Instance.StopAndWait();
                }
            }

            return hasToken;
        }

        /// <summary>
        /// Token creation errors are logged and reported as a failed sign-in instead of
        /// propagating.
        /// </summary>
        private static bool SignInInternal(string email, string password) {
            try {
                return _apiClient.CreateToken(email, password);
            }
            catch (Exception ex) {
                Logger.Error(ex, "Creating token has failed");
                return false;
            }
        }

        /// <summary>
        /// If the fetch throws, the previous value is kept; only when no value is set at all is an
        /// object with an empty config string and no text prices substituted.
        /// </summary>
        private static void ReloadGlobalSettings() {
            try {
                GlobalSettings = _apiClient.GetGlobalSettings();
            }
            catch (Exception ex) {
                Logger.Error(ex, "Getting global settings has failed");
            }

            if (GlobalSettings == null) {
                GlobalSettings = new GlobalSettings();
                GlobalSettings.Config = string.Empty;
                GlobalSettings.TextPrices = new List<TextPrice>();
            }
        }

        /// <summary>
        /// Clears only the stored sign-in preferences and credentials; IsLoggedIn, the token and
        /// cached data are left as they are.
        /// </summary>
        internal static void SignOut() {
            ConfigManager.KeepMeSigned = false;
            ConfigManager.RememberCredentials = false;
            ConfigManager.LastPassword = string.Empty;
            ConfigManager.LastUserName = string.Empty;
        }
        #endregion

        /// <summary>
        /// One API client for all event calls, built with CLOUD_URL as evaluated at type
        /// initialization, so later changes to ConfigManager.StagingMode do not redirect it.
        /// </summary>
        private static ValsaVik.EventCloud.ApiClient _apiClient = new ValsaVik.EventCloud.ApiClient(CLOUD_URL);
        private const string RESPONSES = "responses";
        private static string[] CaptureDataName = new string[] { "event_id", "kind", "service", "first_name", "last_name", "full_name",
            "gender", "birth_date", "city", "state", "email", "mobile_number", "friends_count", "username", "file_name", "opt_in", "response_id"};
        #endregion
    }
}
