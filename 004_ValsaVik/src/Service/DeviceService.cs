/*
 * Runs one shared duplex WCF service that remote device clients connect to, log into with a
 * password, and ping to stay registered. Through callbacks it pushes them settings and new images,
 * and it accepts their data-capture, print and sharing requests. All sessions live in one
 * ClientInfo list guarded by syncRoot, because the single instance serves calls concurrently. A
 * five-second timer drops sessions that have gone silent past the keep-alive timeout and pushes
 * settings after InvokeSettingsUpdated has flagged a change. File sync, sharing and broadcasts run
 * on thread-pool threads, and a client must Connect, then Login, before settings, sharing, file
 * sync or image broadcasts accept it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using ValsaVik.Classes;
using ValsaVik.Common;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using System.IO;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.SharingQueue;

namespace ValsaVik.Service
{
    /// <summary>
    /// One instance serves every session and calls may run in parallel, so all access to the shared
    /// client list goes through the syncRoot lock; the unbounded object-graph limit lets large byte
    /// arrays and settings objects be serialized.
    /// </summary>
    [ServiceBehavior(InstanceContextMode=InstanceContextMode.Single, ConcurrencyMode=ConcurrencyMode.Multiple, MaxItemsInObjectGraph=Int32.MaxValue)]
    class DeviceService : IDeviceService
    {
        /// <summary>
        /// Per-session state: the callback channel, login and kiosk flags, the last keep-alive
        /// time, and the flags that coordinate the single file-sync run allowed per session.
        /// </summary>
        private class ClientInfo
        {
            public string SessionId { get; set; }
            public DeviceServiceCallback Callback { get; set; }
            public bool IsLoggedIn { get; set; }
            /// <summary>
            /// Refreshed by Connect and KeepAlive; the timer removes the client once this is older
            /// than keepAliveTimeout.
            /// </summary>
            public DateTime LastKeepAlive { get; set; }
            /// <summary>
            /// Set while SendNewFilesToClient is sending files to this session, so a second sync
            /// request waits for it to finish.
            /// </summary>
            public bool FileSyncRunning { get; set; }
            /// <summary>
            /// Raised by a waiting sync request to ask the running sync to stop before its next
            /// file.
            /// </summary>
            public bool CancelFileSync { get; set; }
            /// <summary>
            /// Until this is true, InvokeImageAdded sends the client no live images, so new images
            /// do not interleave with the initial catch-up sync.
            /// </summary>
            public bool InitFileSyncPerformed { get; set; }
            public bool KioskMode { get; set; }
        }

        /// <summary>
        /// Sessions whose last keep-alive is older than this are removed on the next timer tick.
        /// </summary>
        private TimeSpan keepAliveTimeout;
        /// <summary>
        /// Every connected session, logged in or not; read and changed only under syncRoot.
        /// </summary>
        private List<ClientInfo> clients = new List<ClientInfo>();
        private object syncRoot = new object();
        /// <summary>
        /// Fires every 5000 ms; the handler stops it while working and restarts it afterwards, so
        /// ticks never overlap.
        /// </summary>
        private System.Timers.Timer internalTimer = null;
        /// <summary>
        /// Only reported by IsStarted; set and cleared by InvokeServiceStarted and
        /// InvokeServiceStopped.
        /// </summary>
        private bool isStarted = false;
        /// <summary>
        /// Set by InvokeSettingsUpdated and consumed by the timer, so several changes within one
        /// tick cause only one push to clients.
        /// </summary>
        private bool settingsUpdated = false;

        /// <summary>
        /// Starts the housekeeping timer as soon as the service object exists: a 30-second
        /// keep-alive window checked every 5 seconds, so a silent client is dropped after roughly
        /// 30 to 35 seconds.
        /// </summary>
        public DeviceService()
            : base()
		{
            this.keepAliveTimeout = new TimeSpan(0, 0, 30);
            this.internalTimer = new System.Timers.Timer(5000);
            this.internalTimer.Elapsed += (sender, e) => this.internalTimer_Elapsed(sender, e);
            this.internalTimer.Start();
		}

        public bool IsStarted()
        {
            return isStarted;
        }

        /// <summary>
        /// Registers the calling session with a fresh keep-alive time and its callback channel;
        /// calling again from the same session leaves the existing record untouched.
        /// </summary>
        public void Connect()
        {
            // The WCF session id is the key for every later call from this client.
            string sessionId = OperationContext.Current.SessionId;
            try
            {
                lock (syncRoot)
                {
                    Logger.Info("DeviceService: Connect(sessionId={0})", sessionId);
                    if (!clients.Exists(c => c.SessionId == sessionId))
                    {
                        clients.Add(new ClientInfo
                        {
                            SessionId = sessionId,
                            IsLoggedIn = false,
                            Callback = new DeviceServiceCallback(OperationContext.Current.GetCallbackChannel<IDeviceServiceCallback>()),
                            LastKeepAlive = DateTime.Now,
                            InitFileSyncPerformed = false
                        });
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DeviceService: Connect(sessionId={0}) has failed", sessionId);
                // Failures reach the client as a typed fault with a generic message.
                throw CreateDeviceServiceFault(e);
            }
        }

        /// <summary>
        /// Removes the calling session's record if there is one; errors are swallowed, so the call
        /// never faults.
        /// </summary>
        public void Disconnect()
        {
            string sessionId = OperationContext.Current.SessionId;
            try
            {
                lock (syncRoot)
                {
                    ClientInfo item = clients.Find(c => c.SessionId == sessionId);
                    if (item != null)
                    {
                        clients.Remove(item);
                    }
                }
            }
            catch (Exception)
            {
                /* void */
            }
        }

        /// <summary>
        /// Returns true and refreshes the keep-alive time when the session is known and either the
        /// client does not claim to be logged in or the server agrees it is; otherwise returns
        /// false without refreshing.
        /// </summary>
        public bool KeepAlive(bool loggedIn)
        {
            string sessionId = OperationContext.Current.SessionId;
            try
            {
                lock (syncRoot)
                {
                    ClientInfo item = clients.Find(c => c.SessionId == sessionId);
                    if (item != null)
                    {
                        // Example: a client sends loggedIn=true but its record has
                        // IsLoggedIn=false, so it gets false and, with no refresh, the timer
                        // removes it within about 30 seconds.
                        if ((loggedIn && item.IsLoggedIn) || !loggedIn)
                        {
                            item.LastKeepAlive = DateTime.Now;
                            return true;
                        }
                    }
                }
            }
            catch (Exception)
            {
                /* void */
            }
            return false;
        }

        /// <summary>
        /// Marks the calling session as logged in when the MD5 of the given password equals the
        /// stored value, then pushes current settings through its callback; a session that never
        /// connected passes the check but nothing changes.
        /// </summary>
        public void Login(string password, bool kioskMode)
        {
            string sessionId = OperationContext.Current.SessionId;
            Logger.Info("DeviceService: Login(sessionId={0})", sessionId);
            try
            {
                lock (syncRoot)
                {
                    // A mismatch throws DeviceServiceException, whose user message is carried into
                    // the fault below.
                    if (!string.Equals(ConfigManager.password, ConfigManager.EncodeToMD5(password)))
                        throw new DeviceServiceException("Specified password is invalid");
                    ClientInfo item = clients.Find(c => c.SessionId == sessionId);
                    if (item != null)
                    {
                        item.IsLoggedIn = true;
                        item.KioskMode = kioskMode;
                        // Kiosk clients are treated as already synced, so they receive live images
                        // immediately; other clients must first finish GetNewFiles.
                        item.InitFileSyncPerformed = kioskMode;
                        // Runs inside the lock, so the settings callback finishes before other
                        // client-list operations proceed.
                        item.Callback.SettingsUpdated(GetCurrentSettings());
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DeviceService: Login(sessionId={0}) has failed", sessionId);
                throw CreateDeviceServiceFault(e);
            }
        }

        /// <summary>
        /// Records a print data-capture job with no captured fields, then prints the named image.
        /// </summary>
        public void Print(string imageName)
        {
            string sessionId = OperationContext.Current.SessionId;
            try
            {
                // The lock is held across the capture job and the print, so prints from different
                // sessions run one at a time and block other client-list operations meanwhile.
                lock (syncRoot)
                {
                    Logger.Info("DeviceService: Print(sessionId={0}, imageName={1})", sessionId, imageName);
                    DataCaptureManager.Instance.AddJob(CaptureType.Print,
                        new List<string> { imageName },
                        new Dictionary<CaptureData, string> { },
                        ConfigManager.SelectedEvent, ConfigManager.AppMode);
                    PrintHelper.Print(imageName);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DeviceService: Print(sessionId={0}, imageName={1}) has failed", sessionId, imageName);
                throw CreateDeviceServiceFault(e);
            }
        }

        /// <summary>
        /// Returns at once; the catch-up sync of cache files the client does not list runs on a
        /// pool thread and reports through ImageAdded callbacks.
        /// </summary>
        public void GetNewFiles(string[] existingFiles)
        {
            string sessionId = OperationContext.Current.SessionId;
            Logger.Info("DeviceService: GetNewFiles(sessionId={0})", sessionId);
            ThreadPool.QueueUserWorkItem(t => SendNewFilesToClient(sessionId, existingFiles));
        }

        /// <summary>
        /// Maps a fixed event-file name to a configured image path and returns its bytes, or null
        /// when the name is unrecognized, the path is empty or the file is missing.
        /// </summary>
        public byte[] GetEventFile(string eventFile)
        {
            string sessionId = OperationContext.Current.SessionId;
            byte[] data = null;
            try
            {
                // Names are matched case-sensitively with ==, so "backgroundlandscape" returns
                // null.
                if (eventFile == "BackgroundLandscape")
                {
                    if (!string.IsNullOrEmpty(ConfigManager.ModeManager.IpadBackgroundImage) &&
                        File.Exists(ConfigManager.ModeManager.IpadBackgroundImage))
                        data = File.ReadAllBytes(ConfigManager.ModeManager.IpadBackgroundImage);
                }
                else if (eventFile == "BackgroundPortrait")
                {
                    if (!string.IsNullOrEmpty(ConfigManager.ModeManager.IpadBackgroundImagePortrait) &&
                        File.Exists(ConfigManager.ModeManager.IpadBackgroundImagePortrait))
                        data = File.ReadAllBytes(ConfigManager.ModeManager.IpadBackgroundImagePortrait);
                }
                else if (eventFile == "SharingScreen")
                {
                    if (!string.IsNullOrEmpty(ConfigManager.ModeManager.SharingScreenBackground) &&
                        File.Exists(ConfigManager.ModeManager.SharingScreenBackground))
                        data = File.ReadAllBytes(ConfigManager.ModeManager.SharingScreenBackground);
                }
                else if (eventFile == "IdleScreen")
                {
                    if (!string.IsNullOrEmpty(ConfigManager.CustomIdleScreen) &&
                        File.Exists(ConfigManager.CustomIdleScreen))
                    {
                        data = File.ReadAllBytes(ConfigManager.CustomIdleScreen);
                    }	
						
                }
                else if (eventFile == "ThankYouScreen")
                {
                    if (!string.IsNullOrEmpty(ConfigManager.CustomThankYouScreen) &&
                        File.Exists(ConfigManager.CustomThankYouScreen))
                    {
                        data = File.ReadAllBytes(ConfigManager.CustomThankYouScreen);
					}
						
                }
                else if (eventFile == "GreenscreenBackground1")
                {
                    // The four greenscreen names and AdvancedDisclaimer always return null.
                    data = null;
                }
                else if (eventFile == "GreenscreenBackground2")
                {
                    data = null;
                }
                else if (eventFile == "GreenscreenBackground3")
                {
                    data = null;
                }
                else if (eventFile == "GreenscreenBackground4")
                {
                    data = null;
                }
                else if (eventFile == "AdvancedDisclaimer")
                {
                    data = null;
                }
            }
            catch (Exception e)
            {
                // Read errors are logged rather than sent as a fault; the caller then gets null.
                Logger.Error(e, "DeviceService: GetEventFile(sessionId={0}, eventFile={1}) has failed", sessionId, eventFile);
            }
            return data;
        }

        /// <summary>
        /// Converts the posted user data into a field dictionary keyed by CaptureData and queues
        /// one capture job of the matching type for the current event and app mode.
        /// </summary>
        public void DataCapture(UserData userData)
        {
            Dictionary<CaptureData, string> dataToCapture = new Dictionary<CaptureData, string>();
            CaptureType type = CaptureType.Unknown;

            // The branch is chosen by the runtime type of userData; each branch adds each key only
            // once, so Add cannot hit a duplicate key.
            if (userData is FacebookUserData)
            { 
                type = CaptureType.Facebook;
                var facebookUserData = (FacebookUserData)userData;
                dataToCapture.Add(CaptureData.FirstName, facebookUserData.FirstName);
                dataToCapture.Add(CaptureData.LastName, facebookUserData.LastName);
                dataToCapture.Add(CaptureData.City, facebookUserData.City);
                dataToCapture.Add(CaptureData.State, facebookUserData.State);
                dataToCapture.Add(CaptureData.Email, facebookUserData.Email);
                dataToCapture.Add(CaptureData.FriendCount, facebookUserData.SocialReach.ToString());

                // Birth date is recorded only when present, as its ToString form.
                if (facebookUserData.DateOfBirth != null)
                    dataToCapture.Add(CaptureData.BirthDate, facebookUserData.DateOfBirth.ToString());
            }
            else if (userData is TwitterUserData)
            {
                type = CaptureType.Twitter;
                var twitterUserData = (TwitterUserData)userData;
                dataToCapture.Add(CaptureData.FirstName, twitterUserData.FirstName);
                dataToCapture.Add(CaptureData.LastName, twitterUserData.LastName);
                dataToCapture.Add(CaptureData.City, twitterUserData.City);
                dataToCapture.Add(CaptureData.State, twitterUserData.State);
                dataToCapture.Add(CaptureData.Username, twitterUserData.ScreenName);
                dataToCapture.Add(CaptureData.FriendCount, twitterUserData.SocialReach.ToString());

                if (twitterUserData.DateOfBirth != null)
                    dataToCapture.Add(CaptureData.BirthDate, twitterUserData.DateOfBirth.ToString());
            }
            else if (userData is EmailUserData)
            {
                type = CaptureType.Email;
                var emailUserData = (EmailUserData)userData;
                dataToCapture.Add(CaptureData.Email, emailUserData.Email);
                dataToCapture.Add(CaptureData.FullName, emailUserData.FullName);
            }
            else if (userData is MmsUserData)
            {
                type = CaptureType.MMS;
                MmsUserData mmsUserData = (MmsUserData)userData;
                dataToCapture.Add(CaptureData.MobileNumber, mmsUserData.Mms);
            }
            else if (userData is InstagramUserData)
            {
                type = CaptureType.Instagram;
                var instaUserData = (InstagramUserData)userData;
                dataToCapture.Add(CaptureData.Username, instaUserData.UserName);
                dataToCapture.Add(CaptureData.FriendCount, instaUserData.FriendCount.ToString());
            }

            // Opt-in metadata is added for every type when non-empty, after the type branch, so it
            // never collides with those keys.
            if (!string.IsNullOrEmpty(userData.Metadata))
                dataToCapture.Add(CaptureData.Opt_in, userData.Metadata);

            // Unrecognized user-data types leave type Unknown, and nothing is queued.
            if (type != CaptureType.Unknown)
            {
                DataCaptureManager.Instance.AddJob(type, userData.Files, dataToCapture,
                    ConfigManager.SelectedEvent, ConfigManager.AppMode);
            }
        }

        /// <summary>
        /// Only a session that is both connected and logged in gets settings; anything else
        /// receives a fault with the "not logged in" message.
        /// </summary>
        public DeviceServiceSettings GetSettings()
        {
            if (GetClientInfo(OperationContext.Current.SessionId) == null)
                throw CreateDeviceServiceFault(new DeviceServiceException("Client is not logged in"));
            return GetCurrentSettings();
        }

        /// <summary>
        /// Ignores requests from sessions that are not logged in; otherwise resolves the requested
        /// names to local files on a pool thread and queues the job type matching the request's
        /// runtime type.
        /// </summary>
        public void ShareRequest(ShareRequest shareRequest)
        {
            if (GetClientInfo(OperationContext.Current.SessionId) == null)
            {
                Logger.Info("DeviceService: ShareRequest ignored, client is not logged in");
                return;
            }
            // The client gets no result or fault from this work; failures are only logged.
            ThreadPool.QueueUserWorkItem(p =>
            {
                try
                {
                    List<string> files = new List<string>();
                    foreach (var file in shareRequest.Files)
                    {
                        if (CanShare(file, shareRequest))
                        {
                            string path = string.Empty;
                            // With original-file sharing on, a file mapped in OriginalFiles
                            // resolves to that original; if the mapped original no longer exists,
                            // path stays non-empty, so neither fallback below is tried and the
                            // file is skipped.
                            if (ConfigManager.ShareOriginalFile && ConfigManager.OriginalFiles.ContainsKey(file))
                            {
                                path = ConfigManager.OriginalFiles[file];
                                if (File.Exists(path))
                                {
                                    files.Add(path);
                                }
                            }

                            // Otherwise the event folder is tried first, then the device cache;
                            // names that would escape either folder resolve to null and are
                            // skipped.
                            if (string.IsNullOrEmpty(path))
                            {
                                path = CombineWithinFolder(ImageHelper.EventPath, file);
                                if (path != null && File.Exists(path))
                                {
                                    files.Add(path);
                                }
                                else
                                {
                                    path = CombineWithinFolder(ImageHelper.IPadCache, file);
                                    if (path != null && File.Exists(path))
                                    {
                                        files.Add(path);
                                    }
                                }
                            }
                        }
                    }
                    Logger.Info("Received Share Request: {0}, Files: {1}", shareRequest.ToString(), string.Join(",", shareRequest.Files));

                    // A request whose files all failed CanShare or could not be found queues
                    // nothing.
                    if (files.Count == 0)
                    {
                        Logger.Info("Share Request will not be processed because it does not contain any associated files");
                        return;
                    }

                    if (shareRequest is FacebookShareRequest)
                    {
                        FacebookShareRequest request = (FacebookShareRequest)shareRequest;
                        SharingQueue.Instance.AddFacebookJob(files, request.Token,
                            request.Message, request.Like, request.Metadata, "");
                    }
                    else if (shareRequest is TwitterShareRequest)
                    {
                        TwitterShareRequest request = (TwitterShareRequest)shareRequest;
                        SharingQueue.Instance.AddTwitterJob(files, request.Token, request.TokenSecret,
                            request.Message, request.Username, request.Metadata, true, "");
                    }
                    else if (shareRequest is InstagramShareRequest)
                    {
                        InstagramShareRequest request = (InstagramShareRequest)shareRequest;
                        SharingQueue.Instance.AddInstagramJob(files, 
                            request.Username, request.Password, 
                            request.Message, request.Metadata, "");
                    }
                    else if (shareRequest is EmailShareRequest)
                    {
                        EmailShareRequest request = (EmailShareRequest)shareRequest;

                        // The email body comes from whichever email service is configured; any
                        // other service leaves it empty.
                        string message = string.Empty;
                        if (ConfigManager.emailManager.EmailService == EmailManager.EmailServices.Sendgrid)
                            message = ConfigManager.emailManager.SendgridBody;
                        else if (ConfigManager.emailManager.EmailService == EmailManager.EmailServices.SMTP)
                            message = ConfigManager.emailManager.SMTPBody;

                        SharingQueue.Instance.AddEmailJob(files, request.Emails, message,
                            request.Metadata, ConfigManager.ShareOriginalFile, "");
                    }
                    else if (shareRequest is MMSShareRequest)
                    {
						MMSShareRequest request = (MMSShareRequest)shareRequest;


						SharingQueue.Instance.AddMMSJob(files, request.Numbers,  request.Metadata, "");
                    }
                    else if (shareRequest is PrintRequest)
                    {

                        PrintRequest request = (PrintRequest)shareRequest;

                        // One print capture job is recorded per supplied email entry, each holding
                        // only its non-empty fields plus opt-in metadata; with no entries, a
                        // single job holds just the metadata.
                        if (request.Emails != null && request.Emails.Count > 0)
                        {
                            foreach (var emailInfo in request.Emails)
                            {

                                Dictionary<CaptureData, string> dataToCapture = new Dictionary<CaptureData, string>();
                                if (!string.IsNullOrEmpty(shareRequest.Metadata))
                                    dataToCapture.Add(CaptureData.Opt_in, request.Metadata);
                                if (!string.IsNullOrEmpty(emailInfo.Email))
                                    dataToCapture.Add(CaptureData.Email, emailInfo.Email);
                                if (!string.IsNullOrEmpty(emailInfo.FullName))
                                    dataToCapture.Add(CaptureData.FullName, emailInfo.FullName);
                                DataCaptureManager.Instance.AddJob(CaptureType.Print, files, dataToCapture, ConfigManager.SelectedEvent, ConfigManager.AppMode);
                            }
                        }
                        else
                        {
                            Dictionary<CaptureData, string> dataToCapture = new Dictionary<CaptureData, string>();
                            if (!string.IsNullOrEmpty(shareRequest.Metadata))
                                dataToCapture.Add(CaptureData.Opt_in, request.Metadata);
                            DataCaptureManager.Instance.AddJob(CaptureType.Print, files, dataToCapture, ConfigManager.SelectedEvent, ConfigManager.AppMode);
						}

                        SocialNetworking.Track.Sharing(ConfigManager.SelectedEvent, ConfigManager.EventPublished, "Print", false);

                        foreach (var file in files)
                        {
                            // A count of 0 prints one copy; example: Count=3 with two files prints
                            // each file three times.
                            PrintHelper.IPadPrint(file, request.Count == 0 ? (short)1 : (short)request.Count);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Logs the request text, or "null" when the request itself is null.
                    Logger.Error(e, "DeviceService: AddShareRequest(shareRequest={0}) has failed", shareRequest == null ? "null" : shareRequest.ToString());
                }
            });
        }

        /// <summary>
        /// Only in event-cloud mode: uploads the file, found first in the event folder and then in
        /// the device cache, and returns the URL the upload yields; otherwise, or when the file is
        /// missing, returns an empty string.
        /// </summary>
        public string GetFileUrl(string file)
        {
            string url = string.Empty;

            string pathToFile = CombineWithinFolder(ImageHelper.EventPath, file);
            if (pathToFile == null || !File.Exists(pathToFile))
            {
                pathToFile = CombineWithinFolder(ImageHelper.IPadCache, file);
                if (pathToFile == null || !File.Exists(pathToFile))
                {
                    pathToFile = string.Empty;
                }
            }

            // Images and GIFs go through AddPhoto, videos through AddVideo; any other file type
            // keeps the empty URL.
            if (ConfigManager.AppMode == AppModes.EventCloudServer && !string.IsNullOrEmpty(pathToFile))
            {
                if (ImageHelper.IsImage(pathToFile) || ImageHelper.IsGif(pathToFile))
                    url = EventCloudHelper.AddPhoto(ConfigManager.SelectedEvent, ConfigManager.EventStart,
                        Path.GetFileName(pathToFile), pathToFile);
                else if (ImageHelper.IsVideo(pathToFile))
                    url = EventCloudHelper.AddVideo(ConfigManager.SelectedEvent, ConfigManager.EventDate,
                        ConfigManager.EventStart, pathToFile);
            }
            return url;
        }

        /// <summary>
        /// Sets the started flag and tells every connected client, logged in or not, on a pool
        /// thread.
        /// </summary>
        public void InvokeServiceStarted()
        {
            isStarted = true;
            ThreadPool.QueueUserWorkItem(t =>
            {
                try
                {
                    // GetClients gives a snapshot, so callbacks run outside the lock; one try
                    // wraps the whole loop, so an exception from one client ends delivery to the
                    // rest.
                    foreach (var client in GetClients())
                    {
                        client.Callback.ServiceStarted();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "DeviceService: InvokeServiceStarted() has failed");
                }
            });
        }

        /// <summary>
        /// Mirror of InvokeServiceStarted: clears the flag and notifies every connected client from
        /// a snapshot.
        /// </summary>
        public void InvokeServiceStopped()
        {
            isStarted = false;
            ThreadPool.QueueUserWorkItem(t =>
            {
                try
                {
                    foreach (var client in GetClients())
                    {
                        client.Callback.ServiceStopped();
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "DeviceService: InvokeServiceStopped() has failed");
                }
            });
        }

        /// <summary>
        /// Pushes a newly added image, video or GIF to logged-in clients; isInitImage marks images
        /// that kiosk clients should not receive.
        /// </summary>
        public void InvokeImageAdded(FileInfo fileInfo, bool isInitImage)
        {
            // Files of any other type are ignored before any work is queued.
            if (!ImageHelper.IsImage(fileInfo.FullName) && !ImageHelper.IsVideo(fileInfo.FullName) && !ImageHelper.IsGif(fileInfo.FullName))
                return;

            ThreadPool.QueueUserWorkItem(t =>
            {
                try
                {
                    // Waits for the file to become readable, then reads it once and sends the same
                    // bytes to every recipient.
                    FileHelper.WaitOnFile(fileInfo.FullName);
                    var bytes = FileHelper.ReadAllBytes(fileInfo.FullName);

                    foreach (var client in GetLoggedInClients())
                    {
                        if (client.InitFileSyncPerformed)
                        {
                            // Non-kiosk clients get every media file; kiosk clients get only those
                            // not flagged as init images. Both need a completed initial sync
                            // first.
                            if (!client.KioskMode || (client.KioskMode && !isInitImage))
                                client.Callback.ImageAdded(fileInfo.Name, bytes);
                        }
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "DeviceService: InvokeImageAdded({0}) has failed", fileInfo.Name);
                }
            });
        }

        /// <summary>
        /// Only sets a flag; the actual push happens on the next timer tick, up to about 5 seconds
        /// later.
        /// </summary>
        public void InvokeSettingsUpdated()
        {
            settingsUpdated = true;
        }

        /// <summary>
        /// Sends the calling client every media file in the device cache that is not in
        /// existingFiles, oldest first as FilesSorter orders them, one ImageAdded callback per
        /// file; at most one sync runs per session.
        /// </summary>
        private void SendNewFilesToClient(string sessionId, string[] existingFiles)
        {
            Logger.Info("DeviceService: SendNewFilesToClient(sessionId={0})", sessionId);
            // Only a logged-in session is found; for others the wait is skipped and the loop below
            // stops at the first matching file.
            ClientInfo info = GetClientInfo(sessionId);
            if (info != null)
            {
                // If a sync is already running, this call sets CancelFileSync and polls every
                // second until that sync sees it and clears FileSyncRunning, then claims the flag
                // itself.
                while (true)
                {
                    lock (syncRoot)
                    {
                        if (!info.FileSyncRunning)
                        {
                            info.FileSyncRunning = true;
                            break;
                        }
                        info.CancelFileSync = true;
                    }
                    System.Threading.Thread.Sleep(1000);
                }
            }

            try
            {
                if (ImageHelper.IPadCacheAvailable)
                {
                    List<string> fileList = new List<string>(Directory.GetFiles(ImageHelper.IPadCache));
                    fileList.Sort(new FilesSorter());
                    foreach (var file in fileList)
                    {
                        // Matching uses the bare file name, compared case-sensitively with the
                        // client's list.
                        if ((ImageHelper.IsImage(file) || ImageHelper.IsVideo(file) || ImageHelper.IsGif(file)) && !existingFiles.Any(f => f == Path.GetFileName(file)))
                        {
                            // The record is looked up again before each file, so a client that
                            // disconnects or is removed by the timer stops the sync.
                            info = GetClientInfo(sessionId);
                            if (info == null)
                            {
                                Logger.Info("DeviceService: Sending files to '{0}' skipped. Client not found.", sessionId);
                                break;
                            }
                            // The cancel request is honored only between files; the file being
                            // sent finishes first.
                            if (info.CancelFileSync)
                            {
                                info.CancelFileSync = false;
                                break;
                            }
                            FileHelper.WaitOnFile(file);
                            Logger.Info("DeviceService: Sending file '{0}' to client '{1}'...", file, sessionId);

                            var bytes = FileHelper.ReadAllBytes(file);
                            info.Callback.ImageAdded(Path.GetFileName(file), bytes);

                            Logger.Info("DeviceService: Sending file '{0}' to client '{1}'... Done", file, sessionId);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "DeviceService: SendNewFilesToClient(sessionId={0}) has failed", sessionId);
            }
            finally
            {
                // Whether the run ended normally, by cancellation or by an error, it counts as the
                // initial sync, which enables live image pushes and releases the flag for a
                // waiting request.
                lock (syncRoot)
                {
                    info = GetClientInfo(sessionId);
                    if (info != null)
                    {
                        info.InitFileSyncPerformed = true;
                        info.CancelFileSync = false;
                        info.FileSyncRunning = false;
                    }
                }
            }
        }

        /// <summary>
        /// Joins folder and file, but returns null when file is empty or the resolved full path
        /// lies outside the folder. Example: folder C:\Events and file ..\x.jpg resolve to
        /// C:\x.jpg, which does not start with C:\Events\, so the result is null.
        /// </summary>
        private static string CombineWithinFolder(string folder, string file)
        {
            if (string.IsNullOrEmpty(file))
                return null;
            string path = Path.Combine(folder, file);
            // A single trailing separator is enforced so that a sibling such as C:\EventsOld\a.jpg
            // does not pass the prefix test for C:\Events; an empty folder resolves against the
            // current directory.
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(path);
            // The comparison ignores case, and the joined path, not the full path, is returned; a
            // rooted file name replaces the folder in Path.Combine and is then rejected here.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase) ? path : null;
        }

        /// <summary>
        /// Returns the live record only when its login state matches loggedIn, which is true by
        /// default, so callers treat a connected but not logged-in session as absent.
        /// </summary>
        private ClientInfo GetClientInfo(string sessionId, bool loggedIn = true)
        {
            lock (syncRoot)
            {
                return clients.Find(c => c.SessionId == sessionId && c.IsLoggedIn == loggedIn);
            }
        }

        /// <summary>
        /// Returns a copy of the list, so callers can make slow callbacks without holding syncRoot.
        /// </summary>
        private List<ClientInfo> GetLoggedInClients()
        {
            lock (syncRoot)
            {
                return clients.Where(c => c.IsLoggedIn).ToList();
            }
        }

        private List<ClientInfo> GetClients()
        {
            lock (syncRoot)
            {
                return clients.ToList();
            }
        }

        /// <summary>
        /// Builds a fresh settings object from current configuration on each call, so clients
        /// always get current values.
        /// </summary>
        private DeviceServiceSettings GetCurrentSettings()
        {
            var settings = new DeviceServiceSettings();
            settings.EventName = ConfigManager.CustomAppTitle;
            settings.AppMode = ConfigManager.AppMode;
            settings.DisclaimerEnabled = ConfigManager.DisclaimerEnabled;
            settings.Disclaimer = ConfigManager.Disclaimer;
            // Advanced disclaimer is always sent as disabled and data capture always as enabled,
            // whatever the configuration holds.
            settings.AdvancedDisclaimerEnabled = false;
            settings.AdvancedDisclamerUserMustAgree = ConfigManager.DisclaimerUserMustAgree;
            settings.EnableFacebook = ConfigManager.facebookUserManager.postsEnabled;
            settings.EnableTwitter = ConfigManager.twitterManager.postsEnabled;
            settings.EnableInstagram = ConfigManager.InstagramManager.InstagramEnabled;
            settings.EnablePrint = ConfigManager.printManager.printEnabled;
			settings.EnableEmail = ConfigManager.emailManager.emailEnabled;

			settings.EnableDataCapture = true;
            settings.EnableMms = ConfigManager.MmsEnabled;
            settings.FacebookAppId = ConfigManager.facebookUserManager.fbAppID;
            settings.FacebookAlbum = ConfigManager.facebookUserManager.albumName;
            settings.FacebookWallMessage = ConfigManager.facebookUserManager.wallMessage;
            settings.FacebookUserCanEditMessage = !ConfigManager.facebookUserManager.disableUserWallMessage;
            settings.FacebookLikeWebpage = ConfigManager.facebookUserManager.pageURL;
            settings.FacebookLikeMode = ConfigManager.facebookUserManager.likeOption;
            settings.FacebookEnableLikeGate = ConfigManager.facebookUserManager.likePage;
            settings.FacebookLikeMessage = ConfigManager.facebookUserManager.askMessage;
            // Twitter consumer values come from static defaults on TwitterManager, not from the
            // configured manager instance.
            settings.TwitterConsumerKey = TwitterManager.DefaultClientIDPc;
            settings.TwitterConsumerSecret = TwitterManager.DefaultSecretPc;
            settings.TwitterStatusMessage = ConfigManager.twitterManager.wallMessage;
            settings.TwitterUserCanEditMessage = !ConfigManager.twitterManager.disableUserWallMessage;
            settings.InstagramWallMessage = ConfigManager.InstagramManager.WallMessage;
            settings.InstagramUserCanEditMessage = ConfigManager.InstagramManager.AllowUserMessage;
            settings.TwilioAccountSid = ConfigManager.TwilioManager.AccountSid;
            settings.TwilioToken = ConfigManager.TwilioManager.AuthToken;
            settings.TwilioFromNumber = ConfigManager.TwilioManager.FromNumber;
            settings.TwilioMessage = ConfigManager.TwilioManager.Message;
            settings.CustomColorPrimary = ConfigManager.CustomColorPrimary;
            settings.CustomColorSecondary2 = ConfigManager.CustomColorTertiary;
            settings.CustomColorSecondary1 = ConfigManager.CustomColorSecondary;
            settings.CustomColorText1 = ConfigManager.CustomColorText;
            // Both text colors carry the same configured value, and the two secondary colors are
            // swapped relative to their property names.
            settings.CustomColorText2 = ConfigManager.CustomColorText;
            settings.EmailAskName = ConfigManager.emailManager.EmailAskName;
            settings.PrintDataCaptureEnabled = ConfigManager.printManager.DataCaptureEnabled;
            settings.PrintDataCaptureMode = ConfigManager.printManager.DataCaptureMode;
            settings.MaxPrints = ConfigManager.printManager.MaxPrints;
            return settings;
        }

        /// <summary>
        /// Decides whether a file may be shared through a given request type, based on app mode and
        /// file kind.
        /// </summary>
        private bool CanShare(string filename, ShareRequest shareRequest)
        {
            bool isImage = ImageHelper.IsImage(filename);
            bool isGif = ImageHelper.IsGif(filename);
            bool isVideo = ImageHelper.IsVideo(filename);

            bool result = false;
            // Event-cloud mode or no sharing restrictions allow any image, GIF or video for every
            // request type.
            if (ConfigManager.AppMode == AppModes.EventCloudServer || ConfigManager.NoSharingRestrictions)
            {
                result = isImage || isGif || isVideo;
            }
            else if (ConfigManager.AppMode == AppModes.DeviceServer)
            {
                if (shareRequest is FacebookShareRequest || shareRequest is TwitterShareRequest)
                {
                    result = isImage || isGif || isVideo;
                }
                else if (shareRequest is InstagramShareRequest || shareRequest is EmailShareRequest || shareRequest is MMSShareRequest)
                {
                    result = isImage;
                }
                else if (shareRequest is PrintRequest)
                {
                    result = isImage;
                }
            }
            // Any other app mode, or an unlisted request type, refuses every file.
            return result;
        }

        /// <summary>
        /// Housekeeping tick: removes stale sessions, then pushes settings when a change has been
        /// flagged, and restarts the timer only after all of this, including the push, has
        /// finished.
        /// </summary>
        private void internalTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            this.internalTimer.Stop();

            lock (syncRoot)
            {
                // Example: a client last seen 31 seconds ago is older than the 30-second window
                // and is removed; a removed client must Connect again.
                List<ClientInfo> forRemove = clients.FindAll(c => c.LastKeepAlive < DateTime.Now - this.keepAliveTimeout);
                foreach (var item in forRemove)
                {
                    Logger.Info("DeviceService: Kicking out " + item.SessionId);
                    clients.Remove(item);
                }
            }

            // The flag is cleared before the push is queued, so a change flagged during the push
            // is sent on a later tick.
            if (settingsUpdated)
            {
                settingsUpdated = false;

                ThreadPool.QueueUserWorkItem(t =>
                {
                    DeviceServiceSettings settings = GetCurrentSettings();
                    try
                    {
                        foreach (var client in GetLoggedInClients())
                        {
                            client.Callback.SettingsUpdated(settings);
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "DeviceService: InvokeSettingsUpdated() has failed");
                    }
                    // Restarting from the pool thread keeps the timer stopped until every
                    // logged-in client has been sent the new settings.
                    this.internalTimer.Start();
                });
            }
            else
            {
                this.internalTimer.Start();
            }
        }

        /// <summary>
        /// Wraps an exception as a typed fault: a DeviceServiceException contributes its user
        /// message, and any other exception gets the fixed generic text, so its message never
        /// reaches the client.
        /// </summary>
        private FaultException<DeviceServiceFault> CreateDeviceServiceFault(Exception exception)
        {
            string userMessage = "Internal Device Service error.";
            if (exception is DeviceServiceException)
            {
                userMessage = ((DeviceServiceException)exception).UserMessage;
            }
            return new FaultException<DeviceServiceFault>(new DeviceServiceFault(userMessage), new FaultReason(userMessage));
        }


		#region "Commands"

		/// <summary>
		/// Returns an empty string for any command text.
		/// </summary>
		public string Execute(string commands)
		{
			return ""; 
		}


		#endregion



	}

}
