/*
 * Checks a remote XML feed of releases and offers the user a newer version of the running program.
 * LoadConfig downloads the feed through CreateRequest, keeps the parsed entries in _updates and
 * derives LatestUpdate and the running version's expiration date from them; the version and change
 * properties read from LatestUpdate. TryUpdate loads the feed only while no entries are held, then
 * compares versions and the expiration date to pick the dialog text and which event to raise.
 * Network and parsing failures are logged through Logger rather than thrown to the caller.
 */
using System.Collections.Generic;
using System.Net;
using System.Xml;
using System;
using System.Linq;

namespace ValsaVik.Common.AutoUpdater
{
    using IO = System.IO;
    using Application = System.Windows.Application;
    using ValsaVik.Common.Logging;
    using Win = System.Windows;
    using Winf = System.Windows.Forms;


    public class AutoUpdater
    {
        /// <summary>
        /// Pre-release entries are left out unless the three-argument constructor asks for them.
        /// </summary>
        public AutoUpdater(string softwareName, string configUrl) : this(softwareName, configUrl, false)
        {
        }

        public AutoUpdater(string softwareName, string configUrl, bool installPreReleases)
        {
            SoftwareName = softwareName;
            ConfigURL = configUrl;
            InstallPreReleases = installPreReleases;
        }

        public delegate void UpdateDownloadedHandler(string path);

        public event UpdateDownloadedHandler UpdateDownloaded;
        public event EventHandler StopApplication;

        public bool ProxyEnabled { get; private set; }
        public string ProxyURL { get; private set; }
        public string LoginUserName { get; private set; }
        public string LoginUserPass { get; set; }
        public string ConfigURL { get; private set; }
        public string SoftwareName { get; private set; }
        public bool InstallPreReleases { get; private set; }
        /// <summary>
        /// Read from the entry assembly on each access, so it is the version of the executable that
        /// started the process, not of this library.
        /// </summary>
        public Version CurrentAppVersion => System.Reflection.Assembly.GetEntryAssembly().GetName().Version;
        public DateTime CurrentExpirationDate { get; private set; }
        public Update LatestUpdate { get; private set; }

        public Version LatestConfigVersion
        {
            get
            {
                Version ver = new Version(0, 0, 0, 0);
                if (LatestUpdate != null) ver = LatestUpdate.Version;
                return ver;
            }
        }

        public string LatestConfigChanges
        {
            get
            {
                string changes = string.Empty;
                if (LatestUpdate != null) changes = LatestUpdate.Description;
                return changes;
            }
        }

        public bool UpdateAvailable
        {
            get { return LatestConfigVersion > CurrentAppVersion; }
        }

        /// <summary>
        /// Load the config from a location
        /// </summary>
        public void LoadConfig()
        {
            try
            {
                // GetResponse throws on network or HTTP errors, which lands in the outer catch
                // below.
                HttpWebRequest request = CreateRequest(ConfigURL);
                WebResponse response = request.GetResponse();

                // Parse XML here
                Exception exc = null;
                XmlDocument doc = new XmlDocument();
                // With no resolver, DTDs or other external references named in the downloaded
                // document are not fetched while loading.
                doc.XmlResolver = null;
                doc.Load(response.GetResponseStream());
                // Cleared only after the download and XML load succeed, so a failure in either
                // leaves the entries from the previous load in place.
                _updates.Clear();

                // Every element named Update at any depth counts as an entry; an entry whose
                // Version is missing or not parseable is skipped.
                foreach (XmlElement node in doc.SelectNodes("//Update"))
                {
                    try
                    {
                        Update upd = new Update();
                        string val = node.SelectSingleNode("Version")?.InnerText;
                        if (Version.TryParse(val, out Version ver))
                            upd.Version = ver;
                        else
                            continue;

                        // A missing or unreadable Expiration means the release never expires, and
                        // a missing or unreadable PreRelease counts as a normal release.
                        val = node.SelectSingleNode("Expiration")?.InnerText;
                        if (DateTime.TryParse(val, out DateTime expr))
                            upd.Expiration = expr;
                        else
                            upd.Expiration = DateTime.MaxValue;

                        if (bool.TryParse(node.SelectSingleNode("PreRelease")?.InnerText, out bool isPreRelease))
                            upd.PreRelease = isPreRelease;
                        else
                            upd.PreRelease = false;

                        upd.URL = node.SelectSingleNode("URL")?.InnerText;
                        upd.Description = node.SelectSingleNode("Description")?.InnerText;

                        // Pre-release entries are kept only when InstallPreReleases is set; every
                        // accepted entry then takes part in choosing LatestUpdate below.
                        if (!upd.PreRelease || (upd.PreRelease && InstallPreReleases)) _updates.Add(upd);
                    }

                    catch (Exception ex)
                    {
                        // Only the last per-entry error is kept, and it is logged once after the
                        // loop, so one bad entry does not stop the others from loading.
                        exc = ex;
                    }
                }

                LatestUpdate = _updates.OrderByDescending(c => c.Version).FirstOrDefault();
                var currentInfo = _updates.FirstOrDefault(c => c.Version == CurrentAppVersion);
                // The running version must appear in the feed with an equal four-part version,
                // otherwise its expiration becomes DateTime.MinValue, which TryUpdate treats as
                // already expired; for example an entry written as 2.0 does not match a running
                // 2.0.0.0.
                if (currentInfo == null) CurrentExpirationDate = DateTime.MinValue;
                else CurrentExpirationDate = currentInfo.Expiration;

                if (exc != null) Logger.Error(exc, "AutoUpdate: Error while parsing the file");

            }
            catch (Exception ex)
            {
                LatestUpdate = null;
                // After a failed load no update is offered, and the expiration is pushed to the
                // far future so the program is not treated as expired.
                CurrentExpirationDate = DateTime.MaxValue;
                Logger.Error(ex, "AutoUpdate: Loading configuration has failed");
            }
        }

