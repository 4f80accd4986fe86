using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ValsaVik.Classes;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Surveys;

namespace ValsaVik
{
    /// <summary>
    /// Members of the main window that the other MainInterface files read: its state flags, the
    /// names shown in the service combo boxes and the helpers that fill the tabs.
    /// </summary>
    public partial class MainInterface
    {
        #region Constants

        internal const string MMS_TWILIO = "Twilio";
        internal const string EMAIL_SENDGRID = "Sendgrid";
        internal const string EMAIL_SMTP = "SMTP";

        /// <summary>
        /// Upload speed, in kilobytes per second, below which the sharing queue tab warns.
        /// </summary>
        private const double RecommendedUploadSpeed = 100d;

        #endregion

        #region Fields

        private bool isMinimizedToTray;
        private bool isExiting;

        #endregion

        #region Properties

        /// <summary>
        /// The window that is open; EventCloudHelper and ClientSocket reach it through here.
        /// </summary>
        public static MainInterface Instance { get; private set; }

        /// <summary>
        /// The licence service address, from the settings.
        /// </summary>
        internal static string LicServiceUrl
        {
            get { return Properties.Settings.Default.LicenseServiceUrl; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The singletons outlive the window: their events are let go here, so none of them calls
        /// into a closed window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                FacebookPageManager.Instance.PagesLoaded -= FacebookPageManager_PagesLoaded;
                FacebookPageManager.Instance.PagesNotLoaded -= FacebookPageManager_PagesNotLoaded;
                DataCaptureManager.Instance.PendingJobsChanged -= Instance_PendingJobsChanged;
                DataCaptureManager.Instance.TotalProcessedJobsChanged -= Instance_TotalProcessedJobsChanged;
                VideoCreator.Instance.ImageAdded -= VideoCreator_ImageAdded;
                VideoCreator.Instance.NewJob -= VideoCreator_NewJob;
                VideoCreator.Instance.PendingJobsChanged -= VideoCreator_PendingJobsChanged;
                VideoCreator.Instance.TotalProcessedJobsChanged -= VideoCreator_TotalProcessedJobsChanged;
                CommandFileWatcher.Instance.CurrentLineChanged -= Instance_CurrentLineChanged;
                MosaicProcessor.Instance.ResultUpdated -= Instance_ResultUpdated;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Adds the row control for one image source to the sources panel of the current mode.
        /// </summary>
        private void AddImageSource(IImageSourceSettings settings)
        {
            ImageSourceControl control = null;
            if (settings is FolderImageSourceSettings)
                control = new FolderImageSourceControl((FolderImageSourceSettings)settings);
            else if (settings is InstagramImageSourceSettings)
                control = new InstagramImageSourceControl((InstagramImageSourceSettings)settings);
            else if (settings is TwitterImageSourceSettings)
                control = new TwitterImageSourceControl((TwitterImageSourceSettings)settings);
            else if (settings is VirtualBoothImageSourceSettings)
                control = new VirtualBoothImageSourceControl((VirtualBoothImageSourceSettings)settings);

            if (control == null || ActualImageSourcesPanel == null)
                return;

            control.SelectionChanged += imageSourceControl_SelectionChanged;
            ActualImageSourcesPanel.Controls.Add(control);
            RefreshAnimationsSources();

            // An enabled source makes a stopped event startable (removing the last one disables Start).
            if (settings.Enabled && !ConfigManager.EventStatus.IsStarted)
            {
                buttonStart.Enabled = true;
                buttonStartEC.Enabled = EventCloudHelper.IsLoggedIn || EventCloudHelper.CacheMode;
            }
        }

        /// <summary>
        /// Creates the running source for one source's settings; a kind that has no running
        /// source here gives null.
        /// </summary>
        private IImageSource CreateImageSource(IImageSourceSettings settings)
        {
            if (settings is FolderImageSourceSettings)
            {
                string id = settings.ID;
                return new FolderImageSource((FolderImageSourceSettings)settings, path => SourceImageProcessed(id, path));
            }
            if (settings is TwitterImageSourceSettings)
                return new TwitterImageSource((TwitterImageSourceSettings)settings);
            return null;
        }

        /// <summary>
        /// Makes sure the Windows firewall lets the kiosks reach the server ports: a missing rule
        /// for a port is added. Where there is no Windows firewall nothing is done; a refused
        /// change is logged and the user is told.
        /// </summary>
        private void FirewallCheck()
        {
            try
            {
                var policy = (NetFwTypeLib.INetFwPolicy2)ComObjects.Create("HNetCfg.FwPolicy2");
                if (policy == null)
                    return;

                var settings = Properties.Settings.Default;
                var ports = new[] { settings.RestApiPort, settings.SocketPort, settings.EventSocketPort, settings.ServicePort };
                var open = policy.Rules.Cast<NetFwTypeLib.INetFwRule>().Where(r => r.Enabled).Select(r => r.LocalPorts).ToList();
                foreach (int port in ports.Where(p => !open.Contains(p.ToString())))
                {
                    var rule = (NetFwTypeLib.INetFwRule)ComObjects.Create("HNetCfg.FWRule");
                    rule.Name = ApplicationAttributes.AssemblyProduct + " " + port;
                    rule.Protocol = 6; // TCP
                    rule.LocalPorts = port.ToString();
                    rule.Enabled = true;
                    policy.Rules.Add(rule);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Firewall check has failed.");
                ShowMessage("The firewall could not be set to allow " + ApplicationAttributes.AssemblyProduct + ". Kiosks may not be able to connect.");
            }
        }

        /// <summary>
        /// Sends a block of data to the licence service's speed test on a pool thread and shows
        /// the warning on the sharing queue tab when the upload is slower than recommended.
        /// </summary>
        private void MeasureUploadSpeed()
        {
            ThreadPool.QueueUserWorkItem(p =>
            {
                try
                {
                    var data = new string('x', 256 * 1024);
                    var binding = new System.ServiceModel.BasicHttpBinding { MaxReceivedMessageSize = 1024 * 1024 };
                    var client = new LicenseService.LicenseServiceClassSoapClient(binding, new System.ServiceModel.EndpointAddress(LicServiceUrl));
                    var watch = Stopwatch.StartNew();
                    client.SpeedTest(data);
                    watch.Stop();

                    double speed = (data.Length / 1024d) / Math.Max(watch.Elapsed.TotalSeconds, 0.001);
                    Logger.Info("Upload speed: {0:0} KB/s", speed);
                    BeginInvoke(new MethodInvoker(() => ShowUploadSpeed(string.Format("Your upload speed of {0:0} KB/s is below the recommended speeds.", speed), speed < RecommendedUploadSpeed)));
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Measuring upload speed has failed.");
                    if (IsHandleCreated && !IsDisposed)
                        BeginInvoke(new MethodInvoker(() => ShowUploadSpeed("Your upload speed could not be measured.", true)));
                }
            });
        }

        /// <summary>
        /// The warning ends with its link, "Test Again".
        /// </summary>
        private void ShowUploadSpeed(string result, bool warn)
        {
            const string testAgain = "Test Again";
            lblSharingQueueStatus.Text = result + " Your uploads may be slow or may not process at all. " + testAgain;
            lblSharingQueueStatus.LinkArea = new LinkArea(lblSharingQueueStatus.Text.Length - testAgain.Length, testAgain.Length);
            lblSharingQueueStatus.Visible = warn;
        }

        /// <summary>
        /// Pushes the event and the sharing settings kept by ConfigManager into the sharing queue,
        /// which reads only its own properties when it builds jobs, and tells the kiosks that the
        /// settings have changed.
        /// </summary>
        private void SyncSharingQueueSettings()
        {
            ConfigManager.EventStatus.LastSettingsChange = DateTime.UtcNow;
            Service.ServiceManager.DeviceService?.InvokeSettingsUpdated();
            var queue = SharingQueue.Instance;
            queue.Mode = ConfigManager.AppMode == AppModes.EventCloudServer ? Modes.EventCloudServer : Modes.DeviceServer;
            queue.EventName = ConfigManager.EventName;
            queue.EventID = ConfigManager.SelectedEvent;
            queue.EventStart = ConfigManager.EventStart;
            queue.EventDate = ConfigManager.EventDate;
            queue.EventPublished = ConfigManager.EventPublished;

            // Event Cloud mode has no Device Settings tab with the switch: its shares are tracked, as
            // the kiosk socket tracks them in both modes.
            queue.EnableDataCapture = ConfigManager.AppMode == AppModes.EventCloudServer || ConfigManager.dataCaptureSettingsManager.dataCapturingEnabled;
            queue.ForceUserPrivacy = ConfigManager.dataCaptureSettingsManager.ForceUserPrivacy;
            queue.NoCloudStorage = ConfigManager.dataCaptureSettingsManager.NoCloudStorage;
            queue.LocalDataCapture = ConfigManager.dataCaptureSettingsManager.LocalDataCapture;
            queue.DisclaimerEnabled = ConfigManager.DisclaimerEnabled;

            queue.FacebookAlbum = ConfigManager.facebookUserManager.albumName;
            queue.FacebookLikeWebpage = ConfigManager.facebookUserManager.pageURL;
            queue.FacebookEnableLikeGate = ConfigManager.facebookUserManager.likePage;
            queue.FacebookMicrositeUpload = ConfigManager.facebookUserManager.micrositeUpload;

            queue.TwitterConsumerKey = ConfigManager.twitterManager.consumerKey;
            queue.TwitterConsumerSecret = ConfigManager.twitterManager.secret;

            queue.LinkedInApiKey = ConfigManager.LinkedInSettings.ApiKey;
            queue.LinkedInSecretKey = ConfigManager.LinkedInSettings.SecretKey;
            queue.FishApiURL = Properties.Settings.Default.FishApiUrl;
            queue.FishAuthID = Properties.Settings.Default.FishAuthID;
            queue.FishClientID = Properties.Settings.Default.FishClientID;

            queue.EmailService = ConfigManager.emailManager.EmailService == EmailManager.EmailServices.Sendgrid ? EmailServices.Sendgrid : EmailServices.SMTP;
            queue.SendgridApiKey = ConfigManager.emailManager.SendgridApiKey;
            queue.SendgridFromEmail = ConfigManager.emailManager.SendgridFromEmail;
            queue.SendgridFromName = ConfigManager.emailManager.SendgridFromName;
            queue.SendgridSubject = ConfigManager.emailManager.SendgridSubject;
            queue.SendgridBCC = ConfigManager.emailManager.SendgridBCC;
            queue.SMTPServer = ConfigManager.emailManager.SMTPServer;
            queue.SMTPPort = ConfigManager.emailManager.SMTPPort;
            queue.SMTPSSL = ConfigManager.emailManager.SMTPSSL;
            queue.SMTPUsername = ConfigManager.emailManager.SMTPUsername;
            queue.SMTPPassword = ConfigManager.emailManager.SMTPPassword;
            queue.SMTPFromEmail = ConfigManager.emailManager.SMTPFromEmail;
            queue.SMTPFromName = ConfigManager.emailManager.SMTPFromName;
            queue.SMTPSubject = ConfigManager.emailManager.SMTPSubject;
            queue.SMTPBCC = ConfigManager.emailManager.SMTPBCC;
            queue.EmailText = ConfigManager.AppMode == AppModes.EventCloudServer ? ConfigManager.EventEmailText : ConfigManager.emailManager.EmailService == EmailManager.EmailServices.Sendgrid ? ConfigManager.emailManager.SendgridBody : ConfigManager.emailManager.SMTPBody;

            queue.TwilioCustomAccount = ConfigManager.TwilioManager.TwilioEnabled;
            queue.TwilioAccountSid = ConfigManager.TwilioManager.AccountSid;
            queue.TwilioToken = ConfigManager.TwilioManager.AuthToken;
            queue.TwilioFromNumber = ConfigManager.TwilioManager.FromNumber;
            queue.TwilioMessage = ConfigManager.TwilioManager.Message;

            queue.Survey = SurveyManager.Instance.GetActiveSurveyAsJObject().ToString();
        }

        /// <summary>
        /// Saves the settings and hands the sharing ones on to the queue.
        /// </summary>
        private void SaveSettings()
        {
            ConfigManager.SaveToRegistry();
            if (ConfigManager.AppMode == AppModes.DeviceServer)
                SyncSharingQueueSettings();
        }

        /// <summary>
        /// Lists the image sources in the animation and mosaic source lists, keeping the stored
        /// choices.
        /// </summary>
        private void RefreshAnimationsSources()
        {
            bool refreshing = isRefreshing;
            isRefreshing = true;
            try
            {
                string selected = RegistryHelper.GetFromRegistry("AnimationSource", string.Empty);
                cmbAnimationSources.Items.Clear();
                cmbAnimationSources.Items.Add(new SourceItem(string.Empty, "All sources"));
                cmbAnimationSources.SelectedIndex = 0;

                var mosaicSources = MosaicSourceIds();
                clbMosaicSources.Items.Clear();

                foreach (var settings in ConfigManager.ImageSourceSettings)
                {
                    var item = new SourceItem(settings.ID, DescribeSource(settings));
                    cmbAnimationSources.Items.Add(item);
                    if (settings.ID == selected)
                        cmbAnimationSources.SelectedItem = item;
                    clbMosaicSources.Items.Add(item, mosaicSources.Contains(settings.ID));
                }
            }
            finally
            {
                isRefreshing = refreshing;
            }
        }

        /// <summary>
        /// Lists the sources an overlay can be applied to, ticking the folder sources that apply
        /// it.
        /// </summary>
        private void RefreshRefreshOverlayTargets()
        {
            bool refreshing = isRefreshing;
            isRefreshing = true;
            try
            {
                clbOverlayTarget.Items.Clear();
                foreach (var settings in ConfigManager.ImageSourceSettings.OfType<FolderImageSourceSettings>())
                {
                    clbOverlayTarget.Items.Add(new SourceItem(settings.ID, DescribeSource(settings)), settings.ApplyOverlay);
                }
            }
            finally
            {
                isRefreshing = refreshing;
            }
        }

        /// <summary>
        /// Loads the microsite events of the configured account into the events combo box.
        /// </summary>
        private void RefreshMicrositeEvents()
        {
            bool refreshing = isRefreshing;
            isRefreshing = true;
            try
            {
                comboBoxMicrositesEvent.Items.Clear();
                if (!ConfigManager.CyriVikImageHosting.Enabled || string.IsNullOrEmpty(ConfigManager.CyriVikImageHosting.User))
                    return;

                var client = new RestSharp.RestClient(Properties.Settings.Default.MicrositesUrl);
                var request = new RestSharp.RestRequest("events", RestSharp.Method.GET);
                request.AddParameter("user", ConfigManager.CyriVikImageHosting.User);
                request.AddParameter("password", ConfigManager.CyriVikImageHosting.Password);
                var response = client.Execute(request);
                if (!response.IsSuccessful)
                    throw new InvalidOperationException("Loading microsite events has failed: " + response.StatusCode + " " + response.ErrorMessage);

                // The event's DataMember names (eventcode, eventtitle, eventdate) are the reply's.
                var events = Newtonsoft.Json.JsonConvert.DeserializeObject<List<CyriVikImageHostingEvent>>(response.Content);

                string selected = RegistryHelper.GetFromRegistry("MicrositesEvent", string.Empty);
                foreach (var ev in events)
                {
                    comboBoxMicrositesEvent.Items.Add(ev);
                    if (ev.ID == selected)
                        comboBoxMicrositesEvent.SelectedItem = ev;
                }
            }
            finally
            {
                isRefreshing = refreshing;
            }
        }

        /// <summary>
        /// Shows a survey's questions and mandatory flag; null empties the question list.
        /// </summary>
        private void ShowSurvey(Survey survey)
        {
            bool refreshing = isRefreshing;
            isRefreshing = true;
            try
            {
                _selectedSurvey = survey;
                lstQuestions.Items.Clear();
                chkMandatory.Checked = survey != null && survey.Mandatory;
                pnlQuestions.Enabled = btnAddQuestion.Enabled = survey != null;
                chkMandatory.Enabled = survey != null;
                btnEditSurvey.Enabled = survey != null;
                btnRemoveSurvey.Enabled = survey != null;
                btnEditQuestion.Enabled = false;
                btnRemoveQuestion.Enabled = false;

                if (survey != null)
                {
                    foreach (var question in survey.Questions)
                        lstQuestions.Items.Add(question);
                }
            }
            finally
            {
                isRefreshing = refreshing;
            }
        }

        /// <summary>
        /// Locks the mosaic size fields once a mosaic has started, so the grid cannot change under
        /// the placed tiles.
        /// </summary>
        private void LockMosaicControls()
        {
            SetMosaicControlsEnabled(false);
        }

        private void UnlockMosaicControls()
        {
            SetMosaicControlsEnabled(true);
        }

        private void SetMosaicControlsEnabled(bool enabled)
        {
            nudMosaicCellHeight.Enabled = enabled;
            nudMosaicCellWidth.Enabled = enabled;
            nudMosaicTotalHeight.Enabled = enabled;
            nudMosaicTotalWidth.Enabled = enabled;
            chkMosaicMaintainAspectRatio.Enabled = enabled;
            txtMosaicMasterImage.Enabled = enabled;
            btnMosaicMasterImage.Enabled = enabled;
            comboBoxMosaicPaperSize.Enabled = enabled;
        }

        /// <summary>
        /// Shows the grid the mosaic settings give and the current result picture.
        /// </summary>
        private void UpdateMosaicResult()
        {
            int rows = MosaicRows;
            int columns = MosaicColumns;
            lblMosaicRows.Text = "Rows: " + rows;
            lblMosaicColumns.Text = "Columns: " + columns;
            lblMosaicCells.Text = "Cells: " + (rows * columns);

            var old = renderingStatusBitmap;
            renderingStatusBitmap = MosaicProcessor.Instance.GetResultImage();
            picMosaicStatus.Image = renderingStatusBitmap;
            if (renderingStatusBitmap != null)
                picMosaicStatus.Size = renderingStatusBitmap.Size;
            if (old != null && !ReferenceEquals(old, renderingStatusBitmap))
                old.Dispose();
            picMosaicStatus.Invalidate();
        }

        private int MosaicRows
        {
            get { return MosaicProcessor.Instance.CellHeight > 0 ? (int)(MosaicProcessor.Instance.TotalHeight / MosaicProcessor.Instance.CellHeight) : 0; }
        }

        private int MosaicColumns
        {
            get { return MosaicProcessor.Instance.CellWidth > 0 ? (int)(MosaicProcessor.Instance.TotalWidth / MosaicProcessor.Instance.CellWidth) : 0; }
        }

        /// <summary>
        /// Lists the installed printers in the mosaic printer combo box.
        /// </summary>
        private void RefreshMosaicPrinters()
        {
            bool refreshing = mosaicControlsRefreshing;
            mosaicControlsRefreshing = true;
            try
            {
                comboBoxMosaicPrinter.Items.Clear();
                foreach (string printer in System.Drawing.Printing.PrinterSettings.InstalledPrinters)
                    comboBoxMosaicPrinter.Items.Add(printer);
                if (!string.IsNullOrEmpty(MosaicProcessor.Instance.Printer) && comboBoxMosaicPrinter.Items.Contains(MosaicProcessor.Instance.Printer))
                    comboBoxMosaicPrinter.SelectedItem = MosaicProcessor.Instance.Printer;
            }
            finally
            {
                mosaicControlsRefreshing = refreshing;
            }
        }

        /// <summary>
        /// Lists the paper sizes of the chosen mosaic printer.
        /// </summary>
        private void RefreshMosaicPaperSize()
        {
            bool refreshing = mosaicControlsRefreshing;
            mosaicControlsRefreshing = true;
            try
            {
                comboBoxMosaicPaperSize.Items.Clear();
                if (string.IsNullOrEmpty(MosaicProcessor.Instance.Printer))
                    return;

                var printerSettings = new System.Drawing.Printing.PrinterSettings { PrinterName = MosaicProcessor.Instance.Printer };
                if (!printerSettings.IsValid)
                    return;

                foreach (PaperSize size in printerSettings.PaperSizes)
                {
                    comboBoxMosaicPaperSize.Items.Add(size.PaperName);
                    if (size.PaperName == MosaicProcessor.Instance.PaperSize)
                        comboBoxMosaicPaperSize.SelectedItem = size.PaperName;
                }
            }
            finally
            {
                mosaicControlsRefreshing = refreshing;
            }
        }

        private List<string> MosaicSourceIds()
        {
            var value = RegistryHelper.GetFromRegistry("MosaicSources", string.Empty);
            return value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        private static string DescribeSource(IImageSourceSettings settings)
        {
            if (settings is FolderImageSourceSettings)
                return "Folder: " + ((FolderImageSourceSettings)settings).Path;
            if (settings is TwitterImageSourceSettings)
                return "Twitter: " + ((TwitterImageSourceSettings)settings).Hashtag;
            if (settings is InstagramImageSourceSettings)
                return "Instagram: " + ((InstagramImageSourceSettings)settings).Hashtag;
            return settings.GetType().Name.Replace("ImageSourceSettings", string.Empty);
        }

        #endregion

        #region Nested types

        /// <summary>
        /// An image source as shown in the source lists: its ID with a readable name.
        /// </summary>
        private class SourceItem
        {
            public SourceItem(string id, string name)
            {
                ID = id;
                Name = name;
            }

            public string ID { get; private set; }

            public string Name { get; private set; }

            public override string ToString()
            {
                return Name;
            }
        }

        #endregion
    }
}
