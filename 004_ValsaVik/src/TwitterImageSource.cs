/*
 * Polls Twitter search for tweets carrying a hashtag, turns their photos into album images and
 * optionally prints them. TwitterImageSourceSettings holds and round-trips the configuration.
 * Start stops any previous run, authorizes, and then starts two workers. CheckImages, on the
 * thread pool, pages through search results and fills a queue. ProcessQueue, on its own thread,
 * takes one queued image at a time, renders it in a temporary AppDomain and adds it to the album.
 * The queue, the in-flight list and the processed counter are shared under syncRoot, the
 * stopWatching flag ends both loops, and Stop blocks until both workers have drained.
 */
using LinqToTwitter;
using Newtonsoft.Json.Linq;
using PictureAlbum.Model;
using ValsaVik.Classes;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;

namespace ValsaVik
{
    public class TwitterImageSourceSettings : IImageSourceSettings
    {
        public string ID
        {
            get;
            private set;
        }

        public bool Enabled
        {
            get;
            set;
        }

        public string Hashtag { get; set; }

        public string ClientID { get; set; }

        public string Secret { get; set; }

        public int InitialCount { get; set; }

        public bool AutoPrint { get; set; }

        /// <summary>
        /// Created as a default in the constructor and replaced by ApplySettings; ProcessQueue
        /// serializes it for every image it renders.
        /// </summary>
        public TwitterLayoutSettings Layout { get; set; }

        public TwitterImageSourceSettings()
        {
            this.Layout = new TwitterLayoutSettings();
            this.ID = Guid.NewGuid().ToString();
            this.Enabled = true;
            // Credentials start from the TwitterManager defaults; unlike the Instagram settings,
            // they can also be set directly.
            this.ClientID = TwitterManager.DefaultClientID;
            this.Secret = TwitterManager.DefaultSecret;
        }

        public System.Xml.XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            var root = doc.CreateElement("TwitterImageSource");
            root.AppendChild("ID", this.ID);
            root.AppendChild("Enabled", this.Enabled.ToString());
            root.AppendChild("Hashtag", this.Hashtag);
            root.AppendChild("InitialCount", this.InitialCount.ToString());
            root.AppendChild("AutoPrint", this.AutoPrint.ToString());

            // The layout is serialized to a string and parsed into a separate document. ImportNode
            // copies its root into doc, because an XmlDocument only appends nodes it owns.
            string inputxmlJson = RegistryHelper.XmlSerializeToString(Layout);
            var _doc = new XmlDocument();
            _doc.LoadXml(inputxmlJson);
            var xmlJson = doc.ImportNode(_doc.DocumentElement, true);
            root.AppendChild(xmlJson);

            return root;
        }

        public void ApplySettings(XmlDocument xmlDocument)
        {
            var element = xmlDocument["TwitterImageSource"];
            this.ID = element["ID"].InnerText;
            this.Enabled = Convert.ToBoolean(element["Enabled"].InnerText);
            this.Hashtag = element["Hashtag"].InnerText;
            this.InitialCount = Convert.ToInt32(element["InitialCount"].InnerText);
            this.AutoPrint = Convert.ToBoolean(element["AutoPrint"].InnerText);
            // Credentials are not read from the XML (GetSettings never writes them); they come
            // from ConfigManager.twitterManager at load time.
            this.ClientID = ConfigManager.twitterManager.consumerKey;
            this.Secret = ConfigManager.twitterManager.secret;
            try
            {
                string xmlJson = "";
                // ApplySettings looks the layout up by the child name TwitterLayoutSettings, so a
                // saved layout only comes back if GetSettings wrote its root under that name. If
                // the child is absent, a default layout is used; if it fails to parse, the error
                // is logged and a default is used.
                if (element["TwitterLayoutSettings"] != null)
                    xmlJson = element["TwitterLayoutSettings"].OuterXml;
                if (string.IsNullOrEmpty(xmlJson))
                    Layout = new TwitterLayoutSettings();
                else
                    Layout = (TwitterLayoutSettings)RegistryHelper.XmlDeserializeFromString(xmlJson, typeof(TwitterLayoutSettings));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Loading twitter layout from xml file has failed.");
                Layout = new TwitterLayoutSettings();
            }
        }

