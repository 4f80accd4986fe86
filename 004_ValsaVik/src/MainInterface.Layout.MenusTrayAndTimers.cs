/*
 * Sets up the tray menu, status bar, File menu and timers, then resumes layout on the tab pages
 * and containers.
 */
namespace ValsaVik {
    using System;
    
    
    /// <summary>
    /// Summary description for MainInterface.
    /// </summary>
    public partial class MainInterface : System.Windows.Forms.Form {
        
        /// <summary>
        /// Both Logout items share one Click handler, and the general timer ticks every second from
        /// startup.
        /// </summary>
        private void InitializeComponentPart5() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainInterface));
            this.labelResizeName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.textBoxResizeName.Location = new System.Drawing.Point(130, 50);
            this.textBoxResizeName.Name = "textBoxResizeName";
            this.textBoxResizeName.Size = new System.Drawing.Size(283, 20);
            this.textBoxResizeName.TabIndex = 4;
            // 
            // comboFanPage
            // 
            this.comboFanPage.Location = new System.Drawing.Point(0, 0);
            this.comboFanPage.Name = "comboFanPage";
            this.comboFanPage.Size = new System.Drawing.Size(121, 21);
            this.comboFanPage.TabIndex = 0;
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.settingsToolStripMenuItem.Text = "&Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // trayContextMenuStrip
            // 
            this.trayContextMenuStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.trayContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.logoutToolStripMenuItem,
            this.exitToolStripMenuItem});
            this.trayContextMenuStrip.Name = "trayContextMenuStrip";
            this.trayContextMenuStrip.Size = new System.Drawing.Size(117, 70);
            // 
            // logoutToolStripMenuItem
            // 
            this.logoutToolStripMenuItem.Name = "logoutToolStripMenuItem";
            this.logoutToolStripMenuItem.Size = new System.Drawing.Size(116, 22);
            this.logoutToolStripMenuItem.Text = "&Logout";
            this.logoutToolStripMenuItem.Click += new System.EventHandler(this.logoutToolStripMenuItem_Click);
            // 
            // trayIcon
            // 
            this.trayIcon.ContextMenuStrip = this.trayContextMenuStrip;
            this.trayIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("trayIcon.Icon")));
            this.trayIcon.Text = "ValsaVik";
            this.trayIcon.Visible = true;
            this.trayIcon.DoubleClick += new System.EventHandler(this.trayIcon_DoubleClick);
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssECSubscriptionStatus,
            this.toolStripStatusLabel1,
            this.tssIpAddress,
            this.toolStripStatusLabel3,
            this.tssOverlayStatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 486);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.ShowItemToolTips = true;
            this.statusStrip1.Size = new System.Drawing.Size(606, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "mainStatusStrip";
            // 
            // tssECSubscriptionStatus
            // 
            this.tssECSubscriptionStatus.Name = "tssECSubscriptionStatus";
            this.tssECSubscriptionStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(295, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // tssIpAddress
            // 
            this.tssIpAddress.Name = "tssIpAddress";
            this.tssIpAddress.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(295, 17);
            this.toolStripStatusLabel3.Spring = true;
            // 
            // tssOverlayStatus
            // 
            this.tssOverlayStatus.Name = "tssOverlayStatus";
            this.tssOverlayStatus.Size = new System.Drawing.Size(0, 17);
            // 
            // openFileDialogBackgroundImage
            // 
            this.openFileDialogBackgroundImage.FileName = "openFileDialogBackgroundImage";
            this.openFileDialogBackgroundImage.Filter = "PNG Files (*.png)|*.png";
            this.openFileDialogBackgroundImage.Title = "Select custom background image for the iPad application";
            this.openFileDialogBackgroundImage.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialogBackgroundImage_FileOk);
            // 
            // menuStrip1
            // 
            this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(606, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importToolStripMenuItem,
            this.exportToolStripMenuItem,
            this.toolStripMenuItem2,
            this.tsmiAutoStart,
            this.tsmiSeperator2,
            this.tsmiInstagramLogout,
            this.logoutToolStripMenuItem1});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.importToolStripMenuItem.Text = "Import...";
            this.importToolStripMenuItem.Click += new System.EventHandler(this.importToolStripMenuItem_Click);
            // 
            // exportToolStripMenuItem
            // 
            this.exportToolStripMenuItem.Name = "exportToolStripMenuItem";
            this.exportToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
            this.exportToolStripMenuItem.Text = "Export...";
            this.exportToolStripMenuItem.Click += new System.EventHandler(this.exportToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmiAutoStart
            // 
            this.tsmiAutoStart.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAutostartEnabled,
            this.tsmiAutostartGalleryUpload,
            this.tsmiAutoStartIgnoreValidationErrors});
            this.tsmiAutoStart.Name = "tsmiAutoStart";
            this.tsmiAutoStart.Size = new System.Drawing.Size(168, 22);
            this.tsmiAutoStart.Text = "Auto Start Event";
            // 
            // tsmiAutostartEnabled
            // 
            this.tsmiAutostartEnabled.Checked = true;
            this.tsmiAutostartEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiAutostartEnabled.Name = "tsmiAutostartEnabled";
            this.tsmiAutostartEnabled.Size = new System.Drawing.Size(196, 22);
            this.tsmiAutostartEnabled.Text = "Enabled";
            this.tsmiAutostartEnabled.Click += new System.EventHandler(this.tsmiAutostartEnabled_Click);
            // 
            // tsmiAutostartGalleryUpload
            // 
            this.tsmiAutostartGalleryUpload.Name = "tsmiAutostartGalleryUpload";
            this.tsmiAutostartGalleryUpload.Size = new System.Drawing.Size(196, 22);
            this.tsmiAutostartGalleryUpload.Text = "Gallery Upload";
            this.tsmiAutostartGalleryUpload.Click += new System.EventHandler(this.tsmiAutostartGalleryUpload_Click);
            //
            // tsmiAutoStartIgnoreValidationErrors
            //
            this.tsmiAutoStartIgnoreValidationErrors.Name = "tsmiAutoStartIgnoreValidationErrors";
            this.tsmiAutoStartIgnoreValidationErrors.Size = new System.Drawing.Size(196, 22);
            this.tsmiAutoStartIgnoreValidationErrors.Text = "Ignore Validation Errors";
            this.tsmiAutoStartIgnoreValidationErrors.Click += new System.EventHandler(this.tsmiAutoStartIgnoreValidationErrors_Click);
            // 
            // tsmiSeperator2
            // 
            this.tsmiSeperator2.Name = "tsmiSeperator2";
            this.tsmiSeperator2.Size = new System.Drawing.Size(165, 6);
            // 
            // tsmiInstagramLogout
            // 
            this.tsmiInstagramLogout.Name = "tsmiInstagramLogout";
            this.tsmiInstagramLogout.Size = new System.Drawing.Size(168, 22);
            this.tsmiInstagramLogout.Text = "Instagram Logout";
            this.tsmiInstagramLogout.Click += new System.EventHandler(this.tsmiInstagramLogout_Click);
            // 
            // logoutToolStripMenuItem1
            // 
            this.logoutToolStripMenuItem1.Name = "logoutToolStripMenuItem1";
            this.logoutToolStripMenuItem1.Size = new System.Drawing.Size(168, 22);
            this.logoutToolStripMenuItem1.Text = "Logout";
            this.logoutToolStripMenuItem1.Click += new System.EventHandler(this.logoutToolStripMenuItem_Click);
            // 
            // tmrECTimer
            // 
            this.tmrECTimer.Interval = 60000;
            this.tmrECTimer.Tick += new System.EventHandler(this.tmrECTimer_Tick);
            // 
            // tmrGeneralTimer
            // 
            this.tmrGeneralTimer.Enabled = true;
            this.tmrGeneralTimer.Interval = 1000;
            this.tmrGeneralTimer.Tick += new System.EventHandler(this.tmrGeneralTimer_Tick);
            // 
            // tmrBarcode
            // 
            this.tmrBarcode.Tick += new System.EventHandler(this.tmrBarcode_Tick);
            // 
            // MainInterface
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ClientSize = new System.Drawing.Size(606, 508);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip1;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(622, 547);
            this.Name = "MainInterface";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainInterface_FormClosing);
            this.Load += new System.EventHandler(this.MainInterface_Load);
            this.Shown += new System.EventHandler(this.MainInterface_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainInterface_KeyDown);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.MainInterface_KeyUp);
            this.mainTabControl.ResumeLayout(false);
            this.tabPageGeneral.ResumeLayout(false);
            this.tabPageGeneral.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.groupBox22.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.groupBoxOverlayEventName.ResumeLayout(false);
            this.groupBoxOverlayEventName.PerformLayout();
            this.groupBoxServer.ResumeLayout(false);
            this.groupBoxServer.PerformLayout();
            this.tabPageECServer.ResumeLayout(false);
            this.tabPageECServer.PerformLayout();
            this.groupBox23.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.groupBox21.ResumeLayout(false);
            this.groupBox21.PerformLayout();
            this.groupBoxEvent.ResumeLayout(false);
            this.tabPageiPad.ResumeLayout(false);
            this.tabPageiPad.PerformLayout();
            this.groupBoxImageQuality.ResumeLayout(false);
            this.groupBoxImageQuality.PerformLayout();
            this.groupBox17.ResumeLayout(false);
            this.groupBox17.PerformLayout();
            this.groupBoxCustomization.ResumeLayout(false);
            this.groupBoxCustomization.PerformLayout();
            this.groupBox11.ResumeLayout(false);
            this.groupBox11.PerformLayout();
            this.tabPagePCMode.ResumeLayout(false);
            this.tabPagePCMode.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox14.ResumeLayout(false);
            this.groupBox14.PerformLayout();
            this.groupBox15.ResumeLayout(false);
            this.groupBox15.PerformLayout();
            this.tabPageEmail.ResumeLayout(false);
            this.tabPageEmail.PerformLayout();
            this.tcEmail.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.pnlSmtp.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox24.ResumeLayout(false);
            this.groupBox24.PerformLayout();
            this.pnlSendgrid.ResumeLayout(false);
            this.groupBox31.ResumeLayout(false);
            this.groupBox31.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.tabPageMms.ResumeLayout(false);
            this.tabPageMms.PerformLayout();
            this.pnlTwilio.ResumeLayout(false);
            this.groupBox19.ResumeLayout(false);
            this.groupBox19.PerformLayout();
            this.tabPageFacebookUser.ResumeLayout(false);
            this.tabPageFacebookUser.PerformLayout();
            this.groupBox12.ResumeLayout(false);
            this.groupBox12.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.tabPageFacebookClient.ResumeLayout(false);
            this.tabPageFacebookClient.PerformLayout();
            this.groupBox9.ResumeLayout(false);
            this.groupBox9.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarUploadQuality)).EndInit();
            this.groupBox13.ResumeLayout(false);
            this.groupBox13.PerformLayout();
            this.groupBoxPageAndAlbum.ResumeLayout(false);
            this.groupBoxPageAndAlbum.PerformLayout();
            this.groupBoxFacebookAuthorization.ResumeLayout(false);
            this.groupBoxFacebookAuthorization.PerformLayout();
            this.tabPageTwitter.ResumeLayout(false);
            this.tabPageTwitter.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.tabPageMicrosites.ResumeLayout(false);
            this.tabPageMicrosites.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox18.ResumeLayout(false);
            this.groupBox18.PerformLayout();
            this.tabPageOverlay.ResumeLayout(false);
            this.tabPageOverlay.PerformLayout();
            this.groupBox16.ResumeLayout(false);
            this.groupBox16.PerformLayout();
            this.grpOverlaySettings.ResumeLayout(false);
            this.grpOverlaySettings.PerformLayout();
            this.tabPageSurveys.ResumeLayout(false);
            this.tabPageSurveys.PerformLayout();
            this.grpSurveys.ResumeLayout(false);
            this.grpSurveys.PerformLayout();
            this.pnlSurveys.ResumeLayout(false);
            this.pnlSurveys.PerformLayout();
            this.pnlQuestions.ResumeLayout(false);
            this.pnlQuestions.PerformLayout();
            this.groupBox8.ResumeLayout(false);
            this.groupBox8.PerformLayout();
            this.tabPagePrint.ResumeLayout(false);
            this.tabPagePrint.PerformLayout();
            this.groupBox10.ResumeLayout(false);
            this.tabPageInstagram.ResumeLayout(false);
            this.groupBox20.ResumeLayout(false);
            this.groupBox20.PerformLayout();
            this.tabPagePhotoshop.ResumeLayout(false);
            this.groupBox29.ResumeLayout(false);
            this.groupBox29.PerformLayout();
            this.gbPsSettings.ResumeLayout(false);
            this.gbPsSettings.PerformLayout();
            this.tabPageAnimation.ResumeLayout(false);
            this.tabPageAnimation.PerformLayout();
            this.groupBox30.ResumeLayout(false);
            this.groupBox28.ResumeLayout(false);
            this.groupBox28.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAnimationSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAnimationOverlLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAnimationImageLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNumPhotosPerAnimation)).EndInit();
            this.tabPageGalleryUpload.ResumeLayout(false);
            this.groupBox26.ResumeLayout(false);
            this.tabPageSharingQueue.ResumeLayout(false);
            this.groupBox27.ResumeLayout(false);
            this.groupBox27.PerformLayout();
            this.groupBox32.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSharingQueue)).EndInit();
            this.tabPageBarcodeScanning.ResumeLayout(false);
            this.tabPageBarcodeScanning.PerformLayout();
            this.grpBarcodeStatus.ResumeLayout(false);
            this.grpBarcodeSettings.ResumeLayout(false);
            this.grpBarcodeSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBarcodeOffset)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFishFilesCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBarcodeLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFishWaitingTime)).EndInit();
            this.grpBarcodeScanner.ResumeLayout(false);
            this.grpBarcodeScanner.PerformLayout();
            this.tabPrivacy.ResumeLayout(false);
            this.tabPrivacy.PerformLayout();
            this.tabPageMosaic.ResumeLayout(false);
            this.tabPageMosaic.PerformLayout();
            this.tabControlMosaicSettings.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicCellHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicTotalWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicTotalHeight)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicCellWidth)).EndInit();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.pnlMosaic.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.picMosaicStatus)).EndInit();
            this.groupBox25.ResumeLayout(false);
            this.groupBox25.PerformLayout();
            this.tabPageCommandFile.ResumeLayout(false);
            this.tabPageCommandFile.PerformLayout();
            this.tabPageLicense.ResumeLayout(false);
            this.tabPageLicense.PerformLayout();
            this.trayContextMenuStrip.ResumeLayout(false);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
