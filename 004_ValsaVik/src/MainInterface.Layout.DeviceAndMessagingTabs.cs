/*
 * Sets the position, size, text and event handlers of the controls on the device, PC mode, e-mail,
 * MMS and Facebook settings tabs, and adds each control to its group box, panel or tab page.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Net.Mail;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using ValsaVik.Common;
using Microsoft.Win32;
using Nancy.Hosting.Self;
using QRCoder;
using Newtonsoft.Json;
using System.ServiceModel.Channels;
using System.ServiceModel;
using System.Security.Cryptography;

namespace ValsaVik
{
    public partial class MainInterface : Form
    {
        /// <summary>
        /// pnlSmtp and pnlSendgrid are both placed at the same point and size on the General e-mail
        /// tab, so they overlap.
        /// </summary>
        private void InitializeComponentPart2()
        {
            //
            // radioButton1280px
            //
            this.radioButton1280px.CheckedChanged += new System.EventHandler(this.radioButton1280px_CheckedChanged);

            //
            // radioButton1024px
            //
            this.radioButton1024px.AutoSize = true;
            this.radioButton1024px.Location = new System.Drawing.Point(118, 20);
            this.radioButton1024px.Name = "radioButton1024px";
            this.radioButton1024px.Size = new System.Drawing.Size(63, 17);
            this.radioButton1024px.TabIndex = 1;
            this.radioButton1024px.Text = "1024 px";
            this.radioButton1024px.UseVisualStyleBackColor = true;
            this.radioButton1024px.CheckedChanged += new System.EventHandler(this.radioButton1024px_CheckedChanged);

            //
            // radioButton800px
            //
            this.radioButton800px.AutoSize = true;
            this.radioButton800px.Location = new System.Drawing.Point(17, 20);
            this.radioButton800px.Name = "radioButton800px";
            this.radioButton800px.Size = new System.Drawing.Size(57, 17);
            this.radioButton800px.TabIndex = 0;
            this.radioButton800px.Text = "800 px";
            this.radioButton800px.UseVisualStyleBackColor = true;
            this.radioButton800px.CheckedChanged += new System.EventHandler(this.radioButton800px_CheckedChanged);

            //
            // groupBox17 (Misc - Disclaimer Settings)
            //
            this.groupBox17.AutoSize = true;
            this.groupBox17.Controls.Add(this.linkLabelEditDisclaimer);
            this.groupBox17.Controls.Add(this.checkBoxEnableDisclaimer);
            this.groupBox17.Controls.Add(this.linkLabel1);
            this.groupBox17.Controls.Add(this.checkBoxEnableDataCapture);
            this.groupBox17.Location = new System.Drawing.Point(13, 343);
            this.groupBox17.Name = "groupBox17";
            this.groupBox17.Size = new System.Drawing.Size(414, 92);
            this.groupBox17.TabIndex = 4;
            this.groupBox17.TabStop = false;
            this.groupBox17.Text = "Misc.";

            //
            // linkLabelEditDisclaimer
            //
            this.linkLabelEditDisclaimer.AutoSize = true;
            this.linkLabelEditDisclaimer.Location = new System.Drawing.Point(217, 50);
            this.linkLabelEditDisclaimer.Name = "linkLabelEditDisclaimer";
            this.linkLabelEditDisclaimer.Size = new System.Drawing.Size(104, 13);
            this.linkLabelEditDisclaimer.TabIndex = 3;
            this.linkLabelEditDisclaimer.TabStop = true;
            this.linkLabelEditDisclaimer.Text = "Edit/View Disclaimer";
            this.linkLabelEditDisclaimer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelEditDisclaimer_LinkClicked);

            //
            // checkBoxEnableDisclaimer
            //
            this.checkBoxEnableDisclaimer.AutoSize = true;
            this.checkBoxEnableDisclaimer.Location = new System.Drawing.Point(217, 30);
            this.checkBoxEnableDisclaimer.Name = "checkBoxEnableDisclaimer";
            this.checkBoxEnableDisclaimer.Size = new System.Drawing.Size(110, 17);
            this.checkBoxEnableDisclaimer.TabIndex = 2;
            this.checkBoxEnableDisclaimer.Text = "Enable Disclaimer";
            this.checkBoxEnableDisclaimer.UseVisualStyleBackColor = true;
            this.checkBoxEnableDisclaimer.CheckedChanged += new System.EventHandler(this.checkBoxEnableDisclaimer_CheckedChanged);

            //
            // linkLabel1
            //
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(14, 50);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(99, 13);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Open save location";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);

            //
            // checkBoxEnableDataCapture
            //
            this.checkBoxEnableDataCapture.AutoSize = true;
            this.checkBoxEnableDataCapture.Location = new System.Drawing.Point(18, 30);
            this.checkBoxEnableDataCapture.Name = "checkBoxEnableDataCapture";
            this.checkBoxEnableDataCapture.Size = new System.Drawing.Size(133, 17);
            this.checkBoxEnableDataCapture.TabIndex = 0;
            this.checkBoxEnableDataCapture.Text = "Enable Data Capturing";
            this.checkBoxEnableDataCapture.UseVisualStyleBackColor = true;
            this.checkBoxEnableDataCapture.CheckedChanged += new System.EventHandler(this.checkBoxEnableDataCapture_CheckedChanged);

            //
            // groupBoxCustomization
            //
            this.groupBoxCustomization.Controls.Add(this.buttonSetBackgroundImagePortrait);
            this.groupBoxCustomization.Controls.Add(this.label14);
            this.groupBoxCustomization.Controls.Add(this.textBoxCustomAlertViewTitle);
            this.groupBoxCustomization.Controls.Add(this.buttonUseDefaultBackgroundImage);
            this.groupBoxCustomization.Controls.Add(this.buttonSetBackgroundImage);
            this.groupBoxCustomization.Controls.Add(this.labelCustomBackground);
            this.groupBoxCustomization.Controls.Add(this.textBoxCustomAppTitle);
            this.groupBoxCustomization.Controls.Add(this.labelCustomTitle);
            this.groupBoxCustomization.Location = new System.Drawing.Point(13, 36);
            this.groupBoxCustomization.Name = "groupBoxCustomization";
            this.groupBoxCustomization.Size = new System.Drawing.Size(414, 133);
            this.groupBoxCustomization.TabIndex = 1;
            this.groupBoxCustomization.TabStop = false;
            this.groupBoxCustomization.Text = "Customization";

            //
            // buttonSetBackgroundImagePortrait
            //
            this.buttonSetBackgroundImagePortrait.Location = new System.Drawing.Point(126, 106);
            this.buttonSetBackgroundImagePortrait.Name = "buttonSetBackgroundImagePortrait";
            this.buttonSetBackgroundImagePortrait.Size = new System.Drawing.Size(143, 23);
            this.buttonSetBackgroundImagePortrait.TabIndex = 6;
            this.buttonSetBackgroundImagePortrait.Text = "Portrait";
            this.buttonSetBackgroundImagePortrait.UseVisualStyleBackColor = true;
            this.buttonSetBackgroundImagePortrait.Click += new System.EventHandler(this.buttonSetBackgroundImagePortrait_Click);

            //
            // label14
            //
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(8, 60);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(111, 13);
            this.label14.TabIndex = 2;
            this.label14.Text = "Replace CyriVik With :";

            //
            // textBoxCustomAlertViewTitle
            //
            this.textBoxCustomAlertViewTitle.Location = new System.Drawing.Point(126, 57);
            this.textBoxCustomAlertViewTitle.MaxLength = 30;
            this.textBoxCustomAlertViewTitle.Name = "textBoxCustomAlertViewTitle";
            this.textBoxCustomAlertViewTitle.Size = new System.Drawing.Size(281, 20);
            this.textBoxCustomAlertViewTitle.TabIndex = 3;
            this.textBoxCustomAlertViewTitle.TextChanged += new System.EventHandler(this.textBoxCustomAlertviewTitle_TextChanged);

            //
            // buttonUseDefaultBackgroundImage
            //
            this.buttonUseDefaultBackgroundImage.Location = new System.Drawing.Point(275, 82);
            this.buttonUseDefaultBackgroundImage.Name = "buttonUseDefaultBackgroundImage";
            this.buttonUseDefaultBackgroundImage.Size = new System.Drawing.Size(131, 47);
            this.buttonUseDefaultBackgroundImage.TabIndex = 7;
            this.buttonUseDefaultBackgroundImage.Text = "Use Default";
            this.buttonUseDefaultBackgroundImage.UseVisualStyleBackColor = true;
            this.buttonUseDefaultBackgroundImage.Click += new System.EventHandler(this.buttonUseDefaultBackgroundImage_Click);

            //
            // buttonSetBackgroundImage
            //
            this.buttonSetBackgroundImage.Location = new System.Drawing.Point(126, 82);
            this.buttonSetBackgroundImage.Name = "buttonSetBackgroundImage";
            this.buttonSetBackgroundImage.Size = new System.Drawing.Size(143, 23);
            this.buttonSetBackgroundImage.TabIndex = 5;
            this.buttonSetBackgroundImage.Text = "Landscape";
            this.buttonSetBackgroundImage.UseVisualStyleBackColor = true;
            this.buttonSetBackgroundImage.Click += new System.EventHandler(this.buttonSetBackgroundImage_Click);

            //
            // labelCustomBackground
            //
            this.labelCustomBackground.AutoSize = true;
            this.labelCustomBackground.Location = new System.Drawing.Point(8, 98);
            this.labelCustomBackground.Name = "labelCustomBackground";
            this.labelCustomBackground.Size = new System.Drawing.Size(109, 13);
            this.labelCustomBackground.TabIndex = 4;
            this.labelCustomBackground.Text = "Custom Background :";

            //
            // textBoxCustomAppTitle
            //
            this.textBoxCustomAppTitle.Location = new System.Drawing.Point(126, 27);
            this.textBoxCustomAppTitle.MaxLength = 150;
            this.textBoxCustomAppTitle.Name = "textBoxCustomAppTitle";
            this.textBoxCustomAppTitle.Size = new System.Drawing.Size(281, 20);
            this.textBoxCustomAppTitle.TabIndex = 1;
            this.textBoxCustomAppTitle.TextChanged += new System.EventHandler(this.textBoxCustomAppTitle_TextChanged);

            //
            // labelCustomTitle
            //
            this.labelCustomTitle.AutoSize = true;
            this.labelCustomTitle.Location = new System.Drawing.Point(8, 30);
            this.labelCustomTitle.Name = "labelCustomTitle";
            this.labelCustomTitle.Size = new System.Drawing.Size(102, 13);
            this.labelCustomTitle.TabIndex = 0;
            this.labelCustomTitle.Text = "Custom Event Title :";

            //
            // groupBox11 (Sharing Options)
            //
            this.groupBox11.Controls.Add(this.chkEnableInstagram);
            this.groupBox11.Controls.Add(this.checkBoxEnablePhotoFilters);
            this.groupBox11.Controls.Add(this.checkBoxEnableMms);
            this.groupBox11.Controls.Add(this.checkBoxEnablePersonalFacebookPosts);
            this.groupBox11.Controls.Add(this.checkBoxTwitterPosts);
            this.groupBox11.Controls.Add(this.checkBoxEmailEnabled);
            this.groupBox11.Controls.Add(this.enablePrinter);
            this.groupBox11.Location = new System.Drawing.Point(13, 236);
            this.groupBox11.Name = "groupBox11";
            this.groupBox11.Size = new System.Drawing.Size(414, 98);
            this.groupBox11.TabIndex = 3;
            this.groupBox11.TabStop = false;
            this.groupBox11.Text = "Select Sharing Options";

            //
            // chkEnableInstagram
            //
            this.chkEnableInstagram.AutoSize = true;
            this.chkEnableInstagram.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.chkEnableInstagram.Location = new System.Drawing.Point(18, 73);
            this.chkEnableInstagram.Name = "chkEnableInstagram";
            this.chkEnableInstagram.Size = new System.Drawing.Size(108, 17);
            this.chkEnableInstagram.TabIndex = 6;
            this.chkEnableInstagram.Text = "Enable Instagram";
            this.chkEnableInstagram.UseVisualStyleBackColor = true;
            this.chkEnableInstagram.CheckedChanged += new System.EventHandler(this.chkEnableInstagram_CheckedChanged);

            //
            // checkBoxEnablePhotoFilters
            //
            this.checkBoxEnablePhotoFilters.AutoSize = true;
            this.checkBoxEnablePhotoFilters.Location = new System.Drawing.Point(279, 47);
            this.checkBoxEnablePhotoFilters.Name = "checkBoxEnablePhotoFilters";
            this.checkBoxEnablePhotoFilters.Size = new System.Drawing.Size(120, 17);
            this.checkBoxEnablePhotoFilters.TabIndex = 5;
            this.checkBoxEnablePhotoFilters.Text = "Enable Photo Filters";
            this.checkBoxEnablePhotoFilters.UseVisualStyleBackColor = true;
            this.checkBoxEnablePhotoFilters.CheckedChanged += new System.EventHandler(this.checkBoxEnablePhotoFilters_CheckedChanged);

            //
            // checkBoxEnableMms
            //
            this.checkBoxEnableMms.AutoSize = true;
            this.checkBoxEnableMms.Location = new System.Drawing.Point(172, 47);
            this.checkBoxEnableMms.Name = "checkBoxEnableMms";
            this.checkBoxEnableMms.Size = new System.Drawing.Size(87, 17);
            this.checkBoxEnableMms.TabIndex = 4;
            this.checkBoxEnableMms.Text = "Enable MMS";
            this.checkBoxEnableMms.UseVisualStyleBackColor = true;
            this.checkBoxEnableMms.CheckedChanged += new System.EventHandler(this.checkBoxEnableMms_CheckedChanged);

            //
            // checkBoxEnablePersonalFacebookPosts
            //
            this.checkBoxEnablePersonalFacebookPosts.AutoSize = true;
            this.checkBoxEnablePersonalFacebookPosts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.checkBoxEnablePersonalFacebookPosts.Location = new System.Drawing.Point(18, 22);
            this.checkBoxEnablePersonalFacebookPosts.Name = "checkBoxEnablePersonalFacebookPosts";
            this.checkBoxEnablePersonalFacebookPosts.Size = new System.Drawing.Size(148, 17);
            this.checkBoxEnablePersonalFacebookPosts.TabIndex = 0;
            this.checkBoxEnablePersonalFacebookPosts.Text = "Enable Facebook Posting";
            this.checkBoxEnablePersonalFacebookPosts.UseVisualStyleBackColor = true;
            this.checkBoxEnablePersonalFacebookPosts.CheckedChanged += new System.EventHandler(this.checkBoxEnablePersonalFacebookPosts_CheckedChanged);

            //
            // checkBoxTwitterPosts
            //
            this.checkBoxTwitterPosts.AutoSize = true;
            this.checkBoxTwitterPosts.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.checkBoxTwitterPosts.Location = new System.Drawing.Point(18, 47);
            this.checkBoxTwitterPosts.Name = "checkBoxTwitterPosts";
            this.checkBoxTwitterPosts.Size = new System.Drawing.Size(132, 17);
            this.checkBoxTwitterPosts.TabIndex = 3;
            this.checkBoxTwitterPosts.Text = "Enable Twitter Posting";
            this.checkBoxTwitterPosts.UseVisualStyleBackColor = true;
            this.checkBoxTwitterPosts.CheckedChanged += new System.EventHandler(this.checkBoxTwitterPosts_CheckedChanged);

            //
            // checkBoxEmailEnabled
            //
            this.checkBoxEmailEnabled.AutoSize = true;
            this.checkBoxEmailEnabled.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.checkBoxEmailEnabled.Location = new System.Drawing.Point(172, 19);
            this.checkBoxEmailEnabled.Name = "checkBoxEmailEnabled";
            this.checkBoxEmailEnabled.Size = new System.Drawing.Size(90, 17);
            this.checkBoxEmailEnabled.TabIndex = 1;
            this.checkBoxEmailEnabled.Text = "Enable E-mail";
            this.checkBoxEmailEnabled.UseVisualStyleBackColor = true;
            this.checkBoxEmailEnabled.CheckedChanged += new System.EventHandler(this.checkBoxEmailEnabled_CheckedChanged);

            //
            // enablePrinter
            //
            this.enablePrinter.AutoSize = true;
            this.enablePrinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.enablePrinter.Location = new System.Drawing.Point(279, 19);
            this.enablePrinter.Name = "enablePrinter";
            this.enablePrinter.Size = new System.Drawing.Size(97, 17);
            this.enablePrinter.TabIndex = 2;
            this.enablePrinter.Text = "Enable Printing";
            this.enablePrinter.UseVisualStyleBackColor = true;
            this.enablePrinter.CheckedChanged += new System.EventHandler(this.checkBoxEnablePrint_CheckedChanged);

            //
            // label6
            //
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(141, 5);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(182, 28);
            this.label6.TabIndex = 0;
            this.label6.Text = "Device Settings";

            //
            // tabPagePCMode
            //
            this.tabPagePCMode.Controls.Add(this.label4);
            this.tabPagePCMode.Controls.Add(this.groupBox2);
            this.tabPagePCMode.Controls.Add(this.radioKioskMode);
            this.tabPagePCMode.Controls.Add(this.radioBoothMode);
            this.tabPagePCMode.Controls.Add(this.groupBox14);
            this.tabPagePCMode.Controls.Add(this.groupBox15);
            this.tabPagePCMode.Location = new System.Drawing.Point(304, 4);
            this.tabPagePCMode.Name = "tabPagePCMode";
            this.tabPagePCMode.Size = new System.Drawing.Size(293, 451);
            this.tabPagePCMode.TabIndex = 10;
            this.tabPagePCMode.Text = "PCMode";
            this.tabPagePCMode.UseVisualStyleBackColor = true;

            //
            // label4
            //
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(155, 5);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(107, 28);
            this.label4.TabIndex = 0;
            this.label4.Text = "PC Mode";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            //
            // groupBox2 (PC Mode buttons)
            //
            this.groupBox2.Controls.Add(this.btnStartPcMode);
            this.groupBox2.Controls.Add(this.btnStopPcMode);
            this.groupBox2.Location = new System.Drawing.Point(12, 229);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(415, 65);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;

            //
            // btnStartPcMode
            //
            this.btnStartPcMode.Location = new System.Drawing.Point(56, 24);
            this.btnStartPcMode.Name = "btnStartPcMode";
            this.btnStartPcMode.Size = new System.Drawing.Size(119, 23);
            this.btnStartPcMode.TabIndex = 0;
            this.btnStartPcMode.Text = "Start PC Mode";
            this.btnStartPcMode.UseVisualStyleBackColor = true;
            this.btnStartPcMode.Click += new System.EventHandler(this.btnStartPcMode_Click);

            //
            // btnStopPcMode
            //
            this.btnStopPcMode.Location = new System.Drawing.Point(236, 24);
            this.btnStopPcMode.Name = "btnStopPcMode";
            this.btnStopPcMode.Size = new System.Drawing.Size(107, 23);
            this.btnStopPcMode.TabIndex = 1;
            this.btnStopPcMode.Text = "Stop PC Mode";
            this.btnStopPcMode.UseVisualStyleBackColor = true;

            //
            // radioKioskMode
            //
            this.radioKioskMode.AutoSize = true;
            this.radioKioskMode.Checked = true;
            this.radioKioskMode.Location = new System.Drawing.Point(248, 358);
            this.radioKioskMode.Name = "radioKioskMode";
            this.radioKioskMode.Size = new System.Drawing.Size(81, 17);
            this.radioKioskMode.TabIndex = 5;
            this.radioKioskMode.TabStop = true;
            this.radioKioskMode.Text = "Kiosk Mode";
            this.radioKioskMode.UseVisualStyleBackColor = true;
            this.radioKioskMode.CheckedChanged += new System.EventHandler(this.radioKioskMode_CheckedChanged);

            //
            // radioBoothMode
            //
            this.radioBoothMode.AutoSize = true;
            this.radioBoothMode.Location = new System.Drawing.Point(65, 358);
            this.radioBoothMode.Name = "radioBoothMode";
            this.radioBoothMode.Size = new System.Drawing.Size(83, 17);
            this.radioBoothMode.TabIndex = 4;
            this.radioBoothMode.Text = "Booth Mode";
            this.radioBoothMode.UseVisualStyleBackColor = true;
            this.radioBoothMode.CheckedChanged += new System.EventHandler(this.radioBoothMode_CheckedChanged);

            //
            // groupBox14 (PCMode Sharing Options)
            //
            this.groupBox14.Controls.Add(this.chkEmail);
            this.groupBox14.Controls.Add(this.chkPrint);
            this.groupBox14.Controls.Add(this.chkTwitter);
            this.groupBox14.Controls.Add(this.chkFacebook);
            this.groupBox14.Location = new System.Drawing.Point(12, 50);
            this.groupBox14.Name = "groupBox14";
            this.groupBox14.Size = new System.Drawing.Size(415, 70);
            this.groupBox14.TabIndex = 1;
            this.groupBox14.TabStop = false;
            this.groupBox14.Text = "Select Sharing Options";

            //
            // chkEmail
            //
            this.chkEmail.AutoSize = true;
            this.chkEmail.Location = new System.Drawing.Point(253, 19);
            this.chkEmail.Name = "chkEmail";
            this.chkEmail.Size = new System.Drawing.Size(90, 17);
            this.chkEmail.TabIndex = 2;
            this.chkEmail.Text = "Enable E-mail";
            this.chkEmail.UseVisualStyleBackColor = true;
            this.chkEmail.CheckedChanged += new System.EventHandler(this.chkEmail_CheckedChanged);

            //
            // chkPrint
            //
            this.chkPrint.AutoSize = true;
            this.chkPrint.Location = new System.Drawing.Point(253, 42);
            this.chkPrint.Name = "chkPrint";
            this.chkPrint.Size = new System.Drawing.Size(83, 17);
            this.chkPrint.TabIndex = 3;
            this.chkPrint.Text = "Enable Print";
            this.chkPrint.UseVisualStyleBackColor = true;
            this.chkPrint.CheckedChanged += new System.EventHandler(this.chkPrint_CheckedChanged);

            //
            // chkTwitter
            //
            this.chkTwitter.AutoSize = true;
            this.chkTwitter.Location = new System.Drawing.Point(22, 42);
            this.chkTwitter.Name = "chkTwitter";
            this.chkTwitter.Size = new System.Drawing.Size(94, 17);
            this.chkTwitter.TabIndex = 1;
            this.chkTwitter.Text = "Enable Twitter";
            this.chkTwitter.UseVisualStyleBackColor = true;
            this.chkTwitter.CheckedChanged += new System.EventHandler(this.chkTwitter_CheckedChanged);

            //
            // chkFacebook
            //
            this.chkFacebook.AutoSize = true;
            this.chkFacebook.Location = new System.Drawing.Point(22, 19);
            this.chkFacebook.Name = "chkFacebook";
            this.chkFacebook.Size = new System.Drawing.Size(110, 17);
            this.chkFacebook.TabIndex = 0;
            this.chkFacebook.Text = "Enable Facebook";
            this.chkFacebook.UseVisualStyleBackColor = true;
            this.chkFacebook.CheckedChanged += new System.EventHandler(this.chkFacebook_CheckedChanged);

            //
            // groupBox15 (PCMode Background Image)
            //
            this.groupBox15.Controls.Add(this.buttonBackgroundPath);
            this.groupBox15.Controls.Add(this.lblBGImage);
            this.groupBox15.Controls.Add(this.txtImage);
            this.groupBox15.Location = new System.Drawing.Point(12, 140);
            this.groupBox15.Name = "groupBox15";
            this.groupBox15.Size = new System.Drawing.Size(415, 70);
            this.groupBox15.TabIndex = 2;
            this.groupBox15.TabStop = false;
            this.groupBox15.Text = "Select PC Mode Background Image";

            //
            // buttonBackgroundPath
            //
            this.buttonBackgroundPath.Location = new System.Drawing.Point(385, 31);
            this.buttonBackgroundPath.Name = "buttonBackgroundPath";
            this.buttonBackgroundPath.Size = new System.Drawing.Size(24, 20);
            this.buttonBackgroundPath.TabIndex = 2;
            this.buttonBackgroundPath.Text = "...";
            this.buttonBackgroundPath.UseVisualStyleBackColor = true;
            this.buttonBackgroundPath.Click += new System.EventHandler(this.buttonBackgroundPath_Click);

            //
            // lblBGImage
            //
            this.lblBGImage.AutoSize = true;
            this.lblBGImage.Location = new System.Drawing.Point(8, 31);
            this.lblBGImage.Name = "lblBGImage";
            this.lblBGImage.Size = new System.Drawing.Size(0, 13);
            this.lblBGImage.TabIndex = 0;

            //
            // txtImage
            //
            this.txtImage.Location = new System.Drawing.Point(6, 31);
            this.txtImage.Name = "txtImage";
            this.txtImage.Size = new System.Drawing.Size(350, 20);
            this.txtImage.TabIndex = 1;

            //
            // tabPageEmail
            //
            this.tabPageEmail.Controls.Add(this.tcEmail);
            this.tabPageEmail.Controls.Add(this.label1);
            this.tabPageEmail.Location = new System.Drawing.Point(304, 4);
            this.tabPageEmail.Name = "tabPageEmail";
            this.tabPageEmail.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageEmail.Size = new System.Drawing.Size(293, 451);
            this.tabPageEmail.TabIndex = 1;
            this.tabPageEmail.Text = "E-Mail";
            this.tabPageEmail.UseVisualStyleBackColor = true;

            //
            // tcEmail
            //
            this.tcEmail.Controls.Add(this.tabPage1);
            this.tcEmail.Controls.Add(this.tabPage2);
            this.tcEmail.Location = new System.Drawing.Point(8, 36);
            this.tcEmail.Name = "tcEmail";
            this.tcEmail.SelectedIndex = 0;
            this.tcEmail.Size = new System.Drawing.Size(430, 409);
            this.tcEmail.TabIndex = 1;

            //
            // tabPage1 (General - SMTP/Sendgrid selector)
            //
            this.tabPage1.Controls.Add(this.chkEmailAskName);
            this.tabPage1.Controls.Add(this.cmbEmailService);
            this.tabPage1.Controls.Add(this.label3);
            this.tabPage1.Controls.Add(this.pnlSmtp);
            this.tabPage1.Controls.Add(this.pnlSendgrid);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(422, 383);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "General";
            this.tabPage1.UseVisualStyleBackColor = true;

            //
            // chkEmailAskName
            //
            this.chkEmailAskName.AutoSize = true;
            this.chkEmailAskName.Location = new System.Drawing.Point(345, 11);
            this.chkEmailAskName.Name = "chkEmailAskName";
            this.chkEmailAskName.Size = new System.Drawing.Size(73, 17);
            this.chkEmailAskName.TabIndex = 6;
            this.chkEmailAskName.Text = "Ask name";
            this.chkEmailAskName.UseVisualStyleBackColor = true;
            this.chkEmailAskName.Visible = false;
            this.chkEmailAskName.CheckedChanged += new System.EventHandler(this.chkEmailAskName_CheckedChanged);

            //
            // cmbEmailService
            //
            this.cmbEmailService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbEmailService.FormattingEnabled = true;
            this.cmbEmailService.Location = new System.Drawing.Point(52, 8);
            this.cmbEmailService.Name = "cmbEmailService";
            this.cmbEmailService.Size = new System.Drawing.Size(121, 21);
            this.cmbEmailService.TabIndex = 5;
            this.cmbEmailService.SelectedIndexChanged += new System.EventHandler(this.cmbEmailService_SelectedIndexChanged);

            //
            // label3
            //
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 11);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 13);
            this.label3.TabIndex = 4;
            this.label3.Text = "Service: ";

            //
            // pnlSmtp
            //
            this.pnlSmtp.Controls.Add(this.groupBox1);
            this.pnlSmtp.Controls.Add(this.groupBox24);
            this.pnlSmtp.Location = new System.Drawing.Point(0, 37);
            this.pnlSmtp.Name = "pnlSmtp";
            this.pnlSmtp.Size = new System.Drawing.Size(422, 346);
            this.pnlSmtp.TabIndex = 3;

            //
            // groupBox1 (SMTP Server)
            //
            this.groupBox1.Controls.Add(this.chkSmtpSsl);
            this.groupBox1.Controls.Add(this.txtSmtpPort);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.txtSmtpPassword);
            this.groupBox1.Controls.Add(this.label49);
            this.groupBox1.Controls.Add(this.txtSmtpUsername);
            this.groupBox1.Controls.Add(this.label50);
            this.groupBox1.Controls.Add(this.txtSmtpServer);
            this.groupBox1.Controls.Add(this.label51);
            this.groupBox1.Location = new System.Drawing.Point(4, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(412, 73);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "SMTP Server";

            //
            // chkSmtpSsl
            //
            this.chkSmtpSsl.AutoSize = true;
            this.chkSmtpSsl.Location = new System.Drawing.Point(341, 20);
            this.chkSmtpSsl.Name = "chkSmtpSsl";
            this.chkSmtpSsl.Size = new System.Drawing.Size(71, 17);
            this.chkSmtpSsl.TabIndex = 4;
            this.chkSmtpSsl.Text = "SSL/TLS";
            this.chkSmtpSsl.UseVisualStyleBackColor = true;
            this.chkSmtpSsl.CheckedChanged += new System.EventHandler(this.chkSmtpSsl_CheckedChanged);

            //
            // txtSmtpPort
            //
            this.txtSmtpPort.Location = new System.Drawing.Point(265, 19);
            this.txtSmtpPort.Name = "txtSmtpPort";
            this.txtSmtpPort.Size = new System.Drawing.Size(69, 20);
            this.txtSmtpPort.TabIndex = 3;
            this.txtSmtpPort.TextChanged += new System.EventHandler(this.txtSmtpPort_TextChanged);
            this.txtSmtpPort.Validating += new System.ComponentModel.CancelEventHandler(this.txtSmtpPort_Validating);

            //
            // label2
            //
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(234, 22);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(26, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Port";

            //
            // txtSmtpPassword
            //
            this.txtSmtpPassword.Location = new System.Drawing.Point(265, 44);
            this.txtSmtpPassword.Name = "txtSmtpPassword";
            this.txtSmtpPassword.PasswordChar = '*';
            this.txtSmtpPassword.Size = new System.Drawing.Size(140, 20);
            this.txtSmtpPassword.TabIndex = 8;
            this.txtSmtpPassword.TextChanged += new System.EventHandler(this.txtSmtpPassword_TextChanged);

            //
            // label49
            //
            this.label49.AutoSize = true;
            this.label49.Location = new System.Drawing.Point(211, 48);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(53, 13);
            this.label49.TabIndex = 7;
            this.label49.Text = "Password";

            //
            // txtSmtpUsername
            //
            this.txtSmtpUsername.Location = new System.Drawing.Point(70, 45);
            this.txtSmtpUsername.Name = "txtSmtpUsername";
            this.txtSmtpUsername.Size = new System.Drawing.Size(137, 20);
            this.txtSmtpUsername.TabIndex = 6;
            this.txtSmtpUsername.TextChanged += new System.EventHandler(this.txtSmtpUsername_TextChanged);

            //
            // label50
            //
            this.label50.AutoSize = true;
            this.label50.Location = new System.Drawing.Point(9, 48);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(55, 13);
            this.label50.TabIndex = 5;
            this.label50.Text = "Username";

            //
            // txtSmtpServer
            //
            this.txtSmtpServer.Location = new System.Drawing.Point(70, 19);
            this.txtSmtpServer.Name = "txtSmtpServer";
            this.txtSmtpServer.Size = new System.Drawing.Size(137, 20);
            this.txtSmtpServer.TabIndex = 1;
            this.txtSmtpServer.TextChanged += new System.EventHandler(this.txtSmtpServer_TextChanged);

            //
            // label51
            //
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(26, 22);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(38, 13);
            this.label51.TabIndex = 0;
            this.label51.Text = "Server";

            //
            // groupBox24 (SMTP Settings)
            //
            this.groupBox24.Controls.Add(this.txtSmtpBody);
            this.groupBox24.Controls.Add(this.label52);
            this.groupBox24.Controls.Add(this.txtSmtpBcc);
            this.groupBox24.Controls.Add(this.label53);
            this.groupBox24.Controls.Add(this.txtSmtpSubject);
            this.groupBox24.Controls.Add(this.label54);
            this.groupBox24.Controls.Add(this.txtSmtpFromName);
            this.groupBox24.Controls.Add(this.label55);
            this.groupBox24.Controls.Add(this.txtSmtpFromEmail);
            this.groupBox24.Controls.Add(this.textBox10);
            this.groupBox24.Controls.Add(this.label56);
            this.groupBox24.Location = new System.Drawing.Point(4, 82);
            this.groupBox24.Name = "groupBox24";
            this.groupBox24.Size = new System.Drawing.Size(412, 256);
            this.groupBox24.TabIndex = 2;
            this.groupBox24.TabStop = false;
            this.groupBox24.Text = "Settings";

            //
            // txtSmtpBody
            //
            this.txtSmtpBody.Location = new System.Drawing.Point(70, 121);
            this.txtSmtpBody.MaxLength = 0;
            this.txtSmtpBody.Multiline = true;
            this.txtSmtpBody.Name = "txtSmtpBody";
            this.txtSmtpBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSmtpBody.Size = new System.Drawing.Size(335, 129);
            this.txtSmtpBody.TabIndex = 11;
            this.txtSmtpBody.TextChanged += new System.EventHandler(this.txtSmtpBody_TextChanged);

            //
            // label52
            //
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(33, 124);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(31, 13);
            this.label52.TabIndex = 10;
            this.label52.Text = "Body";

            //
            // txtSmtpBcc
            //
            this.txtSmtpBcc.Location = new System.Drawing.Point(70, 95);
            this.txtSmtpBcc.Name = "txtSmtpBcc";
            this.txtSmtpBcc.Size = new System.Drawing.Size(335, 20);
            this.txtSmtpBcc.TabIndex = 9;
            this.txtSmtpBcc.TextChanged += new System.EventHandler(this.txtSmtpBcc_TextChanged);

            //
            // label53
            //
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(36, 98);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(28, 13);
            this.label53.TabIndex = 8;
            this.label53.Text = "BCC";

            //
            // txtSmtpSubject
            //
            this.txtSmtpSubject.Location = new System.Drawing.Point(70, 69);
            this.txtSmtpSubject.Name = "txtSmtpSubject";
            this.txtSmtpSubject.Size = new System.Drawing.Size(335, 20);
            this.txtSmtpSubject.TabIndex = 7;
            this.txtSmtpSubject.TextChanged += new System.EventHandler(this.txtSmtpSubject_TextChanged);

            //
            // label54
            //
            this.label54.AutoSize = true;
            this.label54.Location = new System.Drawing.Point(21, 72);
            this.label54.Name = "label54";
            this.label54.Size = new System.Drawing.Size(43, 13);
            this.label54.TabIndex = 6;
            this.label54.Text = "Subject";

            //
            // txtSmtpFromName
            //
            this.txtSmtpFromName.Location = new System.Drawing.Point(70, 43);
            this.txtSmtpFromName.Name = "txtSmtpFromName";
            this.txtSmtpFromName.Size = new System.Drawing.Size(335, 20);
            this.txtSmtpFromName.TabIndex = 5;
            this.txtSmtpFromName.TextChanged += new System.EventHandler(this.txtSmtpFromName_TextChanged);

            //
            // label55
            //
            this.label55.AutoSize = true;
            this.label55.Location = new System.Drawing.Point(3, 46);
            this.label55.Name = "label55";
            this.label55.Size = new System.Drawing.Size(61, 13);
            this.label55.TabIndex = 4;
            this.label55.Text = "From Name";

            //
            // txtSmtpFromEmail
            //
            this.txtSmtpFromEmail.Location = new System.Drawing.Point(70, 17);
            this.txtSmtpFromEmail.Name = "txtSmtpFromEmail";
            this.txtSmtpFromEmail.Size = new System.Drawing.Size(335, 20);
            this.txtSmtpFromEmail.TabIndex = 3;
            this.txtSmtpFromEmail.TextChanged += new System.EventHandler(this.txtSmtpFromEmail_TextChanged);

            //
            // textBox10
            //
            this.textBox10.Location = new System.Drawing.Point(70, 17);
            this.textBox10.Name = "textBox10";
            this.textBox10.Size = new System.Drawing.Size(335, 20);
            this.textBox10.TabIndex = 1;

            //
            // label56
            //
            this.label56.AutoSize = true;
            this.label56.Location = new System.Drawing.Point(6, 21);
            this.label56.Name = "label56";
            this.label56.Size = new System.Drawing.Size(58, 13);
            this.label56.TabIndex = 2;
            this.label56.Text = "From Email";

            //
            // pnlSendgrid
            //
            this.pnlSendgrid.Controls.Add(this.linkLabel14);
            this.pnlSendgrid.Controls.Add(this.groupBox31);
            this.pnlSendgrid.Location = new System.Drawing.Point(0, 37);
            this.pnlSendgrid.Name = "pnlSendgrid";
            this.pnlSendgrid.Size = new System.Drawing.Size(422, 346);
            this.pnlSendgrid.TabIndex = 2;

            //
            // linkLabel14
            //
            this.linkLabel14.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel14.LinkArea = new System.Windows.Forms.LinkArea(123, 134);
            this.linkLabel14.Location = new System.Drawing.Point(1, 310);
            this.linkLabel14.Name = "linkLabel14";
            this.linkLabel14.Size = new System.Drawing.Size(419, 28);
            this.linkLabel14.TabIndex = 1;
            this.linkLabel14.TabStop = true;
            this.linkLabel14.Text = "You need to create a SENDGRID account to send emails with CyriVik Social.\r\nTo lear" +
    "n now to setup SENDGRID with CyriVik Social click here.";
            this.linkLabel14.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabel14.UseCompatibleTextRendering = true;
            this.linkLabel14.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel14_LinkClicked_1);

            //
            // groupBox31 (Sendgrid Settings)
            //
            this.groupBox31.Controls.Add(this.txtSendgridBody);
            this.groupBox31.Controls.Add(this.label47);
            this.groupBox31.Controls.Add(this.txtSendgridBcc);
            this.groupBox31.Controls.Add(this.label48);
            this.groupBox31.Controls.Add(this.txtSendgridSubject);
            this.groupBox31.Controls.Add(this.label59);
            this.groupBox31.Controls.Add(this.txtSendgridFromName);
            this.groupBox31.Controls.Add(this.label60);
            this.groupBox31.Controls.Add(this.txtSendgridFromEmail);
            this.groupBox31.Controls.Add(this.label61);
            this.groupBox31.Controls.Add(this.txtSendgridApiKey);
            this.groupBox31.Controls.Add(this.label62);
            this.groupBox31.Location = new System.Drawing.Point(5, 3);
            this.groupBox31.Name = "groupBox31";
            this.groupBox31.Size = new System.Drawing.Size(412, 298);
            this.groupBox31.TabIndex = 2;
            this.groupBox31.TabStop = false;
            this.groupBox31.Text = "Settings";

            //
            // txtSendgridBody
            //
            this.txtSendgridBody.Location = new System.Drawing.Point(70, 147);
            this.txtSendgridBody.MaxLength = 0;
            this.txtSendgridBody.Multiline = true;
            this.txtSendgridBody.Name = "txtSendgridBody";
            this.txtSendgridBody.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtSendgridBody.Size = new System.Drawing.Size(335, 145);
            this.txtSendgridBody.TabIndex = 11;
            this.txtSendgridBody.TextChanged += new System.EventHandler(this.txtSendgridBody_TextChanged);

            //
            // label47
            //
            this.label47.AutoSize = true;
            this.label47.Location = new System.Drawing.Point(33, 150);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(31, 13);
            this.label47.TabIndex = 10;
            this.label47.Text = "Body";

            //
            // txtSendgridBcc
            //
            this.txtSendgridBcc.Location = new System.Drawing.Point(70, 121);
            this.txtSendgridBcc.Name = "txtSendgridBcc";
            this.txtSendgridBcc.Size = new System.Drawing.Size(335, 20);
            this.txtSendgridBcc.TabIndex = 9;
            this.txtSendgridBcc.TextChanged += new System.EventHandler(this.txtSendgridBcc_TextChanged);

            //
            // label48
            //
            this.label48.AutoSize = true;
            this.label48.Location = new System.Drawing.Point(36, 124);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(28, 13);
            this.label48.TabIndex = 8;
            this.label48.Text = "BCC";

            //
            // txtSendgridSubject
            //
            this.txtSendgridSubject.Location = new System.Drawing.Point(70, 95);
            this.txtSendgridSubject.Name = "txtSendgridSubject";
            this.txtSendgridSubject.Size = new System.Drawing.Size(335, 20);
            this.txtSendgridSubject.TabIndex = 7;
            this.txtSendgridSubject.TextChanged += new System.EventHandler(this.txtSendgridSubject_TextChanged);

            //
            // label59
            //
            this.label59.AutoSize = true;
            this.label59.Location = new System.Drawing.Point(21, 98);
            this.label59.Name = "label59";
            this.label59.Size = new System.Drawing.Size(43, 13);
            this.label59.TabIndex = 6;
            this.label59.Text = "Subject";

            //
            // txtSendgridFromName
            //
            this.txtSendgridFromName.Location = new System.Drawing.Point(70, 69);
            this.txtSendgridFromName.Name = "txtSendgridFromName";
            this.txtSendgridFromName.Size = new System.Drawing.Size(335, 20);
            this.txtSendgridFromName.TabIndex = 5;
            this.txtSendgridFromName.TextChanged += new System.EventHandler(this.txtSendgridFromName_TextChanged);

            //
            // label60
            //
            this.label60.AutoSize = true;
            this.label60.Location = new System.Drawing.Point(3, 72);
            this.label60.Name = "label60";
            this.label60.Size = new System.Drawing.Size(61, 13);
            this.label60.TabIndex = 4;
            this.label60.Text = "From Name";

            //
            // txtSendgridFromEmail
            //
            this.txtSendgridFromEmail.Location = new System.Drawing.Point(70, 43);
            this.txtSendgridFromEmail.Name = "txtSendgridFromEmail";
            this.txtSendgridFromEmail.Size = new System.Drawing.Size(335, 20);
            this.txtSendgridFromEmail.TabIndex = 3;
            this.txtSendgridFromEmail.TextChanged += new System.EventHandler(this.txtSendgridFromEmail_TextChanged);

            //
            // label61
            //
            this.label61.AutoSize = true;
            this.label61.Location = new System.Drawing.Point(6, 47);
            this.label61.Name = "label61";
            this.label61.Size = new System.Drawing.Size(58, 13);
            this.label61.TabIndex = 2;
            this.label61.Text = "From Email";

            //
            // txtSendgridApiKey
            //
            this.txtSendgridApiKey.Location = new System.Drawing.Point(70, 17);
            this.txtSendgridApiKey.Name = "txtSendgridApiKey";
            this.txtSendgridApiKey.Size = new System.Drawing.Size(335, 20);
            this.txtSendgridApiKey.TabIndex = 1;
            this.txtSendgridApiKey.TextChanged += new System.EventHandler(this.txtSendgridApiKey_TextChanged);

            //
            // label62
            //
            this.label62.AutoSize = true;
            this.label62.Location = new System.Drawing.Point(19, 21);
            this.label62.Name = "label62";
            this.label62.Size = new System.Drawing.Size(45, 13);
            this.label62.TabIndex = 0;
            this.label62.Text = "API Key";

            //
            // tabPage2 (Mailchimp Settings)
            //
            this.tabPage2.Controls.Add(this.chkMailcimpSendWelcome);
            this.tabPage2.Controls.Add(this.textBoxMailchimpApi);
            this.tabPage2.Controls.Add(this.linkLabel13);
            this.tabPage2.Controls.Add(this.label17);
            this.tabPage2.Controls.Add(this.chkMailchimpSendConfirmation);
            this.tabPage2.Controls.Add(this.comboBoxMailchimpList);
            this.tabPage2.Controls.Add(this.label18);
            this.tabPage2.Controls.Add(this.mailchimpRefresh);
            this.tabPage2.Controls.Add(this.chklMailchimpGroups);
            this.tabPage2.Controls.Add(this.label19);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(422, 383);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Mailchimp";
            this.tabPage2.UseVisualStyleBackColor = true;

            //
            // chkMailcimpSendWelcome
            //
            this.chkMailcimpSendWelcome.AutoSize = true;
            this.chkMailcimpSendWelcome.Location = new System.Drawing.Point(74, 156);
            this.chkMailcimpSendWelcome.Name = "chkMailcimpSendWelcome";
            this.chkMailcimpSendWelcome.Size = new System.Drawing.Size(123, 17);
            this.chkMailcimpSendWelcome.TabIndex = 8;
            this.chkMailcimpSendWelcome.Text = "Send welcome email";
            this.chkMailcimpSendWelcome.UseVisualStyleBackColor = true;
            this.chkMailcimpSendWelcome.CheckedChanged += new System.EventHandler(this.chkMailcimpSendWelcome_CheckedChanged);

            //
            // textBoxMailchimpApi
            //
            this.textBoxMailchimpApi.Location = new System.Drawing.Point(74, 13);
            this.textBoxMailchimpApi.Name = "textBoxMailchimpApi";
            this.textBoxMailchimpApi.Size = new System.Drawing.Size(335, 20);
            this.textBoxMailchimpApi.TabIndex = 1;
            this.textBoxMailchimpApi.TextChanged += new System.EventHandler(this.textBoxMailchimpApi_TextChanged);

            //
            // linkLabel13
            //
            this.linkLabel13.AutoSize = true;
            this.linkLabel13.Location = new System.Drawing.Point(387, 361);
            this.linkLabel13.Name = "linkLabel13";
            this.linkLabel13.Size = new System.Drawing.Size(29, 13);
            this.linkLabel13.TabIndex = 7;
            this.linkLabel13.TabStop = true;
            this.linkLabel13.Text = "Help";
            this.linkLabel13.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel13_LinkClicked);

            //
            // label17
            //
            this.label17.AutoSize = true;
            this.label17.Location = new System.Drawing.Point(23, 16);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(45, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "API Key";

            //
            // chkMailchimpSendConfirmation
            //
            this.chkMailchimpSendConfirmation.AutoSize = true;
            this.chkMailchimpSendConfirmation.Location = new System.Drawing.Point(74, 133);
            this.chkMailchimpSendConfirmation.Name = "chkMailchimpSendConfirmation";
            this.chkMailchimpSendConfirmation.Size = new System.Drawing.Size(167, 17);
            this.chkMailchimpSendConfirmation.TabIndex = 7;
            this.chkMailchimpSendConfirmation.Text = "Send opt-in confirmation email";
            this.chkMailchimpSendConfirmation.UseVisualStyleBackColor = true;
            this.chkMailchimpSendConfirmation.CheckedChanged += new System.EventHandler(this.chkMailchimpSendConfirmation_CheckedChanged);

            //
            // comboBoxMailchimpList
            //
            this.comboBoxMailchimpList.Location = new System.Drawing.Point(74, 41);
            this.comboBoxMailchimpList.Name = "comboBoxMailchimpList";
            this.comboBoxMailchimpList.Size = new System.Drawing.Size(249, 21);
            this.comboBoxMailchimpList.TabIndex = 3;
            this.comboBoxMailchimpList.SelectedIndexChanged += new System.EventHandler(this.comboBoxMailchimpList_SelectedIndexChanged);

            //
            // label18
            //
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(34, 44);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(34, 13);
            this.label18.TabIndex = 2;
            this.label18.Text = "List(s)";

            //
            // mailchimpRefresh
            //
            this.mailchimpRefresh.Location = new System.Drawing.Point(330, 39);
            this.mailchimpRefresh.Name = "mailchimpRefresh";
            this.mailchimpRefresh.Size = new System.Drawing.Size(80, 23);
            this.mailchimpRefresh.TabIndex = 4;
            this.mailchimpRefresh.Text = "Refresh";
            this.mailchimpRefresh.UseVisualStyleBackColor = true;
            this.mailchimpRefresh.Click += new System.EventHandler(this.mailchimpRefresh_Click);

            //
            // chklMailchimpGroups
            //
            this.chklMailchimpGroups.CheckOnClick = true;
            this.chklMailchimpGroups.FormattingEnabled = true;
            this.chklMailchimpGroups.Location = new System.Drawing.Point(74, 68);
            this.chklMailchimpGroups.Name = "chklMailchimpGroups";
            this.chklMailchimpGroups.Size = new System.Drawing.Size(335, 34);
            this.chklMailchimpGroups.TabIndex = 6;
            this.chklMailchimpGroups.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.chklMailchimpGroups_ItemCheck);

            //
            // label19
            //
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(21, 68);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(47, 13);
            this.label19.TabIndex = 5;
            this.label19.Text = "Group(s)";

            //
            // label1 (Email Settings header)
            //
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(130, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(170, 28);
            this.label1.TabIndex = 0;
            this.label1.Text = "Email Settings";

            //
            // tabPageMms
            //
            this.tabPageMms.Controls.Add(this.cmdMmsService);
            this.tabPageMms.Controls.Add(this.label23);
            this.tabPageMms.Controls.Add(this.label12);
            this.tabPageMms.Controls.Add(this.pnlTwilio);
            this.tabPageMms.Location = new System.Drawing.Point(304, 4);
            this.tabPageMms.Name = "tabPageMms";
            this.tabPageMms.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMms.Size = new System.Drawing.Size(293, 451);
            this.tabPageMms.TabIndex = 12;
            this.tabPageMms.Text = "MMS";
            this.tabPageMms.UseVisualStyleBackColor = true;

            //
            // cmdMmsService
            //
            this.cmdMmsService.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmdMmsService.FormattingEnabled = true;
            this.cmdMmsService.Location = new System.Drawing.Point(55, 41);
            this.cmdMmsService.Name = "cmdMmsService";
            this.cmdMmsService.Size = new System.Drawing.Size(121, 21);
            this.cmdMmsService.TabIndex = 2;
            this.cmdMmsService.SelectedIndexChanged += new System.EventHandler(this.cmdMmsService_SelectedIndexChanged);

            //
            // label23
            //
            this.label23.AutoSize = true;
            this.label23.Location = new System.Drawing.Point(6, 44);
            this.label23.Name = "label23";
            this.label23.Size = new System.Drawing.Size(49, 13);
            this.label23.TabIndex = 1;
            this.label23.Text = "Service: ";

            //
            // label12
            //
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(139, 5);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(161, 28);
            this.label12.TabIndex = 0;
            this.label12.Text = "MMS Settings";

            //
            // pnlTwilio
            //
            this.pnlTwilio.Controls.Add(this.linkLabel4);
            this.pnlTwilio.Controls.Add(this.groupBox19);
            this.pnlTwilio.Location = new System.Drawing.Point(7, 71);
            this.pnlTwilio.Name = "pnlTwilio";
            this.pnlTwilio.Size = new System.Drawing.Size(423, 325);
            this.pnlTwilio.TabIndex = 4;

            //
            // linkLabel4
            //
            this.linkLabel4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.linkLabel4.LinkArea = new System.Windows.Forms.LinkArea(118, 10);
            this.linkLabel4.Location = new System.Drawing.Point(2, 154);
            this.linkLabel4.Name = "linkLabel4";
            this.linkLabel4.Size = new System.Drawing.Size(419, 28);
            this.linkLabel4.TabIndex = 2;
            this.linkLabel4.TabStop = true;
            this.linkLabel4.Text = "To send text messages with CyriVik Social you need a TWILIO account. \r\nTo learn h" +
    "ow to setup TWILIO with CyriVik Social click here";
            this.linkLabel4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            this.linkLabel4.UseCompatibleTextRendering = true;
            this.linkLabel4.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel4_LinkClicked_1);

            //
            // groupBox19 (Twilio Settings)
            //
            this.groupBox19.Controls.Add(this.txtTwilioMessage);
            this.groupBox19.Controls.Add(this.label27);
            this.groupBox19.Controls.Add(this.txtTwilioFromNumber);
            this.groupBox19.Controls.Add(this.label24);
            this.groupBox19.Controls.Add(this.txtTwilioToken);
            this.groupBox19.Controls.Add(this.txtTwilioAccountSid);
            this.groupBox19.Controls.Add(this.label25);
            this.groupBox19.Controls.Add(this.label26);
            this.groupBox19.Location = new System.Drawing.Point(3, 3);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.Size = new System.Drawing.Size(417, 147);
            this.groupBox19.TabIndex = 0;
            this.groupBox19.TabStop = false;
            this.groupBox19.Text = "Settings";

            //
            // txtTwilioMessage
            //
            this.txtTwilioMessage.Location = new System.Drawing.Point(109, 107);
            this.txtTwilioMessage.MaxLength = 30;
            this.txtTwilioMessage.Name = "txtTwilioMessage";
            this.txtTwilioMessage.Size = new System.Drawing.Size(302, 20);
            this.txtTwilioMessage.TabIndex = 7;
            this.txtTwilioMessage.TextChanged += new System.EventHandler(this.txtTwilioMessage_TextChanged);

            //
            // label27
            //
            this.label27.AutoSize = true;
            this.label27.Location = new System.Drawing.Point(21, 110);
            this.label27.Name = "label27";
            this.label27.Size = new System.Drawing.Size(50, 13);
            this.label27.TabIndex = 6;
            this.label27.Text = "Message";

            //
            // txtTwilioFromNumber
            //
            this.txtTwilioFromNumber.Location = new System.Drawing.Point(109, 81);
            this.txtTwilioFromNumber.Name = "txtTwilioFromNumber";
            this.txtTwilioFromNumber.Size = new System.Drawing.Size(302, 20);
            this.txtTwilioFromNumber.TabIndex = 5;
            this.txtTwilioFromNumber.TextChanged += new System.EventHandler(this.txtTwilioFromNumber_TextChanged);

            //
            // label24
            //
            this.label24.AutoSize = true;
            this.label24.Location = new System.Drawing.Point(21, 84);
            this.label24.Name = "label24";
            this.label24.Size = new System.Drawing.Size(70, 13);
            this.label24.TabIndex = 4;
            this.label24.Text = "From Number";

            //
            // txtTwilioToken
            //
            this.txtTwilioToken.Location = new System.Drawing.Point(109, 55);
            this.txtTwilioToken.Name = "txtTwilioToken";
            this.txtTwilioToken.Size = new System.Drawing.Size(302, 20);
            this.txtTwilioToken.TabIndex = 3;
            this.txtTwilioToken.TextChanged += new System.EventHandler(this.txtTwilioToken_TextChanged);

            //
            // txtTwilioAccountSid
            //
            this.txtTwilioAccountSid.Location = new System.Drawing.Point(109, 29);
            this.txtTwilioAccountSid.Name = "txtTwilioAccountSid";
            this.txtTwilioAccountSid.Size = new System.Drawing.Size(302, 20);
            this.txtTwilioAccountSid.TabIndex = 1;
            this.txtTwilioAccountSid.TextChanged += new System.EventHandler(this.txtTwilioAccountSid_TextChanged);

            //
            // label25
            //
            this.label25.AutoSize = true;
            this.label25.Location = new System.Drawing.Point(21, 58);
            this.label25.Name = "label25";
            this.label25.Size = new System.Drawing.Size(38, 13);
            this.label25.TabIndex = 2;
            this.label25.Text = "Token";

            //
            // label26
            //
            this.label26.AutoSize = true;
            this.label26.Location = new System.Drawing.Point(21, 32);
            this.label26.Name = "label26";
            this.label26.Size = new System.Drawing.Size(68, 13);
            this.label26.TabIndex = 0;
            this.label26.Text = "Account SID";

            //
            // tabPageFacebookUser
            //
            this.tabPageFacebookUser.Controls.Add(this.linkLabel6);
            this.tabPageFacebookUser.Controls.Add(this.linklabelFacebookUser);
            this.tabPageFacebookUser.Controls.Add(this.groupBox12);
            this.tabPageFacebookUser.Controls.Add(this.labelUserFacebookSettings);
            this.tabPageFacebookUser.Controls.Add(this.groupBox4);
            this.tabPageFacebookUser.Controls.Add(this.groupBox5);
            this.tabPageFacebookUser.Location = new System.Drawing.Point(304, 4);
            this.tabPageFacebookUser.Name = "tabPageFacebookUser";
            this.tabPageFacebookUser.Size = new System.Drawing.Size(293, 451);
            this.tabPageFacebookUser.TabIndex = 2;
            this.tabPageFacebookUser.Text = "Facebook User";
            this.tabPageFacebookUser.UseVisualStyleBackColor = true;

            //
            // linkLabel6
            //
            this.linkLabel6.AutoSize = true;
            this.linkLabel6.Location = new System.Drawing.Point(400, 230);
            this.linkLabel6.Name = "linkLabel6";
            this.linkLabel6.Size = new System.Drawing.Size(29, 13);
            this.linkLabel6.TabIndex = 4;
            this.linkLabel6.TabStop = true;
            this.linkLabel6.Text = "Help";
            this.linkLabel6.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel6_LinkClicked);

            //
            // linklabelFacebookUser
            //
            this.linklabelFacebookUser.AutoSize = true;
            this.linklabelFacebookUser.Location = new System.Drawing.Point(220, 112);
            this.linklabelFacebookUser.Name = "linklabelFacebookUser";
            this.linklabelFacebookUser.Size = new System.Drawing.Size(209, 13);
            this.linklabelFacebookUser.TabIndex = 2;
            this.linklabelFacebookUser.TabStop = true;
            this.linklabelFacebookUser.Text = "Signup for a Facebook Developer account";
            this.linklabelFacebookUser.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linklabelFacebookUser_LinkClicked);

            //
            // groupBox12 (Facebook Credentials)
            //
            this.groupBox12.Controls.Add(this.chkFbUserDefaultCredentials);
            this.groupBox12.Controls.Add(this.label41);
            this.groupBox12.Controls.Add(this.textBoxFBAppID);
            this.groupBox12.Location = new System.Drawing.Point(10, 39);
            this.groupBox12.Name = "groupBox12";
            this.groupBox12.Size = new System.Drawing.Size(417, 70);
            this.groupBox12.TabIndex = 1;
            this.groupBox12.TabStop = false;
            this.groupBox12.Text = "Facebook Credentials";

            //
            // chkFbUserDefaultCredentials
            //
            this.chkFbUserDefaultCredentials.AutoSize = true;
            this.chkFbUserDefaultCredentials.Location = new System.Drawing.Point(9, 19);
            this.chkFbUserDefaultCredentials.Name = "chkFbUserDefaultCredentials";
            this.chkFbUserDefaultCredentials.Size = new System.Drawing.Size(134, 17);
            this.chkFbUserDefaultCredentials.TabIndex = 0;
            this.chkFbUserDefaultCredentials.Text = "Use default credentials";
            this.chkFbUserDefaultCredentials.UseVisualStyleBackColor = true;
            this.chkFbUserDefaultCredentials.CheckedChanged += new System.EventHandler(this.chkFbUserDefaultCredentials_CheckedChanged);

            //
            // label41
            //
            this.label41.AutoSize = true;
            this.label41.Location = new System.Drawing.Point(43, 45);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(40, 13);
            this.label41.TabIndex = 1;
            this.label41.Text = "App ID";

            //
            // textBoxFBAppID
            //
            this.textBoxFBAppID.Location = new System.Drawing.Point(89, 42);
            this.textBoxFBAppID.Name = "textBoxFBAppID";
            this.textBoxFBAppID.Size = new System.Drawing.Size(316, 20);
            this.textBoxFBAppID.TabIndex = 2;
            this.textBoxFBAppID.TextChanged += new System.EventHandler(this.textBoxFBAppID_TextChanged);

            //
            // labelUserFacebookSettings
            //
            this.labelUserFacebookSettings.AutoSize = true;
            this.labelUserFacebookSettings.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelUserFacebookSettings.Location = new System.Drawing.Point(74, 5);
            this.labelUserFacebookSettings.Name = "labelUserFacebookSettings";
            this.labelUserFacebookSettings.Size = new System.Drawing.Size(298, 28);
            this.labelUserFacebookSettings.TabIndex = 0;
            this.labelUserFacebookSettings.Text = "Facebook Settings (Users)";

            //
            // groupBox4 (Posting Settings)
            //
            this.groupBox4.Controls.Add(this.labelAlbumName);
            this.groupBox4.Controls.Add(this.textBoxAlbumName);
            this.groupBox4.Controls.Add(this.checkBoxFacebookDisableUserMessage);
            this.groupBox4.Controls.Add(this.labelWallMessage);
            this.groupBox4.Controls.Add(this.textBoxWallMessage);
            this.groupBox4.Location = new System.Drawing.Point(10, 146);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(417, 81);
            this.groupBox4.TabIndex = 3;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Posting Settings";

            //
            // labelAlbumName
            //
            this.labelAlbumName.AutoSize = true;
            this.labelAlbumName.Location = new System.Drawing.Point(16, 30);
            this.labelAlbumName.Name = "labelAlbumName";
            this.labelAlbumName.Size = new System.Drawing.Size(67, 13);
            this.labelAlbumName.TabIndex = 1;
            this.labelAlbumName.Text = "Album Name";

            //
            // textBoxAlbumName
            //
            this.textBoxAlbumName.Location = new System.Drawing.Point(89, 27);
            this.textBoxAlbumName.Name = "textBoxAlbumName";
            this.textBoxAlbumName.Size = new System.Drawing.Size(316, 20);
            this.textBoxAlbumName.TabIndex = 2;
            this.textBoxAlbumName.Text = "CyriVik Social";
            this.textBoxAlbumName.TextChanged += new System.EventHandler(this.textBoxAlbumName_TextChanged);

            //
            // checkBoxFacebookDisableUserMessage
            //
            this.checkBoxFacebookDisableUserMessage.AutoSize = true;
            this.checkBoxFacebookDisableUserMessage.Location = new System.Drawing.Point(91, 57);
            this.checkBoxFacebookDisableUserMessage.Name = "checkBoxFacebookDisableUserMessage";
            this.checkBoxFacebookDisableUserMessage.Size = new System.Drawing.Size(168, 17);
            this.checkBoxFacebookDisableUserMessage.TabIndex = 4;
            this.checkBoxFacebookDisableUserMessage.Text = "Disable user-entered message";
            this.checkBoxFacebookDisableUserMessage.UseVisualStyleBackColor = true;
            this.checkBoxFacebookDisableUserMessage.CheckedChanged += new System.EventHandler(this.checkBoxFacebookDisableUserMessage_CheckedChanged);

            //
            // labelWallMessage
            //
            this.labelWallMessage.AutoSize = true;
            this.labelWallMessage.Location = new System.Drawing.Point(6, 33);
            this.labelWallMessage.Name = "labelWallMessage";
            this.labelWallMessage.Size = new System.Drawing.Size(77, 13);
            this.labelWallMessage.TabIndex = 0;
            this.labelWallMessage.Text = "Wall Message:";
            this.labelWallMessage.Visible = false;

            //
            // textBoxWallMessage
            //
            this.textBoxWallMessage.Location = new System.Drawing.Point(90, 30);
            this.textBoxWallMessage.Name = "textBoxWallMessage";
            this.textBoxWallMessage.Size = new System.Drawing.Size(315, 20);
            this.textBoxWallMessage.TabIndex = 3;
            this.textBoxWallMessage.Visible = false;
            this.textBoxWallMessage.TextChanged += new System.EventHandler(this.textBoxWallMessage_TextChanged);

            //
            // groupBox5 (Facebook Like Gate)
            //
            this.groupBox5.Controls.Add(this.checkBoxLikePageToPost);
            this.groupBox5.Controls.Add(this.labelAskMessage);
            this.groupBox5.Controls.Add(this.textBoxAskMessage);
            this.groupBox5.Controls.Add(this.labelPageURL);
            this.groupBox5.Controls.Add(this.textBoxPageURL);
            this.groupBox5.Controls.Add(this.radioButtonRequire);
            this.groupBox5.Controls.Add(this.radioButtonAsk);
            this.groupBox5.Location = new System.Drawing.Point(10, 273);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(417, 106);
            this.groupBox5.TabIndex = 5;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Facebook Like Gate";
            this.groupBox5.Visible = false;

            //
            // checkBoxLikePageToPost
            //
            this.checkBoxLikePageToPost.AutoSize = true;
            this.checkBoxLikePageToPost.Location = new System.Drawing.Point(9, 19);
            this.checkBoxLikePageToPost.Name = "checkBoxLikePageToPost";
            this.checkBoxLikePageToPost.Size = new System.Drawing.Size(240, 17);
            this.checkBoxLikePageToPost.TabIndex = 0;
            this.checkBoxLikePageToPost.Text = "Prompt users to LIKE a page before they post";
            this.checkBoxLikePageToPost.UseVisualStyleBackColor = true;
            this.checkBoxLikePageToPost.CheckedChanged += new System.EventHandler(this.checkBoxLikePageToPost_CheckedChanged);

            //
            // labelAskMessage
            //
            this.labelAskMessage.AutoSize = true;
            this.labelAskMessage.Location = new System.Drawing.Point(30, 71);
            this.labelAskMessage.Name = "labelAskMessage";
            this.labelAskMessage.Size = new System.Drawing.Size(50, 13);
            this.labelAskMessage.TabIndex = 5;
            this.labelAskMessage.Text = "Message";

            //
            // textBoxAskMessage
            //
            this.textBoxAskMessage.Location = new System.Drawing.Point(89, 68);
            this.textBoxAskMessage.Name = "textBoxAskMessage";
            this.textBoxAskMessage.Size = new System.Drawing.Size(316, 20);
            this.textBoxAskMessage.TabIndex = 6;
            this.textBoxAskMessage.TextChanged += new System.EventHandler(this.textBoxAskMessage_TextChanged);

            //
            // labelPageURL
            //
            this.labelPageURL.AutoSize = true;
            this.labelPageURL.Location = new System.Drawing.Point(23, 45);
            this.labelPageURL.Name = "labelPageURL";
            this.labelPageURL.Size = new System.Drawing.Size(57, 13);
            this.labelPageURL.TabIndex = 3;
            this.labelPageURL.Text = "Page URL";

            //
            // textBoxPageURL
            //
            this.textBoxPageURL.Location = new System.Drawing.Point(89, 42);
            this.textBoxPageURL.Name = "textBoxPageURL";
            this.textBoxPageURL.Size = new System.Drawing.Size(316, 20);
            this.textBoxPageURL.TabIndex = 4;
            this.textBoxPageURL.TextChanged += new System.EventHandler(this.textBoxPageURL_TextChanged);

            //
            // radioButtonRequire
            //
            this.radioButtonRequire.AutoSize = true;
            this.radioButtonRequire.Location = new System.Drawing.Point(342, 18);
            this.radioButtonRequire.Name = "radioButtonRequire";
            this.radioButtonRequire.Size = new System.Drawing.Size(68, 17);
            this.radioButtonRequire.TabIndex = 2;
            this.radioButtonRequire.TabStop = true;
            this.radioButtonRequire.Text = "Required";
            this.radioButtonRequire.UseVisualStyleBackColor = true;
            this.radioButtonRequire.CheckedChanged += new System.EventHandler(this.radioButtonRequire_CheckedChanged);

            //
            // radioButtonAsk
            //
            this.radioButtonAsk.AutoSize = true;
            this.radioButtonAsk.Location = new System.Drawing.Point(274, 18);
            this.radioButtonAsk.Name = "radioButtonAsk";
            this.radioButtonAsk.Size = new System.Drawing.Size(64, 17);
            this.radioButtonAsk.TabIndex = 1;
            this.radioButtonAsk.TabStop = true;
            this.radioButtonAsk.Text = "Optional";
            this.radioButtonAsk.UseVisualStyleBackColor = true;
            this.radioButtonAsk.CheckedChanged += new System.EventHandler(this.radioButtonAsk_CheckedChanged);

            //
            // tabPageFacebookClient
            //
            this.tabPageFacebookClient.Controls.Add(this.linkLabel7);
            this.tabPageFacebookClient.Controls.Add(this.groupBox9);
            this.tabPageFacebookClient.Controls.Add(this.groupBox13);
            this.tabPageFacebookClient.Controls.Add(this.groupBoxPageAndAlbum);
            this.tabPageFacebookClient.Controls.Add(this.groupBoxFacebookAuthorization);
            this.tabPageFacebookClient.Controls.Add(this.labelClientFacebookSettings);
            this.tabPageFacebookClient.Location = new System.Drawing.Point(304, 4);
            this.tabPageFacebookClient.Name = "tabPageFacebookClient";
            this.tabPageFacebookClient.Size = new System.Drawing.Size(293, 451);
            this.tabPageFacebookClient.TabIndex = 3;
            this.tabPageFacebookClient.Text = "Facebook Page Upload";
        }
    }
}
