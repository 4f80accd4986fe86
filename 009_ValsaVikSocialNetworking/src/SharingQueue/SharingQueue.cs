/*
 * Runs the queue of sharing jobs for the current event. Add...Job methods copy event and service
 * settings into a new job, cache its files under WorkingFolder, make it wait for pending publish
 * or GIF-conversion jobs, and pass it to the base runner's AddJob. The runner picks work through
 * GetNextJob and CanProcessJob and calls ProcessJob, which dispatches on the job type and records
 * tracking; failures go to JobProcessingError and are retried. The queue is saved to an encrypted
 * Data.bin after changes, and a timer sweep deletes cached files that no job lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml;

using ValsaVik.Common;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking.EventCloud;
using ValsaVik.SocialNetworking.FFMPEG;
using ValsaVik.SocialNetworking.Fish;
using ValsaVik.SocialNetworking.Instagram;
using ValsaVik.SocialNetworking.LinkedIn;
using ValsaVik.SocialNetworking.Sendgrid;
using ValsaVik.SocialNetworking.SMTP;
using ValsaVik.SocialNetworking.Twilio;
using ValsaVik.SocialNetworking.Twitter;
using ValsaVik.SocialNetworking.Weibo;
using ValsaVik.SocialNetworking.Facebook;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class SharingQueue : AbstractJobRunner<AbstractSharingQueueJob>
    {
        #region Instance fields

        /// <summary>
        /// Backing field for Instance, assigned on the first read of that property.
        /// </summary>
        private static SharingQueue instance;
        /// <summary>
        /// Drives the cached-file sweep in internalTimer_Elapsed every 10 seconds. Started starts
        /// it and Paused and Stoppped stop it; the handler stops it while sweeping and starts it
        /// again afterwards, so the next sweep is timed from the end of the last one.
        /// </summary>
        private System.Timers.Timer internalTimer = new System.Timers.Timer();
        
        /// <summary>
        /// UTC time at which the last Twitter share attempt began; CanProcessJob holds back further
        /// Twitter jobs for one minute after it. DateTime.MinValue lets the first job start at
        /// once.
        /// </summary>
        private DateTime lastTwitterSharing = DateTime.MinValue;
        /// <summary>
        /// Same rule as lastTwitterSharing, applied to Instagram jobs.
        /// </summary>
        private DateTime lastInstagramSharing = DateTime.MinValue;

        /// <summary>
        /// Signature of CapturedUserData: the guest's data plus the mode and the privacy and
        /// storage flags copied from the job.
        /// </summary>
        public delegate void CapturedUserDataHandler(UserData userData, Modes mode, bool forceUserPrivacy, bool noCloudStorage, bool localDataCapture);
        /// <summary>
        /// Signature of SurveyDataReady; fileUrls carries one shared file's local path together
        /// with its cached web address, if one is known.
        /// </summary>
        public delegate void SurveyDataReadyHandler(UserData userData, string survey, string surveyAnswers, FileUrl fileUrls, bool performDataCapture, Modes mode, bool forceUserPrivacy, bool noCloudStorage, bool localDataCapture);
        #endregion

        #region Private properties

        /// <summary>
        /// Every file of every job passed to JobAdded since this instance was created. Entries are
        /// only ever added, so JobRemoved and the timer sweep keep these files for the life of the
        /// process.
        /// </summary>
        private List<string> filesUsedByBackup = new List<string>();

        #endregion    

        #region Instance properties

        /// <summary>
        /// Raised through OnCapturedUserData on a thread-pool thread, so handlers run outside the
        /// queue lock and not on the UI thread.
        /// </summary>
        public event CapturedUserDataHandler CapturedUserData;

        /// <summary>
        /// Raised through OnSurveyDataReady on a thread-pool thread, once per shared file, or for
        /// email once per recipient per file.
        /// </summary>
        public event SurveyDataReadyHandler SurveyDataReady;
        
        /// <summary>
        /// JobAdded, JobRemoved and Stoppped change UploadQueue only through this object's Invoke,
        /// so the list is touched on its owner's thread. While it is null, UploadQueue is left
        /// unchanged.
        /// </summary>
        public ISynchronizeInvoke SyncObject { get; set; }

        /// <summary>
        /// Display copy of the queue for data binding; the runner's own pending, failed and
        /// processing lists decide what actually runs.
        /// </summary>
        public BindingList<AbstractSharingQueueJob> UploadQueue { get; private set; }

        /// <summary>
        /// Describes its jobs by the base job's members, so a grid bound to it reads the same
        /// columns from every kind of job (without ITypedList Mono takes the first job's type).
        /// </summary>
        private class JobList : BindingList<AbstractSharingQueueJob>, ITypedList
        {
            public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
            {
                return TypeDescriptor.GetProperties(typeof(AbstractSharingQueueJob));
            }

            public string GetListName(PropertyDescriptor[] listAccessors)
            {
                return typeof(AbstractSharingQueueJob).Name;
            }
        }
        
        /// <summary>
        /// The first read creates the queue through the private constructor, and every later read
        /// returns that same object.
        /// </summary>
        public static SharingQueue Instance
        {
            get
            {
                if (instance == null)
                    instance = new SharingQueue();
                return instance;
            }
        }

        /// <summary>
        /// Passed to the Twitter, SMTP and SendGrid managers when a job of theirs is processed.
        /// </summary>
        public Bitly.IUrlHandler UrlHandler { get; set; }

        /// <summary>
        /// Settings for the current event. Each Add...Job copies them into the new job, so changing
        /// them later does not alter jobs already queued.
        /// </summary>
        public string EventName { get; set; }
        public string EventID { get; set; }
        public DateTime EventStart { get; set; }
        public DateTime EventDate { get; set; }
        public string EventCloudToken { get; set; }
        /// <summary>
        /// Defaults to DeviceServer in the constructor and is copied into each new job.
        /// </summary>
        public Modes Mode { get; set; }
        public bool EventPublished { get; set; }
        public string WorkingFolder { get; set; }

        /// <summary>
        /// Copied into each job as PerformDataCapture, where it decides whether processors raise
        /// CapturedUserData or pass it on with survey data.
        /// </summary>
        public bool EnableDataCapture { get; set; }
        public bool ForceUserPrivacy { get; set; }
        public bool NoCloudStorage { get; set; }
        public bool LocalDataCapture { get; set; }
        public bool DisclaimerEnabled { get; set; }

        public string FacebookAlbum { get; set; }
        public string FacebookLikeWebpage { get; set; }
        public bool FacebookEnableLikeGate { get; set; }        
        public bool FacebookMicrositeUpload { get; set; }
        public bool FacebookShareGifAsLink { get; set; }

        public string TwitterConsumerKey { get; set; }
        public string TwitterConsumerSecret { get; set; }
        public string TwitterConsumerKeyPc { get; set; }
        public string TwitterConsumerSecretPc { get; set; }
        public bool TwitterMicrositeUpload { get; set; }

        public string LinkedInApiKey { get; set; }
        public string LinkedInSecretKey { get; set; }
        public bool LinkedInMicrositeUpload { get; set; }

        /// <summary>
        /// Chooses what AddEmailJob builds: Sendgrid and SMTP each produce one email job, and any
        /// other value produces none.
        /// </summary>
        public EmailServices EmailService { get; set; }

        /// <summary>
        /// With EmailConvertGifToMp4 set and EmailMicrositeUpload clear, AddEmailJob sends GIFs as
        /// MP4 files made by a convert job. EmailGifToMp4Loops, as text, becomes that job's
        /// CommandParam and is part of the match that lets later requests reuse it.
        /// </summary>
        public bool EmailConvertGifToMp4 { get; set; }
        public int EmailGifToMp4Loops { get; set; }

        public string SendgridApiKey { get; set; }
        public string SendgridFromEmail { get; set; }
        public string SendgridFromName { get; set; }
        public string SendgridSubject { get; set; }
        public string SendgridBCC { get; set; }

        public string SMTPServer { get; set; }
        public int SMTPPort { get; set; }
        public bool SMTPSSL { get; set; }
        public string SMTPUsername { get; set; }
        public string SMTPPassword { get; set; }
        public string SMTPFromEmail { get; set; }
        public string SMTPFromName { get; set; }
        public string SMTPSubject { get; set; }
        public string SMTPBCC { get; set; }
        public bool EmailMicrositeUpload { get; set; }
        public bool MicrositeEmailAttachments { get; set; }
        public string HtmlThumbnailWithLink { get; set; }
        public string HtmlThumbnail { get; set; }
        public string LinkText { get; set; }
        public string LinkTextMicrosite { get; set; }
        public bool AttachVideos { get; set; }
        public string EmailText { get; set; }
        
        public bool TwilioCustomAccount { get; set; }
        public string TwilioAccountSid { get; set; }
        public string TwilioToken { get; set; }
        public string TwilioFromNumber { get; set; }
        public string TwilioMessage { get; set; }
        /// <summary>
        /// When MMSMicrositeUpload is set, every file goes out as a link; otherwise videos go as
        /// links and other files as attachments, with GIFs first converted to MP4 if
        /// MMSConvertGifToMp4 is set. MMSUrlTrackingOff leaves links without a utm_source
        /// parameter.
        /// </summary>
        public bool MMSMicrositeUpload { get; set; }
        public bool MMSConvertGifToMp4 { get; set; }
        public bool MMSUrlTrackingOff { get; set; }
        public int MMSGifToMp4Loops { get; set; }

        public string FishApiURL { get; set; }
        public string FishAuthID { get; set; }
        public string FishClientID { get; set; }

        public bool InstagramShareAsVideo { get; set; }

        public string WeiboAppKey { get; set; }
        public string WeiboAppSecret { get; set; }
        public bool WeiboMicrositeUpload { get; set; }

        /// <summary>
        /// Copied into a job only when the request carries survey answers; otherwise the job gets
        /// an empty survey.
        /// </summary>
        public string Survey { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// The base arguments are passed through as written. UploadQueue is a JobList, so bound
        /// grids read base-class columns for every job type; the timer is set up here but runs only
        /// after Started.
        /// </summary>
        private SharingQueue()
            : base("SharingQueue", 1, 3, TimeSpan.FromSeconds(60), 1000, 1000, false)
        {
            UploadQueue = new JobList();

            internalTimer.Elapsed += internalTimer_Elapsed;
            internalTimer.Interval = 10000;
            Mode = Modes.DeviceServer;
        }

        #endregion

        #region Overriden methods

        /// <summary>
        /// Rebuilds a saved job from its element. The element name picks the type and must equal
        /// the name that type's GetSettings writes. An unknown name returns null, and any parse
        /// exception from ApplySettings reaches the caller.
        /// </summary>
        public override AbstractSharingQueueJob ResolveJob(XmlElement jobNode)
        {
            AbstractSharingQueueJob job = null;
            if (string.Equals(jobNode.Name, "SendgridEmailShare"))
            {
                job = new SendgridSharingQueueJob();
                ((SendgridSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "SMTPEmailShare"))
            {
                job = new SMTPSharingQueueJob();
                ((SMTPSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "FacebookShare"))
            {
                job = new FacebookSharingQueueJob();
                ((FacebookSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "TwitterShare"))
            {
                job = new TwitterSharingQueueJob();
                ((TwitterSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "LinkedInShare"))
            {
                job = new LinkedInQueueJob();
                ((LinkedInQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "WeiboShare"))
            {
                job = new WeiboSharingQueueJob();
                ((WeiboSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "InstagramShare"))
            {
                job = new InstagramSharingQueueJob();
                ((InstagramSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "MMSShare"))
            {
                job = new MMSSharingQueueJob();
                ((MMSSharingQueueJob)job).ApplySettings(jobNode);
            }            
            else if (string.Equals(jobNode.Name, "PublishEvent"))
            {
                job = new PublishEventSharingQueueJob();
                ((PublishEventSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "FishUpload"))
            {
                job = new FishUploadSharingQueueJob();
                ((FishUploadSharingQueueJob)job).ApplySettings(jobNode);
            }
            else if (string.Equals(jobNode.Name, "Convert"))
            {
                job = new ConvertSharingQueueJob();
                ((ConvertSharingQueueJob)job).ApplySettings(jobNode);
            }
            return job;
        }

        #endregion
        #region Instance public methods

        /// <summary>
        /// Caches each file through CacheFile and returns the cached paths in input order:
        /// [D:\in\a.jpg, D:\in\b.gif] becomes [W\F\a.jpg, W\F\b.gif], where W is WorkingFolder and
        /// F the event folder.
        /// </summary>
        private List<string> SaveFiles(IEnumerable<string> files, string eventName, DateTime eventStart)
        {
            List<string> filesResult = new List<string>();
            foreach (string file in files)
            {
                filesResult.Add(CacheFile(file, eventName, eventStart));
            }
            return filesResult;
        }

        /// <summary>
        /// Copies one file into its event folder under WorkingFolder, creating the folder first if
        /// needed. An existing file of the same name is not overwritten, so two sources both named
        /// a.jpg share the first copy. File.Copy throws for a missing source, which ends the whole
        /// Add...Job call.
        /// </summary>
        private string CacheFile(string file, string eventName, DateTime eventStart)
        {
            string eventFolder = Path.Combine(this.WorkingFolder, GetEventName(eventName, eventStart));
            string newFile = Path.Combine(eventFolder, Path.GetFileName(file));
            if (!Directory.Exists(eventFolder))
                Directory.CreateDirectory(eventFolder);
            if (!File.Exists(newFile))
                File.Copy(file, newFile);
            return newFile;
        }

        /// <summary>
        /// Replaces characters that are invalid in file names with '#' and appends the start time.
        /// For example, "A/B" becomes "A#B_" followed by the start formatted as
        /// yyyy.MM.dd.HH.mm.ss.
        /// </summary>
        private string GetEventName(string eventName, DateTime eventStart)
        {
            foreach (char invalidChar in Path.GetInvalidFileNameChars())
            {
                eventName = eventName.Replace(invalidChar, '#');
            }
            return eventName + eventStart.ToString("_yyyy.MM.dd.HH.mm.ss");
        }

        /// <summary>
        /// Builds one email job for all recipients, preceded by GIF-to-MP4 convert jobs when that
        /// option is on. Everything runs under syncRoot, so the search for reusable convert jobs
        /// and the AddJob calls see a queue that does not change meanwhile.
        /// </summary>
        public void AddEmailJob(IEnumerable<string> files, List<EmailInfo> emails, string body, string metadata, bool noResize, string surveyAnswers = "")
        {
            lock (syncRoot)
            {
                AbstractSharingQueueJob job = null;
                var filesResult = SaveFiles(files, EventName, EventStart);

                var preConvertJobs = new List<Guid>();

                // Conversion is skipped in microsite mode, where the email carries uploaded links
                // instead of attachments.
                if (EmailConvertGifToMp4 && !EmailMicrositeUpload)
                {
                    // Search for gifs
                    foreach (var file in filesResult.ToArray())
                    {
                        // Runs over a ToArray snapshot, because the loop body removes and adds
                        // entries in filesResult.
                        if (ImagingTools.IsGif(file))
                        {
                            // Reuses any convert job, whether pending, failed or running, that has
                            // the same event, command, file and loop count, so two requests for
                            // one cached GIF start only one conversion.
                            var convertJob = pendingJobs.OfType<ConvertSharingQueueJob>()
                                .Concat(pendingFailedJobs.OfType<ConvertSharingQueueJob>())
                                .Concat(processingJobs.OfType<ConvertSharingQueueJob>())
                                .FirstOrDefault(j =>
                                    j.EventID == EventID
                                    && j.Command == ConvertSharingQueueJob.Commands.ConvertGifToMp4
                                    && j.Files.Contains(file)
                                    && j.CommandParam == EmailGifToMp4Loops.ToString());

                            if (convertJob == null)
                            {
                                convertJob = new ConvertSharingQueueJob()
                                {
                                    Notes = "Convert GIF to MP4",
                                    Mode = Mode,
                                    PerformDataCapture = EnableDataCapture,
                                    ForceUserPrivacy = ForceUserPrivacy,
                                    LocalDataCapture = LocalDataCapture,
                                    DisclaimerEnabled = DisclaimerEnabled,
                                    NoCloudStorage = NoCloudStorage,
                                    MicrositeUpload = EmailMicrositeUpload,
                                    MicrositeToken = EventCloudToken,
                                    EventName = EventName,
                                    EventID = EventID,
                                    EventStart = EventStart,
                                    EventDate = EventDate,
                                    EventPublished = EventPublished,
                                    Command = ConvertSharingQueueJob.Commands.ConvertGifToMp4,
                                    CommandParam = EmailGifToMp4Loops.ToString()
                                };
                                convertJob.Files.Add(file);
                                AddJob(convertJob);
                            }

                            // The GIF entry is replaced by the MP4 path the convert job will
                            // write, and that path moves to the end of the list: [a.jpg, b.gif,
                            // c.jpg] becomes [a.jpg, c.jpg, b.mp4].
                            filesResult.Remove(file);
                            filesResult.Add(Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + ".mp4"));

                            // Recorded for new and reused convert jobs alike, so the email job
                            // waits for whichever conversion produces its file.
                            preConvertJobs.Add(convertJob.ID);
                        }
                    }
                }                

                // Sendgrid and SMTP both build the e-mail job; SMTP's carries the SMTP server, sender
                // and subject.
                if (EmailService == EmailServices.Sendgrid || EmailService == EmailServices.SMTP)
                {
                    job = new SendgridSharingQueueJob()
                    {
                        Mode = Mode,
                        PerformDataCapture = EnableDataCapture,
                        ForceUserPrivacy = ForceUserPrivacy,
                        LocalDataCapture = LocalDataCapture,
                        DisclaimerEnabled = DisclaimerEnabled,
                        NoCloudStorage = NoCloudStorage,
                        MicrositeUpload = EmailMicrositeUpload,
                        MicrositeToken = EventCloudToken,
                        MicrositeEmailAttachments = MicrositeEmailAttachments,
                        EventID = EventID,
                        EventName = EventName,
                        EventStart = EventStart,
                        EventDate = EventDate,
                        EventPublished = EventPublished,
                        Emails = emails,
                        ApiKey = SendgridApiKey,
                        FromEmail = SendgridFromEmail,
                        FromName = SendgridFromName,
                        Subject = SendgridSubject,
                        BCC = SendgridBCC,
                        Body = body,
                        HtmlThumbnail = HtmlThumbnail,
                        HtmlThumbnailWithLink = HtmlThumbnailWithLink,
                        LinkText = LinkText,
                        LinkTextMicrosite = LinkTextMicrosite,
                        Metadata = metadata,
                        Survey = string.IsNullOrEmpty(surveyAnswers) ? string.Empty : Survey,
                        SurveyAnswers = surveyAnswers,
                        ProcessSurveyAnswers = !string.IsNullOrEmpty(surveyAnswers),
                        AttachVideos = AttachVideos,
                        NoResize = noResize,
                        EmailText = EmailText
                    };
                    // A new list, so later removals during processing touch only this job's files.
                    job.Files = new List<string>();
                    foreach (var file in filesResult)
                        job.Files.Add(file);
                    // The SMTP job is built from the SendGrid one with ApiKey cleared, and takes
                    // the SMTP server, credentials, sender, subject and BCC instead. DependsOn is
                    // added afterwards, so it lands on the job that is actually queued.
                    if (EmailService == EmailServices.SMTP)
                        job = new SMTPSharingQueueJob((SendgridSharingQueueJob)job) { Server = SMTPServer, Port = SMTPPort, SSL = SMTPSSL, Username = SMTPUsername, Password = SMTPPassword,
                            ApiKey = null, FromEmail = SMTPFromEmail, FromName = SMTPFromName, Subject = SMTPSubject, BCC = SMTPBCC };
                }
                // job is still null when EmailService is neither Sendgrid nor SMTP, and then no
                // email job is queued.
                if (job != null)
                {
                    job.DependsOn.AddRange(preConvertJobs);
                    CheckJobDependency(job);
                    AddJob(job);
                }
            }
        }

        /// <summary>
        /// The job is shared right away under the lock. A failure goes to JobProcessingError for
        /// logging, status and tracking, and the job is then added to the queue to be tried again.
        /// </summary>
        public void AddFacebookJob(IEnumerable<string> files, string token, string message, bool like, string metadata, string surveyAnswers = "")
        {
            lock (syncRoot)
            {
                var job = new FacebookSharingQueueJob()
                {
                    Mode = Mode,
                    PerformDataCapture = EnableDataCapture,
                    ForceUserPrivacy = ForceUserPrivacy,
                    LocalDataCapture = LocalDataCapture,
                    DisclaimerEnabled = DisclaimerEnabled,
                    NoCloudStorage = NoCloudStorage,
                    MicrositeUpload = FacebookMicrositeUpload,
                    MicrositeToken = EventCloudToken,
                    EventID = EventID,
                    EventName = EventName,
                    EventStart = EventStart,
                    EventDate = EventDate,
                    EventPublished = EventPublished,
                    Files = SaveFiles(files, EventName, EventStart),
                    Token = token,
                    Message = message,
                    Like = like,
                    FacebookAlbum = FacebookAlbum,
                    FacebookLikeWebpage = FacebookLikeWebpage,
                    ShareGifAsLink = FacebookShareGifAsLink,
                    Metadata = metadata,
                    Survey = string.IsNullOrEmpty(surveyAnswers) ? string.Empty : Survey,
                    SurveyAnswers = surveyAnswers,
                    ProcessSurveyAnswers = !string.IsNullOrEmpty(surveyAnswers)
                };
                try
                {
                    // Always process the first FB sharing
                    // This is an attempt to reduce noise from Facebook failing requests from the storefront
                    ProcessFacebookSharing(job);
                }
                catch (Exception ex)
                {
                    bool repeatJob;
                    // JobProcessingError logs the error, sets Status to Error and saves. When it
                    // asks for a repeat, the job is queued with only the files the failed attempt
                    // had not yet removed. A job that succeeds here never enters the queue, so its
                    // cached files are not registered and the sweep can delete them once no other
                    // job lists them.
                    JobProcessingError(ex, job, out repeatJob);
                    if (repeatJob)
                        AddJob(job);
                }
            }
        }

        public void AddTwitterJob(IEnumerable<string> files, string token, string tokenSecret, string message, string user, string metadata, bool pcKioskRequest, string surveyAnswers = "")
        {
            lock (syncRoot)
            {
                // pcKioskRequest picks the Pc consumer key and secret instead of the default pair.
                TwitterSharingQueueJob job = new TwitterSharingQueueJob()
                    {
                        Mode = Mode,
                        PerformDataCapture = EnableDataCapture,
                        ForceUserPrivacy = ForceUserPrivacy,
                        LocalDataCapture = LocalDataCapture,
                        DisclaimerEnabled = DisclaimerEnabled,
                        NoCloudStorage = NoCloudStorage,
                        MicrositeUpload = TwitterMicrositeUpload,
                        MicrositeToken = EventCloudToken,
                        EventID = EventID,
                        EventName = EventName,
                        EventStart = EventStart,
                        EventDate = EventDate,
                        EventPublished = EventPublished,
                        Files = SaveFiles(files, EventName, EventStart),
                        Token = token,
                        TokenSecret = tokenSecret,
                        Message = message,
                        User = user,
                        TwitterConsumerKey = pcKioskRequest ? TwitterConsumerKeyPc : TwitterConsumerKey,
                        TwitterConsumerSecret = pcKioskRequest ? TwitterConsumerSecretPc : TwitterConsumerSecret,
                        Metadata = metadata,
                        Survey = string.IsNullOrEmpty(surveyAnswers) ? string.Empty : Survey,
                        SurveyAnswers = surveyAnswers,
                        ProcessSurveyAnswers = !string.IsNullOrEmpty(surveyAnswers),
                    };
                // Makes the job wait for a pending or failed publish job of the same event before
                // it is queued.
                CheckJobDependency(job);
                AddJob(job);
            }
        }

        public void AddLinkedInJob(IEnumerable<string> files, string accessToken, string message, string user, string metadata, string surveyAnswers = "")
        {
            lock (syncRoot)
            {
                LinkedInQueueJob job = new LinkedInQueueJob()
                    {
                        Mode = Mode,
                        PerformDataCapture = EnableDataCapture,
                        ForceUserPrivacy = ForceUserPrivacy,
                        LocalDataCapture = LocalDataCapture,
                        DisclaimerEnabled = DisclaimerEnabled,
                        NoCloudStorage = NoCloudStorage,
                        MicrositeUpload = LinkedInMicrositeUpload,
                        MicrositeToken = EventCloudToken,
                        EventID = EventID,
                        EventName = EventName,
                        EventStart = EventStart,
                        EventDate = EventDate,
                        EventPublished = EventPublished,
                        Files = SaveFiles(files, EventName, EventStart),
                        Message = message,
                        ApiKey = LinkedInApiKey,
                        SecretKey = LinkedInSecretKey,
                        AccessToken = accessToken,
                        Metadata = metadata,
                        Survey = string.IsNullOrEmpty(surveyAnswers) ? string.Empty : Survey,
                        SurveyAnswers = surveyAnswers,
                        ProcessSurveyAnswers = !string.IsNullOrEmpty(surveyAnswers)
                    };
                CheckJobDependency(job);
                AddJob(job);
            }
        }

        public void AddInstagramJob(IEnumerable<string> files, string username, string password, string message, string metadata, string surveyAnswers = "")
        {
            lock (syncRoot)
            {
               // The password stays in plain form on the job; only the saved settings hold it
               // encrypted.
               InstagramSharingQueueJob job = new InstagramSharingQueueJob()
                    {
                        Mode = Mode,
                        MicrositeToken = EventCloudToken,
                        PerformDataCapture = EnableDataCapture,
                        ForceUserPrivacy = ForceUserPrivacy,
                        LocalDataCapture = LocalDataCapture,
                        DisclaimerEnabled = DisclaimerEnabled,
                        NoCloudStorage = NoCloudStorage,
                        EventName = EventName,
                        EventStart = EventStart,
                        EventDate = EventDate,
                        EventPublished = EventPublished,
                        EventID = EventID,
                        Files = SaveFiles(files, EventName, EventStart),
                        Username = username,
                        Password = password,
                        Message = message,
                        ShareAsVideo = InstagramShareAsVideo,
                        Metadata = metadata,
                        Survey = string.IsNullOrEmpty(surveyAnswers) ? string.Empty : Survey,
                        SurveyAnswers = surveyAnswers,
                        ProcessSurveyAnswers = !string.IsNullOrEmpty(surveyAnswers)
                    };
                CheckJobDependency(job);
                AddJob(job);
            }
        }

        public void AddMMSJob(IEnumerable<string> files, IEnumerable<string> numbers, string metadata, string surveyAnswers = "")
        {
            lock (syncRoot)
            {
                // Each number gets its own job, but all of them share the cached files and the
                // convert jobs found or created here.
                var filesResult = SaveFiles(files, EventName, EventStart);

                var jobIds = new List<Guid>();

                if (!MMSMicrositeUpload)
                {
                    if (MMSConvertGifToMp4)
                    {
                        // Search for gifs
                        foreach (var file in filesResult.ToArray())
                        {
                            if (ImagingTools.IsGif(file))
                            {
                                var convertJob = pendingJobs.OfType<ConvertSharingQueueJob>()
                                    .Concat(pendingFailedJobs.OfType<ConvertSharingQueueJob>())
                                    .Concat(processingJobs.OfType<ConvertSharingQueueJob>())
                                    .FirstOrDefault(j => 
                                        j.EventID == EventID 
                                        && j.Command == ConvertSharingQueueJob.Commands.ConvertGifToMp4 
                                        && j.Files.Contains(file)
                                        && j.CommandParam == MMSGifToMp4Loops.ToString());

                                if (convertJob == null)
                                {
                                    convertJob = new ConvertSharingQueueJob()
                                    {
                                        Notes = "Convert GIF to MP4",
                                        Mode = Mode,
                                        PerformDataCapture = EnableDataCapture,
                                        ForceUserPrivacy = ForceUserPrivacy,
                                        LocalDataCapture = LocalDataCapture,
                                        DisclaimerEnabled = DisclaimerEnabled,
                                        NoCloudStorage = NoCloudStorage,
                                        MicrositeUpload = MMSMicrositeUpload,
                                        MicrositeToken = EventCloudToken,
                                        EventName = EventName,
                                        EventID = EventID,
                                        EventStart = EventStart,
                                        EventDate = EventDate,
                                        EventPublished = EventPublished,
                                        Command = ConvertSharingQueueJob.Commands.ConvertGifToMp4,
                                        CommandParam = MMSGifToMp4Loops.ToString()
                                    };
                                    convertJob.Files.Add(file);
                                    AddJob(convertJob);
                                }

                                // Same replacement as in AddEmailJob: the GIF entry is removed and
                                // its .mp4 path is appended at the end.
                                filesResult.Remove(file);
                                filesResult.Add(Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + ".mp4"));

                                // Every ID here, new or reused, becomes a dependency of each
                                // per-number job.
                                jobIds.Add(convertJob.ID);
                            }
                        }
                    }
                    else
                    {
                        // This shouldn't happen because MMS uploads to microsite by default
                    }
                }

                // One job per number, with spaces removed, so "12 34 56" is stored as "123456".
                foreach (var number in numbers)
                {
                    MMSSharingQueueJob job = new MMSSharingQueueJob()
                    {
                        Mode = Mode,
                        PerformDataCapture = EnableDataCapture,
                        ForceUserPrivacy = ForceUserPrivacy,
                        LocalDataCapture = LocalDataCapture,
                        DisclaimerEnabled = DisclaimerEnabled,
                        NoCloudStorage = NoCloudStorage,
                        MicrositeUpload = MMSMicrositeUpload,
                        MicrositeToken = EventCloudToken,
                        EventName = EventName,
                        EventID = EventID,
                        EventStart = EventStart,
                        EventDate = EventDate,
                        EventPublished = EventPublished,
                        Number = number.Replace(" ", ""),
                        TwilioCustomAccount = TwilioCustomAccount,
                        TwilioAccountSid = TwilioAccountSid,
                        TwilioToken = TwilioToken,
                        TwilioFromNumber = TwilioFromNumber,
                        TwilioMessage = TwilioMessage,
                        Metadata = metadata,
                        Survey = string.IsNullOrEmpty(surveyAnswers) ? string.Empty : Survey,
                        SurveyAnswers = surveyAnswers,
                        ProcessSurveyAnswers = !string.IsNullOrEmpty(surveyAnswers)
                    };
                    // A fresh list per job, because processing removes the files it has sent and
                    // must not affect the other numbers' jobs.
                    job.Files = new List<string>();
                    foreach (var file in filesResult)
                        job.Files.Add(file);

                    // All per-number jobs wait on the same convert jobs, and a publish dependency
                    // may be added next.
                    job.DependsOn.AddRange(jobIds);
                    CheckJobDependency(job);
                    AddJob(job);
                }
            }
        }

        public void AddFishUploadDataJob(List<string> files, List<Guest> guests)
        {
            lock (syncRoot)
            {
                // Guests is the caller's list itself, not a copy, so changes the caller makes
                // afterwards show up in the queued job.
                FishUploadSharingQueueJob job = new FishUploadSharingQueueJob()
                {
                    Mode = Mode,
                    PerformDataCapture = EnableDataCapture,
                    ForceUserPrivacy = ForceUserPrivacy,
                    LocalDataCapture = LocalDataCapture,
                    DisclaimerEnabled = DisclaimerEnabled,
                    NoCloudStorage = NoCloudStorage,
                    MicrositeUpload = MMSMicrositeUpload,
                    MicrositeToken = EventCloudToken,
                    EventName = EventName,
                    EventID = EventID,
                    EventStart = EventStart,
                    EventDate = EventDate,
                    EventPublished = EventPublished,
                    Metadata = string.Empty,
                    Files = SaveFiles(files, EventName, EventStart),
                    Guests = guests,
                    AuthID = FishAuthID,
                    ApiURL = FishApiURL,
                    ClientID = FishClientID
                };
                CheckJobDependency(job);
                AddJob(job);
            }
        }

        public void AddWeiboJob(IEnumerable<string> files, string token, string message, string user, string metadata, string surveyAnswers = "")
        {
            lock (syncRoot)
            {
                // AppKey and AppSecret come from the queue settings; token, user and message come
                // from the request.
                var job = new WeiboSharingQueueJob()
                {
                    Mode = Mode,
                    PerformDataCapture = EnableDataCapture,
                    ForceUserPrivacy = ForceUserPrivacy,
                    LocalDataCapture = LocalDataCapture,
                    DisclaimerEnabled = DisclaimerEnabled,
                    NoCloudStorage = NoCloudStorage,
                    MicrositeUpload = WeiboMicrositeUpload,
                    MicrositeToken = EventCloudToken,
                    EventID = EventID,
                    EventName = EventName,
                    EventStart = EventStart,
                    EventDate = EventDate,
                    EventPublished = EventPublished,
                    Files = SaveFiles(files, EventName, EventStart),
                    Token = token,
                    Message = message,
                    User = user,
                    AppKey = WeiboAppKey,
                    AppSecret = WeiboAppSecret,
                    Metadata = metadata,
                    Survey = string.IsNullOrEmpty(surveyAnswers) ? string.Empty : Survey,
                    SurveyAnswers = surveyAnswers,
                    ProcessSurveyAnswers = !string.IsNullOrEmpty(surveyAnswers)
                };
                CheckJobDependency(job);
                AddJob(job);
            }
        }

        /// <summary>
        /// Adds to job.DependsOn the ID of the first pending publish job for the same EventID, or
        /// failing that the first failed one; with neither, the job is left as it is. CanProcessJob
        /// then holds the job back while that publish job is still queued.
        /// </summary>
        private void CheckJobDependency(AbstractSharingQueueJob job)
        {
            PublishEventSharingQueueJob publication = pendingJobs.OfType<PublishEventSharingQueueJob>().FirstOrDefault(j => j.EventID == job.EventID);
            if (publication == null)
                publication = pendingFailedJobs.OfType<PublishEventSharingQueueJob>().FirstOrDefault(j => j.EventID == job.EventID);

            if (publication != null)
            {
                job.DependsOn.Add(publication.ID);
            }
        }

        /// <summary>
        /// Raises CapturedUserData on a thread-pool thread, so the sharing thread does not wait for
        /// handlers; nothing is queued when there is no handler.
        /// </summary>
        private void OnCapturedUserData(UserData userData, string eventID, Modes mode, bool forceUserPrivacy, bool noCloudStorage, bool localDataCapture)
        {
            if (CapturedUserData != null)
            {
                ThreadPool.QueueUserWorkItem(t => CapturedUserData(userData, mode, forceUserPrivacy, noCloudStorage, localDataCapture));
            }
        }

        /// <summary>
        /// Same pattern for SurveyDataReady: queued to the thread pool only when a handler is
        /// attached, with the arguments captured at call time.
        /// </summary>
        private void OnSurveyDataReady(UserData userData, string survey, string surveyAnswersJson, FileUrl fileUrl, string service, bool performDataCapture, Modes mode, bool forceUserPrivacy, bool noCloudStorage, bool localDataCapture)
        {
            if (SurveyDataReady != null)
            {
                ThreadPool.QueueUserWorkItem(t => SurveyDataReady(userData, survey, surveyAnswersJson, fileUrl, performDataCapture, mode, forceUserPrivacy, noCloudStorage, localDataCapture));
            }
        }

        /// <summary>
        /// Writes the runner's whole settings document, encrypted with Crypto.EncryptStringAES, to
        /// Data.bin in WorkingFolder. It does nothing while xmlLoading is set, so applying saved
        /// settings does not rewrite the file halfway. Failures are logged and swallowed, so the
        /// file may then hold an older state.
        /// </summary>
        private void SaveSettings()
        {
            try
            {
                if (!xmlLoading)
                {
                    lock (syncRoot)
                    {
                        if (!Directory.Exists(this.WorkingFolder))
                            Directory.CreateDirectory(this.WorkingFolder);

                        File.WriteAllText(Path.Combine(this.WorkingFolder, "Data.bin"), Crypto.EncryptStringAES(GetSettings().OuterXml));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SharingQueue: Saving settings has failed");
            }
        }

        private void SaveSettingsBackup(AbstractSharingQueueJob job)
        {
        }

        /// <summary>
        /// Reads Data.bin back through Crypto.DecryptStringAES and hands the XML to the runner's
        /// ApplySettings, whose job elements reach ResolveJob. A missing file leaves the queue as
        /// it is; read, decrypt or parse failures are logged and not rethrown.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                string data = Path.Combine(this.WorkingFolder, "Data.bin");
                if (File.Exists(data))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(Crypto.DecryptStringAES(File.ReadAllText(data)));
                    ApplySettings(doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "SharingQueue: Loading settings has failed");
            }
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// True while a publish job for the event is pending, failed or running.
        /// </summary>
        public bool IsEventPublishing(string eventId)
        {
            return pendingJobs.OfType<PublishEventSharingQueueJob>().Any(j => j.EventID == eventId)
                || pendingFailedJobs.OfType<PublishEventSharingQueueJob>().Any(j => j.EventID == eventId)
                || processingJobs.OfType<PublishEventSharingQueueJob>().Any(j => j.EventID == eventId);
        }

        /// <summary>
        /// Picks the pending job with the earliest JobStatus.LastProcessing, and a tie keeps the
        /// earlier job in the list. A job never processed holds DateTime.MinValue: among values
        /// 10:05, MinValue and 09:30, the second job is chosen. Returns null when nothing is
        /// pending.
        /// </summary>
        protected override AbstractSharingQueueJob GetNextJob()
        {
            if (pendingJobs.Count > 0)
                return pendingJobs.Aggregate((min, x) => min == null || x.JobStatus.LastProcessing < min.JobStatus.LastProcessing ? x : min);
            else
                return null;
        }

        /// <summary>
        /// Decides whether the chosen job may start now. The machine must be online, no job it
        /// depends on may still be pending, failed or running, and no other job of the same kind
        /// may be running. Twitter and Instagram jobs also wait one minute after the last attempt
        /// of their kind. A dependency that has left all three lists counts as done.
        /// </summary>
        protected override bool CanProcessJob(AbstractSharingQueueJob job)
        {
            var dependencyJob = null as AbstractSharingQueueJob;

            if (!Utils.IsOnline()) 
                return false;

            if (job.DependsOn.Any())
            {
                // Pending jobs are searched first, then failed, then running; only the first
                // blocking job found is used for the note below.
                dependencyJob = pendingJobs.FirstOrDefault(j => job.DependsOn.Contains(j.ID));

                if (dependencyJob == null)
                    dependencyJob = pendingFailedJobs.FirstOrDefault(j => job.DependsOn.Contains(j.ID));

                // Considering the possibility to be in processing while the next step added, because publish+share is still shared the same package
                if (dependencyJob == null)
                    dependencyJob = processingJobs.FirstOrDefault(j => job.DependsOn.Contains(j.ID));
            }

            if (dependencyJob != null)
            {
                if (dependencyJob is PublishEventSharingQueueJob)
                {
                    // The note shows in the queue view why the job waits, for example "Gala is not
                    // published".
                    job.Notes = string.Format("{0} is not published", dependencyJob.EventName);
                }
                return false;
            }

            // One job per kind runs at a time. SMTP jobs are SendgridSharingQueueJob as well, so
            // both kinds of email share a single slot.
            if (job is SendgridSharingQueueJob)
                return !processingJobs.Any(j => j is SendgridSharingQueueJob);
            else if (job is FacebookSharingQueueJob)
                return !processingJobs.Any(j => j is FacebookSharingQueueJob);
            else if (job is LinkedInQueueJob)
                return !processingJobs.Any(j => j is LinkedInQueueJob);
            else if (job is TwitterSharingQueueJob)
            {
                // Example: a Twitter share began at 12:00:30 UTC. A job checked at 12:01:10 is
                // refused, and one checked after 12:01:30 may start if no Twitter job is running.
                if (lastTwitterSharing > DateTime.UtcNow - TimeSpan.FromMinutes(1))
                    return false;
                else
                    return !processingJobs.Any(j => j is TwitterSharingQueueJob);
            }
            else if (job is InstagramSharingQueueJob)
            {
                if (lastInstagramSharing > DateTime.UtcNow - TimeSpan.FromMinutes(1))
                    return false;
                else
                    return !processingJobs.Any(j => j is InstagramSharingQueueJob);
            }
            else if (job is WeiboSharingQueueJob)
                return !processingJobs.Any(j => j is WeiboSharingQueueJob);
            else if (job is MMSSharingQueueJob)
                return !processingJobs.Any(j => j is MMSSharingQueueJob);
            else if (job is PublishEventSharingQueueJob)
                return !processingJobs.Any(j => j is PublishEventSharingQueueJob);
            else if (job is FishUploadSharingQueueJob)
                return !processingJobs.Any(j => j is FishUploadSharingQueueJob);
            else if (job is ConvertSharingQueueJob)
                return !processingJobs.Any(j => j is ConvertSharingQueueJob);
            
            // A job type not listed above is never started.
            return false;
        }

        /// <summary>
        /// Runs one job: marks it Processing, dispatches on its type, then tracks a success once
        /// and saves. An exception from the dispatched method leaves this method before tracking
        /// and saving.
        /// </summary>
        protected override void ProcessJob(AbstractSharingQueueJob job)
        {
            // On a retry the note shows the failure count, for example "Retry 2".
            if (job.JobStatus.ProcessingFailed)
                job.Notes = "Retry " + job.JobStatus.ProcessingFailedCount;

            job.Status = "Processing";
            // Cleared so tracking reports only the data gathered by this attempt.
            job.AditionalTrackedData.Clear();

            // Test mode adds a 3-second pause before every job except conversions; the job is
            // still dispatched afterwards.
            if (TestModeOverrides.SkipSharing && !(job is ConvertSharingQueueJob))
            {
                System.Threading.Thread.Sleep(3000);
            }

            // Read before dispatch, because the processors clear ProcessSurveyAnswers once all of
            // a job's files are sent, and the survey addon must still be tracked for that run.
            bool surveyEnabled = job.ProcessSurveyAnswers;

            if (job is SendgridSharingQueueJob)
                ProcessEmailSharingSendgrid((SendgridSharingQueueJob)job);
            else if (job is FacebookSharingQueueJob)
                ProcessFacebookSharing((FacebookSharingQueueJob)job);
            else if (job is TwitterSharingQueueJob)
                ProcessTwitterSharing((TwitterSharingQueueJob)job);
            else if (job is LinkedInQueueJob)
                ProcessLinkedInSharing((LinkedInQueueJob)job);
            else if (job is WeiboSharingQueueJob)
                ProcessWeibo((WeiboSharingQueueJob)job);
            else if (job is InstagramSharingQueueJob)
                ProcessInstagramSharing((InstagramSharingQueueJob)job);
            else if (job is MMSSharingQueueJob)
                ProcessMMSSharing((MMSSharingQueueJob)job);            
            else if (job is PublishEventSharingQueueJob)
                ProcessPublishEvent((PublishEventSharingQueueJob)job);
            else if (job is FishUploadSharingQueueJob)
                ProcessFishUpload((FishUploadSharingQueueJob)job);
            else if (job is ConvertSharingQueueJob)
                Preprocessing((ConvertSharingQueueJob)job);

            // Publish and convert jobs are never reported as shares. PerformTracking is cleared
            // below, so a later run of the same job is not reported twice.
            if (job.PerformTracking && !(job is PublishEventSharingQueueJob) && !(job is ConvertSharingQueueJob))
            {             
                Track.Sharing(job.EventID, job.EventPublished, GetName(job), false, job.AditionalTrackedData);
                if (surveyEnabled)
                    Track.SurveyAddon(job.EventID, job.EventPublished);
                if (job.DisclaimerEnabled)
                    Track.DisclaimerAddon(job.EventID, job.EventPublished);

                job.PerformTracking = false;
            }

            // Saves after every successful run, so removed files and cleared flags survive a
            // restart.
            SaveSettings();
        }

        /// <summary>
        /// Label that Track.Sharing receives for a job type; a type without a branch gives null.
        /// </summary>
        private string GetName(AbstractSharingQueueJob job)
        {
            if (job is SendgridSharingQueueJob)
                return "Email";
            else if (job is TwitterSharingQueueJob)
                return "Twitter";
            else if (job is LinkedInQueueJob)
                return "LinkedIn";
            else if (job is WeiboSharingQueueJob)
                return "Weibo";
            else if (job is InstagramSharingQueueJob)
                return "Instagram";
            else if (job is MMSSharingQueueJob)
                return "Text";
            else if (job is PublishEventSharingQueueJob)
                return "Publish";
            else if (job is FishUploadSharingQueueJob)
                return "Fish";
            else if (job is ConvertSharingQueueJob)
                return "Convert";
            return null;
        }

        /// <summary>
        /// Runs a convert job. Each GIF handled is removed from job.Files in the finally block,
        /// even when a later file throws, so a retry works only on the GIFs not yet done; non-GIF
        /// entries stay in the list.
        /// </summary>
        private void Preprocessing(ConvertSharingQueueJob job)
        {
            if (job.Command == ConvertSharingQueueJob.Commands.ResizeGif)
            {
                List<string> path = new List<string>();
                try
                {
                    foreach (var file in job.Files)
                    {
                        if (ImagingTools.IsGif(file))
                        {
                            job.Notes = "Resizing GIF";
                            // The GIF is shrunk in place, with source and destination on the same
                            // path; the size limit is passed as written.
                            FFMPEGHelper.EnsureGifIsSmallerThan(file, file, 5242880);
                            path.Add(file);
                        }
                    }
                }
                finally
                {
                    path.ForEach(f => job.Files.Remove(f));
                }
            }
            else if (job.Command == ConvertSharingQueueJob.Commands.ConvertGifToMp4)
            {
                List<string> path = new List<string>();
                int loops;
                // A missing or non-numeric CommandParam, such as the null of a reloaded job, falls
                // back to 5 loops.
                if (!int.TryParse(job.CommandParam, out loops))
                {
                    loops = 5;
                }
                try
                {
                    foreach (var file in job.Files)
                    {
                        if (ImagingTools.IsGif(file))
                        {
                            job.Notes = "Converting GIF to MP4";
                            // The MP4 sits beside the GIF with the same base name, so W\F\b.gif
                            // gives W\F\b.mp4, which is the path AddEmailJob and AddMMSJob already
                            // put into the dependent jobs.
                            var video = Path.Combine(Path.GetDirectoryName(file), Path.GetFileNameWithoutExtension(file) + ".mp4");
                            // An existing MP4 is reused, so a repeat, or a second job for the same
                            // file, does not convert again.
                            if (!File.Exists(video))
                            {
                                FFMPEGHelper.GifToMp4(file, video, null, loops);
                            }
                            path.Add(file);
                        }
                    }
                }
                finally
                {
                    path.ForEach(f => job.Files.Remove(f));
                }
            }
        }

        /// <summary>
        /// Without a survey, captured data is raised once per recipient before sending, and the
        /// flag is cleared so a failed send does not raise it again. With a survey, data is raised
        /// only after a successful send. An SMTP job is sent through its SMTP server, any other
        /// through SendGrid.
        /// </summary>
        private void ProcessEmailSharingSendgrid(SendgridSharingQueueJob job)
        {
            if (job.PerformDataCapture && !job.ProcessSurveyAnswers)
            {
                // One event per recipient, each carrying its own copy of the file list.
                foreach (EmailInfo email in job.Emails)
                    OnCapturedUserData(new EmailUserData() { Email = email.Email, FullName = email.FullName, Files = new List<string>(job.Files), Metadata = job.Metadata }, job.EventID, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);

                job.PerformDataCapture = false;
            }

            // An SMTP job carries its server settings and goes through SMTPManager; NoResize is
            // passed only to the SendGrid manager.
            var smtp = job as SMTPSharingQueueJob;
            if (smtp != null)
                new SMTPManager(smtp.Server, smtp.Port, smtp.SSL, smtp.Username, smtp.Password, job.Mode, UrlHandler).SendEmail(job.FromEmail, job.FromName, job.Subject, job.BCC, job.Body, job.Emails, job.Files, job.MicrositeToken, job.EventID, job.EventDate, job.EventStart, job.MicrositeEmailAttachments, job.AttachVideos, job.EventName, job.EmailText, job.AditionalTrackedData);
            else
                new SendgridManager2(job.ApiKey, job.Mode, UrlHandler).SendEmail(job.FromEmail, job.FromName, job.Subject, job.BCC, job.Body, job.Emails, job.Files, job.MicrositeToken, job.EventID, job.EventDate, job.EventStart, job.NoResize, job.MicrositeEmailAttachments, job.AttachVideos, job.EventName, job.EmailText, job.AditionalTrackedData);

            if (job.ProcessSurveyAnswers)
            {
                foreach (EmailInfo email in job.Emails)
                {
                    // One survey event per recipient per file: 2 recipients and 3 files give 6
                    // events, each with that file's cached web address from GetFileUrl.
                    foreach (string file in job.Files)
                        OnSurveyDataReady(new EmailUserData() { Email = email.Email, FullName = email.FullName, Files = new List<string>(job.Files), Metadata = job.Metadata }, job.Survey, job.SurveyAnswers, GetFileUrl(job, file), "email", job.PerformDataCapture, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);
                }

                // Reached only after a send that did not throw, so a failed attempt keeps both
                // flags for its retry.
                job.ProcessSurveyAnswers = false;
                job.PerformDataCapture = false;
            }
        }

        /// <summary>
        /// Posts the files to the guest's Facebook: in microsite mode their Event Cloud links, else
        /// each file by its kind (a photo to the job's album), removed from job.Files as it goes so
        /// that a retry resumes with the rest. The page is liked once when the guest chose to.
        /// Raises captured-data or survey events for the Facebook user; the survey event is raised
        /// once per file.
        /// </summary>
        private void ProcessFacebookSharing(FacebookSharingQueueJob job)
        {
            List<string> sharedFiles = new List<string>();

            FacebookManager facebook = new FacebookManager(job.Token);
            string message = string.IsNullOrEmpty(job.Message) ? string.Empty : job.Message.Trim();
            UserData userData = null;
            // The user is looked up only when captured data or survey answers need it.
            if (job.PerformDataCapture || job.ProcessSurveyAnswers)
            {
                userData = facebook.User;
                userData.Files = new List<string>(job.Files);
                userData.Metadata = job.Metadata;
                if (job.PerformDataCapture && !job.ProcessSurveyAnswers)
                {
                    OnCapturedUserData(userData, job.EventID, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);
                    job.PerformDataCapture = false;
                }
            }

            if (job.MicrositeUpload)
            {
                // In microsite mode the files stay in job.Files, and every uploaded link is posted
                // with the same message.
                List<MediaUrl> urls = UploadToEC(job.MicrositeToken, job.EventID, job.EventDate, job.EventStart, job.Files);
                foreach (MediaUrl url in urls)
                    facebook.PostMessage(message, url.Url);

                sharedFiles.AddRange(job.Files);
            }
            else
            {
                // Runs over a ToArray snapshot, since the loop removes each file after posting it.
                foreach (var file in job.Files.ToArray())
                {
                    // The GIF test comes first, so a file that both the GIF and image tests would
                    // accept goes to UploadGif. A file matching no test is still removed and
                    // counted as shared.
                    if (ImagingTools.IsGif(file))
                        facebook.UploadGif(message, file, job.EventID, job.EventDate, job.EventStart, job.ShareGifAsLink);
                    else if (ImagingTools.IsImage(file))
                        facebook.UploadImage(job.FacebookAlbum, message, file);
                    else if (ImagingTools.IsVideo(file))
                        facebook.UploadVideo(message, file);

                    // Removal follows a successful upload, so if an upload throws, that file and
                    // the rest stay for the retry.
                    job.Files.Remove(file);
                    sharedFiles.Add(file);

                    // By removing the file from the list we attempt to invoke notification with the new files list
                    job.OnPropertyChanged("FileNames");
                }
            }

            // LikePerformed stops a retry from liking the page again.
            if (job.Like && !job.LikePerformed && !string.IsNullOrEmpty(job.FacebookLikeWebpage))
            {
                facebook.LikePage(job.FacebookLikeWebpage);
                job.LikePerformed = true;
            }

            if (job.ProcessSurveyAnswers)
            {   
                // Ask the survey for each file, because we only ask for 1 email and potentially we may have more than 1 shared file
                foreach (string file in sharedFiles)
                    OnSurveyDataReady(userData, job.Survey, job.SurveyAnswers, GetFileUrl(job, file), "facebook", job.PerformDataCapture, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);

                // Flags are cleared only when no file is left, so after a partial failure the
                // retry raises survey events for its remaining files.
                if (job.Files.Count == 0)
                {
                    job.ProcessSurveyAnswers = false;
                    job.PerformDataCapture = false;
                }
            }
        }

        /// <summary>
        /// Posts the job's files to Twitter, as links to Event Cloud uploads in microsite mode or
        /// as direct uploads otherwise, and raises captured-data and survey events the same way the
        /// Facebook processor does.
        /// </summary>
        private void ProcessTwitterSharing(TwitterSharingQueueJob job)
        {
            List<string> sharedFiles = new List<string>();

            // Set before any request, so even a failed attempt starts the one-minute wait in
            // CanProcessJob.
            lastTwitterSharing = DateTime.UtcNow;

            TwitterManager twitter = new TwitterManager(job.TwitterConsumerKey, job.TwitterConsumerSecret, job.Token, job.TokenSecret, job.User, UrlHandler);
            string message = string.IsNullOrEmpty(job.Message) ? string.Empty : job.Message.Trim();
            UserData userData = null;
            if (job.PerformDataCapture || job.ProcessSurveyAnswers)
            {
                userData = twitter.User;
                userData.Files = new List<string>(job.Files);
                userData.Metadata = job.Metadata;
                if (job.PerformDataCapture && !job.ProcessSurveyAnswers)
                {
                    OnCapturedUserData(userData, job.EventID, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);
                    job.PerformDataCapture = false;
                }
            }

            if (job.MicrositeUpload)
            {
                List<MediaUrl> urls = UploadToEC(job.MicrositeToken, job.EventID, job.EventDate, job.EventStart, job.Files);
                // Each link is posted as the untrimmed message, a space and the URL; message "Hi"
                // gives "Hi " followed by the link.
                foreach (MediaUrl url in urls)
                    twitter.PostMessage(string.Format("{0} {1}", job.Message, url.Url));

                sharedFiles.AddRange(job.Files);              
            }
            else
            {
                foreach (var file in job.Files.ToArray())
                {
                    // GIFs go through UploadImage just like stills; videos also get the event
                    // details for UploadVideo.
                    if (ImagingTools.IsImage(file) || ImagingTools.IsGif(file))
                        twitter.UploadImage(message, file);
                    else if (ImagingTools.IsVideo(file))
                        twitter.UploadVideo(message, file, job.EventID, job.EventDate, job.EventStart);
                    
                    job.Files.Remove(file);
                    sharedFiles.Add(file);
                    
                    // By removing the file from the list we attempt to invoke notification with the new files list
                    job.OnPropertyChanged("FileNames");
                }
            }

            if (job.ProcessSurveyAnswers)
            {
                // Any media or URL could have posted
                foreach (string file in sharedFiles)
                    OnSurveyDataReady(userData, job.Survey, job.SurveyAnswers, GetFileUrl(job, file), "twitter", job.PerformDataCapture, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);

                if (job.Files.Count == 0)
                {
                    job.ProcessSurveyAnswers = false;
                    job.PerformDataCapture = false;
                }
            }
        }

        /// <summary>
        /// Posts to LinkedIn with the job's key, secret and access token. No user data is read
        /// here, so no captured-data event is raised and survey events carry null user data.
        /// </summary>
        private void ProcessLinkedInSharing(LinkedInQueueJob job)
        {
            List<string> sharedFiles = new List<string>();

            LinkedInManager linkedin = new LinkedInManager(job.ApiKey, job.SecretKey, job.AccessToken);
            string message = string.IsNullOrEmpty(job.Message) ? string.Empty : job.Message.Trim();
            UserData userData = null;
            if (job.PerformDataCapture || job.ProcessSurveyAnswers)
            {
            }

            if (job.MicrositeUpload)
            {
                // Each uploaded file is posted as a link together with the event name; the files
                // stay in job.Files in this mode.
                List<MediaUrl> urls = UploadToEC(job.MicrositeToken, job.EventID, job.EventDate, job.EventStart, job.Files);
                foreach (MediaUrl url in urls)
                    linkedin.Post(message, job.EventName, url);

                sharedFiles.AddRange(job.Files);
            }
            else
            {
                foreach (var file in job.Files.ToArray())
                {
                    // Without microsite mode each file is posted directly along with the event
                    // details, then removed from the job.
                    linkedin.Post(message, job.EventName, file, job.EventID, job.EventDate, job.EventStart);

                    job.Files.Remove(file);
                    sharedFiles.Add(file);

                    // By removing the file from the list we attempt to invoke notification with the new files list
                    job.OnPropertyChanged("FileNames");
                }
            }

            if (job.ProcessSurveyAnswers)
            {
                // Any media or URL could have posted
                foreach (string file in sharedFiles)
                    OnSurveyDataReady(userData, job.Survey, job.SurveyAnswers, GetFileUrl(job, file), "linkedin", job.PerformDataCapture, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);

                if (job.Files.Count == 0)
                {
                    job.ProcessSurveyAnswers = false;
                    job.PerformDataCapture = false;
                }
            }
        }

        /// <summary>
        /// Posts to Weibo with the guest's token. GetUser may return null; then no captured-data
        /// event is raised and survey events carry null user data.
        /// </summary>
        private void ProcessWeibo(WeiboSharingQueueJob job)
        {
            List<string> sharedFiles = new List<string>();

            WeiboManager weibo = new WeiboManager(job.Token);
            string message = string.IsNullOrEmpty(job.Message) ? string.Empty : job.Message.Trim();
            UserData userData = null;            
            if (job.PerformDataCapture || job.ProcessSurveyAnswers)
            {
                userData = weibo.GetUser(job.User);
                if (userData != null)
                {
                    userData.Files = new List<string>(job.Files);
                    userData.Metadata = job.Metadata;
                    if (job.PerformDataCapture && !job.ProcessSurveyAnswers)
                    {
                        OnCapturedUserData(userData, job.EventID, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);
                        job.PerformDataCapture = false;
                    }
                }
            }

            if (job.MicrositeUpload)
            {
                List<MediaUrl> urls = UploadToEC(job.MicrositeToken, job.EventID, job.EventDate, job.EventStart, job.Files);
                // Links are posted as the trimmed message, a space and the URL.
                foreach (MediaUrl url in urls)
                    weibo.PostMessage(string.Format("{0} {1}", message, url.Url));

                sharedFiles.AddRange(job.Files);
            }
            else
            {
                foreach (var file in job.Files.ToArray())
                {
                    if (ImagingTools.IsImage(file) || ImagingTools.IsGif(file))
                        weibo.UploadImage(message, file);
                    else if (ImagingTools.IsVideo(file))
                        weibo.UploadVideo(message, file);

                    job.Files.Remove(file);
                    sharedFiles.Add(file);

                    // By removing the file from the list we attempt to invoke notification with the new files list
                    job.OnPropertyChanged("FileNames");
                }
            }

            if (job.ProcessSurveyAnswers)
            {
                // Any media or URL could have posted
                foreach (string file in sharedFiles)
                    OnSurveyDataReady(userData, job.Survey, job.SurveyAnswers, GetFileUrl(job, file), "weibo", job.PerformDataCapture, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);

                if (job.Files.Count == 0)
                {
                    job.ProcessSurveyAnswers = false;
                    job.PerformDataCapture = false;
                }
            }
        }

        /// <summary>
        /// Uploads the job's files to Instagram with the stored username and password, always
        /// directly, since MicrositeUpload is not checked. For user data it tries to read the
        /// edge_follow count from the page at InstagramUrl plus the username.
        /// </summary>
        private void ProcessInstagramSharing(InstagramSharingQueueJob job)
        {
            List<string> sharedFiles = new List<string>();

            lastInstagramSharing = DateTime.UtcNow;

            InstagramManager instagram = new InstagramManager(job.Username, job.Password);
            string message = string.IsNullOrEmpty(job.Message) ? string.Empty : job.Message.Trim();
            UserData userData = null;
            if (job.PerformDataCapture || job.ProcessSurveyAnswers)
            {
                // Stays 0 in test mode, or when the page cannot be read or parsed.
                int friendCount = 0;
                if (!TestModeOverrides.SkipSharing)
                {
                    // Attempt to read friend count from website
                    try
                    {
                        WebClient wc = new WebClient();
                        string html = wc.DownloadString(Properties.Settings.Default.InstagramUrl + job.Username);
                        string begin= "<script type=\"text/javascript\">window._sharedData =";
                        // The JSON starts right after the marker and ends one character before the
                        // next "</script>". If the marker is missing, IndexOf returns -1 and the
                        // following calls throw, which the catch turns into a count of 0.
                        int beginStart = html.IndexOf(begin);
                        int beginEnd = html.IndexOf("</script>", beginStart);
                        string js = html.Substring(beginStart + begin.Length, beginEnd - beginStart - begin.Length - 1);
                        var jsObj = Newtonsoft.Json.Linq.JObject.Parse(js);
                        // Read from entry_data.ProfilePage[0].graphql.user.edge_follow.count; any
                        // missing step throws and leaves the count at 0.
                        friendCount = int.Parse(jsObj["entry_data"]["ProfilePage"][0]["graphql"]["user"]["edge_follow"]["count"].ToString());
                    }
                    catch { } // We don't want to fail the process, so fail silently
                }  
                userData = new InstagramUserData() { UserName = job.Username, FriendCount = friendCount, Metadata = job.Metadata };
                userData.Files = new List<string>(job.Files);
                if (job.PerformDataCapture && !job.ProcessSurveyAnswers)
                {
                    OnCapturedUserData(userData, job.EventID, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);
                    job.PerformDataCapture = false;
                }
            }
            foreach (var file in job.Files.ToArray())
            {
                // The image test comes first here, unlike the Facebook processor, so a GIF reaches
                // UploadGif only if IsImage rejects it.
                if (ImagingTools.IsImage(file))
                {
                    if (job.ShareAsVideo)
                    {
                        // With ShareAsVideo set, a still image is sent as a generated video; the
                        // FFMPEG working folder is deleted in finally, whether or not the upload
                        // succeeds.
                        var folder = FFMPEGHelper.GetWorkingFolder();
                        var videoFile = Path.Combine(folder, string.Format("{0}.mp4", Path.GetFileNameWithoutExtension(file)));
                        try
                        {
                             FFMPEGHelper.GenerateVideoFromImage(file, videoFile, 1);
                             instagram.UploadVideo(message, videoFile);
                        }
                        finally
                        {
                            FFMPEGHelper.DeleteWorkingFolder(folder);
                        }                        
                    }
                    else
                    {
                        instagram.UploadPhoto(message, file);
                    }
                }                    
                else if (ImagingTools.IsVideo(file))
                    instagram.UploadVideo(message, file);
                else if (ImagingTools.IsGif(file))
                    instagram.UploadGif(message, file);
                
                // Removal follows a successful upload, so a failure keeps this file and the rest
                // for the retry.
                job.Files.Remove(file);
                sharedFiles.Add(file);

                // By removing the file from the list we attempt to invoke notification with the new files list
                job.OnPropertyChanged("FileNames");
            }

            if (job.ProcessSurveyAnswers)
            {
                foreach (string file in sharedFiles)
                    OnSurveyDataReady(userData, job.Survey, job.SurveyAnswers, GetFileUrl(job, file), "instagram", job.PerformDataCapture, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);

                if (job.Files.Count == 0)
                {
                    job.ProcessSurveyAnswers = false;
                    job.PerformDataCapture = false;
                }
            }
        }

        /// <summary>
        /// Sends the job's files to one number. Videos, or every file in microsite mode, are
        /// uploaded to Event Cloud and texted as one link per SMS; other files go together by MMS.
        /// Each file is removed from job.Files once sent, so a retry resends only what failed.
        /// </summary>
        private void ProcessMMSSharing(MMSSharingQueueJob job)
        {
            List<string> sharedFiles = new List<string>();

            UserData userData = null;
            if (job.PerformDataCapture || job.ProcessSurveyAnswers)
            {
                userData = new MmsUserData() { Mms = job.Number, Files = new List<string>(job.Files), Metadata = job.Metadata };
                if (job.PerformDataCapture && !job.ProcessSurveyAnswers)
                {
                    OnCapturedUserData(userData, job.EventID, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);
                    job.PerformDataCapture = false;
                }
            }

            List<string> mediaFiles = new List<string>();
            List<string> otherFiles = new List<string>();
            foreach (string file in job.Files)
            {
                // Example: with MicrositeUpload clear, [a.jpg, b.mp4] sends b.mp4 as a link and
                // a.jpg by MMS; with it set, both go as links.
                if (ImagingTools.IsVideo(file) || job.MicrositeUpload)
                    mediaFiles.Add(file);
                else
                    otherFiles.Add(file);
            }

            // Holds the first SMS failure; the loop still tries every remaining link file before
            // that exception is rethrown.
            Exception ex = null;
            if (mediaFiles.Any())
            {
                foreach (string file in mediaFiles)
                {
                    try
                    {
                        List<MediaUrl> url = UploadToEC(job.MicrositeToken, job.EventID, job.EventDate, job.EventStart, new string[] { file });
                        // Unless MMSUrlTrackingOff is set, AddUtmSource adds utm_source=textmsg to
                        // the link.
                        string message = string.Format("{0} {1}", job.TwilioMessage, MMSUrlTrackingOff ? url[0].Url : AddUtmSource(url[0].Url, "textmsg"));
                        TwilioManager.SendSMS(job.MicrositeToken, job.EventID, job.TwilioCustomAccount, job.TwilioAccountSid, job.TwilioToken, job.TwilioFromNumber, job.Number, message, job.AditionalTrackedData);

                        job.Files.Remove(file);
                        sharedFiles.Add(file);
                    }
                    catch (Exception exc)
                    {
                        if (ex == null)
                            ex = exc;
                    }
                }

                // Rethrowing here skips the MMS step, so attachments go out only on an attempt
                // where every link succeeded.
                if (ex != null)
                    throw ex;
            }

            if (otherFiles.Any())
            {
                // Twilio MMS doesn't allow more than 10 attachments
                // https://support.twilio.com/hc/en-us/articles/223180128-How-to-Properly-Send-MMS-with-Twilio
                List<string> processedFiles;

                // TwilioManager reports in processedFiles which attachments it sent; only those
                // are removed from the job, and the rest stay for a retry.
                TwilioManager.SendMMS(job.MicrositeToken, job.EventID, job.TwilioCustomAccount, job.TwilioAccountSid, job.TwilioToken, job.TwilioFromNumber, job.EventDate, job.EventStart, job.Number, job.TwilioMessage, otherFiles, out processedFiles, job.AditionalTrackedData);
                processedFiles.ForEach(a => job.Files.Remove(a));

                sharedFiles.AddRange(processedFiles);
            }

            if (job.ProcessSurveyAnswers)
            {
                foreach (string file in sharedFiles)
                    OnSurveyDataReady(userData, job.Survey, job.SurveyAnswers, GetFileUrl(job, file), "text", job.PerformDataCapture, job.Mode, job.ForceUserPrivacy, job.NoCloudStorage, job.LocalDataCapture);

                if (job.Files.Count == 0)
                {
                    job.ProcessSurveyAnswers = false;
                    job.PerformDataCapture = false;
                }
            }
        }

        /// <summary>
        /// Sends a PATCH to PublishURL with the token and event ID in the query string; getting any
        /// response counts as success.
        /// </summary>
        private void ProcessPublishEvent(PublishEventSharingQueueJob job)
        {
            // The values are concatenated without URL encoding, so they must not contain
            // characters such as & or =.
            string data = "token=" + job.Token + "&id=" + job.EventID;

            HttpWebRequest req = (System.Net.HttpWebRequest)WebRequest.Create(job.PublishURL + "?" + data);
            req.Method = "PATCH";
            req.Timeout = 120000; //Timeout after 120 seconds
            // GetResponse throws WebException on a timeout or an HTTP error status, which fails
            // the job and leads to a retry.
            WebResponse res = req.GetResponse();
            using (System.IO.StreamReader reader = new System.IO.StreamReader(res.GetResponseStream()))
            {
                // The body is read and then discarded.
                string response = reader.ReadToEnd();
            }
        }

        /// <summary>
        /// Uploads all files and guests in a single call. No file is removed from the job, so a
        /// retry sends everything again.
        /// </summary>
        private void ProcessFishUpload(FishUploadSharingQueueJob job)
        {
            FishManager fish = new FishManager(job.ApiURL, job.AuthID, job.ClientID);

            fish.UploadFiles(job.Files, job.Guests, job.EventID, job.EventDate, job.EventStart);
        }

        /// <summary>
        /// Uploads each image or GIF as a photo and each video as a video, and returns their URLs
        /// in file order. Other files are skipped, so [a.jpg, b.txt, c.mp4] gives two URLs.
        /// </summary>
        private List<MediaUrl> UploadToEC(string token, string eventID, DateTime eventDate, DateTime eventStart, IEnumerable<string> files)
        {
            List<MediaUrl> urls = new List<MediaUrl>();
            EventCloudManager eventCloud = new EventCloudManager(token);
            foreach (var file in files)
            {
                if (ImagingTools.IsImage(file) || ImagingTools.IsGif(file))
                    urls.Add(eventCloud.AddPhoto(eventID, eventDate, eventStart, file));
                else if (ImagingTools.IsVideo(file))
                    urls.Add(eventCloud.AddVideo(eventID, eventDate, eventStart, file));
            }

            return urls;
        }

        /// <summary>
        /// Handles a failed run: logs the error with the job's Type, marks the job Error with the
        /// exception message as Notes, reports a final failure to tracking once, and saves.
        /// </summary>
        protected override void JobProcessingError(Exception ex, AbstractSharingQueueJob job, out bool repeatJob)
        {
            string notes = string.Empty;
            Logger.Error(ex, "SharingQueue: Processing {0} request has failed{1}", job.Type, string.IsNullOrEmpty(notes) ? "" : "\n" + notes);
            // Always true, so every failed job is offered for another attempt.
            repeatJob = true;
            job.Status = "Error";

            NiceException nex = ex as NiceException;
            if (nex != null)
            {
                job.Notes = nex.Message;
            }
            else
            {
                if (string.IsNullOrEmpty(notes))
                    job.Notes = ex.Message;
                else
                    job.Notes = notes;
            }

            // A failure is tracked only once ProcessingFailedCount has reached
            // RepeatFailedJobCount; with a limit of 3, a failure seen at count 2 is not tracked
            // and one seen at 3 is. Clearing PerformTracking keeps a later success from being
            // tracked as well.
            if(job.PerformTracking && (job.JobStatus.ProcessingFailedCount >= this.RepeatFailedJobCount))
            {
                if (!(job is PublishEventSharingQueueJob) && !(job is ConvertSharingQueueJob))
                    Track.Sharing(job.EventID, job.EventPublished, GetName(job), true, job.AditionalTrackedData);

                job.PerformTracking = false;
            }            

            SaveSettings();
        }

        /// <summary>
        /// Called when a job enters the queue: shows it in UploadQueue, saves the queue, and
        /// records the job's files in filesUsedByBackup so no cleanup deletes them.
        /// </summary>
        protected override void JobAdded(AbstractSharingQueueJob job)
        {
            // Invoke the caller
            if (SyncObject != null)
                SyncObject.Invoke(new MethodInvoker(delegate
                {
                    // NOTE: make publish jobs goes to the first position in the queue
                    if (job is PublishEventSharingQueueJob)
                        UploadQueue.Insert(0, job);
                    else
                        UploadQueue.Add(job);
                }), null);

            // Saved right away, so the new job is already in Data.bin when LoadSettings next runs.
            SaveSettings();

            foreach (var file in job.Files)
            {
                if (!filesUsedByBackup.Contains(file))
                    filesUsedByBackup.Add(file);
            }

            SaveSettingsBackup(job);
        }

        /// <summary>
        /// Called when a job leaves the queue. It removes the job from the view and deletes each of
        /// its remaining files that no other pending, failed or running job lists and that is not
        /// in filesUsedByBackup, then saves. The lookups here match paths exactly, including case,
        /// unlike the timer sweep.
        /// </summary>
        protected override void JobRemoved(AbstractSharingQueueJob job)
        {
            // Invoke the caller
            if (SyncObject != null)
                SyncObject.Invoke(new MethodInvoker(delegate
                {
                    UploadQueue.Remove(job);
                }), null);

            // Delete files that are not being used
            foreach (var file in job.Files)
            {
                if (!
                   (
                       // Look for this file in the pending jobs
                       pendingJobs.Any(j => j.Files.Contains(file)) 
                       // Look in the failed jobs
                       || pendingFailedJobs.Any(j => j.Files.Contains(file))
                       // Look in the processed job
                       || processingJobs.Any(j => j.Files.Contains(file))
                       // Look in the backed up files
                       || filesUsedByBackup.Contains(file)
                   )
                )
                {
                    DeleteFile(file);
                }
            }

            SaveSettings();
        }

        /// <summary>
        /// Sets utm_source in the URL's query, replacing any existing value: the query "a=1"
        /// becomes "a=1&amp;utm_source=textmsg".
        /// </summary>
        private string AddUtmSource(string url, string utmSource)
        {
            var uriBuilder = new UriBuilder(url);
            var query = System.Web.HttpUtility.ParseQueryString(uriBuilder.Query);
            query["utm_source"] = utmSource;
            uriBuilder.Query = query.ToString();
            return uriBuilder.ToString();
        }

        /// <summary>
        /// Deletes the file only if FileHelper.IsFileReady reports it ready within 5 seconds. A
        /// busy file or any error is ignored, and a later timer sweep tries again.
        /// </summary>
        private void DeleteFile(string path)
        {
            try
            {
                if (FileHelper.IsFileReady(path, TimeSpan.FromSeconds(5)))
                    File.Delete(path);
            }
            catch { }
        }

        /// <summary>
        /// Starts the cleanup timer together with the runner.
        /// </summary>
        protected override void Started()
        {
            internalTimer.Start();
        }

        /// <summary>
        /// Stops the sweep, empties the view through SyncObject and saves the queue.
        /// </summary>
        protected override void Stoppped()
        {
            internalTimer.Stop();

            try
            {
               
            }
            catch { }

            if (SyncObject != null)
                SyncObject.Invoke(new MethodInvoker(delegate
                {
                    UploadQueue.Clear();
                }), null);

            SaveSettings();
        }

        /// <summary>
        /// Stops the sweep and saves; UploadQueue keeps its jobs while the runner is paused.
        /// </summary>
        protected override void Paused()
        {
            internalTimer.Stop();

            SaveSettings();
        }

        /// <summary>
        /// Sweeps WorkingFolder under syncRoot. It deletes every file in any subfolder that is not
        /// data.bin or urlcache.bin and that no job or filesUsedByBackup lists, then removes empty
        /// event folders.
        /// </summary>
        void internalTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopped first, so the next sweep is timed from the end of this one.
            internalTimer.Stop();
            lock (syncRoot)
            {
                try
                {
                    foreach (var file in Directory.GetFiles(this.WorkingFolder, "*", SearchOption.AllDirectories))
                    {
                        var fileLower = file.ToLower();
                        // Matching ignores case, so a job listing W\F\A.JPG keeps w\f\a.jpg. The
                        // two store files are recognised by their name endings wherever they sit.
                        if (!fileLower.EndsWith("data.bin") 
                            && !fileLower.EndsWith("urlcache.bin")
                            && !pendingJobs.Any(j => j.Files.Any(f => string.Equals(f, fileLower, StringComparison.InvariantCultureIgnoreCase)))
                            && !pendingFailedJobs.Any(j => j.Files.Any(f => string.Equals(f, fileLower, StringComparison.InvariantCultureIgnoreCase)))
                            && !processingJobs.Any(j => j.Files.Any(f => string.Equals(f, fileLower, StringComparison.InvariantCultureIgnoreCase)))
                            && !filesUsedByBackup.Any(f => string.Equals(f, fileLower, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            DeleteFile(fileLower);
                        }
                    }

                    // Delete the empty event folders
                    foreach (var folder in Directory.GetDirectories(this.WorkingFolder))
                    {
                        // Only direct subfolders without files are removed; Directory.Delete
                        // throws for one that still holds subfolders, and the catch then ends this
                        // sweep quietly.
                        if (Directory.GetFiles(folder).Length == 0)
                            Directory.Delete(folder);
                    }
                }
                catch (Exception)
                {
                }
            }

            // Not restarted once the runner is stopping.
            if (!this.StopProcessing)
                internalTimer.Start();
        }

        /// <summary>
        /// Looks up the file's cached web address, first the EC entry and then the AWS one, and
        /// pairs it with the path; with neither, the url is null or empty. An empty path gives
        /// null.
        /// </summary>
        private FileUrl GetFileUrl(AbstractSharingQueueJob job, string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            // Look for a microsite URL if any
            var url = UrlCache.Instance.Get(job.EventID, job.EventStart, path, FileStorage.EC);

            if (string.IsNullOrEmpty(url))
                url = UrlCache.Instance.Get(job.EventID, job.EventStart, path, FileStorage.AWS);

            return new FileUrl(path, url);
        }

        #endregion
    }
}