        /// <summary>
        /// Entries accepted by the last successful parse; LoadConfig refills it and TryUpdate uses
        /// its emptiness to decide whether to load.
        /// </summary>
        private List<Update> _updates = new List<Update>();

        /// <summary>
        /// Try to install update if available
        /// </summary>
        public void TryUpdate()
        {
            try
            {
                // Because loading depends on the list being empty, a failed load or a feed with no
                // accepted entries is retried on every call.
                if (_updates.Count == 0) LoadConfig();

                DateTime now = DateTime.Today;

                if (UpdateAvailable)
                {
                    bool canContinue = true;
                    // Show Yes/No download
                    string tempName = IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "update.exe");
                    // new Uri throws when the latest entry has no URL; the catch below logs it and
                    // no dialog is shown.
                    var dlg = new DownloadForm(tempName, new Uri(LatestUpdate.URL));
                    dlg.TopLevel = true;
                    dlg.TopMost = true;
                    dlg.lblCurrentVersion.Text = CurrentAppVersion.ToString();
                    dlg.lblNewVersion.Text = LatestConfigVersion.ToString();
                    dlg.lnkMessage.Text = LatestConfigChanges.ToString();
                    // Three cases compared with today at midnight: already expired forces an
                    // update, a date within the next seven days warns with a day count, and
                    // anything later keeps the form's own question.
                    if (CurrentExpirationDate <= now)
                    {
                        dlg.lblQuestion.Text = SoftwareName + " needs to be updated.";
                        dlg.btnYes.Text = "OK";
                        dlg.btnNo.Text = "Cancel";
                        // An expired version may not keep running, so declining the dialog raises
                        // StopApplication below.
                        canContinue = false;
                    }
                    else if (now > CurrentExpirationDate.AddDays(-7))
                    {
                        // Example: an expiration three days after today gives 3, shown as "3
                        // days"; a time of day in the feed's Expiration turns this into a fraction
                        // such as 2.5.
                        double days = (CurrentExpirationDate - now).TotalDays;
                        dlg.lblQuestion.Text = string.Format(@"{0} will expire in {1} day{2}. Would you like to download and install new version?",
                            SoftwareName, days, days > 1 ? "s" : "");
                    }
                    else
                    {
                        // The form's existing question text serves as the format string, with
                        // SoftwareName as argument {0}.
                        dlg.lblQuestion.Text = string.Format(dlg.lblQuestion.Text, SoftwareName);
                    }


                    // Only a Yes result raises UpdateDownloaded with the path handed to the form;
                    // any other result stops the application only in the expired case.
                    if (dlg.ShowDialog() == Winf.DialogResult.Yes)
                    {
                        UpdateDownloaded?.Invoke(tempName);
                    }
                    else
                    {
                        if (!canContinue)
                        {
                            StopApplication?.Invoke(this, EventArgs.Empty);
                        }
                    }
                }
                else if (CurrentAppVersion < LatestConfigVersion)
                {
                    // Show Message box with expiration
                    if (CurrentExpirationDate <= now)
                    {
                        Winf.MessageBox.Show(SoftwareName + " needs to be updated.", "Update", Winf.MessageBoxButtons.OK, Winf.MessageBoxIcon.Error);
                        StopApplication?.Invoke(this, EventArgs.Empty);
                    }
                    else if (now > CurrentExpirationDate.AddDays(-7))
                    {
                        double days = (CurrentExpirationDate - now).TotalDays;
                        Winf.MessageBox.Show(string.Format(@"{0} will expire in {1} day{2}.",
                                      SoftwareName, days, days > 1 ? "s" : ""), "Update", Winf.MessageBoxButtons.OK, Winf.MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "AutoUpdate: Downloading update has failed");
            }
        }

        private HttpWebRequest CreateRequest(string url)
        {
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(url);
            // Without a user name the request uses the process's default credentials; otherwise
            // the stored user name and password are sent.
            if (string.IsNullOrEmpty(LoginUserName))
                httpRequest.Credentials = CredentialCache.DefaultCredentials;
            else
                httpRequest.Credentials = new NetworkCredential(LoginUserName, LoginUserPass);

            if (ProxyEnabled) httpRequest.Proxy = new WebProxy(ProxyURL);
            return httpRequest;
        }
    }
}
