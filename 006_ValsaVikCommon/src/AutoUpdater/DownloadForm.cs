/*
 * Builds an update dialog in code. When Yes is pressed, it downloads a file from the source URI to
 * targetPath in the background while a progress bar shows the percentage. The version and message
 * labels start empty and are public, so their text is set from outside. DialogResult tells the
 * outcome: Yes means the download finished without error, and No means the user declined or the
 * download failed, with the error logged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using ValsaVik.Common.Logging;

namespace ValsaVik.Common.AutoUpdater
{
    /// <summary>
    /// Asks whether to install the new version and, on Yes, downloads its installer to the given path;
    /// the dialog closes with Yes once the file is there.
    /// </summary>
    public class DownloadForm : Form
    {
        private readonly string targetPath;
        private readonly Uri source;
        private readonly ProgressBar progressBar;

        public Label lblCurrentVersion;
        public Label lblNewVersion;
        public LinkLabel lnkMessage;
        public Label lblQuestion;
        public Button btnYes;
        public Button btnNo;

        public DownloadForm(string targetPath, Uri source)
        {
            this.targetPath = targetPath;
            this.source = source;

            Text = "Update";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 220);

            Controls.Add(new Label { Text = "Current version:", Location = new Point(12, 12), AutoSize = true });
            lblCurrentVersion = new Label { Location = new Point(140, 12), AutoSize = true };
            Controls.Add(new Label { Text = "New version:", Location = new Point(12, 36), AutoSize = true });
            lblNewVersion = new Label { Location = new Point(140, 36), AutoSize = true };
            lnkMessage = new LinkLabel { Location = new Point(12, 60), Size = new Size(396, 60) };
            lblQuestion = new Label
            {
                Text = "A new version of {0} is available. Would you like to download and install it?",
                Location = new Point(12, 124),
                Size = new Size(396, 36)
            };
            progressBar = new ProgressBar { Location = new Point(12, 164), Size = new Size(396, 12), Visible = false };
            btnYes = new Button { Text = "Yes", Location = new Point(252, 184) };
            // No has a DialogResult, so clicking it closes the dialog. Yes has none, so it only
            // starts the download, and the form stays open until the completion handler sets
            // DialogResult.
            btnNo = new Button { Text = "No", Location = new Point(333, 184), DialogResult = DialogResult.No };
            btnYes.Click += btnYes_Click;

            Controls.AddRange(new Control[] { lblCurrentVersion, lblNewVersion, lnkMessage, lblQuestion, progressBar, btnYes, btnNo });
            AcceptButton = btnYes;
            CancelButton = btnNo;
        }

        private void btnYes_Click(object sender, EventArgs e)
        {
            // Disabling Yes stops a second click, or Enter through AcceptButton, from starting
            // another download to the same path.
            btnYes.Enabled = false;
            progressBar.Visible = true;

            var client = new WebClient();
            // DownloadFileAsync started on the UI thread raises these events back on that thread,
            // so the handlers can update controls directly.
            client.DownloadProgressChanged += (s, args) => progressBar.Value = args.ProgressPercentage;
            client.DownloadFileCompleted += Client_DownloadFileCompleted;
            client.DownloadFileAsync(source, targetPath);
        }

        private void Client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            ((WebClient)sender).Dispose();
            if (e.Error != null)
            {
                Logger.Error(e.Error, "AutoUpdate: Downloading update has failed");
                // Setting DialogResult on a modal form closes it, so a failed download ends the
                // dialog as if No had been pressed.
                DialogResult = DialogResult.No;
                return;
            }

            DialogResult = DialogResult.Yes;
        }
    }
}
