/*
 * Copies the saved settings from ConfigManager and several singleton managers into the main form's
 * controls. These cover Facebook, Twitter, email, MMS, printing, animation, Photoshop, mosaic,
 * barcode scanning and surveys. RefreshControls is the single entry point, and it keeps
 * isRefreshing true from its first step until its last. Each control's enabled state is derived
 * from the matching feature flag, so dependent fields are greyed out when their feature is off.
 * Optional tabs are added to or removed from mainTabControl according to feature flags. Printer
 * rows are rebuilt only when refreshPrinters is true, and mosaic controls are reloaded only when
 * refreshMosaicTab is true.
 */
namespace ValsaVik
{
    #region

    using Classes;
    using EventCloud;
    using ValsaVik.Surveys;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows.Forms;

    #endregion

    public partial class MainInterface : Form
    {
        /// <summary>
        /// Writes configuration into the controls without saving anything back. refreshPrinters
        /// (default true) decides whether the printer rows are recreated, and refreshMosaicTab
        /// (default false) decides whether the mosaic section is reloaded and its event
        /// re-subscribed.
        /// </summary>
        private void RefreshControls(bool refreshPrinters = true, bool refreshMosaicTab = false)
        {
            // Set before any control is touched and cleared again as the very last statement, so
            // it is true for the whole time the controls are being written.
            isRefreshing = true;

            // Any() returns false on an empty list, so Start is disabled both when there are no
            // image sources and when none of them is enabled.
            this.buttonStart.Enabled = ConfigManager.ImageSourceSettings.Any(p => p.Enabled);
            // The EventCloud start button needs everything Start needs, plus either a login or
            // cache mode.
            this.buttonStartEC.Enabled = this.buttonStart.Enabled && (EventCloudHelper.IsLoggedIn || EventCloudHelper.CacheMode);
            btnAddSourceEC.Enabled = !ConfigManager.IsVirtualEvent;
            // Remove and Edit are disabled on every refresh, whatever the configuration says.
            btnRemoveSourceEC.Enabled = false;
            btnEditSourceEC.Enabled = false;

            // Each child of the panel is cast directly to ImageSourceControl, so any other control
            // type placed in this panel would throw InvalidCastException here.
            foreach (var c in this.ActualImageSourcesPanel.Controls)
                ((ImageSourceControl)c).RefreshControl();

            this.textBoxName.Text = ConfigManager.servername;
            this.textBoxNameEC.Text = ConfigManager.servername;
            chkBoxCreatePrintable4x6Strips.Checked = ConfigManager.CreatePrintable4x6;
            this.checkBoxEnableDisclaimer.Checked = ConfigManager.DisclaimerEnabled;
            this.checkBoxEnablePersonalFacebookPosts.Checked = ConfigManager.facebookUserManager.postsEnabled;
            this.textBoxWallMessage.Text = ConfigManager.facebookUserManager.wallMessage;
            // The personal-post fields on the lines below follow postsEnabled, so turning posts
            // off greys them out while keeping their stored values visible.
            this.textBoxWallMessage.Enabled = ConfigManager.facebookUserManager.postsEnabled;
            this.checkBoxLikePageToPost.Checked = ConfigManager.facebookUserManager.likePage;
            this.checkBoxLikePageToPost.Enabled = ConfigManager.facebookUserManager.postsEnabled;
            this.radioButtonAsk.Checked = ConfigManager.facebookUserManager.likeOption == FacebookUserManager.LikeOption.Ask;
            this.radioButtonAsk.Enabled = ConfigManager.facebookUserManager.postsEnabled;
            this.radioButtonRequire.Checked = ConfigManager.facebookUserManager.likeOption == FacebookUserManager.LikeOption.Require;
            this.radioButtonRequire.Enabled = ConfigManager.facebookUserManager.postsEnabled;
            this.textBoxPageURL.Text = ConfigManager.facebookUserManager.pageURL;
            this.textBoxPageURL.Enabled = ConfigManager.facebookUserManager.postsEnabled;
            

            this.textBoxAlbumName.Text = ConfigManager.facebookUserManager.albumName;
            this.textBoxAskMessage.Text = ConfigManager.facebookUserManager.askMessage;
            this.checkBoxFacebookDisableUserMessage.Checked = ConfigManager.facebookUserManager.disableUserWallMessage;
            this.chkFbUserDefaultCredentials.Enabled = ConfigManager.facebookUserManager.postsEnabled;
            // With the default app, the App ID box is emptied and disabled. Only the text box
            // changes; fbAppID itself is left as it was.
            if (ConfigManager.facebookUserManager.UseDefaultfbApp)
            {
                this.chkFbUserDefaultCredentials.Checked = true;
                this.textBoxFBAppID.Enabled = false;
                this.textBoxFBAppID.Text = string.Empty;
            }
            else
            {
                this.chkFbUserDefaultCredentials.Checked = false;
                this.textBoxFBAppID.Enabled = ConfigManager.facebookUserManager.postsEnabled;
                this.textBoxFBAppID.Text = ConfigManager.facebookUserManager.fbAppID;
            }

            // Every animation setting below depends on this checkbox's state.
            chkCreateAnimation.Enabled = ConfigManager.AppMode == AppModes.DeviceServer; //Should be enabled only in devicemode
            chkCreateAnimation.Checked = ConfigManager.AnimationCreate;
            // NumericUpDown.Value throws ArgumentOutOfRangeException if the stored setting falls
            // outside the control's Minimum..Maximum, and the same applies to the other numeric
            // controls in this method.
            numNumPhotosPerAnimation.Value = ConfigManager.AnimationNumPhotos;
            // The photo count, image length and size fields need the checkbox to be both checked
            // and enabled. For example, outside DeviceServer mode with AnimationCreate true, these
            // three are disabled.
            numNumPhotosPerAnimation.Enabled = chkCreateAnimation.Checked && chkCreateAnimation.Enabled;
            numAnimationImageLength.Value = (decimal)ConfigManager.AnimationImageLength;
            numAnimationImageLength.Enabled = chkCreateAnimation.Checked && chkCreateAnimation.Enabled;
            numAnimationSize.Value = ConfigManager.AnimationSize;
            numAnimationSize.Enabled = chkCreateAnimation.Checked && chkCreateAnimation.Enabled;
            numAnimationOverlLength.Value = (decimal)ConfigManager.AnimationOverlayLength;
            // The overlay length, path, browse button, list and list buttons test only Checked. In
            // the DeviceServer example above, they stay enabled even though the checkbox itself is
            // disabled.
            numAnimationOverlLength.Enabled = chkCreateAnimation.Checked;
            txtAnimationOverlayPath.Text = ConfigManager.AnimationOverlayPath;
            txtAnimationOverlayPath.Enabled = chkCreateAnimation.Checked;
            btnAnimationOverlayPath.Enabled = chkCreateAnimation.Checked;
            // Both checkboxes are always disabled here; only their checked state reflects the
            // configuration.
            chkAnimationAutoReverse.Enabled = false;
            chkAnimationShowGifOnly.Enabled = false;
            chkAnimationAutoReverse.Checked = ConfigManager.AnimationAutoReverse;
            chkAnimationShowGifOnly.Checked = ConfigManager.AnimationShowGifOnly;
            flpAnimation.Enabled = chkCreateAnimation.Checked;
            btnAnimReset.Enabled = chkCreateAnimation.Checked;
            btnAnimRemoveSelected.Enabled = chkCreateAnimation.Checked;

            comboBoxFanPage.Text = ConfigManager.facebookClientManager.FanPage;
            textBoxAlbumNameFanPage.Text = ConfigManager.facebookClientManager.AlbumName;
            checkBoxEnableFanPageUploads.Checked = ConfigManager.facebookClientManager.UploadsEnabled;
            textBoxPhotoCaptionFanPage.Text = ConfigManager.facebookClientManager.PhotoCaption;
            // With the default app, the ID and secret boxes are emptied and disabled. The else
            // branch fills them but does not set Enabled, so they keep whatever enabled state they
            // already had.
            if (ConfigManager.facebookClientManager.UseDefaultfbApp)
            {
                textBoxAppId.Text = string.Empty;
                textBoxAppId.Enabled = false;
                textBoxAppSecret.Text = string.Empty;
                textBoxAppSecret.Enabled = false;
                chkFBAutoUploadDefaultCredentials.Checked = true;
            }
            else
            {
                textBoxAppId.Text = ConfigManager.facebookClientManager.AppId;
                textBoxAppSecret.Text = ConfigManager.facebookClientManager.AppSecret;
                chkFBAutoUploadDefaultCredentials.Checked = false;
            }

            checkBoxTwitterPosts.Checked = ConfigManager.twitterManager.postsEnabled;
            textBoxTwitterWallMessage.Text = ConfigManager.twitterManager.wallMessage;
            textBoxTwitterWallMessage.Enabled = ConfigManager.twitterManager.postsEnabled;
            checkBoxTwitterDisableUserMessage.Checked = ConfigManager.twitterManager.disableUserWallMessage;
            chkTwitterDefaultCredentials.Enabled = ConfigManager.twitterManager.postsEnabled;
            // The test uses OR, so if either the consumer key or the secret equals its default,
            // both boxes are blanked and disabled. A custom key paired with the default secret is
            // therefore shown as default credentials.
            if ((ConfigManager.twitterManager.consumerKey == TwitterManager.DefaultClientID ||
                ConfigManager.twitterManager.secret == TwitterManager.DefaultSecret))
            {
                textBoxTwitterConsumerKey.Text = string.Empty;
                textBoxTwitterConsumerKey.Enabled = false;
                textBoxTwitterSecret.Text = string.Empty;
                textBoxTwitterSecret.Enabled = false;
                chkTwitterDefaultCredentials.Checked = true;
            }
            else
            {
                textBoxTwitterConsumerKey.Text = ConfigManager.twitterManager.consumerKey;
                // Custom Twitter credentials are editable only while Twitter posts are enabled.
                textBoxTwitterConsumerKey.Enabled = ConfigManager.twitterManager.postsEnabled;
                textBoxTwitterSecret.Text = ConfigManager.twitterManager.secret;
                textBoxTwitterSecret.Enabled = ConfigManager.twitterManager.postsEnabled;
                chkTwitterDefaultCredentials.Checked = false;
            }
            
            // Any service other than Sendgrid is shown as SMTP.
            if (ConfigManager.emailManager.EmailService == EmailManager.EmailServices.Sendgrid)
                cmbEmailService.SelectedItem = EMAIL_SENDGRID;
            else
                cmbEmailService.SelectedItem = EMAIL_SMTP;

            checkBoxEmailEnabled.Checked = ConfigManager.emailManager.emailEnabled;
            // Disabling the whole email tab control also disables every Sendgrid and SMTP field
            // inside it, without setting each one.
            tcEmail.Enabled = ConfigManager.emailManager.emailEnabled;

            txtSendgridApiKey.Text = ConfigManager.emailManager.SendgridApiKey;
            txtSendgridFromEmail.Text = ConfigManager.emailManager.SendgridFromEmail;
            txtSendgridFromName.Text = ConfigManager.emailManager.SendgridFromName;
            txtSendgridSubject.Text = ConfigManager.emailManager.SendgridSubject;
            txtSendgridBcc.Text = ConfigManager.emailManager.SendgridBCC;
            txtSendgridBody.Text = ConfigManager.emailManager.SendgridBody;

            txtSmtpServer.Text = ConfigManager.emailManager.SMTPServer;
            // The numeric port is shown as text, so the text box holds its decimal string, for
            // example 587 becomes "587".
            txtSmtpPort.Text = ConfigManager.emailManager.SMTPPort.ToString();
            chkSmtpSsl.Checked = ConfigManager.emailManager.SMTPSSL;
            txtSmtpUsername.Text = ConfigManager.emailManager.SMTPUsername;
            txtSmtpPassword.Text = ConfigManager.emailManager.SMTPPassword;
            txtSmtpFromEmail.Text = ConfigManager.emailManager.SMTPFromEmail;
            txtSmtpFromName.Text = ConfigManager.emailManager.SMTPFromName;
            txtSmtpSubject.Text = ConfigManager.emailManager.SMTPSubject;
            txtSmtpBcc.Text = ConfigManager.emailManager.SMTPBCC;
            txtSmtpBody.Text = ConfigManager.emailManager.SMTPBody;

            // The Mailchimp controls follow emailEnabled one by one, because they are enabled
            // individually rather than through tcEmail.
            textBoxMailchimpApi.Enabled = ConfigManager.emailManager.emailEnabled;
            comboBoxMailchimpList.Enabled = ConfigManager.emailManager.emailEnabled;
            mailchimpRefresh.Enabled = ConfigManager.emailManager.emailEnabled;
            chklMailchimpGroups.Enabled = ConfigManager.emailManager.emailEnabled;
            chkMailchimpSendConfirmation.Enabled = ConfigManager.emailManager.emailEnabled;
            chkMailcimpSendWelcome.Enabled = ConfigManager.emailManager.emailEnabled;
            textBoxMailchimpApi.Text = ConfigManager.emailManager.mailchimpApiKey;
            chkMailchimpSendConfirmation.Checked = ConfigManager.emailManager.mailchimpSendConfirmation;
            chkMailcimpSendWelcome.Checked = ConfigManager.emailManager.mailchimpSendWelcome;
            chkEmailAskName.Checked = ConfigManager.emailManager.EmailAskName;

            radioKioskMode.Checked = ConfigManager.ModeManager.KioskMode;
            radioBoothMode.Checked = ConfigManager.ModeManager.PCMode;
            chkEmail.Checked = ConfigManager.ModeManager.EnableEmail;
            chkFacebook.Checked = ConfigManager.ModeManager.EnableFaceBook;
            chkPrint.Checked = ConfigManager.ModeManager.EnablePrint;
            chkTwitter.Checked = ConfigManager.ModeManager.EnableTwitter;
            txtImage.Text = ConfigManager.ModeManager.BackgroundImage;

            // The combo is set only when Twilio is enabled. Otherwise its previous selection is
            // left untouched.
            if (ConfigManager.TwilioManager.TwilioEnabled)
                cmdMmsService.SelectedItem = MMS_TWILIO;

             // The combo and panel enablement follow the global MMS flag, while the panel's
             // visibility follows the Twilio flag. As a result, the Twilio panel can be visible
             // but disabled.
             cmdMmsService.Enabled = ConfigManager.MmsEnabled;
            pnlTwilio.Visible = ConfigManager.TwilioManager.TwilioEnabled;
            pnlTwilio.Enabled = ConfigManager.MmsEnabled;
            checkBoxEnableMms.Checked = ConfigManager.MmsEnabled;
            txtTwilioAccountSid.Text = ConfigManager.TwilioManager.AccountSid;
            txtTwilioToken.Text = ConfigManager.TwilioManager.AuthToken;
            txtTwilioFromNumber.Text = ConfigManager.TwilioManager.FromNumber;
            txtTwilioMessage.Text = ConfigManager.TwilioManager.Message;

            checkBoxEnableDataCapture.Checked = ConfigManager.dataCaptureSettingsManager.dataCapturingEnabled;
            checkBoxEnablePhotoFilters.Checked = ConfigManager.EnablePhotoFilters;
            textBoxCustomAppTitle.Text = ConfigManager.CustomAppTitle;
            // The custom alert view title is always cleared, never loaded from configuration.
            textBoxCustomAlertViewTitle.Text = string.Empty;
            // Only album mode selects the album radio button; any other mode shows event mode.
            if (ConfigManager.Mode == ConfigManager.PhotoMode.PhotoModeAlbums) {
                radioButtonAlbumMode.Checked = true;
            } else {
                radioButtonEventMode.Checked = true;
            }
            radioButtonEventMode.Visible = ConfigManager.IsPhotoModeEnabled;
            radioButtonAlbumMode.Visible = ConfigManager.IsPhotoModeEnabled;

            checkBoxPrinterSinglePrintOnly.Checked = ConfigManager.printManager.singlePrintOnly;
            enablePrinter.Checked = ConfigManager.printManager.printEnabled;
            // The rows are copied to a list before Clear() so each one can be disposed after
            // removal, because removing a control from the collection does not dispose it. Each
            // new row is wired to pr_SelectionChanged.
            if (refreshPrinters)
            {
                var oldPrinterRows = this.flpPrinters.Controls.Cast<Control>().ToList();
                this.flpPrinters.Controls.Clear();
                foreach (var oldRow in oldPrinterRows)
                    oldRow.Dispose();
                foreach (PrinterSettings printer in ConfigManager.printManager.Printers)
                {
                    var pr = new PrinterRow(printer);
                    pr.SelectionChanged += pr_SelectionChanged;
                    this.flpPrinters.Controls.Add(pr);
                }
            }
            checkBoxEnableOverlay.Checked = ConfigManager.EnableOverlay;
            checkBoxEnableOverlay.Enabled = ConfigManager.AppMode == AppModes.DeviceServer;
            textBoxOverlayPath.Text = ConfigManager.LandOverlayPath;
            textboxPortOverlayPath.Text = ConfigManager.PortOverlayPath;
            textBoxEventName.Text = ConfigManager.EventName;
            // TrackBar.Value throws ArgumentOutOfRangeException when UploadQuality is outside the
            // track bar's Minimum..Maximum.
            trackBarUploadQuality.Value = ConfigManager.UploadQuality;

            // Only 800, 1024 and 1280 map to their own buttons, and every other value selects
            // 2048. For example, a stored 1600 shows as 2048px.
            if (ConfigManager.IPadImageQuality == 800)
                radioButton800px.Checked = true;
            else if (ConfigManager.IPadImageQuality == 1024)
                radioButton1024px.Checked = true;
            else if (ConfigManager.IPadImageQuality == 1280)
                radioButton1280px.Checked = true;
            else
                radioButton2048px.Checked = true;

            // The chained assignment gives the checkbox and groupBox18 the same value, so the
            // microsite fields are editable only when hosting is enabled.
            groupBox18.Enabled = checkBoxMicrositesEnabled.Checked = ConfigManager.CyriVikImageHosting.Enabled;
            textBoxMicrositesUser.Text = ConfigManager.CyriVikImageHosting.User;
            textBoxMicrositesPassword.Text = ConfigManager.CyriVikImageHosting.Password;

            // Every exception from loading microsite events is swallowed, so a failure there does
            // not stop the rest of the controls from loading.
            try
            {
                RefreshMicrositeEvents();
            }
            catch
            { }

            chkEnableInstagram.Checked = ConfigManager.InstagramManager.InstagramEnabled;
            txtInstagramWallMessage.Text = ConfigManager.InstagramManager.WallMessage;
            chkInstagramAllowUserMessage.Checked = ConfigManager.InstagramManager.AllowUserMessage;
            chkInstagramAllowUserMessage.Enabled = ConfigManager.InstagramManager.InstagramEnabled;
            txtInstagramWallMessage.Enabled = ConfigManager.InstagramManager.InstagramEnabled;

            // The Contains checks let repeated refreshes add or remove each tab at most once. A
            // re-added page goes to the end of the tab order, because TabPages.Add appends.
            // Turning the feature off also turns off PhotoshopHelper automation.
            if (!ConfigManager.IsPhotoshopEnabled)
            {
                if (mainTabControl.TabPages.Contains(tabPagePhotoshop))
                    mainTabControl.TabPages.Remove(tabPagePhotoshop);

                PhotoshopHelper.Instance.Enabled = false;
            }
            else
            {
                if (!mainTabControl.TabPages.Contains(tabPagePhotoshop))
                    mainTabControl.TabPages.Add(tabPagePhotoshop);
            }

            // Works the same way as the Photoshop tab: disabling the feature hides the tab and
            // also switches MosaicProcessor off.
            if (!ConfigManager.IsMosaicEnabled)
            {
                if (mainTabControl.TabPages.Contains(tabPageMosaic))
                    mainTabControl.TabPages.Remove(tabPageMosaic);

                MosaicProcessor.Instance.Enabled = false;
            }
            else
            {
                if (!mainTabControl.TabPages.Contains(tabPageMosaic))
                    mainTabControl.TabPages.Add(tabPageMosaic);
            }


            // This read comes after the feature check above, so when Photoshop is disabled the
            // checkbox shows unchecked and the settings group is disabled.
            chkPsAutomation.Checked = PhotoshopHelper.Instance.Enabled;
            txtPsAction.Text = PhotoshopHelper.Instance.Action;
            txtPsSet.Text = PhotoshopHelper.Instance.Set;
            gbPsSettings.Enabled = chkPsAutomation.Checked;
            txtPsDropletPath.Text = PhotoshopHelper.Instance.DropletPath;

            // Every mode other than Action selects the droplet option.
            if (PhotoshopHelper.Instance.Mode == PhotoshopHelper.PsMode.Action)
            {
                rbPsPerformAction.Checked = true;
            }
            else
            {
                rbPsStartDroplet.Checked = true;
            }

            nudFishFilesCount.Value = ConfigManager.FishFilesCount;
            nudFishWaitingTime.Value = ConfigManager.FishWaitingTime;
            nudBarcodeOffset.Value = ConfigManager.FishIDOffset;
            nudBarcodeLength.Value = ConfigManager.FishIDLength;
            // The popup flag is read straight from the registry rather than from ConfigManager,
            // and it defaults to false when the value is absent.
            chkBarcodeShowPopup.Checked = RegistryHelper.GetFromRegistryBool("BarcodeShowPopup", false);

            // The barcode tab is shown or hidden by the same Contains-guarded add/remove as the
            // other optional tabs.
            if (!ConfigManager.BarcodeScanningEnabled)
            {
                if (mainTabControl.TabPages.Contains(tabPageBarcodeScanning))
                    mainTabControl.TabPages.Remove(tabPageBarcodeScanning);
            }
            else
            {
                if (!mainTabControl.TabPages.Contains(tabPageBarcodeScanning))
                    mainTabControl.TabPages.Add(tabPageBarcodeScanning);
            }

            chkPrivacyCaptureLocally.Checked = ConfigManager.dataCaptureSettingsManager.LocalDataCapture;
            txtPrivacyCaptureDirectory.Text = ConfigManager.LocalDataCapturePath;
            // The browse button is enabled only when local capture is checked.
            btnPrivacyBrowse.Enabled = chkPrivacyCaptureLocally.Checked;

            // Each refresh replaces the combo's data source with a new BindingList over the
            // current survey list.
            _surveysSource = new BindingList<Survey>(SurveyManager.Instance.Surveys);
            cmbSurveys.DataSource = _surveysSource;
            // These strings name the Survey and question properties the list controls bind to, so
            // renaming those properties requires changing the strings too.
            cmbSurveys.DisplayMember = "Title";
            cmbSurveys.ValueMember = "ID";
            lstQuestions.DisplayMember = "Description";
            lstQuestions.ValueMember = "ID";

            chkEnableSurveys.Checked = SurveyManager.Instance.Enabled;
            // FirstOrDefault returns null when no survey's ID matches ActiveSurvey. In that case
            // nothing is selected and ShowSurvey receives null.
            cmbSurveys.SelectedItem = SurveyManager.Instance.Surveys.FirstOrDefault(s => s.ID == SurveyManager.Instance.ActiveSurvey);
            ShowSurvey(SurveyManager.Instance.Surveys.FirstOrDefault(s => s.ID == SurveyManager.Instance.ActiveSurvey));


            // mosaicControlsRefreshing is true only while the mosaic controls are being written,
            // which is a narrower window than isRefreshing.
            if (refreshMosaicTab)
            {
                mosaicControlsRefreshing = true;

                // The locked state is applied before the values are written, so the controls
                // reflect whether the mosaic settings may be changed.
                if (MosaicProcessor.Instance.SettingsLocked)
                    LockMosaicControls();
                else
                    UnlockMosaicControls();

                chkMosaicCreate.Checked = MosaicProcessor.Instance.Enabled;
                nudMosaicCellHeight.Value = MosaicProcessor.Instance.CellHeight;
                nudMosaicCellWidth.Value = MosaicProcessor.Instance.CellWidth;
                nudMosaicTotalHeight.Value = MosaicProcessor.Instance.TotalHeight;
                nudMosaicTotalWidth.Value = MosaicProcessor.Instance.TotalWidth;
                chkMosaicMaintainAspectRatio.Checked = MosaicProcessor.Instance.MaintainAspectRatio;
                txtMosaicMasterImage.Text = MosaicProcessor.Instance.MasterImage;

                // The button text names the action a click would take, so a paused printer shows
                // "Resume".
                if (MosaicProcessor.Instance.PausePrint)
                    btnMosaicPrint.Text = "Resume\nPrinting";
                else
                    btnMosaicPrint.Text = "Pause\nPrinting";

                UpdateMosaicResult();
                RefreshMosaicPrinters();
                RefreshMosaicPaperSize();

                // The handler is removed before it is added, so repeated refreshes leave exactly
                // one subscription. Removing a handler that is not subscribed has no effect.
                MosaicProcessor.Instance.ResultUpdated -= Instance_ResultUpdated;
                MosaicProcessor.Instance.ResultUpdated += Instance_ResultUpdated;

                mosaicControlsRefreshing = false;
            }

             //Command Manager
            txtCommandsFile.Text = ConfigManager.CommandFile;

            // Cleared only after every section, including the optional printer and mosaic parts,
            // has been written.
            isRefreshing = false;
        }
    }

}
