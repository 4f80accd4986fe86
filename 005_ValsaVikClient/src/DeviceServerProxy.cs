/*
 * Keeps a kiosk client in step with a device server over a REST client. SearchServer finds the
 * server's address, ConnectToServer starts a thread-pool loop that polls the event status every
 * five seconds, and StartDownload starts a second loop that fetches the event's files into the
 * working directory and raises NewImage for each new image or video. The two loops share flags,
 * the status snapshot, lastFileId and the download queue, all guarded by syncRoot: the status loop
 * sets newEventFilesAvailable and the download loop consumes it. SearchServer must have set
 * ServerAddress before ConnectToServer runs. DisconnectFromServer stops both loops and resets
 * everything.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using ValsaVik.Client.Data;
using ValsaVik.Common;
using ValsaVik.Common.Imaging;
using ValsaVik.Common.Logging;
using RestSharp.Extensions;

namespace ValsaVik.Client
{
    public class DeviceServerProxy
    {
	    /// <summary>
	    /// Guards the state shared by the caller's thread, the status loop and the download loop:
	    /// the status snapshot, the queue, lastFileId, the flags and the REST client.
	    /// </summary>
	    private object syncRoot = new object();		
		
        #region Events

        public event ServerSearchStateChangedHandler ServerSearchStateChanged;
        public delegate void ServerSearchStateChangedHandler(ServerSearchStates serverSearchState);

        public event ConnectionToServerChangedHandler ConnectionToServerChanged;
        public delegate void ConnectionToServerChangedHandler(bool connectedToServer);        

        public event NewImageDelegate NewImage;
        /// <summary>
        /// Arguments are the downloaded file, the picture to show (the same file for images, the
        /// cached JPEG thumbnail for videos) and the entry's microsite URL.
        /// </summary>
        public delegate void NewImageDelegate(string path, string imagePath, string micrositeUrl);        

        /// <summary>
        /// Raised from the status loop when it reconnects to a server whose ID differs from the
        /// stored one, or when automatic login after a re-search fails, so the user must log in
        /// again.
        /// </summary>
        public event NewLoginNeededDelegate NewLoggingNeeded;        
        private void NewLoginNeeded()
        {
            if (NewLoggingNeeded != null)
                NewLoggingNeeded();
        }
        public delegate void NewLoginNeededDelegate();        
        
        /// <summary>
        /// NewSettings fires when the server's settings timestamp moves forward. Started, Resumed
        /// and Stopped follow status transitions detected by RefreshEventStatus.
        /// </summary>
        public event EventHandler NewSettings;        

        public event EventHandler Started;
                
        public event EventHandler Resumed;        

        public event EventHandler Stopped;       

        #endregion

        public enum ServerSearchStates
        {
            NotFound = 0,
            Searching = 1,
            Found = 2,
        }

        #region Private Members

        /// <summary>
        /// Created by ConnectToServer and replaced after a successful re-search; set to null by
        /// DisconnectFromServer. Members that call it assume ConnectToServer has already run.
        /// </summary>
        private RestApiClient kioskServiceClient = null;        

        private ServerSearchStates serverSearchState = ServerSearchStates.NotFound;
        private bool connectedToServer = false;

        /// <summary>
        /// Holds the plain password of the last successful Login, so the status loop can log in
        /// again when a new event starts or after a re-search; passwordAvailable marks it as valid.
        /// </summary>
        private string password = "";
        private bool passwordAvailable = false;

        /// <summary>
        /// ID of the last entry in the most recent file list. It is passed as fromId, so the next
        /// request returns only later files; null asks for the whole list.
        /// </summary>
        protected string lastFileId = null;

        /// <summary>
        /// Set by the status loop whenever a fetch of the file list is due, and cleared by the
        /// download loop after one fetch attempt. clearEventFiles makes the download loop call
        /// ClearEventFiles.
        /// </summary>
        private bool newEventFilesAvailable = false;
        private bool clearEventFiles = false;

        /// <summary>
        /// stopRequested ends both loops. Each running flag stops a second worker from being queued
        /// and lets DisconnectFromServer wait until the loops have ended.
        /// </summary>
        private bool stopRequested = false;
        private bool refreshEventStatusRunning = false;
        private bool downloadEventFilesRunning = false;

        /// <summary>
        /// Counts ServerDisconnectedExceptions since the last poll that passed the server-ID check.
        /// Other failures neither reset nor increase it.
        /// </summary>
        private int serverDisconnectedExceptionCounter = 0;
        /// <summary>
        /// Taken from the first non-null status after a reset. A later status carrying a different,
        /// non-empty ID is treated as a lost server.
        /// </summary>
        private Guid serverID = Guid.Empty;
	private List<EventFile> eventFiles = new List<EventFile>();
        /// <summary>
        /// Entries waiting to be downloaded. The list fetch fills it, and retryable download
        /// failures put entries back.
        /// </summary>
        private Queue<EventFile> downloadQueue = new Queue<EventFile>();
        /// <summary>
        /// The last accepted status. Its ID, Status, FileCount and LastSettingsChange are compared
        /// with each new poll to decide which events to raise.
        /// </summary>
        private EventStatus eventStatus = new EventStatus();

        #endregion

        #region Constructor
        /// <summary>
        /// Does no network work. The object stays idle until SearchServer and ConnectToServer are
        /// called.
        /// </summary>
        public DeviceServerProxy(string workingDirectory, bool autoSurveyDownload)
        {
            WorkingDirectory = workingDirectory;
            AutoSurveyDownload = autoSurveyDownload;
            ConnectedToServer = false;
            ServerAddress = null;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Filled by RefreshSurveys after login and after a settings change. It is null when
        /// surveys are disabled in Settings or AutoSurveyDownload is false.
        /// </summary>
        public Survey Survey { get; private set; } = null;

        public string WorkingDirectory { get; }

        public bool AutoSurveyDownload { get; }

        /// <summary>
        /// Holds the JPEG thumbnails for downloaded videos, named after the video file without its
        /// extension.
        /// </summary>
        public string VideoCache => Path.Combine(WorkingDirectory, "VideoCache");

        /// <summary>
        /// Holds copies without the overlay, saved under the entry ID, for entries that offer them.
        /// </summary>
        public string NoOverlay => Path.Combine(WorkingDirectory, "NoOverlay");

        public Settings Settings { get; private set; }

        /// <summary>
        /// Setting false also clears LoggedIn. Each assignment raises ConnectionToServerChanged
        /// even when the value is unchanged: the status loop compares before assigning on normal
        /// polls, but its error path assigns false on every failure.
        /// </summary>
        public bool ConnectedToServer
        {
            get
            {
                return connectedToServer;
            }
            private set
            {
                connectedToServer = value;
                if (!connectedToServer)
                {
                    LoggedIn = false;
                }
                if (ConnectionToServerChanged != null)
                {
                    ConnectionToServerChanged(connectedToServer);
                }
            }
        }

        public ServerSearchStates ServerSearchState {
            get {
                return serverSearchState;
            }
            private set {
                serverSearchState = value;
                if (ServerSearchStateChanged != null)
                {
                    ServerSearchStateChanged(value);
                }
            }
        }

        public SearchServerResult ServerAddress { get; private set; }

        public bool LoggedIn { get; private set; }

		/// <summary>
		/// Reports false whenever the connection is down, whatever the stored status says.
		/// </summary>
		public bool IsStarted
		{
			get
			{
				lock (this.syncRoot)
				{
					if (ConnectedToServer)
					{
						return eventStatus.IsStarted;
					}
				}
				return false;
			}
		}

		public string EventName
		{
			get
			{
				lock (this.syncRoot)
				{
					if (ConnectedToServer)
					{
						return eventStatus.Name;
					}
				}
				return string.Empty;
			}
		}

		#endregion

		#region Public Functions
		/// <summary>
		/// Needs ServerAddress from SearchServer, because the client is built from it. The status
		/// loop is queued only once: repeated calls while it runs, or calls during a disconnect, do
		/// nothing more.
		/// </summary>
		public void ConnectToServer()
        {			
			lock (syncRoot)
			{
				if (!this.stopRequested)
				{
					if (this.kioskServiceClient == null) this.kioskServiceClient = GetKioskServiceClient();
                    if (!this.refreshEventStatusRunning)
                    {
                        this.refreshEventStatusRunning = true;
                        ThreadPool.QueueUserWorkItem(t => RefreshEventStatus());
                    }
                }
			}
        }

        /// <summary>
        /// Queues the download loop only once. The loop idles until the user is logged in and the
        /// event is started.
        /// </summary>
        public void StartDownload()
        {            
            lock (syncRoot)
            {
                if (!this.stopRequested)
                {
                    if (!this.downloadEventFilesRunning)
                    {
                        this.downloadEventFilesRunning = true;
                        ThreadPool.QueueUserWorkItem(t => DownloadEventFiles());
                    }
                }
            }
        }

        /// <summary>
        /// Sets stopRequested, then polls every 100 ms until both loops have cleared their running
        /// flags. The status loop sleeps five seconds before it rechecks the flag, so this can
        /// block for that long plus one status call. The reset writes the connectedToServer field
        /// directly, so ConnectionToServerChanged is not raised. The finally block clears
        /// stopRequested so both loops can be started again.
        /// </summary>
        public void DisconnectFromServer()
        {
            try
            {
                lock (syncRoot)
                {
                    this.stopRequested = true;
                }
                while (this.refreshEventStatusRunning || this.downloadEventFilesRunning)
                {
                    Thread.Sleep(100);
                }
                lock (syncRoot)
                {
                    this.eventFiles.Clear();
                    this.downloadQueue.Clear();
                    this.lastFileId = null;
                    this.clearEventFiles = false;
                    this.eventStatus = new EventStatus();
                    this.connectedToServer = false;
                    this.password = "";
                    this.passwordAvailable = false;
                    this.lastFileId = null;
                    this.newEventFilesAvailable = false;
                    this.clearEventFiles = false;
                    this.refreshEventStatusRunning = false;
                    this.downloadEventFilesRunning = false;
                    this.LoggedIn = false;
                    this.kioskServiceClient = null;
                    this.serverID = Guid.Empty;
                }
            }
            finally
            {
                this.stopRequested = false;
            }
        }

        /// <summary>
        /// Logs in again with the stored password, which is an empty string before any successful
        /// login.
        /// </summary>
        public void Login()
        {
            Login(this.password);
        }

        /// <summary>
        /// Does nothing unless the status loop has marked the connection as up. The server gets the
        /// MD5 hex of the password. If that call or the settings fetch throws, the exception
        /// propagates and the stored password and LoggedIn keep their old values. The status loop
        /// calls this while it already holds syncRoot, which works because the lock is re-entrant.
        /// </summary>
        public void Login(string password)
        {
            lock (this.syncRoot)
            {
                if (this.ConnectedToServer)
                {
                    this.kioskServiceClient.Login(EncodeToMD5(password));
                    this.Settings = this.kioskServiceClient.GetEventSettings();
                    this.password = password;
                    this.passwordAvailable = true;
                    this.LoggedIn = true;
                    this.RefreshSurveys();
                    // Runs inside the lock after Settings, the password and the surveys have been
                    // updated.
                    this.LoginSuccessful();
                   
                }
            }
        }        

        /// <summary>
        /// Override point for subclasses after a successful login. It runs while syncRoot is held.
        /// </summary>
        protected virtual void LoginSuccessful()
        {
        }

        /// <summary>
        /// Raises Searching, then Found or NotFound; any exception counts as NotFound.
        /// ServerAddress is replaced only on success, so a failed search keeps the previous
        /// address. The status loop passes false for autoRetry.
        /// </summary>
        public void SearchServer(bool autoRetry = true)
        {
            this.ServerSearchState = ServerSearchStates.Searching;
            try
            {
                var searchResult = RestApiClient.Search(autoRetry);
                if (searchResult != null)
                {
                    this.ServerAddress = searchResult;
                    this.ServerSearchState = ServerSearchStates.Found;
                }
                else
                {
                    this.ServerSearchState = ServerSearchStates.NotFound;
                }
            }
            catch (Exception)
            {
                this.ServerSearchState = ServerSearchStates.NotFound;
            }
        }       

        /// <summary>
        /// Compares ordinally with the password of the last successful login, which is "" before
        /// any login or after a disconnect.
        /// </summary>
        public bool CheckPassword(string password)
        {
            return string.Equals(this.password, password);
        }

        public void ShareRequest(ShareRequest request)
        {
	        // Held so that this call does not interleave with the status loop's use of the same
	        // client.
	        lock (this.syncRoot)
	        {
	            this.kioskServiceClient.ShareRequest(request);
	        }
        }

        /// <summary>
        /// Runs without the lock. Failures are logged and return null.
        /// </summary>
        public string GetFileUrl(string id, string service)
        {
            try
            {
                return kioskServiceClient.GetFileUrl(id, service);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DeviceServiceClient.GetFileUrl has failed.");
                return null;
            }
        }

        #endregion

        /// <summary>
        /// About every 100 ms while logged in and started, this fetches the file list once if the
        /// status loop asked for it, then takes one entry from the queue and downloads it. Only one
        /// file is handled per pass, and the transfer runs outside the lock so the status loop is
        /// not blocked.
        /// </summary>
        private void DownloadEventFiles()
		{			
            try
            {
                while (!this.stopRequested)
                {
                    this.downloadEventFilesRunning = true;
                    Thread.Sleep(100);

                    if (clearEventFiles)
                    {
                        ClearEventFiles();
                    }

                    if (this.LoggedIn && this.IsStarted)
                    {
                        lock (syncRoot)
                        {
                            if (newEventFilesAvailable)
                            {
                                try
                                {
                                    // GetEventFiles logs its own failures and returns an empty
                                    // list. An empty list leaves lastFileId unchanged, so the next
                                    // fetch starts from the same point.
                                    var entries = GetEventFiles(lastFileId).ToList();                                   

                                    if (entries.Any())
                                    {
                                        // Taken before filtering, so the next request starts after
                                        // the newest listed entry. Example: the list is A, B, C
                                        // and B is already queued; lastFileId becomes C and the
                                        // queue gains A and C.
                                        lastFileId = entries.Last().ID;

                                        entries.RemoveAll(f1 => this.eventFiles.Any(f2 => f2.ID == f1.ID) || this.downloadQueue.Any(f2 => f2.ID == f1.ID));
                                        entries.ForEach(f => this.downloadQueue.Enqueue(f));                                        
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Error(ex, "Getting list of event files has failed");
                                }

                                // Cleared even after a failed fetch, so another fetch waits until
                                // the status loop sets the flag again.
                                newEventFilesAvailable = false;
                            }                            
                        }

                        EventFile entry = null;
                        try
                        {
                            lock (syncRoot)
                            {
                                if (downloadQueue.Any())
                                {
                                    entry = downloadQueue.Dequeue();                                    
                                }
                            }

							if (entry != null)
							{
								if (!Directory.Exists(this.WorkingDirectory)) Directory.CreateDirectory(this.WorkingDirectory);

								// Only when this flag is true is a second copy without overlay
								// stored in NoOverlay before the normal file.
								if (entry.AvailableWithoutOverlay == true)
								{
									if (!Directory.Exists(NoOverlay)) Directory.CreateDirectory(NoOverlay);

									var localPathWithoutOverlay = CombineWithinFolder(NoOverlay, entry.ID);
									if (!File.Exists(localPathWithoutOverlay))
									{
										this.kioskServiceClient.GetEventFileWithoutOverlay(entry.ID).SaveAs(localPathWithoutOverlay);
									}
								}

								var localPath = CombineWithinFolder(this.WorkingDirectory, entry.ID);
								// Files already on disk are neither downloaded again nor
								// announced, so NewImage fires only for files saved in this pass.
								if (!File.Exists(localPath))
								{
									this.kioskServiceClient.GetEventFile(entry.ID).SaveAs(localPath);

									// A saved file that is neither image, GIF nor video is kept
									// but raises no event.
									if (ImagingTools.IsImage(localPath) || ImagingTools.IsGif(localPath))
									{
										if (NewImage != null) NewImage(localPath, localPath, entry.MicrositeUrl);
									}
									else if (ImagingTools.IsVideo(localPath))
									{
										if (!Directory.Exists(this.VideoCache)) Directory.CreateDirectory(this.VideoCache);
										
										// Example: a saved file named clip01.mp4 gets the
										// thumbnail VideoCache\clip01.jpg.
										var cachedVideoImage = Path.Combine(this.VideoCache, Path.GetFileNameWithoutExtension(localPath) + ".jpg");																				
																											
										byte[] thumbnail = null;
										try
										{
											// The server's thumbnail is preferred. Any failure
											// here leaves the value null, so ffmpeg extracts the
											// frame at mid-duration instead; an ffmpeg failure
											// reaches the outer catch.
											thumbnail = this.kioskServiceClient.GetThumbnail(entry.ID);
										}
										catch
										{
										}
										if (thumbnail == null)
											thumbnail = FFMPEGHelper.GetVideoImage(localPath);
										File.WriteAllBytes(cachedVideoImage, thumbnail);

										if (NewImage != null) NewImage(localPath, cachedVideoImage, entry.MicrositeUrl);
									}
								}
							}
                        }
                        catch (Exception ex)
                        {
                            if (entry == null)
                                Logger.Error(ex, "Downloading event file has failed");
                            else
                            {
                                Logger.Error(ex, "Downloading event file '" + entry.ID + "' has failed.");
                                // lastFileId has moved past the entry, so it goes back to the queue to
                                // be tried again. A name outside the folder, or a file the server no
                                // longer has (no bytes to save), never succeeds and is dropped.
                                if (!(ex is InvalidOperationException || ex is ArgumentNullException))
                                    lock (syncRoot) downloadQueue.Enqueue(entry);
                            }
                        }
                    }
                }
            }
            finally
            {
                // Clearing the flag here lets DisconnectFromServer finish waiting and lets
                // StartDownload queue the loop again.
                this.downloadEventFilesRunning = false;
            }
		}

        /// <summary>
        /// Every five seconds, while holding syncRoot, this fetches the status and compares it with
        /// eventStatus. The result decides the connection state, the Started, Resumed and Stopped
        /// events, whether a file fetch is due and whether settings must be reloaded. Re-search and
        /// automatic login also run inside the lock.
        /// </summary>
        private void RefreshEventStatus()
		{			
            try
            {
                // Makes the first logged-in poll of a running event request the file list once. It
                // is reset whenever the user is not logged in, so the next login triggers the
                // request again.
                bool refreshEvents = false;

                while (!this.stopRequested)
                {
                    this.refreshEventStatusRunning = true;
                    Thread.Sleep(5000);

                    lock (syncRoot)
                    {
                        try
                        {
                            EventStatus status = this.kioskServiceClient.GetEventStatus();

                            // Example: serverID is empty and the status reports G1, so G1 is
                            // stored. A later status reporting G2 throws. A status with an empty
                            // ServerID never throws.
                            if (status != null && this.serverID == Guid.Empty) this.serverID = status.ServerID;
                            if (status != null && this.serverID != status.ServerID && status.ServerID != Guid.Empty) throw new ServerDisconnectedException();
                            serverDisconnectedExceptionCounter = 0;

                            // A null status means no connection. The stored status becomes
                            // Unknown, so when the same event ID is later reported as Started it
                            // goes through the resume branch.
                            if (status == null)
                            {
                                if (ConnectedToServer) ConnectedToServer = false;
                                eventStatus.Status = Status.Unknown;
                            }
                            else
                            {
                                if (!ConnectedToServer) ConnectedToServer = true;

                                if (status.Status == Status.Started)
                                {
                                    // A new event ID clears the working directory and the queue,
                                    // asks for files only if the server reports some, and adopts
                                    // the new status. It then logs in again with the stored
                                    // password, refreshing settings and surveys, and raises
                                    // Started. A failed login lands in the catch below.
                                    if (!string.Equals(status.ID, eventStatus.ID))
                                    {
                                        ClearTemp();
                                        ClearEventFiles();
                                        newEventFilesAvailable = status.FileCount > 0;
                                        eventStatus = status;
                                        eventStatus.Status = Status.Started;

                                        if (passwordAvailable) Login(password);

                                        ServiceStarted();
                                    }
                                    else
                                    {
                                        // Same event but previously not Started, for example
                                        // Unknown after an error or after a stop: a file fetch is
                                        // requested and Resumed is raised.
                                        if (eventStatus.Status != Status.Started)
                                        {
                                            newEventFilesAvailable = true;
                                            eventStatus = status;
                                            eventStatus.Status = Status.Started;
                                            ServiceResumed();
                                        }
                                        else
                                        {
                                            if (LoggedIn)
                                            {
                                                if (!refreshEvents)
                                                {
                                                    refreshEvents = true;
                                                    newEventFilesAvailable = true;
                                                }

                                                // Settings are reloaded only when both timestamps
                                                // exist and the new one is later. A missing
                                                // timestamp on either side skips the reload.
                                                if (eventStatus.LastSettingsChange.HasValue && status.LastSettingsChange.HasValue &&
                                                    eventStatus.LastSettingsChange.Value < status.LastSettingsChange.Value)
                                                {
                                                    SettingsUpdated(kioskServiceClient.GetEventSettings());
                                                    RefreshSurveys();
                                                }

                                                // Example: the stored count is 10 and the server
                                                // reports 12, so the download loop fetches files
                                                // after lastFileId.
                                                if (eventStatus.FileCount < status.FileCount)
                                                {                                                    
                                                    newEventFilesAvailable = true;
                                                }
                                            }
                                            else
                                            {
                                                refreshEvents = false;
                                            }
                                            // Adopted on every steady poll, so the next comparison
                                            // is made against the latest count and settings time.
                                            eventStatus = status;
                                        }
                                    }
                                }
                                else
                                {
                                    // Stopped is raised only on the change from Started. Replacing
                                    // the status makes IsStarted false, so the download loop
                                    // idles.
                                    if (eventStatus.Status == Status.Started)
                                    {
                                        ServiceStopped();   
                                    }
                                    
                                    eventStatus = status;
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            // Any failure marks the connection as down, which also clears LoggedIn
                            // through the setter.
                            this.ConnectedToServer = false;
                            this.eventStatus.Status = Status.Unknown;

                            if (ex is ServerDisconnectedException)
                            {
                                Logger.Error(ex, "Cannot find Device Server");                                

                                this.serverDisconnectedExceptionCounter++;
                                // The first ID mismatch is only logged. The second one in a row,
                                // and each one after it, starts a search without retries.
                                if (this.serverDisconnectedExceptionCounter > 1)
                                {
                                    Logger.Info("Searching new Device Server");

                                    SearchServer(false);

                                    if (this.ServerSearchState == ServerSearchStates.Found)
                                    {
                                        Logger.Error(ex, "Device Server found at " + ServerAddress.Ip + ":" + ServerAddress.Port);

                                        this.kioskServiceClient = GetKioskServiceClient();
                                        try
                                        {

                                            // The stored login is reused only when the server
                                            // found has the remembered ID. This path calls the
                                            // client directly, so Settings and the surveys are not
                                            // refreshed. Otherwise the ID is forgotten, so the
                                            // next status sets it again, local files are cleared
                                            // and the UI is asked for a new login.
                                            if (passwordAvailable && this.serverID == this.ServerAddress.ServerID)
                                            {
                                                this.kioskServiceClient.Login(EncodeToMD5(this.password));
                                                this.LoggedIn = true;
                                            }
                                            else
                                            {
                                                this.serverID = Guid.Empty;
                                                ClearEventFiles();
                                                ClearTemp();
                                                NewLoginNeeded();
                                            }
                                        }
                                        catch(Exception ex2)
                                        {
                                            Logger.Error(ex2, "Auto login has failed ");

                                            this.serverID = Guid.Empty;
                                            ClearEventFiles();
                                            ClearTemp();
                                            NewLoginNeeded();
                                        }                                        
                                    }
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                // Lets DisconnectFromServer finish waiting and lets ConnectToServer queue the loop
                // again.
                this.refreshEventStatusRunning = false;
            }            
        }

        /// <summary>
        /// Forgets queued entries and lastFileId, so the next fetch lists files from the start.
        /// Files on disk are left alone.
        /// </summary>
        public void ClearEventFiles()
		{
			lock (syncRoot)
			{
				this.eventFiles.Clear();
				this.downloadQueue.Clear();
				this.lastFileId = null;
				this.clearEventFiles = false;                
			}
        }

        /// <summary>
        /// Deletes every subfolder (VideoCache, NoOverlay and Survey included) and every file in
        /// the working directory, ignoring failures item by item. If the directory is missing, the
        /// listing throws, the error is swallowed and the folders are then created.
        /// </summary>
        public void ClearTemp()
        {
            try
            {
                foreach (var d in Directory.GetDirectories(this.WorkingDirectory))
                {
                    try
                    {
                        Directory.Delete(d, true);
                    }
                    catch { }
                }

                foreach (var f in Directory.GetFiles(this.WorkingDirectory))
                {
                    try
                    {
                        File.Delete(f);
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            EnsureWorkingDirectoryExists();
        }

        /// <summary>
        /// Creates the working directory and VideoCache, ignoring failures. NoOverlay and Survey
        /// are created when they are first needed.
        /// </summary>
        public void EnsureWorkingDirectoryExists()
        {
            try
            {
                if (!Directory.Exists(this.WorkingDirectory)) Directory.CreateDirectory(this.WorkingDirectory);
            }
            catch
            {
            }

            try
            {
                if (!Directory.Exists(this.VideoCache)) Directory.CreateDirectory(this.VideoCache);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Errors are logged and an empty list is returned, which the download loop treats as no
        /// new files.
        /// </summary>
        protected List<EventFile> GetEventFiles(string fromId = null)
        {
            var result = new List<EventFile>();
            try
            {
                return this.kioskServiceClient.GetEventFiles(fromId).ToList();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Getting event files has failed");
            }

            return result;
        }

        /// <summary>
        /// Uses the enum member's name as the file type string.
        /// </summary>
        protected byte[] GetCustomFile(EventFileType fileType)
        {
            return GetCustomFile(fileType.ToString());
        }

        /// <summary>
        /// Returns null on failure, which DownloadSurveyImage treats as a missing image.
        /// </summary>
        protected byte[] GetCustomFile(string fileType)
        {
            try
            {
                return this.kioskServiceClient.GetCustomFile(fileType);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DeviceServiceClient.GetEventFile call has failed.");
                return null;
            }            
        }        
        
        /// <summary>
        /// The base is made absolute and given a trailing separator, so a folder C:\work does not
        /// accept C:\work2\x. Example: folder C:\work with name ..\x.jpg resolves to C:\x.jpg,
        /// which does not start with C:\work\, so this throws. The download loop drops entries that
        /// fail this way instead of queuing them again.
        /// </summary>
        private static string CombineWithinFolder(string folder, string name)
        {
            var combined = Path.Combine(folder, name);
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = Path.GetFullPath(string.IsNullOrEmpty(combined) ? "." : combined);
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
                throw new InvalidOperationException("File name '" + name + "' does not resolve to a location inside '" + folder + "'.");
            return combined;
        }

        private RestApiClient GetKioskServiceClient()
        {
            // Throws if ServerAddress is still null, that is, if no search has succeeded.
            return new RestApiClient(ServerAddress.Ip, ServerAddress.Port);
        }

        /// <summary>
        /// Returns the lowercase hex of the MD5 of the UTF-8 bytes: two characters per byte, 32 in
        /// all.
        /// </summary>
        private static string EncodeToMD5(string input)
        {
            using (var md5 = MD5.Create())
            {
                byte[] data = md5.ComputeHash(Encoding.UTF8.GetBytes(input));
                StringBuilder stringBuilder = new StringBuilder();

                for (int i = 0; i < data.Length; i++)
                {
                    stringBuilder.Append(data[i].ToString("x2"));
                }

                return stringBuilder.ToString();
            }
        }

        private void DoEvents()
        {
        }

        /// <summary>
        /// Needs Settings, which Login and the settings refresh set just before calling this. Image
        /// paths are empty strings when a download fails.
        /// </summary>
        private void RefreshSurveys()
        {
            if (Settings.SurveyEnabled && AutoSurveyDownload)
                Survey = this.kioskServiceClient.GetSurvey();
            else
                Survey = null;

            if (Survey != null)
            {
                if (Survey.WelcomeScreen)
                    Survey.WelcomeScreenPath = DownloadSurveyImage("SurveyWelcomeScreen");

                foreach (var question in Survey.Questions)
                {
                    if (question.QuestionScreen)
                        question.QuestionScreenPath = DownloadSurveyImage(string.Format("SurveyScreen_{0}", question.ID));
                }
            }
        }        

        /// <summary>
        /// Returns the saved path, or an empty string when the server has no file or saving fails.
        /// CombineWithinFolder keeps the ID from leaving the Survey folder.
        /// </summary>
        private string DownloadSurveyImage(string id)
        {
            try
            {
                var surveyFile = GetCustomFile(id);
                if (surveyFile != null)
                {
                    var path = Path.Combine(this.WorkingDirectory, "Survey");
                    if (!Directory.Exists(path)) Directory.CreateDirectory(path);

                    path = CombineWithinFolder(path, id + ".jpg");

                    surveyFile.SaveAs(path);

                    return path;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DeviceServiceClient.DownloadSurveyImage(" + id + ") has failed.");
            }

            return string.Empty;
        }

        /// <summary>
        /// Handlers run on the status worker while syncRoot is held. Their exceptions are logged,
        /// so the status loop keeps running.
        /// </summary>
        private void SettingsUpdated(Settings settings)
        {
            try
            {
                lock (syncRoot)
                {
                    this.Settings = settings;
                    if (this.NewSettings != null) this.NewSettings(this, EventArgs.Empty);
                }
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "Event SettingsUpdated has failed.");
            }
        }

		/// <summary>
		/// Started, Resumed and Stopped are raised on the status worker while syncRoot is held.
		/// Handler exceptions are logged rather than passed on.
		/// </summary>
		private void ServiceStarted()
        {
            try
            {
                if (Started != null) Started(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Event ServiceStarted has failed.");
            }
        }

        private void ServiceResumed()
        {
            try
            {
                if (Resumed != null) Resumed(this, EventArgs.Empty);
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "Event ServiceResumed has failed.");
            }
        }

        private void ServiceStopped()
        {
            try
            {
                if (Stopped != null) Stopped(this, EventArgs.Empty);
            }
            catch(Exception ex)
            {
                Logger.Error(ex, "Event ServiceStopped has failed.");
            }
        }
    }

    /// <summary>
    /// Thrown by RefreshEventStatus when the server ID changes. It sends the catch block into the
    /// counting and re-search branch.
    /// </summary>
    internal class ServerDisconnectedException : Exception
    {
        public ServerDisconnectedException()
        {
        }
    }
}
