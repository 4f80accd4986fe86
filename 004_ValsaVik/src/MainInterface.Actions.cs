/*
 * Handlers for the main window's buttons, timers, lists and background events. Start builds and
 * validates every enabled source before it changes any state, then starts the processors and
 * servers, and the sources last. Stop stops the sources first, then the processors and servers,
 * and restores the buttons. Callbacks from other threads reach the controls through Invoke or
 * BeginInvoke. Flags such as isRefreshing and mosaicControlsRefreshing keep change handlers from
 * writing back while the code fills controls itself. Barcode scans and the photos after them are
 * collected under one lock and handed to the sharing queue as one batch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using LogicNP.CryptoLicensing;
using ValsaVik.Classes;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;
using ValsaVik.RestApi;
using ValsaVik.Service;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.Fish;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Surveys;

namespace ValsaVik
{
    /// <summary>
    /// Handlers of the window's buttons, links, lists and timers: each does its tab's work through
    /// the classes the window already uses.
    /// </summary>
    public partial class MainInterface
    {
        #region Fields

        /// <summary>
        /// Set once the device service has started. StopServers leaves that service running, so
        /// StartServers starts it only once per run of the program.
        /// </summary>
        private bool deviceServiceStarted = false;
        /// <summary>
        /// Guards fishGuests and fishFiles. AddBarcode and SourceImageProcessed fill them, and
        /// SendFishFiles and the cancel button empty them.
        /// </summary>
        private readonly object fishSyncRoot = new object();
        /// <summary>
        /// Guests whose badge has been scanned and who wait for their photos, with one entry per
        /// ID.
        /// </summary>
        private readonly List<Guest> fishGuests = new List<Guest>();
        /// <summary>
        /// Paths of the photos collected while at least one guest waits. Photos taken while no
        /// guest waits are not kept.
        /// </summary>
        private readonly List<string> fishFiles = new List<string>();
        /// <summary>
        /// The open scanner port, or null. It is closed before another port is opened, so at most
        /// one scanner port is open.
        /// </summary>
        private SerialPort barcodeScannerPort = null;

        #endregion

        #region Start and stop

        /// <summary>
        /// Starts the event: checks and starts every enabled image source, the image and
        /// animation processing and the servers the kiosks use. In EventCloudServer mode the
        /// selected event's settings are taken in first.
        /// </summary>
        private void buttonStart_Click(object sender, EventArgs e)
        {
            // A call from another thread is run again on the UI thread, because the handler
            // changes controls.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => buttonStart_Click(sender, e)));
                return;
            }

            // A second Start while the event runs does nothing.
            if (ConfigManager.EventStatus.IsStarted)
                return;

            // In EventCloudServer mode the event and its settings come from the combo box. Other
            // modes need only a typed event name.
            if (ConfigManager.AppMode == AppModes.EventCloudServer)
            {
                var selectedEvent = comboBoxEventName.SelectedItem as EventSettings;
                if (selectedEvent == null)
                {
                    ShowMessage("Please select an event.");
                    return;
                }

                ConfigManager.ApplyEventSettings(selectedEvent);
            }
            else if (string.IsNullOrWhiteSpace(ConfigManager.EventName))
            {
                ShowMessage("Please enter an event name.");
                return;
            }

            // Every enabled source is built and validated before anything is reset or started, so
            // one invalid source cancels the start while nothing runs yet. Settings for which
            // CreateImageSource gives null are skipped without a message.
            var sources = new List<IImageSource>();
            foreach (var settings in ConfigManager.ImageSourceSettings.Where(s => s.Enabled))
            {
                var source = CreateImageSource(settings);
                if (source == null)
                    continue;

                if (!source.ValidateConfig())
                {
                    ShowStatus(source.Name + ": the settings are not valid.");
                    return;
                }
                sources.Add(source);
            }

            // No source is left, for example when every enabled setting gave null.
            if (sources.Count == 0)
            {
                ShowMessage("There is no enabled image source to start.");
                return;
            }

            // Both Start buttons are disabled before the slow work begins, so a second click
            // cannot start again.
            buttonStart.Enabled = false;
            buttonStartEC.Enabled = false;
            ShowStatus("Starting...");

            ImageHelper.CheckDirectory("c:\\cyrivik social");
            // In DeviceServer mode the event is dated today. Other modes keep the event's stored
            // date.
            ConfigManager.EventStart = DateTime.Now;
            if (ConfigManager.AppMode == AppModes.DeviceServer)
                ConfigManager.EventDate = DateTime.Today;
            // The status gets a new ID and start time and is saved before any processor or source
            // runs. Whatever they record afterwards belongs to this run.
            ConfigManager.EventStatus.ClearFiles();
            ConfigManager.EventStatus.ID = Guid.NewGuid();
            ConfigManager.EventStatus.StartTime = DateTime.UtcNow;
            ConfigManager.SaveToRegistry();
            SyncSharingQueueSettings();

            // The processors and servers start before the first source, so they already run when
            // images arrive. The animation creator starts only when animations are enabled. The
            // command file watcher starts only when it is enabled and a file is set.
            ImageProcessor.Instance.Start();
            VideoProcessor.Instance.Start();
            if (ConfigManager.AnimationCreate)
                VideoCreator.Instance.Start();

            StartServers();
            if (ConfigManager.CommandFileEnabled && !string.IsNullOrEmpty(ConfigManager.CommandFile))
                CommandFileWatcher.Instance.Start(ConfigManager.CommandFile);

            // startInterrupped is cleared before the sources start, and Stop sets it while it
            // stops them.
            startInterrupped = false;
            imageSources.Clear();
            foreach (var source in sources)
            {
                // The Stopped handler is attached before Start, so a source that stops at once is
                // still seen. imageSources ends up holding exactly the started sources.
                source.Stopped += imageSource_Stopped;
                imageSources.Add(source);
                source.Start();
            }

            // IsStarted turns true only after every source has been started. The device service
            // and tracking are told after that.
            ConfigManager.EventStatus.IsStarted = true;
            ServiceManager.DeviceService?.InvokeServiceStarted();
            Track.EventStarted(ConfigManager.SelectedEvent, ConfigManager.EventPublished);

            buttonStop.Enabled = true;
            buttonStopEC.Enabled = true;
            // Stop stands where Start stood.
            buttonStart.Visible = buttonStartEC.Visible = false;
            buttonStop.Visible = buttonStopEC.Visible = true;
            // While the event runs, the event choice, the event name and the list update are
            // locked.
            comboBoxEventName.Enabled = false;
            textBoxEventName.Enabled = false;
            buttonUpdate.Enabled = false;
            ShowStatus("Event started: " + ConfigManager.EventName);
        }

        /// <summary>
        /// Stops the event's sources, processing and servers; a source that stops on its own
        /// comes here through imageSource_Stopped.
        /// </summary>
        private void buttonStop_Click(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => buttonStop_Click(sender, e)));
                return;
            }

            // Stopping while no event runs does nothing.
            if (!ConfigManager.EventStatus.IsStarted)
                return;

            startInterrupped = true;
            ShowStatus("Stopping...");
            foreach (var source in imageSources)
            {
                // The handler is detached before each Stop, so these deliberate stops do not come
                // back through imageSource_Stopped.
                source.Stopped -= imageSource_Stopped;
                source.Stop();
            }
            imageSources.Clear();

            // All processors are stopped, including the animation creator when it was never
            // started.
            ImageProcessor.Instance.Stop();
            VideoProcessor.Instance.Stop();
            VideoCreator.Instance.Stop();
            CommandFileWatcher.Instance.Stop();
            StopServers();

            // The session length is reported while IsStarted is still true. The cleared state is
            // then saved.
            Track.EventStopped(ConfigManager.SelectedEvent, ConfigManager.EventPublished, ConfigManager.GetSessionLength());
            ConfigManager.EventStatus.IsStarted = false;
            ServiceManager.DeviceService?.InvokeServiceStopped();
            ConfigManager.SaveToRegistry();

            buttonStop.Enabled = false;
            buttonStopEC.Enabled = false;
            buttonStop.Visible = buttonStopEC.Visible = false;
            buttonStart.Visible = buttonStartEC.Visible = true;
            // Start is offered again only if some source is enabled. The Event Cloud Start button
            // also needs a login or cache mode.
            buttonStart.Enabled = ConfigManager.ImageSourceSettings.Any(p => p.Enabled);
            buttonStartEC.Enabled = buttonStart.Enabled && (EventCloudHelper.IsLoggedIn || EventCloudHelper.CacheMode);
            comboBoxEventName.Enabled = true;
            textBoxEventName.Enabled = true;
            buttonUpdate.Enabled = true;
            startInterrupped = false;
            ShowStatus("Event stopped.");
        }

        /// <summary>
        /// Starts the kiosk servers: the socket listeners, the broadcast answer, the REST server
        /// and the WCF device service. One that cannot start is logged; the others still start.
        /// </summary>
        private void StartServers()
        {
            var settings = Properties.Settings.Default;
            // The same parsed address serves the socket listeners and the broadcast answer.
            var address = System.Net.IPAddress.Parse(settings.ListenAddress);
            // Nancy turns the host "localhost" into a listener on every address.
            var restHost = address.Equals(System.Net.IPAddress.Any) ? "localhost" : settings.ListenAddress;
            TryStart("REST server", () => RestApiServer.Instance.Start(settings.RestApiPort, restHost));
            TryStart("socket listener", () => ListenSocket.Start(settings.SocketPort, address));
            TryStart("event socket listener", () => ListenSocket.StartEvents(settings.EventSocketPort, address));
            TryStart("broadcast answer", () => ReceiveBroadcast.Start(address));
            // The flag is set inside the action after StartDeviceService returns. A failed start
            // leaves it false, so the next event tries again.
            if (!deviceServiceStarted)
                TryStart("device service", () => { ServiceManager.StartDeviceService(); deviceServiceStarted = true; });
        }

        private void StopServers()
        {
            // The listener loops are told to end through their StopRunning flags, open client
            // sockets are closed and the REST server is stopped. The device service keeps running.
            ReceiveBroadcast.StopRunning = true;
            ListenSocket.StopRunning = true;
            ClientSocket.CloseAllSockets();
            RestApiServer.Instance.Stop();
        }

        private void TryStart(string name, Action start)
        {
            try
            {
                // An exception from any server's start is logged under its name and shown in the
                // status bar, and is not rethrown.
                start();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Starting the {0} has failed.", name);
                ShowStatus("Starting the " + name + " has failed: " + ex.Message);
            }
        }

        private void btnStartPcMode_Click(object sender, EventArgs e)
        {
            // The kiosk program is looked for in the folder of the running assembly, under the
            // file name from the PCKioskExecutable setting.
            string kiosk = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), Properties.Settings.Default.PCKioskExecutable);
            if (!File.Exists(kiosk))
            {
                ShowMessage("The PC kiosk program was not found: " + kiosk);
                return;
            }
            Process.Start(kiosk);
        }

        #endregion

        #region Event Cloud

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            // A click while the list is being updated is ignored.
            if (!updatingEventList)
                updateEventList(true);
        }

        private void comboBoxEventName_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedEvent = comboBoxEventName.SelectedItem as EventSettings;
            // While an event runs, choosing another event changes nothing.
            if (selectedEvent == null || ConfigManager.EventStatus.IsStarted)
                return;

            // The chosen event's settings become current and are saved at once. Its survey is
            // loaded and the source rows are rebuilt from its image sources.
            ConfigManager.ApplyEventSettings(selectedEvent);
            ConfigManager.SaveToRegistry();
            SurveyManager.Instance.LoadSurvey(selectedEvent);
            pnlSourcesEC.Controls.Clear();
            foreach (var source in ConfigManager.ImageSourceSettings)
                AddImageSource(source);
            RefreshOverlayStatus();
        }

        /// <summary>
        /// Every minute: the applied overlay and, while no event runs, the event list.
        /// </summary>
        private void tmrECTimer_Tick(object sender, EventArgs e)
        {
            RefreshOverlayStatus();
            if (!ConfigManager.EventStatus.IsStarted && !updatingEventList && EventCloudHelper.IsLoggedIn)
                updateEventList(false);
        }

        /// <summary>
        /// Every second: the address kiosks connect to.
        /// </summary>
        private void tmrGeneralTimer_Tick(object sender, EventArgs e)
        {
            // Shows the first IPv4 address of this host, and leaves the label empty when there is
            // none.
            var address = Dns.GetHostAddresses(Dns.GetHostName()).FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork);
            tssIpAddress.Text = address == null ? string.Empty : "IP: " + address;
        }

        private void EventCloudHelper_EventPublished(string eventId)
        {
            // Invoke runs the update on the UI thread and waits for it. Only the selected event
            // changes EventPublished and the sharing queue settings. The list entry is found by
            // comparing the ID text.
            Invoke(new MethodInvoker(() =>
            {
                if (eventId == ConfigManager.SelectedEvent)
                {
                    ConfigManager.EventPublished = true;
                    SyncSharingQueueSettings();
                }

                var published = EventCloudHelper.Events.FirstOrDefault(ev => ev.Id.ToString() == eventId);
                if (published != null)
                    published.Published = true;
                labelECStatus.Text = "Event published.";
            }));
        }

        #endregion

        #region Queues

        private void btnSharingQueueStart_Click(object sender, EventArgs e)
        {
            // The Start and Pause buttons are enabled in turn, so only the action that fits the
            // queue's state is offered.
            SharingQueue.Instance.Start();
            btnSharingQueueStart.Enabled = false;
            btnSharingQueuePause.Enabled = true;
        }

        private void btnSharingQueuePause_Click(object sender, EventArgs e)
        {
            // The buttons change only after PauseAndWait returns.
            SharingQueue.Instance.PauseAndWait();
            btnSharingQueueStart.Enabled = true;
            btnSharingQueuePause.Enabled = false;
        }

        private void btnSharingQueueRetryFailed_Click(object sender, EventArgs e)
        {
            SharingQueue.Instance.ResetFailed();
        }

        private void btnSharingQueueClear_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you really want to remove every job from the sharing queue?", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Jobs being processed finish; the queue itself keeps running.
            SharingQueue.Instance.Clear();
        }

        /// <summary>
        /// The link is the label's "Test Again": it measures the upload speed once more.
        /// </summary>
        private void lblSharingQueueStatus_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            MeasureUploadSpeed();
        }

        private void btnUploadQueueStart_Click(object sender, EventArgs e)
        {
            EventCloudUploadHelper.Instance.Start();
            DataCaptureManager.Instance.Start();
            btnUploadQueueStart.Enabled = false;
            btnUploadQueuePause.Enabled = true;
        }

        private void btnUploadQueuePause_Click(object sender, EventArgs e)
        {
            EventCloudUploadHelper.Instance.PauseAndWait();
            btnUploadQueueStart.Enabled = true;
            btnUploadQueuePause.Enabled = false;
        }

        private void btnUploadQueueRetryFailed_Click(object sender, EventArgs e)
        {
            EventCloudUploadHelper.Instance.ResetFailed();
        }

        private void btnUploadQueueStop_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Do you really want to remove every file from the upload queue?", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Jobs being processed finish; the queue itself keeps running.
            EventCloudUploadHelper.Instance.Clear();
        }

        #endregion

        #region Image sources

        /// <summary>
        /// One source row is selected at a time; the edit, remove and overlay buttons follow it.
        /// </summary>
        private void imageSourceControl_SelectionChanged(object sender, EventArgs e)
        {
            // Selecting a row clears every other row. Each cleared row raises SelectionChanged
            // again, and those nested calls only recompute the buttons because their row is not
            // selected.
            var control = (ImageSourceControl)sender;
            if (control.Selected && ActualImageSourcesPanel != null)
            {
                foreach (var other in ActualImageSourcesPanel.Controls.OfType<ImageSourceControl>())
                {
                    if (other != control)
                        other.Selected = false;
                }
            }

            // The buttons follow the row that is still selected, or none. Only Twitter and
            // Instagram rows enable the overlay buttons. For a virtual event the Event Cloud edit
            // and remove buttons stay off.
            var selected = ActualImageSourcesPanel == null ? null : ActualImageSourcesPanel.Controls.OfType<ImageSourceControl>().FirstOrDefault(c => c.Selected);
            bool any = selected != null;
            bool layout = selected is TwitterImageSourceControl || selected is InstagramImageSourceControl;
            btnEditSource.Enabled = any;
            btnEditSourceEC.Enabled = any && !ConfigManager.IsVirtualEvent;
            btnRemoveSource.Enabled = any;
            btnRemoveSourceEC.Enabled = any && !ConfigManager.IsVirtualEvent;
            btnOverlay.Enabled = layout;
            btnOverlayEC.Enabled = layout;
        }

        private void buttonOverlayPath_Click(object sender, EventArgs e)
        {
            if (openFileDialogOverlay.ShowDialog() == DialogResult.OK)
            {
                textBoxOverlayPath.Text = openFileDialogOverlay.FileName;
                // The file becomes the landscape overlay and is saved at once.
                ConfigManager.LandOverlayPath = openFileDialogOverlay.FileName;
                SaveSettings();
            }
        }

        private void buttonPortOverlayPath_Click(object sender, EventArgs e)
        {
            if (openFileDialogOverlay.ShowDialog() == DialogResult.OK)
            {
                textboxPortOverlayPath.Text = openFileDialogOverlay.FileName;
                // The file becomes the portrait overlay and is saved at once.
                ConfigManager.PortOverlayPath = openFileDialogOverlay.FileName;
                SaveSettings();
            }
        }

        #endregion

        #region Backgrounds

        private void buttonBackgroundPath_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Image Files (*.png;*.jpg)|*.png;*.jpg" })
            {
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    txtImage.Text = dialog.FileName;
                    // The chosen file becomes the background image and is saved at once.
                    ConfigManager.ModeManager.BackgroundImage = dialog.FileName;
                    SaveSettings();
                }
            }
        }

        private void buttonSetBackgroundImage_Click(object sender, EventArgs e)
        {
            if (openFileDialogBackgroundImage.ShowDialog() == DialogResult.OK)
            {
                ConfigManager.ModeManager.IpadBackgroundImage = openFileDialogBackgroundImage.FileName;
                SaveSettings();
            }
        }

        private void buttonSetBackgroundImagePortrait_Click(object sender, EventArgs e)
        {
            if (openFileDialogBackgroundImage.ShowDialog() == DialogResult.OK)
            {
                ConfigManager.ModeManager.IpadBackgroundImagePortrait = openFileDialogBackgroundImage.FileName;
                SaveSettings();
            }
        }

        private void buttonUseDefaultBackgroundImage_Click(object sender, EventArgs e)
        {
            // Both orientations are reset together and saved.
            ConfigManager.ModeManager.IpadBackgroundImage = string.Empty;
            ConfigManager.ModeManager.IpadBackgroundImagePortrait = string.Empty;
            SaveSettings();
        }

        /// <summary>
        /// Refuses a file that is not a readable picture.
        /// </summary>
        private void openFileDialogBackgroundImage_FileOk(object sender, CancelEventArgs e)
        {
            try
            {
                // The file is opened as an image and released at once. Any exception cancels
                // FileOk, so the dialog stays open and the path is not taken.
                using (Image.FromFile(openFileDialogBackgroundImage.FileName))
                {
                }
            }
            catch (Exception)
            {
                e.Cancel = true;
                ShowMessage("The selected file is not a valid image.");
            }
        }

        #endregion

        #region Social networks and e-mail

        /// <summary>
        /// Reads one resource of the Mailchimp API with the entered key; the data centre is the
        /// part of the key after the dash.
        /// </summary>
        private Newtonsoft.Json.Linq.JObject MailchimpGet(string resource)
        {
            // The data centre is the text after the last dash. For a key "abc-us7" it is "us7",
            // which fills the MailchimpApiUrl format.
            string key = textBoxMailchimpApi.Text.Trim();
            int dash = key.LastIndexOf('-');
            if (dash < 0)
                throw new InvalidOperationException("The Mailchimp API key must end with its data centre, as in \"...-us1\".");

            var client = new RestSharp.RestClient(string.Format(Properties.Settings.Default.MailchimpApiUrl, key.Substring(dash + 1)));
            // Basic authentication with a fixed user name and the key as password.
            client.Authenticator = new RestSharp.Authenticators.HttpBasicAuthenticator("valsavik", key);
            var request = new RestSharp.RestRequest(resource, RestSharp.Method.GET);
            // Asks for up to 100 entries per resource.
            request.AddParameter("count", 100);
            var response = client.Execute(request);
            // A failed answer is thrown with its status code and body, or with the transport error
            // when there is no body. The callers catch it.
            if (!response.IsSuccessful)
                throw new InvalidOperationException(string.Format("Mailchimp answered {0}: {1}", (int)response.StatusCode, response.Content ?? response.ErrorMessage));
            return Newtonsoft.Json.Linq.JObject.Parse(response.Content);
        }

        /// <summary>
        /// Loads the lists of the Mailchimp account into the list combo box.
        /// </summary>
        private void mailchimpRefresh_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(textBoxMailchimpApi.Text))
            {
                ShowMessage("Please enter your Mailchimp API key.");
                return;
            }

            try
            {
                Cursor = Cursors.WaitCursor;
                var lists = MailchimpGet("lists")["lists"];
                string selected = RegistryHelper.GetFromRegistry("MailchimpList", string.Empty);
                // isRefreshing keeps the SelectedIndexChanged handler from saving while items are
                // added. The stored list is selected again when its ID comes up.
                isRefreshing = true;
                comboBoxMailchimpList.Items.Clear();
                foreach (var list in lists)
                {
                    string id = (string)list["id"];
                    comboBoxMailchimpList.Items.Add(new SourceItem(id, (string)list["name"]));
                    if (id == selected)
                        comboBoxMailchimpList.SelectedIndex = comboBoxMailchimpList.Items.Count - 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Loading Mailchimp lists has failed.");
                ShowMessage("Loading Mailchimp lists has failed: " + ex.Message);
            }
            finally
            {
                isRefreshing = false;
                Cursor = Cursors.Default;
            }
            // The groups are refreshed even after a failure. With no list selected they are only
            // cleared.
            RefreshMailchimpGroups();
        }

        private void comboBoxMailchimpList_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            var item = comboBoxMailchimpList.SelectedItem as SourceItem;
            // The choice is stored by ID, as an empty string when nothing is chosen.
            RegistryHelper.SaveToRegistry("MailchimpList", item == null ? string.Empty : item.ID);
            RefreshMailchimpGroups();
        }

        /// <summary>
        /// Shows the interest groups of the chosen list, ticking the stored ones.
        /// </summary>
        private void RefreshMailchimpGroups()
        {
            var item = comboBoxMailchimpList.SelectedItem as SourceItem;
            isRefreshing = true;
            try
            {
                chklMailchimpGroups.Items.Clear();
                // A return inside try still runs finally, so isRefreshing is cleared.
                if (item == null)
                    return;

                var stored = RegistryHelper.GetFromRegistry("MailchimpGroups", string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                // One request fetches the categories, then one request per category fetches its
                // interests. A group is ticked when its name is among the stored ones.
                foreach (var category in MailchimpGet("lists/" + item.ID + "/interest-categories")["categories"])
                {
                    foreach (var interest in MailchimpGet("lists/" + item.ID + "/interest-categories/" + (string)category["id"] + "/interests")["interests"])
                    {
                        string name = (string)interest["name"];
                        chklMailchimpGroups.Items.Add(name, stored.Contains(name));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. The groups added before the failure stay listed.
                Logger.Error(ex, "Loading Mailchimp groups has failed.");
            }
            finally
            {
                isRefreshing = false;
            }
        }

        private void chklMailchimpGroups_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isRefreshing) return;
            // ItemCheck fires before CheckedItems changes, so the item's new state is applied by
            // hand. Distinct drops repeated names. For example, stored "A;B" with B being unticked
            // becomes "A".
            var groups = chklMailchimpGroups.CheckedItems.Cast<object>().Select(o => o.ToString()).ToList();
            string name = chklMailchimpGroups.Items[e.Index].ToString();
            if (e.NewValue == CheckState.Checked) groups.Add(name);
            else groups.Remove(name);
            RegistryHelper.SaveToRegistry("MailchimpGroups", string.Join(";", groups.Distinct()));
        }

        private void buttonRefreshFanPages_Click(object sender, EventArgs e)
        {
            buttonRefreshFanPages.Enabled = false;
            // The button stays disabled until PagesLoaded or PagesNotLoaded enables it again.
            FacebookPageManager.Instance.LoadClientPages();
        }

        private void linkLoginFacebook_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Pages are loaded only after a successful login.
            if (FacebookPageManager.Instance.Login(this))
                FacebookPageManager.Instance.LoadClientPages();
        }

        private void FacebookPageManager_PagesLoaded(List<string> pages)
        {
            Invoke(new MethodInvoker(() =>
            {
                // isRefreshing is set while the list is refilled, so handlers that check it ignore
                // these changes. The stored page is shown by its text.
                isRefreshing = true;
                comboBoxFanPage.Items.Clear();
                foreach (var page in pages)
                    comboBoxFanPage.Items.Add(page);
                comboBoxFanPage.Text = ConfigManager.facebookClientManager.FanPage;
                isRefreshing = false;
                buttonRefreshFanPages.Enabled = true;
                // The login link is hidden once pages load, and shown again when loading fails.
                linkLoginFacebook.Visible = false;
            }));
        }

        private void FacebookPageManager_PagesNotLoaded(string reason)
        {
            Invoke(new MethodInvoker(() =>
            {
                buttonRefreshFanPages.Enabled = true;
                linkLoginFacebook.Visible = true;
                Logger.Info("Facebook pages were not loaded: {0}", reason);
            }));
        }

        private void buttonMicrositesRefresh_Click(object sender, EventArgs e)
        {
            try
            {
                RefreshMicrositeEvents();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Loading microsite events has failed.");
                ShowMessage(ex.Message);
            }
        }

        /// <summary>
        /// Edits the disclaimer the kiosks show before sharing.
        /// </summary>
        private void linkLabelEditDisclaimer_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Only OK saves the text. Closing the window any other way discards the edit.
            using (var form = new Form { Text = "Disclaimer", Width = 500, Height = 400, StartPosition = FormStartPosition.CenterParent })
            {
                var text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Dock = DockStyle.Fill, Text = ConfigManager.Disclaimer };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(text);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    ConfigManager.Disclaimer = text.Text;
                    SaveSettings();
                }
            }
        }

        #endregion

        #region Links

        private static void OpenUrl(string url)
        {
            // An empty URL setting opens nothing. Other URLs are handed to the shell.
            if (!string.IsNullOrEmpty(url))
                Process.Start(url);
        }

        private static string HelpUrl(string topic)
        {
            // The topic is appended as it is, so HelpUrl("printing") is the HelpUrl setting
            // followed by "printing".
            return Properties.Settings.Default.HelpUrl + topic;
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ImageHelper.CheckDirectory("c:\\cyrivik social");
            Process.Start("c:\\cyrivik social");
        }

        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(Properties.Settings.Default.TwitterDeveloperUrl);
        }

        private void linklabelFacebookUser_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(Properties.Settings.Default.FacebookDeveloperUrl);
        }

        private void linkLabel4_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(Properties.Settings.Default.TwilioSignupUrl);
        }

        private void linkLabel14_LinkClicked_1(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(Properties.Settings.Default.SendgridSignupUrl);
        }

        private void linkLabel6_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("facebook-page"));
        }

        private void linkLabel7_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("facebook-page"));
        }

        private void linkLabel8_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("surveys"));
        }

        private void linkLabel9_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("printing"));
        }

        private void linkLabel10_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("overlay"));
        }

        private void linkLabel11_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("license"));
        }

        private void linkLabel12_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("twitter"));
        }

        private void linkLabel13_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            OpenUrl(HelpUrl("microsites"));
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            OpenUrl(Properties.Settings.Default.HomepageUrl);
        }

        #endregion

        #region Tabs

        private void mainTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mosaic, animation and overlay tabs refresh their controls each time they are
            // shown.
            if (mainTabControl.SelectedTab == tabPageMosaic)
                RefreshControls(false, true);
            else if (mainTabControl.SelectedTab == tabPageAnimation)
                RefreshAnimationsSources();
            else if (mainTabControl.SelectedTab == tabPageOverlay)
                RefreshRefreshOverlayTargets();
        }

        #endregion

        #region Surveys

        private void tabPageSurveys_Enter(object sender, EventArgs e)
        {
            // isRefreshing is held while the combo box is bound, the check box set and the active
            // survey selected, so their handlers neither save nor change the active survey.
            // ShowSurvey then runs once.
            isRefreshing = true;
            // BindingList wraps the manager's list, so adds and removes through _surveysSource
            // change SurveyManager.Instance.Surveys and update the combo box.
            _surveysSource = new BindingList<Survey>(SurveyManager.Instance.Surveys);
            cmbSurveys.DataSource = _surveysSource;
            chkEnableSurveys.Checked = SurveyManager.Instance.Enabled;
            cmbSurveys.SelectedItem = SurveyManager.Instance.Surveys.FirstOrDefault(s => s.ID == SurveyManager.Instance.ActiveSurvey);
            isRefreshing = false;
            ShowSurvey(cmbSurveys.SelectedItem as Survey);
        }

        private void chkEnableSurveys_CheckedChanged(object sender, EventArgs e)
        {
            // The survey controls follow the check box even during a refresh. Only the saving is
            // skipped.
            grpSurveys.Enabled = pnlSurveys.Enabled = chkEnableSurveys.Checked;
            if (isRefreshing) return;
            SurveyManager.Instance.Enabled = chkEnableSurveys.Checked;
            SurveyManager.Instance.SaveToRegistry();
            SyncSharingQueueSettings();
        }

        /// <summary>
        /// The survey chosen in the combo box becomes the active one.
        /// </summary>
        private void cmbSurveys_SelectedIndexChanged(object sender, EventArgs e)
        {
            var survey = cmbSurveys.SelectedItem as Survey;
            ShowSurvey(survey);
            // The shown survey always follows the selection. The active survey is changed and
            // saved only for a user's choice.
            if (isRefreshing || survey == null) return;
            SurveyManager.Instance.ActiveSurvey = survey.ID;
            SurveyManager.Instance.SaveToRegistry();
            SyncSharingQueueSettings();
        }

        private void chkMandatory_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing || _selectedSurvey == null) return;
            _selectedSurvey.Mandatory = chkMandatory.Checked;
            SurveyManager.Instance.SaveToRegistry();
        }

        private string AskSurveyTitle(string title)
        {
            using (var form = new Form { Text = "Survey", Width = 400, Height = 120, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
            {
                var text = new TextBox { Dock = DockStyle.Top, Text = title };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(text);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                // Gives null when the dialog is cancelled or the title is blank, otherwise the
                // trimmed title.
                if (form.ShowDialog(this) == DialogResult.OK && !string.IsNullOrWhiteSpace(text.Text))
                    return text.Text.Trim();
            }
            return null;
        }

        private void btnAddSurvey_Click(object sender, EventArgs e)
        {
            string title = AskSurveyTitle(string.Empty);
            if (title == null) return;

            // The new ID is one above the highest, or 1 when there is none. IDs 1, 2 and 5 give 6.
            var survey = new Survey
            {
                ID = SurveyManager.Instance.Surveys.Count == 0 ? 1 : SurveyManager.Instance.Surveys.Max(s => s.ID) + 1,
                Title = title
            };
            _surveysSource.Add(survey);
            SurveyManager.Instance.SaveToRegistry();
            // Selecting the new survey makes it active through cmbSurveys_SelectedIndexChanged.
            cmbSurveys.SelectedItem = survey;
        }

        private void btnEditSurvey_Click(object sender, EventArgs e)
        {
            if (_selectedSurvey == null) return;
            string title = AskSurveyTitle(_selectedSurvey.Title);
            if (title == null) return;

            _selectedSurvey.Title = title;
            // ResetBindings makes the combo box show the new title.
            _surveysSource.ResetBindings();
            SurveyManager.Instance.SaveToRegistry();
        }

        private void btnRemoveSurvey_Click(object sender, EventArgs e)
        {
            if (_selectedSurvey == null) return;
            if (MessageBox.Show("Do you really want to remove the selected survey?", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            // Removing the active survey leaves no survey active (-1).
            if (SurveyManager.Instance.ActiveSurvey == _selectedSurvey.ID)
                SurveyManager.Instance.ActiveSurvey = -1;
            _surveysSource.Remove(_selectedSurvey);
            SurveyManager.Instance.SaveToRegistry();
            // After the removal the combo box holds another item or none, and that is shown.
            ShowSurvey(cmbSurveys.SelectedItem as Survey);
        }

        private void lstQuestions_SelectedIndexChanged(object sender, EventArgs e)
        {
            btnEditQuestion.Enabled = lstQuestions.SelectedItem != null;
            btnRemoveQuestion.Enabled = lstQuestions.SelectedItem != null;
        }

        private void btnAddQuestion_Click(object sender, EventArgs e)
        {
            if (_selectedSurvey == null) return;
            using (var editor = new SurveyQuestionsEditor())
            {
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    var question = editor.SurveyQuestion;
                    // Question IDs follow the same rule within the survey: one above the highest,
                    // or 1.
                    question.ID = _selectedSurvey.Questions.Count == 0 ? 1 : _selectedSurvey.Questions.Max(q => q.ID) + 1;
                    _selectedSurvey.Questions.Add(question);
                    SurveyManager.Instance.SaveToRegistry();
                    ShowSurvey(_selectedSurvey);
                }
            }
        }

        private void btnEditQuestion_Click(object sender, EventArgs e)
        {
            var question = lstQuestions.SelectedItem as SurveyQuestion;
            if (_selectedSurvey == null || question == null) return;
            using (var editor = new SurveyQuestionsEditor(question))
            {
                if (editor.ShowDialog(this) == DialogResult.OK)
                {
                    // The edited question replaces the old one at its position.
                    int index = _selectedSurvey.Questions.IndexOf(question);
                    _selectedSurvey.Questions[index] = editor.SurveyQuestion;
                    SurveyManager.Instance.SaveToRegistry();
                    ShowSurvey(_selectedSurvey);
                }
            }
        }

        private void btnRemoveQuestion_Click(object sender, EventArgs e)
        {
            var question = lstQuestions.SelectedItem as SurveyQuestion;
            if (_selectedSurvey == null || question == null) return;
            _selectedSurvey.Questions.Remove(question);
            SurveyManager.Instance.SaveToRegistry();
            ShowSurvey(_selectedSurvey);
        }

        #endregion

        #region Printers

        private PrinterRow SelectedPrinterRow
        {
            get { return flpPrinters.Controls.OfType<PrinterRow>().FirstOrDefault(r => r.Selected); }
        }

        private void pr_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing the other rows may raise this handler again, and the flag makes those
            // nested calls return at once. The buttons then follow whichever row is still
            // selected.
            if (updatingflpPrinters) return;
            updatingflpPrinters = true;
            var row = (PrinterRow)sender;
            if (row.Selected)
            {
                foreach (var other in flpPrinters.Controls.OfType<PrinterRow>())
                {
                    if (other != row) other.Selected = false;
                }
            }
            updatingflpPrinters = false;

            bool any = SelectedPrinterRow != null;
            btnEditPrinter.Enabled = any;
            btnRemovePrinter.Enabled = any;
            btnPrinterTest.Enabled = any;
        }

        /// <summary>
        /// Lets the user pick an installed printer and adds it with its default paper size.
        /// </summary>
        private void btnAddPrinter_Click(object sender, EventArgs e)
        {
            using (var dialog = new PrintDialog { UseEXDialog = true })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // Only names are stored. The paper is the printer's default at the moment of
                // adding.
                var printer = new PrinterSettings
                {
                    Printer = dialog.PrinterSettings.PrinterName,
                    PaperSize = dialog.PrinterSettings.DefaultPageSettings.PaperSize.PaperName,
                    Enabled = true
                };
                ConfigManager.printManager.Printers.Add(printer);
                SaveSettings();
                RefreshControls(true, false);
            }
        }

        private void btnEditPrinter_Click(object sender, EventArgs e)
        {
            var row = SelectedPrinterRow;
            if (row == null) return;

            using (var dialog = new PageSetupDialog())
            {
                // The dialog opens on the stored printer. The stored paper is selected by name if
                // the printer still offers it; otherwise the printer's default paper is shown.
                var pageSettings = new System.Drawing.Printing.PageSettings(new System.Drawing.Printing.PrinterSettings { PrinterName = row.PrinterSettings.Printer });
                var paper = pageSettings.PrinterSettings.PaperSizes.Cast<System.Drawing.Printing.PaperSize>().FirstOrDefault(p => p.PaperName == row.PrinterSettings.PaperSize);
                if (paper != null) pageSettings.PaperSize = paper;
                dialog.PageSettings = pageSettings;
                dialog.AllowPrinter = true;
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;

                // Both the printer and the paper come from the dialog, because AllowPrinter lets
                // the user switch printers.
                row.PrinterSettings.Printer = dialog.PageSettings.PrinterSettings.PrinterName;
                row.PrinterSettings.PaperSize = dialog.PageSettings.PaperSize.PaperName;
                SaveSettings();
                RefreshControls(true, false);
            }
        }

        private void btnRemovePrinter_Click(object sender, EventArgs e)
        {
            var row = SelectedPrinterRow;
            if (row == null) return;
            ConfigManager.printManager.Printers.Remove(row.PrinterSettings);
            SaveSettings();
            RefreshControls(true, false);
            // The removed row was the selected one, so edit and remove are disabled.
            btnEditPrinter.Enabled = false;
            btnRemovePrinter.Enabled = false;
        }

        /// <summary>
        /// Prints a test page with the printer's name on the selected printer.
        /// </summary>
        private void btnPrinterTest_Click(object sender, EventArgs e)
        {
            var row = SelectedPrinterRow;
            if (row == null) return;

            // The test page is 1800 by 1200 pixels, with a frame 10 pixels inside the edges, the
            // product name and the printer name. It is written to one fixed temp file, which is
            // overwritten each time.
            string path = Path.Combine(Path.GetTempPath(), "ValsaVikTestPrint.jpg");
            using (var bitmap = new Bitmap(1800, 1200))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font("Arial", 72))
            {
                graphics.Clear(Color.White);
                graphics.DrawRectangle(Pens.Black, 10, 10, bitmap.Width - 20, bitmap.Height - 20);
                graphics.DrawString(ApplicationAttributes.AssemblyProduct + "\n" + row.PrinterSettings.Printer, font, Brushes.Black, 60, 60);
                bitmap.Save(path, ImageFormat.Jpeg);
            }

            // printers and states are parallel lists. During Print only the selected printer is
            // enabled, and finally restores each state by index even if printing throws. Three
            // printers true, false, true with the second tested become false, true, false, then
            // return.
            var printers = ConfigManager.printManager.Printers.ToList();
            var states = printers.Select(p => p.Enabled).ToList();
            try
            {
                printers.ForEach(p => p.Enabled = p == row.PrinterSettings);
                PrintHelper.Print(path);
            }
            finally
            {
                for (int i = 0; i < printers.Count; i++)
                    printers[i].Enabled = states[i];
            }
        }

        #endregion

        #region Animation

        private void VideoCreator_ImageAdded(string path)
        {
            // VideoCreator events can come from another thread. BeginInvoke adds the thumbnail on
            // the UI thread without blocking the caller.
            BeginInvoke(new MethodInvoker(() =>
            {
                var picture = new PictureBox { Width = 96, Height = 72, SizeMode = PictureBoxSizeMode.Zoom, Tag = path, Margin = new Padding(3) };
                try
                {
                    // The image is copied into a 96 by 72 bitmap and the loaded image is disposed,
                    // which releases the file that Image.FromFile keeps open. A failed load still
                    // adds an empty thumbnail.
                    using (var image = Image.FromFile(path))
                        picture.Image = new Bitmap(image, picture.Size);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Loading animation thumbnail has failed.");
                }
                // A click toggles the 3D border, which marks the thumbnail for
                // btnAnimRemoveSelected. Tag keeps the photo's path.
                picture.Click += (s, a) => picture.BorderStyle = picture.BorderStyle == BorderStyle.None ? BorderStyle.Fixed3D : BorderStyle.None;
                flpAnimation.Controls.Add(picture);
            }));
        }

        /// <summary>
        /// A new animation starts with no photos.
        /// </summary>
        private void VideoCreator_NewJob()
        {
            BeginInvoke(new MethodInvoker(ClearAnimationThumbnails));
        }

        private void ClearAnimationThumbnails()
        {
            // The controls are copied to a list because the loop removes them. Each thumbnail's
            // bitmap is disposed as well as the PictureBox.
            foreach (Control c in flpAnimation.Controls.Cast<Control>().ToList())
            {
                flpAnimation.Controls.Remove(c);
                var picture = c as PictureBox;
                if (picture != null && picture.Image != null) picture.Image.Dispose();
                c.Dispose();
            }
        }

        private void VideoCreator_PendingJobsChanged(int count)
        {
            BeginInvoke(new MethodInvoker(() => lblAnimPending.Text = count.ToString()));
        }

        private void VideoCreator_TotalProcessedJobsChanged(int count)
        {
            BeginInvoke(new MethodInvoker(() => ShowStatus(string.Format("{0} animation(s) created", count))));
        }

        private void btnAnimReset_Click(object sender, EventArgs e)
        {
            // The creator's job is reset along with the thumbnails.
            VideoCreator.Instance.ResetJob();
            ClearAnimationThumbnails();
        }

        private void btnAnimRemoveSelected_Click(object sender, EventArgs e)
        {
            // Marked thumbnails are the ones with a border. Their paths are removed from the
            // creator first, then the thumbnails themselves.
            var selected = flpAnimation.Controls.OfType<PictureBox>().Where(p => p.BorderStyle != BorderStyle.None).ToList();
            VideoCreator.Instance.RemoveImages(selected.Select(p => (string)p.Tag).ToArray());
            foreach (var picture in selected)
            {
                flpAnimation.Controls.Remove(picture);
                if (picture.Image != null) picture.Image.Dispose();
                picture.Dispose();
            }
        }

        private void btnAnimationOverlayPath_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Image Files (*.png;*.gif)|*.png;*.gif|All Files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtAnimationOverlayPath.Text = dialog.FileName;
                    ConfigManager.AnimationOverlayPath = dialog.FileName;
                    SaveSettings();
                }
            }
        }

        #endregion

        #region Mosaic

        private void chkMosaicCreate_CheckedChanged(object sender, EventArgs e)
        {
            // The settings tabs follow the box even during a refresh. The processor changes only
            // on a user's change.
            tabControlMosaicSettings.Enabled = chkMosaicCreate.Checked;
            if (mosaicControlsRefreshing) return;
            MosaicProcessor.Instance.Enabled = chkMosaicCreate.Checked;
        }

        private void nudMosaicCellHeight_ValueChanged(object sender, EventArgs e)
        {
            if (mosaicControlsRefreshing) return;
            MosaicProcessor.Instance.CellHeight = (int)nudMosaicCellHeight.Value;
            // The new side is stored before KeepMosaicAspect may change the other side.
            KeepMosaicAspect(nudMosaicCellHeight);
            UpdateMosaicResult();
        }

        private void nudMosaicCellWidth_ValueChanged(object sender, EventArgs e)
        {
            if (mosaicControlsRefreshing) return;
            MosaicProcessor.Instance.CellWidth = (int)nudMosaicCellWidth.Value;
            KeepMosaicAspect(nudMosaicCellWidth);
            UpdateMosaicResult();
        }

        private void nudMosaicTotalHeight_ValueChanged(object sender, EventArgs e)
        {
            if (mosaicControlsRefreshing) return;
            MosaicProcessor.Instance.TotalHeight = (int)nudMosaicTotalHeight.Value;
            UpdateMosaicResult();
        }

        private void nudMosaicTotalWidth_ValueChanged(object sender, EventArgs e)
        {
            if (mosaicControlsRefreshing) return;
            MosaicProcessor.Instance.TotalWidth = (int)nudMosaicTotalWidth.Value;
            UpdateMosaicResult();
        }

        /// <summary>
        /// With the aspect ratio kept, a cell takes the master image's proportions: changing one
        /// side sets the other.
        /// </summary>
        private void KeepMosaicAspect(NumericUpDown changed)
        {
            // Does nothing when the aspect ratio is not kept or the master image file does not
            // exist.
            if (!MosaicProcessor.Instance.MaintainAspectRatio || !File.Exists(MosaicProcessor.Instance.MasterImage))
                return;

            Size size;
            // Only the size is needed, so the image is disposed at once.
            using (var master = Image.FromFile(MosaicProcessor.Instance.MasterImage))
                size = master.Size;

            // The flag keeps the Value changes made here from running the ValueChanged handlers
            // again.
            mosaicControlsRefreshing = true;
            try
            {
                if (changed == nudMosaicCellWidth)
                {
                    // With a 3000 by 2000 master and a width of 60, the height is 60*2000/3000 =
                    // 40. It is clamped to the height box's range, then rounded; decimal
                    // Math.Round takes halves to even, so 40.5 gives 40.
                    decimal height = Math.Max(nudMosaicCellHeight.Minimum, Math.Min(nudMosaicCellHeight.Maximum, nudMosaicCellWidth.Value * size.Height / size.Width));
                    nudMosaicCellHeight.Value = Math.Round(height);
                    MosaicProcessor.Instance.CellHeight = (int)nudMosaicCellHeight.Value;
                }
                else
                {
                    decimal width = Math.Max(nudMosaicCellWidth.Minimum, Math.Min(nudMosaicCellWidth.Maximum, nudMosaicCellHeight.Value * size.Width / size.Height));
                    nudMosaicCellWidth.Value = Math.Round(width);
                    MosaicProcessor.Instance.CellWidth = (int)nudMosaicCellWidth.Value;
                }
            }
            finally
            {
                mosaicControlsRefreshing = false;
            }
        }

        private void chkMosaicMaintainAspectRatio_CheckedChanged(object sender, EventArgs e)
        {
            if (mosaicControlsRefreshing) return;
            MosaicProcessor.Instance.MaintainAspectRatio = chkMosaicMaintainAspectRatio.Checked;
            // Turning the option on recomputes the height from the width.
            KeepMosaicAspect(nudMosaicCellWidth);
            UpdateMosaicResult();
        }

        private void btnMosaicMasterImage_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Image Files (*.jpg;*.png;*.bmp)|*.jpg;*.jpeg;*.png;*.bmp" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    txtMosaicMasterImage.Text = dialog.FileName;
                    MosaicProcessor.Instance.MasterImage = dialog.FileName;
                    // A new master recomputes the height from the width.
                    KeepMosaicAspect(nudMosaicCellWidth);
                    UpdateMosaicResult();
                }
            }
        }

        private void clbMosaicSources_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (isRefreshing) return;
            // ItemCheck fires before the change, so NewValue decides. Removing first and then
            // adding keeps each ID once.
            var ids = MosaicSourceIds();
            var item = (SourceItem)clbMosaicSources.Items[e.Index];
            ids.Remove(item.ID);
            if (e.NewValue == CheckState.Checked) ids.Add(item.ID);
            RegistryHelper.SaveToRegistry("MosaicSources", string.Join(";", ids));
        }

        private void comboBoxMosaicPrinter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mosaicControlsRefreshing) return;
            // A new printer reloads the paper sizes offered.
            MosaicProcessor.Instance.Printer = (string)comboBoxMosaicPrinter.SelectedItem;
            RefreshMosaicPaperSize();
        }

        private void comboBoxMosaicPaperSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mosaicControlsRefreshing) return;
            MosaicProcessor.Instance.PaperSize = (string)comboBoxMosaicPaperSize.SelectedItem;
        }

        private void btnMosaicPrint_Click(object sender, EventArgs e)
        {
            MosaicProcessor.Instance.PausePrint = !MosaicProcessor.Instance.PausePrint;
            // The text names what the next click will do.
            btnMosaicPrint.Text = MosaicProcessor.Instance.PausePrint ? "Resume\nPrinting" : "Pause\nPrinting";
        }

        private void btnMosaicRender_Click(object sender, EventArgs e)
        {
            using (var dialog = new SaveFileDialog { Filter = "JPEG Files (*.jpg)|*.jpg", FileName = "Mosaic.jpg" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                try
                {
                    Cursor = Cursors.WaitCursor;
                    // Any render error is logged and shown. The cursor is restored in finally.
                    MosaicProcessor.Instance.Render(dialog.FileName);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Rendering the mosaic has failed.");
                    ShowMessage("Rendering the mosaic has failed: " + ex.Message);
                }
                finally
                {
                    Cursor = Cursors.Default;
                }
            }
        }

        private void btnMosaicFinishNow_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Fill every empty tile of the mosaic now?", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                MosaicProcessor.Instance.FinishNow();
        }

        private void btnMosaicReset_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Remove every tile from the mosaic?", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MosaicProcessor.Instance.Reset();
                RefreshControls(false, true);
            }
        }

        private void chkMosaicShowStatus_CheckedChanged(object sender, EventArgs e)
        {
            pnlMosaic.Visible = chkMosaicShowStatus.Checked;
            if (chkMosaicShowStatus.Checked)
                UpdateMosaicResult();
        }

        private void Instance_ResultUpdated(object sender, EventArgs e)
        {
            BeginInvoke(new MethodInvoker(() =>
            {
                if (MosaicProcessor.Instance.SettingsLocked) LockMosaicControls();
                else UnlockMosaicControls();
                UpdateMosaicResult();
            }));
        }

        private void btnMosaicPrintTile_Click(object sender, EventArgs e)
        {
            int row, column;
            // Both boxes must hold whole numbers. The range check is left to PrintTile, and its
            // ArgumentOutOfRangeException becomes a message with the grid size.
            if (!int.TryParse(txtMosaicRow.Text, out row) || !int.TryParse(txtMosaicColumn.Text, out column))
            {
                ShowMessage("Please enter the row and column of the tile.");
                return;
            }

            try
            {
                MosaicProcessor.Instance.PrintTile(row, column);
            }
            catch (ArgumentOutOfRangeException)
            {
                ShowMessage(string.Format("The tile must lie within {0} rows and {1} columns.", MosaicRows, MosaicColumns));
            }
        }

        private void txtMosaicRow_TextChanged(object sender, EventArgs e)
        {
            SelectMosaicTile();
        }

        private void txtMosaicColumn_TextChanged(object sender, EventArgs e)
        {
            SelectMosaicTile();
        }

        private void txtMosaicRow_Validating(object sender, CancelEventArgs e)
        {
            ValidateMosaicIndex(txtMosaicRow, MosaicRows, e);
        }

        private void txtMosaicColumn_Validating(object sender, CancelEventArgs e)
        {
            ValidateMosaicIndex(txtMosaicColumn, MosaicColumns, e);
        }

        private void ValidateMosaicIndex(TextBox box, int max, CancelEventArgs e)
        {
            int value;
            // An empty box passes. Otherwise the value must be 1..max: with max 12, "0", "13" or
            // "x" cancel, which keeps the focus in the box.
            if (box.Text.Length > 0 && (!int.TryParse(box.Text, out value) || value < 1 || value > max))
            {
                e.Cancel = true;
                ShowMessage(string.Format("Please enter a number from 1 to {0}.", max));
            }
        }

        /// <summary>
        /// Marks the tile the row and column boxes name on the status picture.
        /// </summary>
        private void SelectMosaicTile()
        {
            int row, column;
            // A tile is selected only when both boxes parse and lie inside the grid. row is always
            // set by the first TryParse. column is parsed again below because it is not definitely
            // assigned after the short-circuit chain.
            tileSelection = int.TryParse(txtMosaicRow.Text, out row) && int.TryParse(txtMosaicColumn.Text, out column)
                && row >= 1 && row <= MosaicRows && column >= 1 && column <= MosaicColumns;
            selectedRow = tileSelection ? row : -1;
            selectedCol = tileSelection && int.TryParse(txtMosaicColumn.Text, out column) ? column : -1;
            btnMosaicPrintTile.Enabled = tileSelection;
            // Invalidate leads to Paint, which draws the mark.
            picMosaicStatus.Invalidate();
        }

        private void picMosaicStatus_Paint(object sender, PaintEventArgs e)
        {
            if (!tileSelection || picMosaicStatus.Image == null || MosaicRows == 0 || MosaicColumns == 0)
                return;

            // With a 1000 by 600 image, 20 columns and 12 rows, each cell is 50 by 50. Row 3,
            // column 11 is drawn at (500, 100).
            float cellWidth = (float)picMosaicStatus.Image.Width / MosaicColumns;
            float cellHeight = (float)picMosaicStatus.Image.Height / MosaicRows;
            using (var pen = new Pen(Color.Red, 3))
                e.Graphics.DrawRectangle(pen, (selectedCol - 1) * cellWidth, (selectedRow - 1) * cellHeight, cellWidth, cellHeight);
        }

        private void picMosaicStatus_MouseDown(object sender, MouseEventArgs e)
        {
            // Point.Empty means no press, and MouseUp sets it back.
            mosaicMouseDown = e.Location;
        }

        /// <summary>
        /// Dragging the status picture scrolls the mosaic panel.
        /// </summary>
        private void picMosaicStatus_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || mosaicMouseDown == Point.Empty)
                return;

            var scroll = pnlMosaic.AutoScrollPosition;
            // AutoScrollPosition reads as negative offsets but is set with positive ones, hence
            // the sign flips. Scrolled 200 right with the pointer 30 pixels right of the press
            // point, the offset becomes 170.
            pnlMosaic.AutoScrollPosition = new Point(-scroll.X - (e.X - mosaicMouseDown.X), -scroll.Y - (e.Y - mosaicMouseDown.Y));
        }

        /// <summary>
        /// A click without dragging selects the tile under the pointer.
        /// </summary>
        private void picMosaicStatus_MouseUp(object sender, MouseEventArgs e)
        {
            // It counts as a click when the pointer has moved under 3 pixels on each axis since
            // the press.
            bool click = mosaicMouseDown != Point.Empty && Math.Abs(e.X - mosaicMouseDown.X) < 3 && Math.Abs(e.Y - mosaicMouseDown.Y) < 3;
            mosaicMouseDown = Point.Empty;
            if (!click || picMosaicStatus.Image == null || MosaicRows == 0 || MosaicColumns == 0)
                return;

            // Integer division maps the pixel to a 1-based tile: width 1000 and 20 columns with
            // X=525 give 525*20/1000 = 10, plus 1, so column 11. Filling the boxes runs
            // SelectMosaicTile through TextChanged.
            int column = e.X * MosaicColumns / picMosaicStatus.Image.Width + 1;
            int row = e.Y * MosaicRows / picMosaicStatus.Image.Height + 1;
            txtMosaicRow.Text = row.ToString();
            txtMosaicColumn.Text = column.ToString();
        }

        /// <summary>
        /// The wheel scrolls the mosaic panel up and down.
        /// </summary>
        private void PicMosaicStatus_MouseWheel(object sender, MouseEventArgs e)
        {
            var scroll = pnlMosaic.AutoScrollPosition;
            // A positive delta scrolls up: an offset of 500 with a delta of 120 gives 380.
            pnlMosaic.AutoScrollPosition = new Point(-scroll.X, -scroll.Y - e.Delta);
        }

        #endregion

        #region Barcode scanning

        /// <summary>
        /// Lists the serial ports a scanner can be attached to.
        /// </summary>
        private void btnRefreshBarcodeScanners_Click(object sender, EventArgs e)
        {
            string stored = RegistryHelper.GetFromRegistry("BarcodeScanner", string.Empty);
            // isRefreshing keeps the handler from saving while the list is rebuilt, but
            // reselecting the stored port still opens it.
            isRefreshing = true;
            cmbBarcodeScanners.Items.Clear();
            foreach (var port in SerialPort.GetPortNames().OrderBy(p => p))
            {
                cmbBarcodeScanners.Items.Add(port);
                if (port == stored) cmbBarcodeScanners.SelectedItem = port;
            }
            isRefreshing = false;
        }

        /// <summary>
        /// Opens the chosen scanner port; each line it sends is a scanned barcode.
        /// </summary>
        private void cmbBarcodeScanners_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The previous port is closed and disposed first, so choosing no port leaves none
            // open.
            if (barcodeScannerPort != null)
            {
                barcodeScannerPort.Close();
                barcodeScannerPort.Dispose();
                barcodeScannerPort = null;
            }

            var name = cmbBarcodeScanners.SelectedItem as string;
            if (string.IsNullOrEmpty(name)) return;
            // Only a user's choice is saved.
            if (!isRefreshing) RegistryHelper.SaveToRegistry("BarcodeScanner", name);

            try
            {
                // With NewLine "\r", ReadLine returns one scan per carriage return. DataReceived
                // runs on a SerialPort thread, so the barcode reaches the UI through BeginInvoke.
                barcodeScannerPort = new SerialPort(name) { NewLine = "\r" };
                barcodeScannerPort.DataReceived += (s, a) =>
                {
                    string barcode = barcodeScannerPort.ReadLine().Trim();
                    BeginInvoke(new MethodInvoker(() => AddBarcode(barcode)));
                };
                barcodeScannerPort.Open();
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Opening barcode scanner {0} has failed.", name);
                ShowMessage("The barcode scanner could not be opened: " + ex.Message);
            }
        }

        /// <summary>
        /// Takes the guest ID out of a scanned barcode (FishIDOffset, FishIDLength) and adds the
        /// guest to the photos that follow.
        /// </summary>
        internal void AddBarcode(string barcode)
        {
            if (string.IsNullOrEmpty(barcode)) return;

            string id = barcode;
            // Barcode "ABC12345XYZ" with offset 3 and length 5 gives "12345XYZ", then "12345". A
            // length of 0 keeps the rest. An offset at or past the end keeps the whole barcode.
            if (ConfigManager.FishIDOffset < barcode.Length)
            {
                id = barcode.Substring(ConfigManager.FishIDOffset);
                if (ConfigManager.FishIDLength > 0 && ConfigManager.FishIDLength < id.Length)
                    id = id.Substring(0, ConfigManager.FishIDLength);
            }

            lock (fishSyncRoot)
            {
                // The same ID scanned twice is kept once.
                if (!fishGuests.Any(g => g.Id == id))
                    fishGuests.Add(new Guest { IdType = GuestIdType.BadgeId, Id = id });
            }

            // Each scan restarts the wait, and tmrBarcode_Tick measures from this time.
            lastBarcodeEntry = DateTime.Now;
            tmrBarcode.Enabled = true;
            UpdateFishStatus();
            if (chkBarcodeShowPopup.Checked)
            {
                trayIcon.BalloonTipTitle = "Barcode scanned";
                trayIcon.BalloonTipText = id;
                trayIcon.ShowBalloonTip(2000);
            }
        }

        /// <summary>
        /// Called for every photo a folder source has had processed: it goes to the animation and
        /// the mosaic when they take this source, and joins the set of the waiting guests.
        /// </summary>
        private void SourceImageProcessed(string sourceId, string path)
        {
            // A missing path or a file that does not exist is ignored.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return;

            string animationSource = RegistryHelper.GetFromRegistry("AnimationSource", string.Empty);
            // An empty AnimationSource setting lets every source feed the animation. Otherwise
            // only the source with that ID does.
            if (ConfigManager.AnimationCreate && (animationSource.Length == 0 || animationSource == sourceId))
                VideoCreator.Instance.AddImage(path, false, true);

            if (MosaicProcessor.Instance.Enabled && MosaicSourceIds().Contains(sourceId))
                MosaicProcessor.Instance.AddImage(path);

            // The lock lets this run off the UI thread. Once FishFilesCount is reached, sending is
            // posted outside the lock. Photos that arrive before it runs join the same batch, and
            // a later post finds empty lists and queues nothing.
            lock (fishSyncRoot)
            {
                if (fishGuests.Count == 0) return;
                fishFiles.Add(path);
                if (fishFiles.Count < ConfigManager.FishFilesCount) return;
            }
            BeginInvoke(new MethodInvoker(SendFishFiles));
        }

        private void SendFishFiles()
        {
            List<string> files;
            List<Guest> guests;
            lock (fishSyncRoot)
            {
                // Both lists are copied and cleared under the lock, and the job is queued outside
                // it. The timer and progress bar are reset even when nothing was queued.
                files = fishFiles.ToList();
                guests = fishGuests.ToList();
                fishFiles.Clear();
                fishGuests.Clear();
            }

            if (files.Count > 0 && guests.Count > 0)
                SharingQueue.Instance.AddFishUploadDataJob(files, guests);
            tmrBarcode.Enabled = false;
            prbBarcodeWaiting.Value = 0;
            UpdateFishStatus();
        }

        private void UpdateFishStatus()
        {
            // For example "Guests: 17, 42, photos: 1/3".
            lock (fishSyncRoot)
                lblFishStatus.Text = fishGuests.Count == 0 ? "Waiting for a barcode" : string.Format("Guests: {0}, photos: {1}/{2}", string.Join(", ", fishGuests.Select(g => g.Id)), fishFiles.Count, ConfigManager.FishFilesCount);
        }

        /// <summary>
        /// Shows the wait since the last barcode; when the waiting time is over, the photos taken
        /// so far are sent, or the guests are dropped if there are none.
        /// </summary>
        private void tmrBarcode_Tick(object sender, EventArgs e)
        {
            double waited = (DateTime.Now - lastBarcodeEntry).TotalSeconds;
            // At least one second, so the division cannot be by zero. With FishWaitingTime 20 and
            // 5 seconds waited, the bar shows 25, capped at 100.
            int total = Math.Max(1, ConfigManager.FishWaitingTime);
            prbBarcodeWaiting.Maximum = 100;
            prbBarcodeWaiting.Value = (int)Math.Min(100, waited * 100 / total);
            if (waited >= total)
                SendFishFiles();
        }

        private void btnFishCancel_Click(object sender, EventArgs e)
        {
            lock (fishSyncRoot)
            {
                // Cancel drops the waiting guests and their photos without queuing anything.
                fishGuests.Clear();
                fishFiles.Clear();
            }
            tmrBarcode.Enabled = false;
            prbBarcodeWaiting.Value = 0;
            UpdateFishStatus();
        }

        private void btnManualIDEntry_Click(object sender, EventArgs e)
        {
            txtBarcode.Text = string.Empty;
            txtBarcode.Enabled = true;
            btnIDOk.Visible = true;
            btnIdCancel.Visible = true;
            btnManualIDEntry.Visible = false;
            txtBarcode.Focus();
        }

        private void btnIDOk_Click(object sender, EventArgs e)
        {
            // Manual entry takes the same path as a scan, then hides the entry controls again.
            AddBarcode(txtBarcode.Text.Trim());
            btnIdCancel_Click(sender, e);
        }

        private void btnIdCancel_Click(object sender, EventArgs e)
        {
            txtBarcode.Text = string.Empty;
            txtBarcode.Enabled = false;
            btnIDOk.Visible = false;
            btnIdCancel.Visible = false;
            btnManualIDEntry.Visible = true;
        }

        #endregion

        #region Privacy, Photoshop, command file

        private void btnPrivacyBrowse_Click(object sender, EventArgs e)
        {
            if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
            {
                txtPrivacyCaptureDirectory.Text = folderBrowserDialog.SelectedPath;
                ConfigManager.LocalDataCapturePath = folderBrowserDialog.SelectedPath;
                SaveSettings();
            }
        }

        private void btnPsDropletPath_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Droplets (*.exe)|*.exe" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtPsDropletPath.Text = dialog.FileName;
            }
        }

        private void btnCommandFile_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Text Files (*.txt)|*.txt|All Files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    txtCommandsFile.Text = dialog.FileName;
            }
        }

        private void btnResetCommandFileLine_Click(object sender, EventArgs e)
        {
            CommandFileWatcher.Instance.CurrentLine = 0;
        }

        private void Instance_CurrentLineChanged(object sender, int line)
        {
            // The line number is shown on the UI thread.
            BeginInvoke(new MethodInvoker(() => lblCommandFileStatus.Text = "Current Line: " + line));
        }

        #endregion

        #region Licence

        private void btnRenew_Click(object sender, EventArgs e)
        {
            // Tag holds the renewal URL and is cleared after a deactivation.
            var url = btnRenew.Tag as string;
            if (string.IsNullOrEmpty(url))
            {
                ShowMessage("There is no licence to renew on this machine.");
                return;
            }
            OpenUrl(url);
        }

        /// <summary>
        /// Gives the licence back to the licence service so it can be used on another machine.
        /// </summary>
        private void btnDeactivateLic_Click(object sender, EventArgs e)
        {
            // Loads the licence stored in the registry, checked with the program's validation key.
            var license = new CryptoLicense(LicenseStorageMode.ToRegistry, Program.ValidationKey);
            license.LicenseServiceURL = LicServiceUrl;
            if (!license.Load())
            {
                ShowMessage("There is no licence on this machine.");
                return;
            }

            if (MessageBox.Show("Do you really want to deactivate the licence on this machine?", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            try
            {
                // The service is reached over a plain BasicHttpBinding at LicServiceUrl, and the
                // licence is named by its ID.
                var client = new LicenseService.LicenseServiceClassSoapClient(new System.ServiceModel.BasicHttpBinding(), new System.ServiceModel.EndpointAddress(LicServiceUrl));
                if (client.DeactivateLicense(license.ID.ToString(), string.Empty))
                {
                    // On success the licence labels and the renewal URL are cleared.
                    lblActivations.Text = string.Empty;
                    lblSubscription.Text = string.Empty;
                    lblLicInfo.Text = string.Empty;
                    btnRenew.Tag = null;
                    ShowInfo("The licence has been deactivated.");
                }
                else
                {
                    ShowMessage("The licence service refused the deactivation.");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Deactivating the licence has failed.");
                ShowMessage("Deactivating the licence has failed: " + ex.Message);
            }
        }

        #endregion
    }
}
