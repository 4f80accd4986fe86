/*
 * Turns edits on the settings tabs into stored configuration. A control event checks the
 * isRefreshing flag, then writes the value into ConfigManager, one of its managers,
 * PhotoshopHelper or a registry value. Most handlers then call SaveSettings, which writes the
 * registry and, in Device Server mode, copies the sharing values into SharingQueue and signals the
 * device service that settings changed. Several handlers update the Enabled or Visible state of
 * dependent controls before the guard, so a refresh shows them correctly as well. Where a handler
 * rewrites a box's text itself, it raises isRefreshing around that write so the box's own
 * TextChanged handler does not store the programmatic value.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using ValsaVik.Classes;

namespace ValsaVik
{
    /// <summary>
    /// Handlers of the settings fields: each stores its control's value in ConfigManager (or its
    /// manager) and saves, as RefreshControls maps the fields. While RefreshControls fills the
    /// controls (isRefreshing) nothing is stored.
    /// </summary>
    public partial class MainInterface
    {
        #region General and iPad

        /// <summary>
        /// Stores nothing. It only blocks leaving the box, and the cast of sender to TextBox means
        /// this handler can only be wired to a TextBox.
        /// </summary>
        private void textBoxName_Validating(object sender, CancelEventArgs e)
        {
            // IsNullOrWhiteSpace treats an empty box and one holding only spaces, such as "   ",
            // alike, so both are refused.
            if (string.IsNullOrWhiteSpace(((TextBox)sender).Text))
            {
                // Setting Cancel keeps the focus in the name box until a non-blank name is typed.
                e.Cancel = true;
                ShowMessage("Please enter a server name.");
            }
        }

        private void radioButtonEventMode_CheckedChanged(object sender, EventArgs e)
        {
            // Both radio buttons of a pair raise CheckedChanged on a switch, one unticking and one
            // ticking. The Checked test lets only the newly ticked button write, so moving from
            // album to event mode stores and saves once, not twice.
            if (isRefreshing || !radioButtonEventMode.Checked) return;
            ConfigManager.Mode = ConfigManager.PhotoMode.PhotoModeEvent;
            SaveSettings();
        }

        private void radioButtonAlbumMode_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing || !radioButtonAlbumMode.Checked) return;
            ConfigManager.Mode = ConfigManager.PhotoMode.PhotoModeAlbums;
            SaveSettings();
        }

        /// <summary>
        /// Shared by the four size radio buttons, each passing its own pixel size; ticking
        /// radioButton1280px stores 1280. The Checked test skips the call from the button being
        /// unticked, as in the mode radios.
        /// </summary>
        private void SetIPadImageQuality(RadioButton radioButton, int quality)
        {
            if (isRefreshing || !radioButton.Checked) return;
            ConfigManager.IPadImageQuality = quality;
            SaveSettings();
        }

        private void radioButton800px_CheckedChanged(object sender, EventArgs e)
        {
            SetIPadImageQuality(radioButton800px, 800);
        }

        private void radioButton1024px_CheckedChanged(object sender, EventArgs e)
        {
            SetIPadImageQuality(radioButton1024px, 1024);
        }

        private void radioButton1280px_CheckedChanged(object sender, EventArgs e)
        {
            SetIPadImageQuality(radioButton1280px, 1280);
        }

        private void radioButton2048px_CheckedChanged(object sender, EventArgs e)
        {
            SetIPadImageQuality(radioButton2048px, 2048);
        }

        /// <summary>
        /// The track bar's position is stored as it stands, with one save for each step of a move,
        /// so dragging across five steps saves five times.
        /// </summary>
        private void trackBarUploadQuality_Scroll(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.UploadQuality = trackBarUploadQuality.Value;
            SaveSettings();
        }

        private void checkBoxEnableDisclaimer_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.DisclaimerEnabled = checkBoxEnableDisclaimer.Checked;
            SaveSettings();
        }

        /// <summary>
        /// The capture flag is saved twice: once through the data capture manager's own registry
        /// storage and once through SaveSettings. In Device Server mode the sync then copies it
        /// into the queue's EnableDataCapture, while Event Cloud mode forces that to true
        /// regardless of this box.
        /// </summary>
        private void checkBoxEnableDataCapture_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.dataCaptureSettingsManager.dataCapturingEnabled = checkBoxEnableDataCapture.Checked;
            ConfigManager.dataCaptureSettingsManager.SaveToRegistry();
            SaveSettings();
        }

        private void checkBoxEnablePhotoFilters_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.EnablePhotoFilters = checkBoxEnablePhotoFilters.Checked;
            SaveSettings();
        }

        /// <summary>
        /// Text boxes store on every TextChanged, so typing a four-letter title such as "Expo"
        /// writes the registry four times. In Device Server mode each of those writes also restamps
        /// LastSettingsChange and signals the device service.
        /// </summary>
        private void textBoxCustomAppTitle_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.CustomAppTitle = textBoxCustomAppTitle.Text;
            SaveSettings();
        }

        /// <summary>
        /// ConfigManager has no alert view title, so it is kept under its own registry value.
        /// </summary>
        private void textBoxCustomAlertviewTitle_TextChanged(object sender, EventArgs e)
        {
            // No SaveSettings call follows, so this edit neither runs the sharing queue sync nor
            // signals the device service.
            if (isRefreshing) return;
            RegistryHelper.SaveToRegistry("CustomAlertViewTitle", textBoxCustomAlertViewTitle.Text);
        }

        private void checkBoxCreatePrintable4x6Strips_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.CreatePrintable4x6 = chkBoxCreatePrintable4x6Strips.Checked;
            SaveSettings();
        }

        #endregion

        #region PC mode

        /// <summary>
        /// There is no Checked filter here, so the handler also runs when this button is unticked
        /// and then stores false into KioskMode. The booth button does the same for PCMode.
        /// </summary>
        private void radioKioskMode_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.ModeManager.KioskMode = radioKioskMode.Checked;
            SaveSettings();
        }

        private void radioBoothMode_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.ModeManager.PCMode = radioBoothMode.Checked;
            SaveSettings();
        }

        /// <summary>
        /// The four PC-mode share switches each write one ModeManager flag and save at once; none
        /// of them is among the values the sharing queue sync copies.
        /// </summary>
        private void chkEmail_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.ModeManager.EnableEmail = chkEmail.Checked;
            SaveSettings();
        }

        private void chkFacebook_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.ModeManager.EnableFaceBook = chkFacebook.Checked;
            SaveSettings();
        }

        private void chkPrint_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.ModeManager.EnablePrint = chkPrint.Checked;
            SaveSettings();
        }

        private void chkTwitter_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.ModeManager.EnableTwitter = chkTwitter.Checked;
            SaveSettings();
        }

        #endregion

        #region E-mail

        /// <summary>
        /// Enabling the email tab and the Mailchimp controls sits after the guard. During a refresh
        /// these controls therefore keep whatever Enabled state they already had.
        /// </summary>
        private void checkBoxEmailEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.emailEnabled = checkBoxEmailEnabled.Checked;
            tcEmail.Enabled = checkBoxEmailEnabled.Checked;
            textBoxMailchimpApi.Enabled = checkBoxEmailEnabled.Checked;
            comboBoxMailchimpList.Enabled = checkBoxEmailEnabled.Checked;
            mailchimpRefresh.Enabled = checkBoxEmailEnabled.Checked;
            chklMailchimpGroups.Enabled = checkBoxEmailEnabled.Checked;
            chkMailchimpSendConfirmation.Enabled = checkBoxEmailEnabled.Checked;
            chkMailcimpSendWelcome.Enabled = checkBoxEmailEnabled.Checked;
            SaveSettings();
        }

        private void cmbEmailService_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is compared with the EMAIL_SENDGRID text, so any other entry and a
            // missing selection (null) both count as SMTP and show the SMTP panel.
            bool sendgrid = (string)cmbEmailService.SelectedItem == EMAIL_SENDGRID;
            pnlSendgrid.Visible = sendgrid;
            pnlSmtp.Visible = !sendgrid;
            // The panel switch runs before this guard, so a refresh that sets the selected service
            // also shows its panel without storing anything.
            if (isRefreshing) return;
            ConfigManager.emailManager.EmailService = sendgrid ? EmailManager.EmailServices.Sendgrid : EmailManager.EmailServices.SMTP;
            SaveSettings();
        }

        private void chkEmailAskName_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.EmailAskName = chkEmailAskName.Checked;
            SaveSettings();
        }

        private void txtSendgridApiKey_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SendgridApiKey = txtSendgridApiKey.Text;
            SaveSettings();
        }

        private void txtSendgridFromEmail_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SendgridFromEmail = txtSendgridFromEmail.Text;
            SaveSettings();
        }

        private void txtSendgridFromName_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SendgridFromName = txtSendgridFromName.Text;
            SaveSettings();
        }

        private void txtSendgridSubject_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SendgridSubject = txtSendgridSubject.Text;
            SaveSettings();
        }

        private void txtSendgridBcc_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SendgridBCC = txtSendgridBcc.Text;
            SaveSettings();
        }

        private void txtSendgridBody_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SendgridBody = txtSendgridBody.Text;
            SaveSettings();
        }

        private void txtSmtpServer_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPServer = txtSmtpServer.Text;
            SaveSettings();
        }

        /// <summary>
        /// Only a whole number is stored; txtSmtpPort_Validating keeps the focus on a bad one.
        /// </summary>
        private void txtSmtpPort_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            int port;
            // TryParse accepts any int, so a value such as 70000 is stored here, and text such as
            // "25a" or an empty box leaves the previous port. The 1 to 65535 range is checked only
            // when the box validates.
            if (int.TryParse(txtSmtpPort.Text, out port))
            {
                ConfigManager.emailManager.SMTPPort = port;
                SaveSettings();
            }
        }

        private void txtSmtpPort_Validating(object sender, CancelEventArgs e)
        {
            int port;
            // Cancel keeps the focus in the port box: "587" passes, while "0", "70000" and "abc"
            // all show the message.
            if (!int.TryParse(txtSmtpPort.Text, out port) || port <= 0 || port > 65535)
            {
                e.Cancel = true;
                ShowMessage("Please enter a port number between 1 and 65535.");
            }
        }

        private void chkSmtpSsl_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPSSL = chkSmtpSsl.Checked;
            SaveSettings();
        }

        private void txtSmtpUsername_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPUsername = txtSmtpUsername.Text;
            SaveSettings();
        }

        private void txtSmtpPassword_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPPassword = txtSmtpPassword.Text;
            SaveSettings();
        }

        private void txtSmtpFromEmail_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPFromEmail = txtSmtpFromEmail.Text;
            SaveSettings();
        }

        private void txtSmtpFromName_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPFromName = txtSmtpFromName.Text;
            SaveSettings();
        }

        private void txtSmtpSubject_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPSubject = txtSmtpSubject.Text;
            SaveSettings();
        }

        private void txtSmtpBcc_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPBCC = txtSmtpBcc.Text;
            SaveSettings();
        }

        private void txtSmtpBody_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.SMTPBody = txtSmtpBody.Text;
            SaveSettings();
        }

        /// <summary>
        /// The Mailchimp key and the two Mailchimp switches below are stored in the email manager
        /// only; the sharing queue sync copies none of them.
        /// </summary>
        private void textBoxMailchimpApi_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.mailchimpApiKey = textBoxMailchimpApi.Text;
            SaveSettings();
        }

        private void chkMailchimpSendConfirmation_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.mailchimpSendConfirmation = chkMailchimpSendConfirmation.Checked;
            SaveSettings();
        }

        private void chkMailcimpSendWelcome_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.emailManager.mailchimpSendWelcome = chkMailcimpSendWelcome.Checked;
            SaveSettings();
        }

        #endregion

        #region MMS

        private void checkBoxEnableMms_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            // The MMS service combo and the Twilio panel are enabled after the guard, so during a
            // refresh their Enabled state is left as it was.
            ConfigManager.MmsEnabled = checkBoxEnableMms.Checked;
            cmdMmsService.Enabled = checkBoxEnableMms.Checked;
            pnlTwilio.Enabled = checkBoxEnableMms.Checked;
            SaveSettings();
        }

        private void cmdMmsService_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The selection is compared with MMS_TWILIO, so any other entry or none stores false.
            // The sync passes this value on as the queue's TwilioCustomAccount.
            bool twilio = (string)cmdMmsService.SelectedItem == MMS_TWILIO;
            pnlTwilio.Visible = twilio;
            if (isRefreshing) return;
            ConfigManager.TwilioManager.TwilioEnabled = twilio;
            SaveSettings();
        }

        private void txtTwilioAccountSid_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.TwilioManager.AccountSid = txtTwilioAccountSid.Text;
            SaveSettings();
        }

        private void txtTwilioToken_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.TwilioManager.AuthToken = txtTwilioToken.Text;
            SaveSettings();
        }

        private void txtTwilioFromNumber_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.TwilioManager.FromNumber = txtTwilioFromNumber.Text;
            SaveSettings();
        }

        private void txtTwilioMessage_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.TwilioManager.Message = txtTwilioMessage.Text;
            SaveSettings();
        }

        #endregion

        #region Facebook

        /// <summary>
        /// The message, like and page fields only apply while posting is on.
        /// </summary>
        private void checkBoxEnablePersonalFacebookPosts_CheckedChanged(object sender, EventArgs e)
        {
            // Dependent controls are enabled before the guard, so RefreshControls setting this box
            // also sets them.
            bool enabled = checkBoxEnablePersonalFacebookPosts.Checked;
            textBoxWallMessage.Enabled = enabled;
            checkBoxLikePageToPost.Enabled = enabled;
            radioButtonAsk.Enabled = enabled;
            radioButtonRequire.Enabled = enabled;
            textBoxPageURL.Enabled = enabled;
            chkFbUserDefaultCredentials.Enabled = enabled;
            // The app ID box opens only when posting is on and the default app is not ticked; with
            // posting on and the default ticked it stays locked.
            textBoxFBAppID.Enabled = enabled && !chkFbUserDefaultCredentials.Checked;
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.postsEnabled = enabled;
            SaveSettings();
        }

        private void textBoxWallMessage_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.wallMessage = textBoxWallMessage.Text;
            SaveSettings();
        }

        private void checkBoxLikePageToPost_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            // The sync copies likePage into the queue's FacebookEnableLikeGate, pageURL into
            // FacebookLikeWebpage and albumName into FacebookAlbum.
            ConfigManager.facebookUserManager.likePage = checkBoxLikePageToPost.Checked;
            SaveSettings();
        }

        private void radioButtonAsk_CheckedChanged(object sender, EventArgs e)
        {
            // The Ask and Require radio buttons form a pair handled like the mode radios: only the
            // newly ticked one stores its option.
            if (isRefreshing || !radioButtonAsk.Checked) return;
            ConfigManager.facebookUserManager.likeOption = FacebookUserManager.LikeOption.Ask;
            SaveSettings();
        }

        private void radioButtonRequire_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing || !radioButtonRequire.Checked) return;
            ConfigManager.facebookUserManager.likeOption = FacebookUserManager.LikeOption.Require;
            SaveSettings();
        }

        private void textBoxPageURL_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.pageURL = textBoxPageURL.Text;
            SaveSettings();
        }

        private void textBoxAlbumName_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.albumName = textBoxAlbumName.Text;
            SaveSettings();
        }

        private void textBoxAskMessage_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.askMessage = textBoxAskMessage.Text;
            SaveSettings();
        }

        private void checkBoxFacebookDisableUserMessage_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.disableUserWallMessage = checkBoxFacebookDisableUserMessage.Checked;
            SaveSettings();
        }

        /// <summary>
        /// With the default app the app ID box is emptied and locked, as RefreshControls shows it.
        /// </summary>
        private void chkFbUserDefaultCredentials_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.UseDefaultfbApp = chkFbUserDefaultCredentials.Checked;
            // This reads postsEnabled from the manager rather than the posting check box; the two
            // agree once the posting handler has stored its value.
            textBoxFBAppID.Enabled = !chkFbUserDefaultCredentials.Checked && ConfigManager.facebookUserManager.postsEnabled;
            // Setting Text raises textBoxFBAppID_TextChanged. The raised flag stops that handler
            // from writing the blank into fbAppID, so an ID such as "123" survives ticking the
            // default and reappears when it is unticked.
            isRefreshing = true;
            textBoxFBAppID.Text = chkFbUserDefaultCredentials.Checked ? string.Empty : ConfigManager.facebookUserManager.fbAppID;
            isRefreshing = false;
            SaveSettings();
        }

        private void textBoxFBAppID_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookUserManager.fbAppID = textBoxFBAppID.Text;
            SaveSettings();
        }

        private void checkBoxEnableFanPageUploads_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookClientManager.UploadsEnabled = checkBoxEnableFanPageUploads.Checked;
            SaveSettings();
        }

        private void comboBoxFanPage_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null after the page list is cleared or when nothing is chosen; in
            // that case FanPage keeps its previous value.
            if (isRefreshing || comboBoxFanPage.SelectedItem == null) return;
            // The stored value is the item's ToString, the text the combo box shows for that page.
            ConfigManager.facebookClientManager.FanPage = comboBoxFanPage.SelectedItem.ToString();
            SaveSettings();
        }

        private void textBoxAlbumNameFanPage_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookClientManager.AlbumName = textBoxAlbumNameFanPage.Text;
            SaveSettings();
        }

        private void textBoxPhotoCaptionFanPage_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookClientManager.PhotoCaption = textBoxPhotoCaptionFanPage.Text;
            SaveSettings();
        }

        private void chkFBAutoUploadDefaultCredentials_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            // The box's Enabled state here depends only on the default switch, not on the fan page
            // upload switch.
            bool useDefault = chkFBAutoUploadDefaultCredentials.Checked;
            ConfigManager.facebookClientManager.UseDefaultfbApp = useDefault;
            textBoxAppId.Enabled = !useDefault;
            textBoxAppSecret.Enabled = !useDefault;
            // The same pattern as the user app switch: the flag keeps the two TextChanged handlers
            // from overwriting the stored AppId and AppSecret with the blanks, so they return when
            // the default is unticked.
            isRefreshing = true;
            textBoxAppId.Text = useDefault ? string.Empty : ConfigManager.facebookClientManager.AppId;
            textBoxAppSecret.Text = useDefault ? string.Empty : ConfigManager.facebookClientManager.AppSecret;
            isRefreshing = false;
            SaveSettings();
        }

        private void textBoxAppId_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookClientManager.AppId = textBoxAppId.Text;
            SaveSettings();
        }

        private void textBoxAppSecret_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.facebookClientManager.AppSecret = textBoxAppSecret.Text;
            SaveSettings();
        }

        #endregion

        #region Twitter

        private void checkBoxTwitterPosts_CheckedChanged(object sender, EventArgs e)
        {
            // Dependent controls are enabled before the guard, so a refresh shows them as well.
            bool enabled = checkBoxTwitterPosts.Checked;
            textBoxTwitterWallMessage.Enabled = enabled;
            chkTwitterDefaultCredentials.Enabled = enabled;
            // The key and secret boxes open only with posting on and the default credentials
            // unticked.
            textBoxTwitterConsumerKey.Enabled = enabled && !chkTwitterDefaultCredentials.Checked;
            textBoxTwitterSecret.Enabled = enabled && !chkTwitterDefaultCredentials.Checked;
            if (isRefreshing) return;
            ConfigManager.twitterManager.postsEnabled = enabled;
            SaveSettings();
        }

        private void textBoxTwitterWallMessage_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.twitterManager.wallMessage = textBoxTwitterWallMessage.Text;
            SaveSettings();
        }

        private void checkBoxTwitterDisableUserMessage_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.twitterManager.disableUserWallMessage = checkBoxTwitterDisableUserMessage.Checked;
            SaveSettings();
        }

        /// <summary>
        /// The default credentials are the built-in key and secret; unticking empties both so the
        /// user enters their own.
        /// </summary>
        private void chkTwitterDefaultCredentials_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            bool useDefault = chkTwitterDefaultCredentials.Checked;
            // Ticking copies the built-in key and secret into the manager while the boxes stay
            // blank, so the built-in values are never shown. The sync then passes whatever
            // consumerKey and secret hold into the queue.
            ConfigManager.twitterManager.consumerKey = useDefault ? TwitterManager.DefaultClientID : string.Empty;
            ConfigManager.twitterManager.secret = useDefault ? TwitterManager.DefaultSecret : string.Empty;
            textBoxTwitterConsumerKey.Enabled = !useDefault;
            textBoxTwitterSecret.Enabled = !useDefault;
            // Without the flag, blanking the boxes would run their TextChanged handlers and
            // replace the default key and secret just set with empty strings.
            isRefreshing = true;
            textBoxTwitterConsumerKey.Text = string.Empty;
            textBoxTwitterSecret.Text = string.Empty;
            isRefreshing = false;
            SaveSettings();
        }

        private void textBoxTwitterConsumerKey_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.twitterManager.consumerKey = textBoxTwitterConsumerKey.Text;
            SaveSettings();
        }

        private void textBoxTwitterSecret_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.twitterManager.secret = textBoxTwitterSecret.Text;
            SaveSettings();
        }

        #endregion

        #region Instagram

        private void chkEnableInstagram_CheckedChanged(object sender, EventArgs e)
        {
            // Both Instagram fields follow the enable box before the guard, so a refresh also sets
            // them.
            chkInstagramAllowUserMessage.Enabled = chkEnableInstagram.Checked;
            txtInstagramWallMessage.Enabled = chkEnableInstagram.Checked;
            if (isRefreshing) return;
            ConfigManager.InstagramManager.InstagramEnabled = chkEnableInstagram.Checked;
            SaveSettings();
        }

        private void chkInstagramAllowUserMessage_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.InstagramManager.AllowUserMessage = chkInstagramAllowUserMessage.Checked;
            SaveSettings();
        }

        private void txtInstagramWallMessage_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.InstagramManager.WallMessage = txtInstagramWallMessage.Text;
            SaveSettings();
        }

        #endregion

        #region Microsites

        private void checkBoxMicrositesEnabled_CheckedChanged(object sender, EventArgs e)
        {
            // The microsite fields follow the switch before the guard. RefreshMicrositeEvents
            // loads events only when this switch is on and a user is stored.
            groupBox18.Enabled = checkBoxMicrositesEnabled.Checked;
            if (isRefreshing) return;
            ConfigManager.CyriVikImageHosting.Enabled = checkBoxMicrositesEnabled.Checked;
            SaveSettings();
        }

        private void textBoxMicrositesUser_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.CyriVikImageHosting.User = textBoxMicrositesUser.Text;
            SaveSettings();
        }

        private void textBoxMicrositesPassword_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.CyriVikImageHosting.Password = textBoxMicrositesPassword.Text;
            SaveSettings();
        }

        private void comboBoxMicrositesEvent_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            var ev = comboBoxMicrositesEvent.SelectedItem as CyriVikImageHostingEvent;
            // Saved under "MicrositesEvent", the value RefreshMicrositeEvents reads to reselect an
            // event by ID; with nothing selected an empty string is saved.
            RegistryHelper.SaveToRegistry("MicrositesEvent", ev == null ? string.Empty : ev.ID);
        }

        #endregion

        #region Overlay

        private void checkBoxEnableOverlay_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.EnableOverlay = checkBoxEnableOverlay.Checked;
            SaveSettings();
        }

        /// <summary>
        /// Ticks in the overlay target list switch the overlay of that folder source on or off.
        /// </summary>
        private void clbOverlayTarget_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the item's state changes, which is why e.NewValue, not the
            // list's current check state, gives the new tick.
            if (isRefreshing) return;
            // The items are the SourceItem entries built by RefreshRefreshOverlayTargets, one per
            // folder source.
            var item = (SourceItem)clbOverlayTarget.Items[e.Index];
            // The item is matched to its source by ID. When the ID no longer belongs to any folder
            // source, nothing is changed and nothing is saved.
            var settings = ConfigManager.ImageSourceSettings.OfType<FolderImageSourceSettings>().FirstOrDefault(s => s.ID == item.ID);
            if (settings != null)
            {
                // ApplyOverlay is set on the settings object held in
                // ConfigManager.ImageSourceSettings itself, and SaveSettings then persists it.
                settings.ApplyOverlay = e.NewValue == CheckState.Checked;
                SaveSettings();
            }
        }

        #endregion

        #region Printing

        private void checkBoxEnablePrint_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.printManager.printEnabled = enablePrinter.Checked;
            SaveSettings();
        }

        private void checkBoxPrinterSinglePrintOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.printManager.singlePrintOnly = checkBoxPrinterSinglePrintOnly.Checked;
            SaveSettings();
        }

        #endregion

        #region Animation

        /// <summary>
        /// The animation numbers can be edited only with animation on, as RefreshControls sets
        /// them.
        /// </summary>
        private void chkCreateAnimation_CheckedChanged(object sender, EventArgs e)
        {
            // Dependent controls are set before the guard, so RefreshControls setting this box
            // updates them too.
            bool on = chkCreateAnimation.Checked;
            // The three animation numbers also need the check box itself to be enabled. If it is
            // ticked but disabled, count, length and size stay locked while the overlay fields
            // remain editable.
            numNumPhotosPerAnimation.Enabled = on && chkCreateAnimation.Enabled;
            numAnimationImageLength.Enabled = on && chkCreateAnimation.Enabled;
            numAnimationSize.Enabled = on && chkCreateAnimation.Enabled;
            numAnimationOverlLength.Enabled = on;
            txtAnimationOverlayPath.Enabled = on;
            btnAnimationOverlayPath.Enabled = on;
            flpAnimation.Enabled = on;
            btnAnimReset.Enabled = on;
            btnAnimRemoveSelected.Enabled = on;
            // Everything below stores the switch, so a refresh changes only the controls' state.
            if (isRefreshing) return;
            ConfigManager.AnimationCreate = on;
            SaveSettings();
            // The setting is saved before the video creator is started or stopped. While no event
            // runs, the creator is not touched here.
            if (ConfigManager.EventStatus.IsStarted)
            {
                if (on) VideoCreator.Instance.Start();
                else VideoCreator.Instance.Stop();
            }
        }

        private void numNumPhotosPerAnimation_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            // NumericUpDown gives a decimal; the count and the size are cast to int, while the two
            // lengths are cast to double.
            ConfigManager.AnimationNumPhotos = (int)numNumPhotosPerAnimation.Value;
            SaveSettings();
        }

        private void numAnimationImageLength_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.AnimationImageLength = (double)numAnimationImageLength.Value;
            SaveSettings();
        }

        private void numAnimationSize_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.AnimationSize = (int)numAnimationSize.Value;
            SaveSettings();
        }

        private void numAnimationOverlLength_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.AnimationOverlayLength = (double)numAnimationOverlLength.Value;
            SaveSettings();
        }

        private void chkAnimationAutoReverse_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.AnimationAutoReverse = chkAnimationAutoReverse.Checked;
            SaveSettings();
        }

        private void chkAnimationShowGifOnly_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.AnimationShowGifOnly = chkAnimationShowGifOnly.Checked;
            SaveSettings();
        }

        /// <summary>
        /// Remembers which source feeds the animations; the first entry means all sources.
        /// </summary>
        private void cmbAnimationSources_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            var item = cmbAnimationSources.SelectedItem as SourceItem;
            // The "All sources" entry carries an empty ID, so choosing it saves an empty string
            // under "AnimationSource", the value RefreshAnimationsSources reads back to reselect.
            RegistryHelper.SaveToRegistry("AnimationSource", item == null ? string.Empty : item.ID);
        }

        #endregion

        #region Barcode scanning

        private void nudFishCountOfImages_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            // Each barcode and scan number is stored in ConfigManager and saved at once. The sync
            // takes the queue's Fish URL and IDs from the application settings, not from these
            // values.
            ConfigManager.FishFilesCount = (int)nudFishFilesCount.Value;
            SaveSettings();
        }

        private void nudFishWaitingTime_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.FishWaitingTime = (int)nudFishWaitingTime.Value;
            SaveSettings();
        }

        private void nudBarcodeOffset_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.FishIDOffset = (int)nudBarcodeOffset.Value;
            SaveSettings();
        }

        private void nudBarcodeLength_ValueChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            ConfigManager.FishIDLength = (int)nudBarcodeLength.Value;
            SaveSettings();
        }

        private void chkBarcodeShowPopup_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            // Written straight to the registry, with no SaveSettings call and no sync.
            RegistryHelper.SaveToRegistry("BarcodeShowPopup", chkBarcodeShowPopup.Checked);
        }

        #endregion

        #region Privacy, Photoshop, command file

        private void chkPrivacyCaptureLocally_CheckedChanged(object sender, EventArgs e)
        {
            // The browse button follows the check box before the guard.
            btnPrivacyBrowse.Enabled = chkPrivacyCaptureLocally.Checked;
            if (isRefreshing) return;
            // As with data capture, the manager saves itself before SaveSettings, and the sync
            // copies LocalDataCapture into the queue.
            ConfigManager.dataCaptureSettingsManager.LocalDataCapture = chkPrivacyCaptureLocally.Checked;
            ConfigManager.dataCaptureSettingsManager.SaveToRegistry();
            SaveSettings();
        }

        private void chkPsAutomation_CheckedChanged(object sender, EventArgs e)
        {
            // The Photoshop group follows the switch before the guard, so a refresh shows it too.
            gbPsSettings.Enabled = chkPsAutomation.Checked;
            if (isRefreshing) return;
            // The Photoshop handlers persist through PhotoshopHelper's own SaveSettings rather
            // than the form's, so no sharing queue sync follows them.
            PhotoshopHelper.Instance.Enabled = chkPsAutomation.Checked;
            PhotoshopHelper.Instance.SaveSettings();
        }

        private void txtPsAction_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            PhotoshopHelper.Instance.Action = txtPsAction.Text;
            PhotoshopHelper.Instance.SaveSettings();
        }

        private void txtPsSet_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            PhotoshopHelper.Instance.Set = txtPsSet.Text;
            PhotoshopHelper.Instance.SaveSettings();
        }

        private void txtDropletPath_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            PhotoshopHelper.Instance.DropletPath = txtPsDropletPath.Text;
            PhotoshopHelper.Instance.SaveSettings();
        }

        private void rbPsPerformAction_CheckedChanged(object sender, EventArgs e)
        {
            // The action and droplet radio buttons form a pair; only the newly ticked one sets the
            // mode.
            if (isRefreshing || !rbPsPerformAction.Checked) return;
            PhotoshopHelper.Instance.Mode = PhotoshopHelper.PsMode.Action;
            PhotoshopHelper.Instance.SaveSettings();
        }

        private void rbPsStartDroplet_CheckedChanged(object sender, EventArgs e)
        {
            if (isRefreshing || !rbPsStartDroplet.Checked) return;
            PhotoshopHelper.Instance.Mode = PhotoshopHelper.PsMode.Droplet;
            PhotoshopHelper.Instance.SaveSettings();
        }

        /// <summary>
        /// A new command file starts being read from its first line; while an event runs it is
        /// followed at once, otherwise from the next Start.
        /// </summary>
        private void txtCommandsFile_TextChanged(object sender, EventArgs e)
        {
            if (isRefreshing) return;
            // This runs on every text change, so while an event runs Start is called for each
            // partial path as it is typed.
            ConfigManager.CommandFile = txtCommandsFile.Text;
            SaveSettings();
            // With no event running, resetting CurrentLine to 0 makes the next Start read the file
            // from its first line.
            if (ConfigManager.EventStatus.IsStarted)
                CommandFileWatcher.Instance.Start(ConfigManager.CommandFile);
            else
                CommandFileWatcher.Instance.CurrentLine = 0;
        }

        #endregion
    }
}