        public void ApplySettings(HashtagPrintingAddon hashtagPrintingAddon, int eventId)
        {
            Enabled = hashtagPrintingAddon.TwitterEnabled;
            Hashtag = hashtagPrintingAddon.TwitterHashtag;
            // When TwitterCustomApp is set, the addon's own app ID and secret are used; otherwise
            // the TwitterManager defaults are used.
            ClientID = hashtagPrintingAddon.TwitterCustomApp ? hashtagPrintingAddon.TwitterCustomAppId : TwitterManager.DefaultClientID;
            Secret = hashtagPrintingAddon.TwitterCustomApp ? hashtagPrintingAddon.TwitterCustomAppSecret : TwitterManager.DefaultSecret;
            InitialCount = hashtagPrintingAddon.InitialCount;
            AutoPrint = hashtagPrintingAddon.Autoprint;
            try
            {
                // Layout text comes from the registry key Overlays\ followed by the event ID,
                // value Twitter. Empty text gives a default layout.
                var xmlJson = RegistryHelper.GetFromRegistry("Overlays\\" + eventId.ToString(), "Twitter", string.Empty, true);
                if (string.IsNullOrEmpty(xmlJson))
                    Layout = new TwitterLayoutSettings();
                else
                    Layout = (TwitterLayoutSettings)RegistryHelper.XmlDeserializeFromString(xmlJson, typeof(TwitterLayoutSettings));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Loading twitter layout from registry has failed.");
                Layout = new TwitterLayoutSettings();
            }
            // Runs after the layout step, so '#' is stripped whether or not the layout loads;
            // "#party" becomes "party".
            Hashtag = Hashtag.Replace("#", "");
        }
    }

    public class TwitterImageSource : IImageSource
    {
        /// <summary>
        /// Number of images this run has finished adding to the album. The AddFile callback
        /// compares it with initialCountInternal to decide which images to print.
        /// </summary>
        private int totalProcessed = 0;
        /// <summary>
        /// Time of the last rate-limit fetch. Wait fetches again once this is more than a minute
        /// old, and MinValue makes the first Wait fetch.
        /// </summary>
        private DateTime lastLimitCheck = DateTime.MinValue;
        /// <summary>
        /// Guards queue, processing and totalProcessed, which are shared by the polling thread, the
        /// processing thread, Stop and the AddFile callback.
        /// </summary>
        private object syncRoot = new object();

        /// <summary>
        /// URLs of every photo found in this run. Its count drives the switch from backfill to
        /// realtime. CheckImages clears it when it exits, and Stop waits for that.
        /// </summary>
        private List<string> images;
        /// <summary>
        /// Photos found but not yet processed. CheckImages fills it, ProcessQueue drains it, and
        /// Stop clears it.
        /// </summary>
        private Queue<TwitterImage> queue;
        /// <summary>
        /// Holds the image currently being processed; ProcessQueue keeps it at no more than one
        /// entry.
        /// </summary>
        private List<TwitterImage> processing;

        private TwitterImageSourceSettings settings;

        /// <summary>
        /// Starts as settings.InitialCount. CheckImages lowers it to the number of photos actually
        /// found when the backfill runs out of older tweets first.
        /// </summary>
        private int initialCountInternal;
        /// <summary>
        /// Whether the backfill images are printed too. It is set from the user's answer in Start
        /// and only asked when AutoPrint is on.
        /// </summary>
        private bool printInitialCount;

        public event EventHandler Stopped;

        public TwitterImageSource(TwitterImageSourceSettings settings)
        {
            this.settings = settings;
            images = new List<string>();
            queue = new Queue<TwitterImage>();
            processing = new List<TwitterImage>();
            printInitialCount = false;
        }

        public string Name
        {
            get { return "Twitter Image Source"; }
        }

        public bool IsEnabled
        {
            get { return settings.Enabled; }
        }

        /// <summary>
        /// Validates the credentials by trying to authorize. Any exception is logged, shown to the
        /// user in a message box, and turned into false.
        /// </summary>
        public bool ValidateConfig()
        {
            // check twitter authorization
            try
            {
                Authorize();
            }
            catch (Exception)
            {
                Logger.Error("TwitterImageSource: Config validation has failed");
                System.Windows.MessageBox.Show("Your Twitter credentials are empty or have been entered incorrectly. Please double check your credentials and try again.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// ParseExact format for the created_at field; it is used with the en-US culture so day and
        /// month names parse regardless of the machine's culture.
        /// </summary>
        public const string Const_TwitterDateTemplate = "ddd MMM dd HH:mm:ss +ffff yyyy";

        /// <summary>
        /// Set by Stop and cleared by Start. Both worker loops, Wait and the AddFile callback check
        /// it.
        /// </summary>
        private bool stopWatching = false;

        /// <summary>
        /// Built on the first Authorize and reused afterwards, so the ClientID and Secret read from
        /// settings at that moment stay in use for later runs.
        /// </summary>
        private ApplicationOnlyAuthorizer authorizer = null;

        /// <summary>
        /// Stop runs first so a previous run has fully drained before the counters reset. If
        /// Authorize throws, the exception reaches the caller and no worker starts. stopWatching
        /// must be false before the threads start, or both would exit on their first check.
        /// </summary>
        public void Start()
        {
            Stop();

            Authorize();

            IsStopped = false;
            stopWatching = false;

            if (settings.AutoPrint)
            {
                // Asked only when AutoPrint is on; answering Yes means the backfill images are
                // printed as well as new ones.
                printInitialCount = System.Windows.MessageBox.Show(
                       "Twitter Hashtag Printer: Do you want to automatically print also initial count of images?", ApplicationAttributes.AssemblyProduct, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
            }

            totalProcessed = 0;
            initialCountInternal = settings.InitialCount;
            StartProcessingQueue();
            ThreadPool.QueueUserWorkItem(delegate { CheckImages(); });
        }

        public void Stop()
        {
            // IsStopped is false for a new instance, so the first Start also passes through here.
            // With nothing in flight, the wait loop sleeps once for 100 ms and then marks the
            // source stopped.
            if (!IsStopped)
            {
                stopWatching = true;

                lock (syncRoot)
                {
                    queue.Clear();
                }

                // Polls every 100 ms until the processing thread has released its image and
                // CheckImages has cleared images on exit. The caller is blocked for that whole
                // time, which includes Wait's sleep, since Wait only checks the flag once a
                // second.
                do
                {
                    Thread.Sleep(100);
                } while (processing.Count > 0 || images.Count > 0);

                IsStopped = true;
            }
        }

        public bool IsStopped
        {
            get;
            private set;
        }

        private void Authorize()
        {
            if (authorizer == null)
            {
                authorizer = new ApplicationOnlyAuthorizer()
                {
                    CredentialStore = new InMemoryCredentialStore

                    {
                        ConsumerKey = settings.ClientID,
                        ConsumerSecret = settings.Secret
                    }
                };
            }

            // Blocks until the async authorization finishes. A failure surfaces as the exception
            // thrown by Task.Wait.
            this.authorizer.AuthorizeAsync().Wait();
        }

        /// <summary>
        /// One tweet as read from search. Marking it Serializable lets it be passed by value to
        /// SaveImageToCache in the separate AppDomain.
        /// </summary>
        [Serializable]
        public class TwitterImage
        {
            public long TweetID { get; set; }

            public long ImageID { get; set; }

            public string Url { get; set; }

            public string Username { get; set; }

            public string ProfilePicture { get; set; }

            public string Comment { get; set; }

            public DateTime DateTime { get; set; }

            /// <summary>
            /// Only tweets with a photo URL are queued for processing; the others only move
            /// CheckImages' ID bounds.
            /// </summary>
            public bool ContainsUrl
            {
                get { return !string.IsNullOrEmpty(Url); }
            }
        }

        /// <summary>
        /// resetTime and remainingCalls come from the last rate-limit fetch. GetTweets decrements
        /// remainingCalls on each call, so the pacing tightens between fetches.
        /// </summary>
        private DateTime resetTime = DateTime.MinValue;
        private int remainingCalls = 0;


        private DateTime lastRateCheck = DateTime.MinValue;
        /// <summary>
        /// Builds a raw search query for the hashtag and maps each returned status to a
        /// TwitterImage. maxId pages toward older tweets and is sent as maxId - 1: with maxId 500
        /// the query asks for 499 and below, so the tweet already seen at 500 is not returned
        /// again. sinceId limits the results to newer tweets, and count defaults to 15.
        /// </summary>
        private List<TwitterImage> GetTweets(TwitterContext twitterCtx, long? maxId = null, long? sinceId = null, int? count = 15)
        {
            List<TwitterImage> result = new List<TwitterImage>();
            StringBuilder sb = new StringBuilder("search/tweets.json?src=typd&vertical=default&f=images");
            sb.Append("&q=" + this.settings.Hashtag);
            if (maxId != null)
                sb.Append("&max_id=" + (maxId - 1).ToString());
            if (sinceId != null)
                sb.Append("&since_id=" + sinceId.ToString());
            if (count != null)
                sb.Append("&count=" + count.ToString());
            var rawResp = twitterCtx.RawQuery.Where(search => search.QueryString == sb.ToString()).SingleOrDefault();
            remainingCalls--;
            JObject root = JObject.Parse(rawResp.Response);
            JArray searches = (JArray)root.GetValue("statuses");
            // Every status becomes an element, even one without a photo. Such an element keeps a
            // null Url, and CheckImages uses it only to move its ID bounds.
            foreach (JObject o in searches)
            {
                TwitterImage elem = new TwitterImage();
                elem.TweetID = Convert.ToInt64(o.GetValue("id"));
                elem.Comment = o.GetValue("text").ToString();
                JObject user = (JObject)o.GetValue("user");
                elem.ProfilePicture = user.GetValue("profile_image_url").ToString();
                elem.Username = user.GetValue("screen_name").ToString();
                JObject entities = (JObject)o.GetValue("entities");
                JArray media = (JArray)entities.GetValue("media");
                if (media != null)
                {
                    foreach (JObject p in media)
                    {

                        string type = p.GetValue("type").ToString();
                        // When a tweet has several photos, each one overwrites the previous, so
                        // the last photo entry wins. DateTime is only set for tweets that have a
                        // photo.
                        if (type == "photo")
                        {
                            elem.Url = p.GetValue("media_url").ToString();
                            elem.ImageID = Convert.ToInt64(p.GetValue("id"));
                            elem.DateTime = DateTime.ParseExact(o.GetValue("created_at").ToString(), Const_TwitterDateTemplate, new System.Globalization.CultureInfo("en-US"));
                        }

                    }
                }
                result.Add(elem);
            }
            return result;
        }
        /// <summary>
        /// Adds unixTime seconds to the Unix epoch in UTC, so the result compares directly with the
        /// DateTime.UtcNow values used in Wait.
        /// </summary>
        public DateTime FromUnixTime(ulong unixTime)
        {
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            return epoch.AddSeconds(unixTime);
        }

        /// <summary>
        /// Sleeps between search calls to spread the remaining search quota over the time left
        /// until reset. Example: 900 s left with 30 calls gives 30 s; 900 s with 180 calls gives 5
        /// s, raised to the 10 s floor; no calls left gives 60 s.
        /// </summary>
        private void Wait(TwitterContext twitterCtx)
        {
            if (stopWatching)
                return;

            if (lastLimitCheck < DateTime.UtcNow - TimeSpan.FromMinutes(1))
            {
                lastLimitCheck = DateTime.UtcNow;

                // Reads the first search rate-limit entry; this fetch happens at most once a
                // minute.
                var helpResponse = twitterCtx.Help.Where(help => help.Type == HelpType.RateLimits).SingleOrDefault();
                resetTime = FromUnixTime(helpResponse.RateLimits["search"][0].Reset);
                remainingCalls = helpResponse.RateLimits["search"][0].Remaining;
            }

            var timeRemaining = resetTime - DateTime.UtcNow;
            double waitTime = 60;
            // If resetTime has already passed, timeRemaining is negative, so the quotient falls
            // below the floor and becomes 10 s.
            if (remainingCalls > 0)
                waitTime = timeRemaining.TotalSeconds / remainingCalls;

            if (waitTime < 10)
                waitTime = 10;

            // Sleeps in one-second steps so a stop request is noticed within about a second.
            for (int i = 0; i < waitTime; i++)
            {
                if (stopWatching)
                    return;

                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Runs on a pool thread until stopWatching is set. The backfill phase pages backward from
        /// the newest tweets until initialCountInternal photos are found or no older tweets remain.
        /// The realtime phase then repeatedly fetches tweets newer than a watermark. A blank
        /// hashtag returns at once, leaving images empty so Stop does not wait on it.
        /// </summary>
        private void CheckImages()
        {
            if (string.IsNullOrWhiteSpace(settings.Hashtag))
                return;

            List<TwitterImage> newTweets = new List<TwitterImage>();
            
            bool realtime = false;

            // maxId tracks the smallest tweet ID seen and sinceId the largest; minId is the
            // realtime watermark below which tweets are already handled.
            long? maxId = null;
            long? minId = null;
            long? sinceId = null;

            var twitterCtx = new TwitterContext(authorizer);

            List<TwitterImage> test = new List<TwitterImage>();

            do
            {
                try
                {
                    if (!realtime)
                    {
                        if (maxId == null)
                        {
                            // The first page holds the newest tweets. An empty result raises
                            // Stopped and shows an error message.
                            test = GetTweets(twitterCtx);

                            if (test.Count == 0)
                            {
                                OnStopped();
                                System.Windows.MessageBox.Show("There was a problem starting the Twitter hashtag printer. Either there are no images for your entered hashtag or you are not connected to the Internet. Please try again.", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                            }
                        }
                        else
                        {
                            // Fetches the next older page. When none remain, the target count is
                            // capped at the photos found, so the print rule in ProcessQueue counts
                            // the real backfill size.
                            test = GetTweets(twitterCtx, maxId);

                            if (test.Count == 0)
                            {
                                initialCountInternal = images.Count;
                                realtime = true;
                            }
                        }
                    }
                    else
                    {
                        // Starts a realtime cycle: the newest ID seen becomes the watermark and
                        // the paging bounds reset, so this call fetches only tweets newer than it.
                        if (minId == null && sinceId != null)
                        {
                            minId = sinceId;
                            sinceId = null;
                            maxId = null;
                            test = GetTweets(twitterCtx, sinceId: minId);
                        }
                        else if (minId != null && maxId == null)
                        {
                            // No page has been fetched in this cycle, or the last such query came
                            // back empty, so it asks again for anything newer than the watermark.
                            test = GetTweets(twitterCtx, sinceId: minId);
                        }
                        else
                            test = GetTweets(twitterCtx, maxId: maxId, sinceId: minId);

                        // When paging runs out after new tweets were seen, the watermark is
                        // cleared so the next pass raises it to sinceId. Example: with watermark
                        // 100, results 150 to 136 set maxId 136 and sinceId 150; later calls page
                        // below 136 until empty, and then minId becomes 150.
                        if (test.Count == 0)
                        {
                            if (sinceId != null)
                            {
                                minId = null;
                            }
                        }
                    }

                    foreach (TwitterImage tweet in test)
                    {
                        if (maxId == null || maxId > tweet.TweetID)
                            maxId = tweet.TweetID;

                        if (sinceId == null || sinceId < tweet.TweetID)
                            sinceId = tweet.TweetID;
                        
                        if (tweet.ContainsUrl)
                        {
                            newTweets.Add(tweet);
                            this.images.Add(tweet.Url);
                        }

                        // During backfill, the loop stops as soon as the target count is reached.
                        // Tweets later in the page are skipped, although the bounds already
                        // include the tweets before the break.
                        if (!realtime)
                        {
                            if (images.Count >= initialCountInternal)
                            {
                                realtime = true;
                                break;
                            }
                        }
                    }

                    // New photos are handed to the shared queue under the lock that ProcessQueue
                    // and Stop also take.
                    lock (syncRoot)
                    {
                        foreach (TwitterImage tweet in newTweets)
                        {
                            queue.Enqueue(tweet);
                        }

                        newTweets.Clear();
                    }
                    Wait(twitterCtx);
                }
                catch (Exception e)
                {
                    // Any failure in a pass is logged, and the loop retries after one second
                    // without leaving.
                    Logger.Error(e, "TwitterImageSource: Error during downloading images");
                    Thread.Sleep(1000);
                }
            }
            while (!stopWatching);

            // Clearing images tells Stop's wait loop that polling has ended.
            images.Clear();
        }

        /// <summary>
        /// Runs ProcessQueue on a dedicated single-threaded-apartment thread. Being a foreground
        /// thread, it keeps the process alive until ProcessQueue returns on stopWatching.
        /// </summary>
        private void StartProcessingQueue()
        {
            Thread thread = new Thread(new ThreadStart(ProcessQueue));
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = false;
            thread.Start();
        }

        /// <summary>
        /// Polls the queue every 100 ms and returns once stopWatching is set.
        /// </summary>
        private void ProcessQueue()
        {
            while (true)
            {
                Thread.Sleep(100);

                if (stopWatching)
                    return;

                TwitterImage image = null;
                lock (syncRoot)
                {
                    // Dequeues only when nothing is in flight, which keeps processing to a single
                    // image at a time.
                    if (queue.Count > 0 && processing.Count < 1)
                    {
                        image = queue.Dequeue();
                        processing.Add(image);
                    }
                }

                if (image != null)
                {
                    TwitterImageProcessor.TwitterImageProcessorResult resultImage = null;

                    try
                    {
                        // The image is rendered inside a new AppDomain, with the layout passed
                        // across as serialized text. The domain is unloaded in the finally block
                        // even when rendering throws.
                        AppDomain imageProcessorDomain = AppDomain.CreateDomain("TwitterimageProcessor domain");
                        try
                        {
                            Type proxyType = typeof(TwitterImageProcessor);

                            TwitterImageProcessor imageProcessor = (TwitterImageProcessor)imageProcessorDomain.CreateInstanceAndUnwrap(
                                proxyType.Assembly.FullName, proxyType.FullName);

                            string inputJson = RegistryHelper.XmlSerializeToString(settings.Layout);

                            resultImage = imageProcessor.SaveImageToCache(image, inputJson);
                        }
                        finally
                        {
                            // we must unload appdomain because of garbage collector
                            AppDomain.Unload(imageProcessorDomain);
                        }

                        if (resultImage != null)
                        {
                            ImageHelper.CheckDirectory(ImageHelper.NoOverlayPath);
                            // Stores a protected copy of the raw file under NoOverlayPath, named
                            // after the result file, then adds the result file to the album with a
                            // callback.
                            ImageProcessor.Instance.ApplyProtection(resultImage.RawFile, Path.Combine(ImageHelper.NoOverlayPath, Path.GetFileName(resultImage.ResultFile)));
                            ImageProcessor.Instance.AddFile(SocialNetworking.FileSource.Twitter, resultImage.ResultFile, false, false, true, true, processedImage =>
                            {
                                lock (syncRoot)
                                {
                                    totalProcessed++;

                                    if (stopWatching)
                                    {
                                        return;
                                    }

                                    // Example: with initialCountInternal 20 and printInitialCount
                                    // false, images 1 to 20 are not printed and printing starts at
                                    // image 21; with printInitialCount true, every image prints.
                                    // totalProcessed is incremented even while stopping.
                                    if (settings.AutoPrint)
                                    {
                                        if ((printInitialCount && totalProcessed <= initialCountInternal) || (totalProcessed > initialCountInternal))
                                        {
                                            PrintHelper.Print(processedImage);
                                        }
                                    }

                                }
                            });

                            Messenger.SendNewImage(settings.ID, resultImage.RawFile);
                        }
                    }
                    catch (Exception e)
                    {
                        Logger.Warning(e, "Error while processing TwitterImageSource queue");
                    }
                    finally
                    {
                        try
                        {
                            // The raw download is deleted whether or not processing succeeded, and
                            // a failed delete is ignored.
                            File.Delete(resultImage.RawFile);
                        }
                        catch
                        {
                            // if deleting fails, the file will be deleted during next app startup
                        }

                        lock (syncRoot)
                        {
                            // Removing the image frees the slot for the next dequeue and lets
                            // Stop's wait loop finish.
                            processing.Remove(image);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Raises Stopped if any handler is attached; CheckImages calls it from the polling thread.
        /// </summary>
        private void OnStopped()
        {
            if (Stopped != null)
                Stopped(this, EventArgs.Empty);
        }
    }
}
