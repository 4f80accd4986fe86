/*
 * Main window of a server program that runs in one of two modes, DeviceServer or EventCloudServer,
 * and keeps or removes tabs to suit the mode. The constructor subscribes to events from singleton
 * managers (data capture, video creation, command file, Facebook pages), and those handlers hop
 * back to the UI thread with Invoke or BeginInvoke. On the first Shown the form is disabled while
 * a thread-pool task wires up the sharing queue, surveys, data capture and, in EventCloudServer
 * mode, the upload queue, then re-enables the form. Captured social and contact user data is
 * turned into a field dictionary and queued as a data-capture job. Closing only hides the window
 * to the tray unless the program is exiting; on exit the queues are paused in turn before the
 * process ends.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using ValsaVik.Classes;
using ValsaVik.SocialNetworking;
using System.Collections.Specialized;
using ValsaVik.SocialNetworking.Bitly;
using Facebook;
using ValsaVik.EventCloud;
namespace ValsaVik
{
    public partial class MainInterface : Form
    {
        #region Fields

        /// <summary>
        /// Image sources shown in the sources panel, filled from the saved image source settings by
        /// the constructor's AddImageSource loop in every mode but EventCloudServer.
        /// </summary>
        private List<IImageSource> imageSources = new List<IImageSource>();
        /// <summary>
        /// When true at exit, FormClosing starts a fresh copy of the executable before the process
        /// ends.
        /// </summary>
        private bool isLoggiongOut = false;
        private bool isRefreshing = false;
        /// <summary>
        /// Passed by ShowInterface to RefreshControls, and it gates the one-time start-up work in
        /// MainInterface_Shown; the EventCloudServer branch of that work sets it to false.
        /// </summary>
        private bool firstShow = true;
        private bool updatingflpPrinters = false;
        private bool updatingImageSourcesControl = false;
        private bool startInterrupped = false;
        private Bitmap renderingStatusBitmap = null;
        /// <summary>
        /// Copied from ConfigManager.AutoStartEnabled on the first show and reset to false when the
        /// start-up task ends, so it can start an event at most once.
        /// </summary>
        private bool autostart = false;
        private bool updatingEventList = false;
        private BindingList<Survey> _surveysSource = null;
        private Survey _selectedSurvey = null;
        private Dictionary<int,string> _surveys=new Dictionary<int,string>();
        private DateTime lastBarcodeEntry = DateTime.MinValue;
        private Point mosaicMouseDown = Point.Empty;
        private bool mosaicControlsRefreshing = false;
        private bool tileSelection = false;
        private int selectedRow = -1;
        private int selectedCol = -1;
        private System.ComponentModel.IContainer components = null;

         #endregion

        #region Constructors

        public MainInterface()
        {
            InitializeComponent();
            // The Facebook page manager reports the outcome of LoadClientPages through these two
            // events, so they must be hooked before MainInterface_Shown calls it.
            FacebookPageManager.Instance.PagesLoaded += new FacebookPagesLoadedEventHandler(FacebookPageManager_PagesLoaded);
            FacebookPageManager.Instance.PagesNotLoaded += new FacebookPagesNotLoadedEventHandler(FacebookPageManager_PagesNotLoaded);
            
            // The service choices are fixed constants added in code rather than read from
            // settings.
            cmdMmsService.Items.Add(MMS_TWILIO);
            cmbEmailService.Items.Add(EMAIL_SENDGRID);
            cmbEmailService.Items.Add(EMAIL_SMTP);
            isMinimizedToTray = false;
            isExiting = false;
            isLoggiongOut = false;
            AllowAutoUpdate = false;
            // The job runner raises these count changes itself, and the handlers set the labels
            // through Invoke.
            DataCaptureManager.Instance.PendingJobsChanged += new ValsaVik.Common.Helpers.AbstractJobRunner<DataCaptureJob>.JobRunnerChange(Instance_PendingJobsChanged);
            DataCaptureManager.Instance.TotalProcessedJobsChanged += new ValsaVik.Common.Helpers.AbstractJobRunner<DataCaptureJob>.JobRunnerChange(Instance_TotalProcessedJobsChanged);

            VideoCreator.Instance.ImageAdded += new VideoCreator.ImageAddedHandler(VideoCreator_ImageAdded);
            VideoCreator.Instance.NewJob += new VideoCreator.NewJobHandler(VideoCreator_NewJob);
            VideoCreator.Instance.PendingJobsChanged += VideoCreator_PendingJobsChanged;
            VideoCreator.Instance.TotalProcessedJobsChanged += VideoCreator_TotalProcessedJobsChanged;

            // The label gets the watcher's current line once here, and Instance_CurrentLineChanged
            // keeps it up to date after that.
            CommandFileWatcher.Instance.CurrentLineChanged += new EventHandler<int>(Instance_CurrentLineChanged);
            lblCommandFileStatus.Text = "Current Line: " + CommandFileWatcher.Instance.CurrentLine.ToString();

            // Taking a page out of mainTabControl.Controls drops its tab from the strip.
            // EventCloudServer mode keeps the server, gallery upload and barcode tabs, and every
            // other mode removes exactly those three.
            if (ConfigManager.AppMode == AppModes.EventCloudServer)
            {
                mainTabControl.Controls.Remove(tabPageGeneral);
                mainTabControl.Controls.Remove(tabPageiPad);
                mainTabControl.Controls.Remove(tabPagePCMode);
                mainTabControl.Controls.Remove(tabPageEmail);
                mainTabControl.Controls.Remove(tabPageMms);
                mainTabControl.Controls.Remove(tabPageFacebookUser);
                mainTabControl.Controls.Remove(tabPageFacebookClient);
                mainTabControl.Controls.Remove(tabPageTwitter);
                mainTabControl.Controls.Remove(tabPageMicrosites);
                mainTabControl.Controls.Remove(tabPageSurveys);
                mainTabControl.Controls.Remove(tabPageInstagram);
                mainTabControl.Controls.Remove(tabPageLicense);
            }
            else
            {
                mainTabControl.Controls.Remove(tabPageECServer);
                mainTabControl.Controls.Remove(tabPageGalleryUpload);
                mainTabControl.Controls.Remove(tabPageBarcodeScanning);

                // Both logout menu items start out labelled "Login" outside EventCloudServer mode.
                logoutToolStripMenuItem.Text = "Login";
                logoutToolStripMenuItem1.Text = "Login";

                // Each stored image source setting becomes one entry through AddImageSource, in
                // the order the settings are listed.
                foreach (IImageSourceSettings source in ConfigManager.ImageSourceSettings)
                {
                    AddImageSource(source);
                }
                // The surveys made in the window, before the survey tab shows them and the survey
                // queue starts.
                Surveys.SurveyManager.Instance.LoadFromRegistry();
                // The overlay target list and its label are hidden when not in EventCloudServer
                // mode.
                clbOverlayTarget.Visible = false;
                label66.Visible = false;
            }

            // The mosaic picture and the panel around it share one wheel handler, so scrolling
            // works whichever of the two has the pointer.
            picMosaicStatus.MouseWheel += new MouseEventHandler(PicMosaicStatus_MouseWheel);
            pnlMosaic.MouseWheel += new MouseEventHandler(PicMosaicStatus_MouseWheel);
            // The static Instance reference is published only at the end, after every control and
            // subscription above is in place.
            Instance = this;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Set to false by the constructor and not changed anywhere in this class.
        /// </summary>
        public bool AllowAutoUpdate { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Runs the online check on a pool thread and then, on the calling thread, sleeps 100 ms at
        /// a time and pumps messages with Application.DoEvents until the worker sets done. The
        /// window keeps painting during the wait, but other UI events can also run before the
        /// result comes back.
        /// </summary>
        private bool IsOnline()
        {
            bool isOnline = false;
            bool done = false;
            ThreadPool.QueueUserWorkItem(p =>
            {
                isOnline = ValsaVik.Common.Helpers.Utils.IsOnline();
                done = true;
            });

            do
            {
                System.Threading.Thread.Sleep(100);
                Application.DoEvents();
            } while (!done);
                
            return isOnline;
        }

        /// <summary>
        /// Picks the sources panel for the current mode: pnlSources for DeviceServer and
        /// pnlSourcesEC for EventCloudServer. Any other mode gives null, so callers must handle a
        /// null panel.
        /// </summary>
        private Panel ActualImageSourcesPanel
        {
            get
            {
                Panel res = null;
                if (ConfigManager.AppMode == AppModes.DeviceServer) res = pnlSources;
                else if (ConfigManager.AppMode == AppModes.EventCloudServer) res = pnlSourcesEC;
                return res;
            }
        }

        /// <summary>
        /// Invoke is synchronous, so the job runner's thread waits until the label holds the new
        /// count.
        /// </summary>
        void Instance_TotalProcessedJobsChanged(int count)
        {
            Invoke(new MethodInvoker(() =>
                   {
                       lblDataCaptureUploadedRecords.Text = count.ToString();
                   }));
        }

        void Instance_PendingJobsChanged(int count)
        {
            Invoke(new MethodInvoker(() =>
                   {
                       lblDataCapturePendingRecords.Text = count.ToString();
                   }));
        }

        /// <summary>
        /// Keeps listViewUploadQueue in step with the EventCloud upload queue. A call from another
        /// thread is posted back to the UI thread with BeginInvoke, and the original call returns
        /// straight away.
        /// </summary>
        void UploadQueue_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() => UploadQueue_CollectionChanged(sender, e)));
                return;
            }

            // Each new job gets a list row showing its file name, and the row is stored on the job
            // so the removal branch below can find it again.
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    EventCloudFileUploadJob job = (EventCloudFileUploadJob)item;
                    ListViewItem newItem = new ListViewItem(job.FileName);
                    this.listViewUploadQueue.Items.Add(newItem);
                    job.ListViewItem = newItem;
                }
            }

            if (e.OldItems != null)
            {
                foreach (var item in e.OldItems)
                {
                    EventCloudFileUploadJob job = (EventCloudFileUploadJob)item;
                    // A job without a stored row is skipped, because there is nothing to remove
                    // for it.
                    if (job.ListViewItem != null) this.listViewUploadQueue.Items.Remove(job.ListViewItem);
                }
            }

            // A Reset from an ObservableCollection carries no old items, so the rows are cleared
            // wholesale here instead of one by one.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                this.listViewUploadQueue.Items.Clear();
            }
            
            // Pumps pending messages so the list view repaints straight away after a burst of
            // changes.
            Application.DoEvents();
        }
       
        /// <summary>
        /// Refreshes the controls first (at the first show with the stored printers' rows), then
        /// restores the window whether it sat in the tray (hidden, off the taskbar) or was only minimised.
        /// </summary>
        private void ShowInterface()
        {
            RefreshControls(firstShow, false);

            if (isMinimizedToTray)
            {
                // When restoring from the tray, the taskbar button is brought back before Show,
                // and the state is forced to Normal because the window was minimised when it was
                // hidden.
                this.ShowInTaskbar = true;
                this.Show();
                WindowState = FormWindowState.Normal;
                isMinimizedToTray = false;
            }
            else if (WindowState == FormWindowState.Minimized) WindowState = FormWindowState.Normal;
            Activate();
        }

        private void MainInterface_Shown(object sender, EventArgs e)
        {
            // A form created with ShowInTaskbar off starts hidden in the tray; otherwise it is
            // shown and the server and event name boxes are filled from ConfigManager.
            if (!this.ShowInTaskbar)
            {
                isMinimizedToTray = true;
                this.Hide();
            }
            else
            {
                this.ShowInterface();

                textBoxName.Text = ConfigManager.servername;
                textBoxEventName.Text = ConfigManager.EventName;
                textBoxNameEC.Text = ConfigManager.servername;
                WindowState = FormWindowState.Normal;
                this.Show();
            }

            // Client pages load only in DeviceServer mode, and the result arrives later through
            // the PagesLoaded or PagesNotLoaded handlers hooked in the constructor.
            if (ConfigManager.AppMode == AppModes.DeviceServer) FacebookPageManager.Instance.LoadClientPages();

            // On the first show the form is disabled so nothing can be clicked while start-up
            // runs. The upload speed measurement and firewall check run on the UI thread before
            // the background task is queued.
            if (firstShow)
            {
                autostart = ConfigManager.AutoStartEnabled;
                this.Enabled = false;
                MeasureUploadSpeed();
                FirewallCheck();

                // The start-up work runs on a pool thread. It has an inner try for the sharing
                // queue setup, whose finally always starts the survey manager, starts the sharing
                // queue and re-enables the form, even if the setup failed.
                ThreadPool.QueueUserWorkItem(p =>
                {
                    try
                    {
                        try
                        {
                            // The URL shortener, sync object and working folder are given to the
                            // sharing queue before LoadSettings, which comes after them.
                            SocialNetworking.SharingQueue.SharingQueue.Instance.UrlHandler = new BitlyManager("YOUR_BITLY_API_KEY");
                            SocialNetworking.SharingQueue.SharingQueue.Instance.SyncObject = this;
                            SocialNetworking.SharingQueue.SharingQueue.Instance.WorkingFolder = System.IO.Path.Combine("c:\\cyrivik social", "SharingQueue");
                            SocialNetworking.SharingQueue.SharingQueue.Instance.LoadSettings();
                            // The sharing queue and the survey manager both feed captured users
                            // into the same CapturedUserData overload, so both sources end up as
                            // data-capture jobs.
                            SocialNetworking.SharingQueue.SharingQueue.Instance.CapturedUserData += new SocialNetworking.SharingQueue.SharingQueue.CapturedUserDataHandler(CapturedUserData);
                            SocialNetworking.SharingQueue.SharingQueue.Instance.SurveyDataReady += SharingQueue_SurveyDataReady;
                            Surveys.SurveyManager.Instance.CapturedUserData += new SocialNetworking.SharingQueue.SharingQueue.CapturedUserDataHandler(CapturedUserData);

                            // The URL cache shares the sharing queue's working folder and loads on
                            // its own pool thread, so this must come after WorkingFolder is set.
                            ThreadPool.QueueUserWorkItem(r =>
                            {
                                UrlCache.Instance.WorkingFolder = SocialNetworking.SharingQueue.SharingQueue.Instance.WorkingFolder;
                                UrlCache.Instance.LoadSettings();
                            });

                            // Grid binding touches controls, so it runs on the UI thread through
                            // Invoke. Columns are defined in the designer, because auto-generation
                            // is off.
                            Invoke(new MethodInvoker(() =>
                            {
                                dataGridViewSharingQueue.AutoGenerateColumns = false;
                                dataGridViewSharingQueue.DataSource = SocialNetworking.SharingQueue.SharingQueue.Instance.UploadQueue;
                            }));
                        }
                        catch (Exception exc)
                        {
                            Common.Logging.Logger.Error(exc, "First show error");
                        }
                        finally
                        {
                            Surveys.SurveyManager.Instance.Start();

                            // The start button's click handler is reused to start the sharing
                            // queue, with null sender and arguments.
                            Invoke(new MethodInvoker(() => btnSharingQueueStart_Click(null, null)));
                            Invoke(new MethodInvoker(() => this.Enabled = true));
                        }

                        // A DeviceServer pushes its sharing settings to the queue and runs the
                        // data-capture queue, which writes the captured guests to the workbook; an
                        // EventCloudServer loads the upload and data-capture queues below.
                        if (ConfigManager.AppMode == AppModes.DeviceServer)
                        {
                            SyncSharingQueueSettings();
                            DataCaptureManager.Instance.LoadSettings();
                            DataCaptureManager.Instance.Start();
                        }

                        if (ConfigManager.AppMode == AppModes.EventCloudServer)
                        {
                            try
                            {
                                // Subscribing before LoadSettings lets any jobs it puts into the
                                // upload queue reach the list view through
                                // UploadQueue_CollectionChanged.
                                EventCloudUploadHelper.Instance.UploadQueue.CollectionChanged += new NotifyCollectionChangedEventHandler(UploadQueue_CollectionChanged);
                                EventCloudUploadHelper.Instance.LoadSettings();
                                DataCaptureManager.Instance.LoadSettings();

                                EventCloudHelper.EventPublished += new EventCloudHelper.EventPublishedHandler(EventCloudHelper_EventPublished);

                                // The upload queue is started here only when already logged in to
                                // EventCloud.
                                if (EventCloudHelper.IsLoggedIn) btnUploadQueueStart_Click(null, null);
                            }
                            catch (Exception exc)
                            {
                                Common.Logging.Logger.Error(exc, "First show error");
                            }
                            finally
                            {
                                // The EventCloud timer is enabled on the UI thread whether or not
                                // the setup above threw.
                                Invoke(new MethodInvoker(() => tmrECTimer.Enabled = true));

                                firstShow = false;
                                // This reduces to "logged in, or not online": the event list is
                                // loaded when logged in or when working offline. For example,
                                // logged out but online skips it, and logged out and offline loads
                                // it.
                                if (EventCloudHelper.IsLoggedIn || (!EventCloudHelper.IsLoggedIn && !EventCloudHelper.IsOnline()))
                                {
                                    this.updateEventList(true);
                                    // Autostart needs at least one event in the combo box, and it
                                    // calls the Start button handler directly.
                                    if (this.autostart && comboBoxEventName.Items.Count > 0) this.buttonStart_Click(this, EventArgs.Empty);
                                }
                            }
                        }
                    }
                    catch (Exception exc)
                    {
                        Common.Logging.Logger.Error(exc, "First show error");
                    }
                    finally
                    {
                        // The outer finally re-enables the form again and clears autostart,
                        // whatever happened above.
                        Invoke(new MethodInvoker(() => this.Enabled = true));
                        autostart = false;
                    }
                });
            }
        }

        /// <summary>
        /// Forwards survey answers to the survey manager, turning the sharing queue's Device mode
        /// into DeviceServer and any other mode into EventCloudServer.
        /// </summary>
        void SharingQueue_SurveyDataReady(UserData userData, string survey, string surveyAnswers, FileUrl fileUrl, bool performDataCapture, SocialNetworking.SharingQueue.Modes mode, bool forceUserPrivacy, bool noCloudStorage, bool localDataCapture)
        {
            Surveys.SurveyManager.Instance.AddSurveyAnswers(survey, surveyAnswers, userData, fileUrl, (mode == SocialNetworking.SharingQueue.Modes.Device) ? Classes.AppModes.DeviceServer : Classes.AppModes.EventCloudServer, performDataCapture, forceUserPrivacy, noCloudStorage, localDataCapture);
        }

        /// <summary>
        /// Uses the privacy, cloud storage and local capture flags from the data capture settings
        /// when the caller gives none.
        /// </summary>
        internal void CapturedUserData(UserData userData, SocialNetworking.SharingQueue.Modes mode)
        {
            CapturedUserData(userData, mode, ConfigManager.dataCaptureSettingsManager.ForceUserPrivacy, ConfigManager.dataCaptureSettingsManager.NoCloudStorage, ConfigManager.dataCaptureSettingsManager.LocalDataCapture);
        }

        /// <summary>
        /// Builds a field dictionary from whichever user data type arrives and queues one
        /// data-capture job. Each branch adds distinct keys, so Dictionary.Add cannot see a
        /// duplicate within a branch.
        /// </summary>
        internal void CapturedUserData(UserData userData, SocialNetworking.SharingQueue.Modes mode, bool forceUserPrivacy, bool noCloudStorage, bool localDataCapture)
        {
            try {
                Dictionary<CaptureData, string> Data = new Dictionary<CaptureData, string>();
                CaptureType TheCaptureType = CaptureType.Unknown;
                if (userData is FacebookUserData)
                {
                    TheCaptureType = CaptureType.Facebook;
                    FacebookUserData fbuserdata = (userData as FacebookUserData);
                    Data.Add(CaptureData.FirstName, fbuserdata.FirstName);
                    Data.Add(CaptureData.LastName, fbuserdata.LastName);
                    Data.Add(CaptureData.City, fbuserdata.City);
                    Data.Add(CaptureData.State, fbuserdata.State);
                    Data.Add(CaptureData.Email, fbuserdata.Email);
                    Data.Add(CaptureData.FriendCount, fbuserdata.SocialReach.ToString());
                    // The birth date is stored only when present, as the nullable value's ToString
                    // text, which follows the current culture's date format.
                    if (fbuserdata.DateOfBirth.HasValue) Data.Add(CaptureData.BirthDate, fbuserdata.DateOfBirth.ToString());
                }
                else if (userData is TwitterUserData)
                {
                    TheCaptureType = CaptureType.Twitter;
                    TwitterUserData twituserdata = (userData as TwitterUserData);
                    Data.Add(CaptureData.FirstName, twituserdata.FirstName);
                    Data.Add(CaptureData.LastName, twituserdata.LastName);
                    Data.Add(CaptureData.City, twituserdata.City);
                    Data.Add(CaptureData.State, twituserdata.State);
                    Data.Add(CaptureData.Username, twituserdata.ScreenName);
                    Data.Add(CaptureData.FriendCount, twituserdata.SocialReach.ToString());
                    if (twituserdata.DateOfBirth.HasValue) Data.Add(CaptureData.BirthDate, twituserdata.DateOfBirth.ToString());
                }
                else if (userData is EmailUserData)
                {
                    TheCaptureType = CaptureType.Email;
                    EmailUserData email = (userData as EmailUserData);
                    Data.Add(CaptureData.Email, email.Email); 
                    Data.Add(CaptureData.FullName, email.FullName); 
                }
                else if (userData is MmsUserData)
                {
                    TheCaptureType = CaptureType.MMS;
                    MmsUserData user = (userData as MmsUserData);
                    Data.Add(CaptureData.MobileNumber, user.Mms);
                }
                else if (userData is InstagramUserData)
                {
                    TheCaptureType = CaptureType.Instagram;
                    InstagramUserData instagramUserData = userData as InstagramUserData;
                    Data.Add(CaptureData.Username, instagramUserData.UserName);
                    Data.Add(CaptureData.FriendCount, instagramUserData.FriendCount.ToString());
                }
                else if (userData is WeiboUserData)
                {
                    TheCaptureType = CaptureType.Weibo;
                    WeiboUserData weiboUserData = userData as WeiboUserData;
                    Data.Add(CaptureData.Username, weiboUserData.Username);
                    Data.Add(CaptureData.FullName, weiboUserData.FullName);
                    Data.Add(CaptureData.State, weiboUserData.Province);                    
                    Data.Add(CaptureData.City, weiboUserData.City);
                    Data.Add(CaptureData.FriendCount, weiboUserData.FriendCount.ToString());
                }
                else if (userData is PrintUserData)
                {
                    TheCaptureType = CaptureType.Print;
                    PrintUserData print = (userData as PrintUserData);
                    Data.Add(CaptureData.Email, print.Email);
                    Data.Add(CaptureData.FullName, print.FullName);
                }

                // A non-empty Metadata value is recorded as the opt-in field, and this applies to
                // every user data type.
                if (!string.IsNullOrEmpty(userData.Metadata))
                    Data.Add(CaptureData.Opt_in, userData.Metadata);

                // A survey response ID of 0 means no response, so the field is left out; for
                // example, ID 57 is stored as the text "57".
                if (userData.SurveyResponseID != 0)
                {
                    Data.Add(CaptureData.Response_id, userData.SurveyResponseID.ToString());
                }

                // Unknown user data types queue nothing, even when opt-in or response fields were
                // added above.
                if (TheCaptureType != CaptureType.Unknown)
                {
                    // The job carries the user's files, the fields, the selected event and the
                    // mode mapped as in SharingQueue_SurveyDataReady.
                    Classes.DataCaptureManager.Instance.AddJob(TheCaptureType, userData.Files, Data, ConfigManager.SelectedEvent, (mode == SocialNetworking.SharingQueue.Modes.Device) ? Classes.AppModes.DeviceServer : Classes.AppModes.EventCloudServer, forceUserPrivacy, noCloudStorage, localDataCapture);
                }
            }
            catch (Exception exc)
            {
                // Failures are logged and not rethrown, so the queue that raised the capture
                // carries on.
                ValsaVik.Common.Logging.Logger.Error(exc, "Processing captured data has failed.");
            }
        }

        private void MainInterface_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved to the registry on every close attempt, including the ones that
            // only hide the window.
            ConfigManager.SaveToRegistry();

            if (!isExiting)
            {
                // An ordinary close is cancelled, and the window is minimised and hidden to the
                // tray instead; only a close with isExiting set shuts the program down.
                e.Cancel = true;

                WindowState = FormWindowState.Minimized;
                this.Hide();
                isMinimizedToTray = true;
                this.ShowInTaskbar = true;
            }
            else
            {
                // The tray icon is hidden first, and a running event is reported as stopped along
                // with its session length.
                trayIcon.Visible = false;
                if (ConfigManager.EventStatus.IsStarted)
                {
                    ValsaVik.SocialNetworking.Track.EventStopped(ConfigManager.SelectedEvent, ConfigManager.EventPublished, ConfigManager.GetSessionLength());
                }

                // Background queues are paused and waited on before the sockets, printing and
                // keyboard hook are shut down: data capture first, then uploads, surveys and the
                // sharing queue.
                DataCaptureManager.Instance.PauseAndWait();
                if (ConfigManager.AppMode == AppModes.EventCloudServer)
                {
                    // The upload queue only runs in EventCloudServer mode, so it is only drained
                    // there.
                    EventCloudUploadHelper.Instance.PauseAndWait();
                }

                Surveys.SurveyManager.Instance.PauseAndWait();
                SocialNetworking.SharingQueue.SharingQueue.Instance.PauseAndWait();
                ReceiveBroadcast.StopRunning = true;
                ListenSocket.StopRunning = true;
                ClientSocket.CloseAllSockets();
                PrintHelper.Stop();

                ValsaVik.Classes.Hooks.WinHook.UnHook();

                // When logging out, a new copy of this executable is started so the program comes
                // back up.
                if (isLoggiongOut) Process.Start(System.Reflection.Assembly.GetExecutingAssembly().Location);

                // Ends the process right away, so the closing sequence goes no further after this.
                Environment.Exit(0);
            }
        }
        #endregion

        /// <summary>
        /// Owner-draws each tab label centred in its rectangle. The selected tab gets red text on
        /// the control background, while other tabs use the default background and their own fore
        /// colour. The font, brush and format are created on each draw and disposed at the end.
        /// </summary>
        private void mainTabControl_DrawItem(object sender, System.Windows.Forms.DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Brush brush;
            TabPage tabPage = mainTabControl.TabPages[e.Index];
            Rectangle tabRect = mainTabControl.GetTabRect(e.Index);
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                brush = new SolidBrush(Color.Red);
                g.FillRectangle(SystemBrushes.Control, e.Bounds);
            }
            else
            {
                brush = new SolidBrush(e.ForeColor);
                e.DrawBackground();
            }

            Font tabFont = new Font("Arial", 12.0F, FontStyle.Bold, GraphicsUnit.Pixel);
            StringFormat stringFlags = new StringFormat();
            stringFlags.Alignment = StringAlignment.Center;
            stringFlags.LineAlignment = StringAlignment.Center;

            g.DrawString(tabPage.Text, tabFont, brush, tabRect, stringFlags);

            stringFlags.Dispose();
            tabFont.Dispose();
            brush.Dispose();

        }

        /// <summary>
        /// Ctrl held with both L and U down opens the serial dialog. KeyDown reports only one key, so
        /// the letters held are tracked through KeyDown and KeyUp (KeyPreview is on). Controls refresh
        /// only when the serial enables a feature.
        /// </summary>
        private void MainInterface_KeyDown(object sender, KeyEventArgs e)
        {
            // The HashSet keeps the held keys, so auto-repeated KeyDown events for a held key add
            // nothing new.
            keysHeld.Add(e.KeyCode);
            if (e.Control && LicenceKeysDown())
            {
                e.Handled = true;
                // The keys are let go while the dialog has the focus.
                keysHeld.Clear();
                SerialDialog dialog = new SerialDialog();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    if (ConfigManager.EnableFeature(dialog.Serial))
                    {
                        // After a successful serial, controls are rebuilt as on the first show so
                        // newly enabled features appear.
                        RefreshControls(true, false);
                    }
                }
            }
        }

        private void MainInterface_KeyUp(object sender, KeyEventArgs e)
        {
            // Releasing a key drops it from the held set, so the dialog opens only while L and U
            // are both still down.
            keysHeld.Remove(e.KeyCode);
        }

        private readonly HashSet<Keys> keysHeld = new HashSet<Keys>();

        /// <summary>
        /// L and U held (with Ctrl): the licence dialog's keys.
        /// </summary>
        private bool LicenceKeysDown()
        {
            return keysHeld.Contains(Keys.L) && keysHeld.Contains(Keys.U);
        }



    }
}
