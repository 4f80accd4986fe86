using System;
using System.Drawing;
using System.Windows.Forms;
using ValsaVik;
using ValsaVik.Common;
using ValsaVik.SocialNetworking;
using System.IO;
using System.Security.Permissions;
using System.ComponentModel;
using System.Reflection.Emit;
using Microsoft.Win32;
using System.Security;


namespace ValsaVik
{
    partial class MainInterface : Form
    {


        //********************************
        // Initialize Components
        //********************************

        void InitializeComponentPart3()
        {
            //
            // tabPageFacebookClient
            //
            this.tabPageFacebookClient.UseVisualStyleBackColor = true;
            // 
            // linkLabel7
            // 
            this.linkLabel7.AutoSize = true;
            this.linkLabel7.Location = new System.Drawing.Point(397, 373);
            this.linkLabel7.Name = "linkLabel7";
            this.linkLabel7.Size = new System.Drawing.Size(29, 13);
            this.linkLabel7.TabIndex = 5;
            this.linkLabel7.TabStop = true;
            this.linkLabel7.Text = "Help";
            this.linkLabel7.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel7_LinkClicked);
            // 
            // groupBox9
            // 
            this.groupBox9.Controls.Add(this.label10);
            this.groupBox9.Controls.Add(this.label9);
            this.groupBox9.Controls.Add(this.trackBarUploadQuality);
            this.groupBox9.Location = new System.Drawing.Point(8, 298);
            this.groupBox9.Name = "groupBox9";
            this.groupBox9.Size = new System.Drawing.Size(418, 72);
            this.groupBox9.TabIndex = 4;
            this.groupBox9.TabStop = false;
            this.groupBox9.Text = "Upload Image Quality";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(306, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(103, 26);
            this.label10.TabIndex = 2;
            this.label10.Text = "Higher Quality\r\n(Faster connections)";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(13, 28);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(106, 26);
            this.label9.TabIndex = 0;
            this.label9.Text = "Lower Quality\r\n(Slower connections)";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trackBarUploadQuality
            // 
            this.trackBarUploadQuality.BackColor = System.Drawing.Color.White;
            this.trackBarUploadQuality.Location = new System.Drawing.Point(123, 24);
            this.trackBarUploadQuality.Maximum = 100;
            this.trackBarUploadQuality.Minimum = 1;
            this.trackBarUploadQuality.Name = "trackBarUploadQuality";
            this.trackBarUploadQuality.Size = new System.Drawing.Size(179, 45);
            this.trackBarUploadQuality.TabIndex = 1;
            this.trackBarUploadQuality.TickFrequency = 10;
            this.trackBarUploadQuality.Value = 1;
            this.trackBarUploadQuality.Scroll += new System.EventHandler(this.trackBarUploadQuality_Scroll);
            // 
            // groupBox13
            // 
            this.groupBox13.Controls.Add(this.checkBoxEnableFanPageUploads);
            this.groupBox13.Location = new System.Drawing.Point(8, 36);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.Size = new System.Drawing.Size(418, 47);
            this.groupBox13.TabIndex = 1;
            this.groupBox13.TabStop = false;
            // 
            // checkBoxEnableFanPageUploads
            // 
            this.checkBoxEnableFanPageUploads.AutoSize = true;
            this.checkBoxEnableFanPageUploads.Location = new System.Drawing.Point(10, 19);
            this.checkBoxEnableFanPageUploads.Name = "checkBoxEnableFanPageUploads";
            this.checkBoxEnableFanPageUploads.Size = new System.Drawing.Size(175, 17);
            this.checkBoxEnableFanPageUploads.TabIndex = 0;
            this.checkBoxEnableFanPageUploads.Text = "Enable Facebook Page Upload";
            this.checkBoxEnableFanPageUploads.UseVisualStyleBackColor = true;
            this.checkBoxEnableFanPageUploads.CheckedChanged += new System.EventHandler(this.checkBoxEnableFanPageUploads_CheckedChanged);
            // 
            // groupBoxPageAndAlbum
            // 
            this.groupBoxPageAndAlbum.Controls.Add(this.labelFanPage);
            this.groupBoxPageAndAlbum.Controls.Add(this.labelAlbumNameFanPage);
            this.groupBoxPageAndAlbum.Controls.Add(this.buttonRefreshFanPages);
            this.groupBoxPageAndAlbum.Controls.Add(this.textBoxAlbumNameFanPage);
            this.groupBoxPageAndAlbum.Controls.Add(this.comboBoxFanPage);
            this.groupBoxPageAndAlbum.Controls.Add(this.label20);
            this.groupBoxPageAndAlbum.Controls.Add(this.textBoxPhotoCaptionFanPage);
            this.groupBoxPageAndAlbum.Location = new System.Drawing.Point(8, 213);
            this.groupBoxPageAndAlbum.Name = "groupBoxPageAndAlbum";
            this.groupBoxPageAndAlbum.Size = new System.Drawing.Size(418, 79);
            this.groupBoxPageAndAlbum.TabIndex = 3;
            this.groupBoxPageAndAlbum.TabStop = false;
            this.groupBoxPageAndAlbum.Text = "Page And Album";
            // 
            // labelFanPage
            // 
            this.labelFanPage.AutoSize = true;
            this.labelFanPage.Location = new System.Drawing.Point(20, 25);
            this.labelFanPage.Name = "labelFanPage";
            this.labelFanPage.Size = new System.Drawing.Size(53, 13);
            this.labelFanPage.TabIndex = 0;
            this.labelFanPage.Text = "Fan Page";
            // 
            // labelAlbumNameFanPage
            // 
            this.labelAlbumNameFanPage.AutoSize = true;
            this.labelAlbumNameFanPage.Location = new System.Drawing.Point(6, 52);
            this.labelAlbumNameFanPage.Name = "labelAlbumNameFanPage";
            this.labelAlbumNameFanPage.Size = new System.Drawing.Size(67, 13);
            this.labelAlbumNameFanPage.TabIndex = 3;
            this.labelAlbumNameFanPage.Text = "Album Name";
            // 
            // buttonRefreshFanPages
            // 
            this.buttonRefreshFanPages.Location = new System.Drawing.Point(337, 20);
            this.buttonRefreshFanPages.Name = "buttonRefreshFanPages";
            this.buttonRefreshFanPages.Size = new System.Drawing.Size(75, 23);
            this.buttonRefreshFanPages.TabIndex = 2;
            this.buttonRefreshFanPages.Text = "Refresh";
            this.buttonRefreshFanPages.UseVisualStyleBackColor = true;
            this.buttonRefreshFanPages.Click += new System.EventHandler(this.buttonRefreshFanPages_Click);
            // 
            // textBoxAlbumNameFanPage
            // 
            this.textBoxAlbumNameFanPage.Location = new System.Drawing.Point(79, 49);
            this.textBoxAlbumNameFanPage.Name = "textBoxAlbumNameFanPage";
            this.textBoxAlbumNameFanPage.Size = new System.Drawing.Size(333, 20);
            this.textBoxAlbumNameFanPage.TabIndex = 5;
            this.textBoxAlbumNameFanPage.TextChanged += new System.EventHandler(this.textBoxAlbumNameFanPage_TextChanged);
            // 
            // comboBoxFanPage
            // 
            this.comboBoxFanPage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFanPage.FormattingEnabled = true;
            this.comboBoxFanPage.Location = new System.Drawing.Point(79, 22);
            this.comboBoxFanPage.Name = "comboBoxFanPage";
            this.comboBoxFanPage.Size = new System.Drawing.Size(252, 21);
            this.comboBoxFanPage.TabIndex = 1;
            this.comboBoxFanPage.SelectedIndexChanged += new System.EventHandler(this.comboBoxFanPage_SelectedIndexChanged);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new System.Drawing.Point(3, 52);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(74, 13);
            this.label20.TabIndex = 0;
            this.label20.Text = "Photo Caption";
            this.label20.Visible = false;
            // 
            // textBoxPhotoCaptionFanPage
            // 
            this.textBoxPhotoCaptionFanPage.Location = new System.Drawing.Point(79, 49);
            this.textBoxPhotoCaptionFanPage.Name = "textBoxPhotoCaptionFanPage";
            this.textBoxPhotoCaptionFanPage.Size = new System.Drawing.Size(333, 20);
            this.textBoxPhotoCaptionFanPage.TabIndex = 6;
            this.textBoxPhotoCaptionFanPage.Visible = false;
            this.textBoxPhotoCaptionFanPage.TextChanged += new System.EventHandler(this.textBoxPhotoCaptionFanPage_TextChanged);
            // 
            // groupBoxFacebookAuthorization
            // 
            this.groupBoxFacebookAuthorization.Controls.Add(this.chkFBAutoUploadDefaultCredentials);
            this.groupBoxFacebookAuthorization.Controls.Add(this.labelAppId);
            this.groupBoxFacebookAuthorization.Controls.Add(this.labelAppSecret);
            this.groupBoxFacebookAuthorization.Controls.Add(this.linkLoginFacebook);
            this.groupBoxFacebookAuthorization.Controls.Add(this.textBoxAppSecret);
            this.groupBoxFacebookAuthorization.Controls.Add(this.textBoxAppId);
            this.groupBoxFacebookAuthorization.Location = new System.Drawing.Point(8, 89);
            this.groupBoxFacebookAuthorization.Name = "groupBoxFacebookAuthorization";
            this.groupBoxFacebookAuthorization.Size = new System.Drawing.Size(418, 118);
            this.groupBoxFacebookAuthorization.TabIndex = 2;
            this.groupBoxFacebookAuthorization.TabStop = false;
            this.groupBoxFacebookAuthorization.Text = "Facebook Credentials";
            // 
            // chkFBAutoUploadDefaultCredentials
            // 
            this.chkFBAutoUploadDefaultCredentials.AutoSize = true;
            this.chkFBAutoUploadDefaultCredentials.Location = new System.Drawing.Point(10, 19);
            this.chkFBAutoUploadDefaultCredentials.Name = "chkFBAutoUploadDefaultCredentials";
            this.chkFBAutoUploadDefaultCredentials.Size = new System.Drawing.Size(134, 17);
            this.chkFBAutoUploadDefaultCredentials.TabIndex = 0;
            this.chkFBAutoUploadDefaultCredentials.Text = "Use default credentials";
            this.chkFBAutoUploadDefaultCredentials.UseVisualStyleBackColor = true;
            this.chkFBAutoUploadDefaultCredentials.CheckedChanged += new System.EventHandler(this.chkFBAutoUploadDefaultCredentials_CheckedChanged);
            // 
            // labelAppId
            // 
            this.labelAppId.AutoSize = true;
            this.labelAppId.Location = new System.Drawing.Point(33, 45);
            this.labelAppId.Name = "labelAppId";
            this.labelAppId.Size = new System.Drawing.Size(40, 13);
            this.labelAppId.TabIndex = 1;
            this.labelAppId.Text = "App ID";
            // 
            // labelAppSecret
            // 
            this.labelAppSecret.AutoSize = true;
            this.labelAppSecret.Location = new System.Drawing.Point(13, 71);
            this.labelAppSecret.Name = "labelAppSecret";
            this.labelAppSecret.Size = new System.Drawing.Size(60, 13);
            this.labelAppSecret.TabIndex = 3;
            this.labelAppSecret.Text = "App Secret";
            // 
            // linkLoginFacebook
            // 
            this.linkLoginFacebook.Location = new System.Drawing.Point(0, 91);
            this.linkLoginFacebook.Name = "linkLoginFacebook";
            this.linkLoginFacebook.Size = new System.Drawing.Size(418, 23);
            this.linkLoginFacebook.TabIndex = 5;
            this.linkLoginFacebook.TabStop = true;
            this.linkLoginFacebook.Text = "Click to login to Facebook and give permissions to publish to page";
            this.linkLoginFacebook.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.linkLoginFacebook.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLoginFacebook_LinkClicked);
            // 
            // textBoxAppSecret
            // 
            this.textBoxAppSecret.Location = new System.Drawing.Point(79, 68);
            this.textBoxAppSecret.Name = "textBoxAppSecret";
            this.textBoxAppSecret.Size = new System.Drawing.Size(333, 20);
            this.textBoxAppSecret.TabIndex = 4;
            this.textBoxAppSecret.TextChanged += new System.EventHandler(this.textBoxAppSecret_TextChanged);
            // 
            // textBoxAppId
            // 
            this.textBoxAppId.Location = new System.Drawing.Point(79, 42);
            this.textBoxAppId.Name = "textBoxAppId";
            this.textBoxAppId.Size = new System.Drawing.Size(333, 20);
            this.textBoxAppId.TabIndex = 2;
            this.textBoxAppId.TextChanged += new System.EventHandler(this.textBoxAppId_TextChanged);
            // 
            // labelClientFacebookSettings
            // 
            this.labelClientFacebookSettings.AutoSize = true;
            this.labelClientFacebookSettings.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelClientFacebookSettings.Location = new System.Drawing.Point(95, 5);
            this.labelClientFacebookSettings.Name = "labelClientFacebookSettings";
            this.labelClientFacebookSettings.Size = new System.Drawing.Size(258, 28);
            this.labelClientFacebookSettings.TabIndex = 0;
            this.labelClientFacebookSettings.Text = "Facebook Page Upload";
            //
            // tabPageTwitter
            //
            this.tabPageTwitter.Controls.Add(this.linkLabel12);
            this.tabPageTwitter.Controls.Add(this.linkLabel3);
            this.tabPageTwitter.Controls.Add(this.labelTwitterSettings);
            this.tabPageTwitter.Controls.Add(this.groupBox6);
            this.tabPageTwitter.Controls.Add(this.groupBox7);
            this.tabPageTwitter.Location = new System.Drawing.Point(304, 4);
            this.tabPageTwitter.Name = "tabPageTwitter";
            this.tabPageTwitter.Size = new System.Drawing.Size(293, 451);
            this.tabPageTwitter.TabIndex = 4;
            this.tabPageTwitter.Text = "Twitter";
            this.tabPageTwitter.UseVisualStyleBackColor = true;
            // 
            // linkLabel12
            // 
            this.linkLabel12.AutoSize = true;
            this.linkLabel12.Location = new System.Drawing.Point(398, 272);
            this.linkLabel12.Name = "linkLabel12";
            this.linkLabel12.Size = new System.Drawing.Size(29, 13);
            this.linkLabel12.TabIndex = 4;
            this.linkLabel12.TabStop = true;
            this.linkLabel12.Text = "Help";
            this.linkLabel12.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel12_LinkClicked);
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Location = new System.Drawing.Point(231, 159);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(196, 13);
            this.linkLabel3.TabIndex = 2;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "Sign up for a Twitter Developer account";
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // labelTwitterSettings
            // 
            this.labelTwitterSettings.AutoSize = true;
            this.labelTwitterSettings.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTwitterSettings.Location = new System.Drawing.Point(118, 5);
            this.labelTwitterSettings.Name = "labelTwitterSettings";
            this.labelTwitterSettings.Size = new System.Drawing.Size(189, 28);
            this.labelTwitterSettings.TabIndex = 0;
            this.labelTwitterSettings.Text = "Twitter Settings";
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.chkTwitterDefaultCredentials);
            this.groupBox6.Controls.Add(this.textBoxTwitterSecret);
            this.groupBox6.Controls.Add(this.labelTwitterSecret);
            this.groupBox6.Controls.Add(this.labelTwitterConsumerKey);
            this.groupBox6.Controls.Add(this.textBoxTwitterConsumerKey);
            this.groupBox6.Location = new System.Drawing.Point(8, 57);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(419, 99);
            this.groupBox6.TabIndex = 1;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Twitter Credentials";
            // 
            // chkTwitterDefaultCredentials
            // 
            this.chkTwitterDefaultCredentials.AutoSize = true;
            this.chkTwitterDefaultCredentials.Location = new System.Drawing.Point(14, 19);
            this.chkTwitterDefaultCredentials.Name = "chkTwitterDefaultCredentials";
            this.chkTwitterDefaultCredentials.Size = new System.Drawing.Size(134, 17);
            this.chkTwitterDefaultCredentials.TabIndex = 0;
            this.chkTwitterDefaultCredentials.Text = "Use default credentials";
            this.chkTwitterDefaultCredentials.UseVisualStyleBackColor = true;
            this.chkTwitterDefaultCredentials.CheckedChanged += new System.EventHandler(this.chkTwitterDefaultCredentials_CheckedChanged);
            // 
            // textBoxTwitterSecret
            // 
            this.textBoxTwitterSecret.Location = new System.Drawing.Point(92, 69);
            this.textBoxTwitterSecret.Name = "textBoxTwitterSecret";
            this.textBoxTwitterSecret.Size = new System.Drawing.Size(321, 20);
            this.textBoxTwitterSecret.TabIndex = 4;
            this.textBoxTwitterSecret.TextChanged += new System.EventHandler(this.textBoxTwitterSecret_TextChanged);
            // 
            // labelTwitterSecret
            // 
            this.labelTwitterSecret.AutoSize = true;
            this.labelTwitterSecret.Location = new System.Drawing.Point(11, 72);
            this.labelTwitterSecret.Name = "labelTwitterSecret";
            this.labelTwitterSecret.Size = new System.Drawing.Size(38, 13);
            this.labelTwitterSecret.TabIndex = 3;
            this.labelTwitterSecret.Text = "Secret";
            // 
            // labelTwitterConsumerKey
            // 
            this.labelTwitterConsumerKey.AutoSize = true;
            this.labelTwitterConsumerKey.Location = new System.Drawing.Point(11, 44);
            this.labelTwitterConsumerKey.Name = "labelTwitterConsumerKey";
            this.labelTwitterConsumerKey.Size = new System.Drawing.Size(75, 13);
            this.labelTwitterConsumerKey.TabIndex = 1;
            this.labelTwitterConsumerKey.Text = "Consumer Key";
            // 
            // textBoxTwitterConsumerKey
            // 
            this.textBoxTwitterConsumerKey.Location = new System.Drawing.Point(92, 41);
            this.textBoxTwitterConsumerKey.Name = "textBoxTwitterConsumerKey";
            this.textBoxTwitterConsumerKey.Size = new System.Drawing.Size(321, 20);
            this.textBoxTwitterConsumerKey.TabIndex = 2;
            this.textBoxTwitterConsumerKey.TextChanged += new System.EventHandler(this.textBoxTwitterConsumerKey_TextChanged);
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.checkBoxTwitterDisableUserMessage);
            this.groupBox7.Controls.Add(this.textBoxTwitterWallMessage);
            this.groupBox7.Controls.Add(this.labelTwitterWallMessage);
            this.groupBox7.Location = new System.Drawing.Point(8, 194);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(419, 75);
            this.groupBox7.TabIndex = 3;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Predefined Twitter Message";
            // 
            // checkBoxTwitterDisableUserMessage
            // 
            this.checkBoxTwitterDisableUserMessage.AutoSize = true;
            this.checkBoxTwitterDisableUserMessage.Location = new System.Drawing.Point(92, 49);
            this.checkBoxTwitterDisableUserMessage.Name = "checkBoxTwitterDisableUserMessage";
            this.checkBoxTwitterDisableUserMessage.Size = new System.Drawing.Size(168, 17);
            this.checkBoxTwitterDisableUserMessage.TabIndex = 2;
            this.checkBoxTwitterDisableUserMessage.Text = "Disable user-entered message";
            this.checkBoxTwitterDisableUserMessage.UseVisualStyleBackColor = true;
            this.checkBoxTwitterDisableUserMessage.CheckedChanged += new System.EventHandler(this.checkBoxTwitterDisableUserMessage_CheckedChanged);
            // 
            // textBoxTwitterWallMessage
            // 
            this.textBoxTwitterWallMessage.Location = new System.Drawing.Point(92, 20);
            this.textBoxTwitterWallMessage.MaxLength = 120;
            this.textBoxTwitterWallMessage.Name = "textBoxTwitterWallMessage";
            this.textBoxTwitterWallMessage.Size = new System.Drawing.Size(321, 20);
            this.textBoxTwitterWallMessage.TabIndex = 1;
            this.textBoxTwitterWallMessage.TextChanged += new System.EventHandler(this.textBoxTwitterWallMessage_TextChanged);
            // 
            // labelTwitterWallMessage
            // 
            this.labelTwitterWallMessage.AutoSize = true;
            this.labelTwitterWallMessage.Location = new System.Drawing.Point(11, 23);
            this.labelTwitterWallMessage.Name = "labelTwitterWallMessage";
            this.labelTwitterWallMessage.Size = new System.Drawing.Size(50, 13);
            this.labelTwitterWallMessage.TabIndex = 0;
            this.labelTwitterWallMessage.Text = "Message";
            // 
            // tabPageMicrosites
            // 
            this.tabPageMicrosites.Controls.Add(this.groupBox3);
            this.tabPageMicrosites.Controls.Add(this.groupBox18);
            this.tabPageMicrosites.Controls.Add(this.label35);
            this.tabPageMicrosites.Location = new System.Drawing.Point(304, 4);
            this.tabPageMicrosites.Name = "tabPageMicrosites";
            this.tabPageMicrosites.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMicrosites.Size = new System.Drawing.Size(293, 451);
            this.tabPageMicrosites.TabIndex = 15;
            this.tabPageMicrosites.Text = "Microsites";
            this.tabPageMicrosites.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.checkBoxMicrositesEnabled);
            this.groupBox3.Location = new System.Drawing.Point(9, 37);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(418, 46);
            this.groupBox3.TabIndex = 1;
            this.groupBox3.TabStop = false;
            // 
            // checkBoxMicrositesEnabled
            // 
            this.checkBoxMicrositesEnabled.AutoSize = true;
            this.checkBoxMicrositesEnabled.Location = new System.Drawing.Point(10, 19);
            this.checkBoxMicrositesEnabled.Name = "checkBoxMicrositesEnabled";
            this.checkBoxMicrositesEnabled.Size = new System.Drawing.Size(146, 17);
            this.checkBoxMicrositesEnabled.TabIndex = 0;
            this.checkBoxMicrositesEnabled.Text = "Enable Microsite Uploads";
            this.checkBoxMicrositesEnabled.UseVisualStyleBackColor = true;
            this.checkBoxMicrositesEnabled.CheckedChanged += new System.EventHandler(this.checkBoxMicrositesEnabled_CheckedChanged);
            // 
            // groupBox18
            // 
            this.groupBox18.Controls.Add(this.label36);
            this.groupBox18.Controls.Add(this.buttonMicrositesRefresh);
            this.groupBox18.Controls.Add(this.comboBoxMicrositesEvent);
            this.groupBox18.Controls.Add(this.label33);
            this.groupBox18.Controls.Add(this.label34);
            this.groupBox18.Controls.Add(this.textBoxMicrositesPassword);
            this.groupBox18.Controls.Add(this.textBoxMicrositesUser);
            this.groupBox18.Location = new System.Drawing.Point(9, 96);
            this.groupBox18.Name = "groupBox18";
            this.groupBox18.Size = new System.Drawing.Size(418, 116);
            this.groupBox18.TabIndex = 2;
            this.groupBox18.TabStop = false;
            this.groupBox18.Text = "Settings";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(7, 83);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(35, 13);
            this.label36.TabIndex = 4;
            this.label36.Text = "Event";
            // 
            // buttonMicrositesRefresh
            // 
            this.buttonMicrositesRefresh.Location = new System.Drawing.Point(337, 79);
            this.buttonMicrositesRefresh.Name = "buttonMicrositesRefresh";
            this.buttonMicrositesRefresh.Size = new System.Drawing.Size(75, 23);
            this.buttonMicrositesRefresh.TabIndex = 6;
            this.buttonMicrositesRefresh.Text = "Refresh";
            this.buttonMicrositesRefresh.UseVisualStyleBackColor = true;
            this.buttonMicrositesRefresh.Click += new System.EventHandler(this.buttonMicrositesRefresh_Click);
            // 
            // comboBoxMicrositesEvent
            // 
            this.comboBoxMicrositesEvent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMicrositesEvent.FormattingEnabled = true;
            this.comboBoxMicrositesEvent.Location = new System.Drawing.Point(73, 80);
            this.comboBoxMicrositesEvent.Name = "comboBoxMicrositesEvent";
            this.comboBoxMicrositesEvent.Size = new System.Drawing.Size(258, 21);
            this.comboBoxMicrositesEvent.TabIndex = 5;
            this.comboBoxMicrositesEvent.SelectedIndexChanged += new System.EventHandler(this.comboBoxMicrositesEvent_SelectedIndexChanged);
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(7, 22);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(29, 13);
            this.label33.TabIndex = 0;
            this.label33.Text = "User";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new System.Drawing.Point(7, 53);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(53, 13);
            this.label34.TabIndex = 2;
            this.label34.Text = "Password";
            // 
            // textBoxMicrositesPassword
            // 
            this.textBoxMicrositesPassword.Location = new System.Drawing.Point(73, 50);
            this.textBoxMicrositesPassword.Name = "textBoxMicrositesPassword";
            this.textBoxMicrositesPassword.PasswordChar = '*';
            this.textBoxMicrositesPassword.Size = new System.Drawing.Size(339, 20);
            this.textBoxMicrositesPassword.TabIndex = 3;
            this.textBoxMicrositesPassword.TextChanged += new System.EventHandler(this.textBoxMicrositesPassword_TextChanged);
            // 
            // textBoxMicrositesUser
            // 
            this.textBoxMicrositesUser.Location = new System.Drawing.Point(73, 19);
            this.textBoxMicrositesUser.Name = "textBoxMicrositesUser";
            this.textBoxMicrositesUser.Size = new System.Drawing.Size(339, 20);
            this.textBoxMicrositesUser.TabIndex = 1;
            this.textBoxMicrositesUser.TextChanged += new System.EventHandler(this.textBoxMicrositesUser_TextChanged);
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label35.Location = new System.Drawing.Point(149, 6);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(126, 28);
            this.label35.TabIndex = 0;
            this.label35.Text = "Microsites";
            // 
            // tabPageOverlay
            //
            this.tabPageOverlay.Controls.Add(this.groupBox16);
            this.tabPageOverlay.Controls.Add(this.linkLabel10);
            this.tabPageOverlay.Controls.Add(this.labelOverlay);
            this.tabPageOverlay.Controls.Add(this.grpOverlaySettings);
            this.tabPageOverlay.Location = new System.Drawing.Point(304, 4);
            this.tabPageOverlay.Name = "tabPageOverlay";
            this.tabPageOverlay.Size = new System.Drawing.Size(293, 451);
            this.tabPageOverlay.TabIndex = 7;
            this.tabPageOverlay.Text = "Overlay Settings";
            this.tabPageOverlay.UseVisualStyleBackColor = true;
            // 
            // groupBox16
            // 
            this.groupBox16.Controls.Add(this.checkBoxEnableOverlay);
            this.groupBox16.Location = new System.Drawing.Point(8, 43);
            this.groupBox16.Name = "groupBox16";
            this.groupBox16.Size = new System.Drawing.Size(419, 47);
            this.groupBox16.TabIndex = 13;
            this.groupBox16.TabStop = false;
            // 
            // checkBoxEnableOverlay
            // 
            this.checkBoxEnableOverlay.AutoSize = true;
            this.checkBoxEnableOverlay.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.checkBoxEnableOverlay.Location = new System.Drawing.Point(11, 19);
            this.checkBoxEnableOverlay.Name = "checkBoxEnableOverlay";
            this.checkBoxEnableOverlay.Size = new System.Drawing.Size(130, 17);
            this.checkBoxEnableOverlay.TabIndex = 1;
            this.checkBoxEnableOverlay.Text = "Enable Image Overlay";
            this.checkBoxEnableOverlay.UseVisualStyleBackColor = true;
            this.checkBoxEnableOverlay.CheckedChanged += new System.EventHandler(this.checkBoxEnableOverlay_CheckedChanged);
            // 
            // linkLabel10
            // 
            this.linkLabel10.AutoSize = true;
            this.linkLabel10.Location = new System.Drawing.Point(398, 372);
            this.linkLabel10.Name = "linkLabel10";
            this.linkLabel10.Size = new System.Drawing.Size(29, 13);
            this.linkLabel10.TabIndex = 3;
            this.linkLabel10.TabStop = true;
            this.linkLabel10.Text = "Help";
            this.linkLabel10.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel10_LinkClicked);
            // 
            // labelOverlay
            // 
            this.labelOverlay.AutoSize = true;
            this.labelOverlay.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelOverlay.Location = new System.Drawing.Point(124, 5);
            this.labelOverlay.Name = "labelOverlay";
            this.labelOverlay.Size = new System.Drawing.Size(192, 28);
            this.labelOverlay.TabIndex = 0;
            this.labelOverlay.Text = "Overlay Settings";
            this.labelOverlay.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // grpOverlaySettings
            // 
            this.grpOverlaySettings.Controls.Add(this.label66);
            this.grpOverlaySettings.Controls.Add(this.clbOverlayTarget);
            this.grpOverlaySettings.Controls.Add(this.label11);
            this.grpOverlaySettings.Controls.Add(this.textBoxOverlayPath);
            this.grpOverlaySettings.Controls.Add(this.textboxPortOverlayPath);
            this.grpOverlaySettings.Controls.Add(this.buttonPortOverlayPath);
            this.grpOverlaySettings.Controls.Add(this.labelOverlayImage);
            this.grpOverlaySettings.Controls.Add(this.buttonOverlayPath);
            this.grpOverlaySettings.Location = new System.Drawing.Point(8, 96);
            this.grpOverlaySettings.Name = "grpOverlaySettings";
            this.grpOverlaySettings.Size = new System.Drawing.Size(419, 263);
            this.grpOverlaySettings.TabIndex = 2;
            this.grpOverlaySettings.TabStop = false;
            this.grpOverlaySettings.Text = "Overlay Settings";
            // 
            // label66
            // 
            this.label66.AutoSize = true;
            this.label66.Location = new System.Drawing.Point(12, 124);
            this.label66.Name = "label66";
            this.label66.Size = new System.Drawing.Size(90, 13);
            this.label66.TabIndex = 14;
            this.label66.Text = "Apply Overlay on:";
            this.label66.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clbOverlayTarget
            // 
            this.clbOverlayTarget.CheckOnClick = true;
            this.clbOverlayTarget.FormattingEnabled = true;
            this.clbOverlayTarget.Location = new System.Drawing.Point(11, 140);
            this.clbOverlayTarget.Name = "clbOverlayTarget";
            this.clbOverlayTarget.Size = new System.Drawing.Size(399, 109);
            this.clbOverlayTarget.TabIndex = 13;
            this.clbOverlayTarget.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbOverlayTarget_ItemCheck);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(12, 76);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(82, 13);
            this.label11.TabIndex = 3;
            this.label11.Text = "Portrait Overlay:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxOverlayPath
            // 
            this.textBoxOverlayPath.Location = new System.Drawing.Point(11, 42);
            this.textBoxOverlayPath.Name = "textBoxOverlayPath";
            this.textBoxOverlayPath.ReadOnly = true;
            this.textBoxOverlayPath.Size = new System.Drawing.Size(369, 20);
            this.textBoxOverlayPath.TabIndex = 1;
            // 
            // textboxPortOverlayPath
            // 
            this.textboxPortOverlayPath.Location = new System.Drawing.Point(11, 92);
            this.textboxPortOverlayPath.Name = "textboxPortOverlayPath";
            this.textboxPortOverlayPath.ReadOnly = true;
            this.textboxPortOverlayPath.Size = new System.Drawing.Size(369, 20);
            this.textboxPortOverlayPath.TabIndex = 4;
            // 
            // buttonPortOverlayPath
            // 
            this.buttonPortOverlayPath.Location = new System.Drawing.Point(386, 91);
            this.buttonPortOverlayPath.Name = "buttonPortOverlayPath";
            this.buttonPortOverlayPath.Size = new System.Drawing.Size(24, 20);
            this.buttonPortOverlayPath.TabIndex = 5;
            this.buttonPortOverlayPath.Text = "...";
            this.buttonPortOverlayPath.UseVisualStyleBackColor = true;
            this.buttonPortOverlayPath.Click += new System.EventHandler(this.buttonPortOverlayPath_Click);
            // 
            // labelOverlayImage
            // 
            this.labelOverlayImage.AutoSize = true;
            this.labelOverlayImage.Location = new System.Drawing.Point(12, 26);
            this.labelOverlayImage.Name = "labelOverlayImage";
            this.labelOverlayImage.Size = new System.Drawing.Size(102, 13);
            this.labelOverlayImage.TabIndex = 0;
            this.labelOverlayImage.Text = "Landscape Overlay:";
            this.labelOverlayImage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonOverlayPath
            // 
            this.buttonOverlayPath.Location = new System.Drawing.Point(386, 42);
            this.buttonOverlayPath.Name = "buttonOverlayPath";
            this.buttonOverlayPath.Size = new System.Drawing.Size(24, 20);
            this.buttonOverlayPath.TabIndex = 2;
            this.buttonOverlayPath.Text = "...";
            this.buttonOverlayPath.UseVisualStyleBackColor = true;
            this.buttonOverlayPath.Click += new System.EventHandler(this.buttonOverlayPath_Click);
            // 
            // tabPageSurveys
            // 
            this.tabPageSurveys.Controls.Add(this.grpSurveys);
            this.tabPageSurveys.Controls.Add(this.groupBox8);
            this.tabPageSurveys.Controls.Add(this.labelSurveysHeading);
            this.tabPageSurveys.Location = new System.Drawing.Point(304, 4);
            this.tabPageSurveys.Name = "tabPageSurveys";
            this.tabPageSurveys.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSurveys.Size = new System.Drawing.Size(293, 451);
            this.tabPageSurveys.TabIndex = 13;
            this.tabPageSurveys.Text = "Surveys";
            this.tabPageSurveys.UseVisualStyleBackColor = true;
            this.tabPageSurveys.Enter += new System.EventHandler(this.tabPageSurveys_Enter);
            // 
            // grpSurveys
            //
            this.grpSurveys.Controls.Add(this.pnlSurveys);
            this.grpSurveys.Controls.Add(this.linkLabel8);
            this.grpSurveys.Location = new System.Drawing.Point(11, 87);
            this.grpSurveys.Name = "grpSurveys";
            this.grpSurveys.Size = new System.Drawing.Size(418, 354);
            this.grpSurveys.TabIndex = 2;
            this.grpSurveys.TabStop = false;
            this.grpSurveys.Text = "Settings";
            //
            // pnlSurveys
            //
            this.pnlSurveys.Controls.Add(this.chkMandatory);
            this.pnlSurveys.Controls.Add(this.label84);
            this.pnlSurveys.Controls.Add(this.btnEditSurvey);
            this.pnlSurveys.Controls.Add(this.btnRemoveSurvey);
            this.pnlSurveys.Controls.Add(this.btnAddSurvey);
            this.pnlSurveys.Controls.Add(this.pnlQuestions);
            this.pnlSurveys.Controls.Add(this.cmbSurveys);
            this.pnlSurveys.Enabled = false;
            this.pnlSurveys.Location = new System.Drawing.Point(2, 19);
            this.pnlSurveys.Name = "pnlSurveys";
            this.pnlSurveys.Size = new System.Drawing.Size(416, 295);
            this.pnlSurveys.TabIndex = 0;
            //
            // chkMandatory
            //
            this.chkMandatory.AutoSize = true;
            this.chkMandatory.Location = new System.Drawing.Point(329, 22);
            this.chkMandatory.Name = "chkMandatory";
            this.chkMandatory.Size = new System.Drawing.Size(76, 17);
            this.chkMandatory.TabIndex = 2;
            this.chkMandatory.Text = "Mandatory";
            this.chkMandatory.UseVisualStyleBackColor = true;
            this.chkMandatory.CheckedChanged += new System.EventHandler(this.chkMandatory_CheckedChanged);                    
            // 
            // label84
            // 
            this.label84.AutoSize = true;
            this.label84.Location = new System.Drawing.Point(3, 4);
            this.label84.Name = "label84";
            this.label84.Size = new System.Drawing.Size(76, 13);
            this.label84.TabIndex = 0;
            this.label84.Text = "Active Survey:";
            // 
            // btnEditSurvey
            // 
            this.btnEditSurvey.Enabled = false;
            this.btnEditSurvey.Location = new System.Drawing.Point(74, 47);
            this.btnEditSurvey.Name = "btnEditSurvey";
            this.btnEditSurvey.Size = new System.Drawing.Size(61, 23);
            this.btnEditSurvey.TabIndex = 4;
            this.btnEditSurvey.Text = "Edit";
            this.btnEditSurvey.UseVisualStyleBackColor = true;
            this.btnEditSurvey.Click += new System.EventHandler(this.btnEditSurvey_Click);
            // 
            // btnRemoveSurvey
            // 
            this.btnRemoveSurvey.Enabled = false;
            this.btnRemoveSurvey.Location = new System.Drawing.Point(141, 47);
            this.btnRemoveSurvey.Name = "btnRemoveSurvey";
            this.btnRemoveSurvey.Size = new System.Drawing.Size(61, 23);
            this.btnRemoveSurvey.TabIndex = 5;
            this.btnRemoveSurvey.Text = "Remove";
            this.btnRemoveSurvey.UseVisualStyleBackColor = true;
            this.btnRemoveSurvey.Click += new System.EventHandler(this.btnRemoveSurvey_Click);
            // 
            // btnAddSurvey
            // 
            this.btnAddSurvey.Location = new System.Drawing.Point(7, 47);
            this.btnAddSurvey.Name = "btnAddSurvey";
            this.btnAddSurvey.Size = new System.Drawing.Size(61, 23);
            this.btnAddSurvey.TabIndex = 3;
            this.btnAddSurvey.Text = "Add";
            this.btnAddSurvey.UseVisualStyleBackColor = true;
            this.btnAddSurvey.Click += new System.EventHandler(this.btnAddSurvey_Click);
            //
            // pnlQuestions
            //
            this.pnlQuestions.Controls.Add(this.btnEditQuestion);
            this.pnlQuestions.Controls.Add(this.lblQuestions);
            this.pnlQuestions.Controls.Add(this.lstQuestions);
            this.pnlQuestions.Controls.Add(this.btnRemoveQuestion);
            this.pnlQuestions.Controls.Add(this.btnAddQuestion);
            this.pnlQuestions.Location = new System.Drawing.Point(0, 83);
            this.pnlQuestions.Name = "pnlQuestions";
            this.pnlQuestions.Size = new System.Drawing.Size(418, 188);
            this.pnlQuestions.TabIndex = 6;
            // 
            // btnEditQuestion
            // 
            this.btnEditQuestion.Enabled = false;
            this.btnEditQuestion.Location = new System.Drawing.Point(74, 156);
            this.btnEditQuestion.Name = "btnEditQuestion";
            this.btnEditQuestion.Size = new System.Drawing.Size(61, 23);
            this.btnEditQuestion.TabIndex = 3;
            this.btnEditQuestion.Text = "Edit";
            this.btnEditQuestion.UseVisualStyleBackColor = true;
            this.btnEditQuestion.Click += new System.EventHandler(this.btnEditQuestion_Click);
            // 
            // lblQuestions
            // 
            this.lblQuestions.AutoSize = true;
            this.lblQuestions.Location = new System.Drawing.Point(6, 0);
            this.lblQuestions.Name = "lblQuestions";
            this.lblQuestions.Size = new System.Drawing.Size(57, 13);
            this.lblQuestions.TabIndex = 0;
            this.lblQuestions.Text = "Questions:";
            // 
            // lstQuestions
            // 
            this.lstQuestions.FormattingEnabled = true;
            this.lstQuestions.Location = new System.Drawing.Point(9, 16);
            this.lstQuestions.Name = "lstQuestions";
            this.lstQuestions.Size = new System.Drawing.Size(402, 134);
            this.lstQuestions.TabIndex = 1;
            this.lstQuestions.SelectedIndexChanged += new System.EventHandler(this.lstQuestions_SelectedIndexChanged);
            // 
            // btnRemoveQuestion
            // 
            this.btnRemoveQuestion.Enabled = false;
            this.btnRemoveQuestion.Location = new System.Drawing.Point(141, 156);
            this.btnRemoveQuestion.Name = "btnRemoveQuestion";
            this.btnRemoveQuestion.Size = new System.Drawing.Size(61, 23);
            this.btnRemoveQuestion.TabIndex = 4;
            this.btnRemoveQuestion.Text = "Remove";
            this.btnRemoveQuestion.UseVisualStyleBackColor = true;
            this.btnRemoveQuestion.Click += new System.EventHandler(this.btnRemoveQuestion_Click);
            // 
            // btnAddQuestion
            // 
            this.btnAddQuestion.Enabled = false;
            this.btnAddQuestion.Location = new System.Drawing.Point(7, 156);
            this.btnAddQuestion.Name = "btnAddQuestion";
            this.btnAddQuestion.Size = new System.Drawing.Size(61, 23);
            this.btnAddQuestion.TabIndex = 2;
            this.btnAddQuestion.Text = "Add";
            this.btnAddQuestion.UseVisualStyleBackColor = true;
            this.btnAddQuestion.Click += new System.EventHandler(this.btnAddQuestion_Click);
            // 
            // cmbSurveys
            // 
            this.cmbSurveys.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSurveys.FormattingEnabled = true;
            this.cmbSurveys.Location = new System.Drawing.Point(7, 20);
            this.cmbSurveys.Name = "cmbSurveys";
            this.cmbSurveys.Size = new System.Drawing.Size(296, 21);
            this.cmbSurveys.TabIndex = 1;
            this.cmbSurveys.SelectedIndexChanged += new System.EventHandler(this.cmbSurveys_SelectedIndexChanged);
            //
            // linkLabel8
            // 
            this.linkLabel8.AutoSize = true;
            this.linkLabel8.Location = new System.Drawing.Point(382, 329);
            this.linkLabel8.Name = "linkLabel8";
            this.linkLabel8.Size = new System.Drawing.Size(29, 13);
            this.linkLabel8.TabIndex = 1;
            this.linkLabel8.TabStop = true;
            this.linkLabel8.Text = "Help";
            this.linkLabel8.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel8_LinkClicked);
            // 
            // groupBox8
            //
            this.groupBox8.Controls.Add(this.chkEnableSurveys);
            this.groupBox8.Location = new System.Drawing.Point(11, 35);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.Size = new System.Drawing.Size(418, 46);
            this.groupBox8.TabIndex = 1;
            this.groupBox8.TabStop = false;
            // 
            // chkEnableSurveys
            // 
            this.chkEnableSurveys.AutoSize = true;
            this.chkEnableSurveys.Location = new System.Drawing.Point(9, 19);
            this.chkEnableSurveys.Name = "chkEnableSurveys";
            this.chkEnableSurveys.Size = new System.Drawing.Size(100, 17);
            this.chkEnableSurveys.TabIndex = 0;
            this.chkEnableSurveys.Text = "Enable Surveys";
            this.chkEnableSurveys.UseVisualStyleBackColor = true;
            this.chkEnableSurveys.CheckedChanged += new System.EventHandler(this.chkEnableSurveys_CheckedChanged);
            // 
            // labelSurveysHeading
            //
            this.labelSurveysHeading.AutoSize = true;
            this.labelSurveysHeading.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSurveysHeading.Location = new System.Drawing.Point(168, 3);
            this.labelSurveysHeading.Name = "labelSurveysHeading";
            this.labelSurveysHeading.Size = new System.Drawing.Size(97, 28);
            this.labelSurveysHeading.TabIndex = 0;
            this.labelSurveysHeading.Text = "Surveys";
            // 
            // tabPagePrint
            // 
            this.tabPagePrint.Controls.Add(this.btnPrinterTest);
            this.tabPagePrint.Controls.Add(this.btnEditPrinter);
            this.tabPagePrint.Controls.Add(this.btnRemovePrinter);
            this.tabPagePrint.Controls.Add(this.btnAddPrinter);
            this.tabPagePrint.Controls.Add(this.checkBoxPrinterSinglePrintOnly);
            this.tabPagePrint.Controls.Add(this.chkBoxCreatePrintable4x6Strips);
            this.tabPagePrint.Controls.Add(this.linkLabel9);
            this.tabPagePrint.Controls.Add(this.label5);
            this.tabPagePrint.Controls.Add(this.groupBox10);
            this.tabPagePrint.Location = new System.Drawing.Point(304, 4);
            this.tabPagePrint.Name = "tabPagePrint";
            this.tabPagePrint.Size = new System.Drawing.Size(293, 451);
            this.tabPagePrint.TabIndex = 9;
            this.tabPagePrint.Text = "Print";
            this.tabPagePrint.UseVisualStyleBackColor = true;
            // 
            // btnPrinterTest
            // 
            this.btnPrinterTest.Enabled = false;
            this.btnPrinterTest.Location = new System.Drawing.Point(334, 338);
            this.btnPrinterTest.Name = "btnPrinterTest";
            this.btnPrinterTest.Size = new System.Drawing.Size(93, 23);
            this.btnPrinterTest.TabIndex = 5;
            this.btnPrinterTest.Text = "Test Printer";
            this.btnPrinterTest.UseVisualStyleBackColor = true;
            this.btnPrinterTest.Click += new System.EventHandler(this.btnPrinterTest_Click);
            // 
            // btnEditPrinter
            // 
            this.btnEditPrinter.Enabled = false;
            this.btnEditPrinter.Location = new System.Drawing.Point(111, 338);
            this.btnEditPrinter.Name = "btnEditPrinter";
            this.btnEditPrinter.Size = new System.Drawing.Size(93, 23);
            this.btnEditPrinter.TabIndex = 3;
            this.btnEditPrinter.Text = "Edit Settings...";
            this.btnEditPrinter.UseVisualStyleBackColor = true;
            this.btnEditPrinter.Click += new System.EventHandler(this.btnEditPrinter_Click);
            // 
            // btnRemovePrinter
            // 
            this.btnRemovePrinter.Enabled = false;
            this.btnRemovePrinter.Location = new System.Drawing.Point(210, 338);
            this.btnRemovePrinter.Name = "btnRemovePrinter";
            this.btnRemovePrinter.Size = new System.Drawing.Size(93, 23);
            this.btnRemovePrinter.TabIndex = 4;
            this.btnRemovePrinter.Text = "Remove Printer";
            this.btnRemovePrinter.UseVisualStyleBackColor = true;
            this.btnRemovePrinter.Click += new System.EventHandler(this.btnRemovePrinter_Click);
            // 
            // btnAddPrinter
            // 
            this.btnAddPrinter.Location = new System.Drawing.Point(12, 338);
            this.btnAddPrinter.Name = "btnAddPrinter";
            this.btnAddPrinter.Size = new System.Drawing.Size(93, 23);
            this.btnAddPrinter.TabIndex = 2;
            this.btnAddPrinter.Text = "Add Printer...";
            this.btnAddPrinter.UseVisualStyleBackColor = true;
            this.btnAddPrinter.Click += new System.EventHandler(this.btnAddPrinter_Click);
            // 
            // checkBoxPrinterSinglePrintOnly
            // 
            this.checkBoxPrinterSinglePrintOnly.AutoSize = true;
            this.checkBoxPrinterSinglePrintOnly.Location = new System.Drawing.Point(12, 382);
            this.checkBoxPrinterSinglePrintOnly.Name = "checkBoxPrinterSinglePrintOnly";
            this.checkBoxPrinterSinglePrintOnly.Size = new System.Drawing.Size(393, 17);
            this.checkBoxPrinterSinglePrintOnly.TabIndex = 5;
            this.checkBoxPrinterSinglePrintOnly.Text = "Hide window asking users how many prints to make and only print 1 each time";
            this.checkBoxPrinterSinglePrintOnly.UseVisualStyleBackColor = true;
            this.checkBoxPrinterSinglePrintOnly.CheckedChanged += new System.EventHandler(this.checkBoxPrinterSinglePrintOnly_CheckedChanged);
            // 
            // chkBoxCreatePrintable4x6Strips
            // 
            this.chkBoxCreatePrintable4x6Strips.AutoSize = true;
            this.chkBoxCreatePrintable4x6Strips.Location = new System.Drawing.Point(12, 405);
            this.chkBoxCreatePrintable4x6Strips.Name = "chkBoxCreatePrintable4x6Strips";
            this.chkBoxCreatePrintable4x6Strips.Size = new System.Drawing.Size(110, 17);
            this.chkBoxCreatePrintable4x6Strips.TabIndex = 6;
            this.chkBoxCreatePrintable4x6Strips.Text = "I am printing strips";
            this.chkBoxCreatePrintable4x6Strips.UseVisualStyleBackColor = true;
            this.chkBoxCreatePrintable4x6Strips.CheckedChanged += new System.EventHandler(this.checkBoxCreatePrintable4x6Strips_CheckedChanged);
            // 
            // linkLabel9
            // 
            this.linkLabel9.AutoSize = true;
            this.linkLabel9.Location = new System.Drawing.Point(398, 409);
            this.linkLabel9.Name = "linkLabel9";
            this.linkLabel9.Size = new System.Drawing.Size(29, 13);
            this.linkLabel9.TabIndex = 7;
            this.linkLabel9.TabStop = true;
            this.linkLabel9.Text = "Help";
            this.linkLabel9.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel9_LinkClicked);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(120, 5);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(183, 28);
            this.label5.TabIndex = 0;
            this.label5.Text = "Printer Settings";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.flpPrinters);
            this.groupBox10.Location = new System.Drawing.Point(12, 54);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(415, 278);
            this.groupBox10.TabIndex = 1;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Printers";
            // 
            // flpPrinters
            // 
            this.flpPrinters.AutoScroll = true;
            this.flpPrinters.Location = new System.Drawing.Point(6, 15);
            this.flpPrinters.Name = "flpPrinters";
            this.flpPrinters.Size = new System.Drawing.Size(403, 257);
            this.flpPrinters.TabIndex = 0;
            //
            // tabPageInstagram
            //
            this.tabPageInstagram.Controls.Add(this.label37);
            this.tabPageInstagram.Controls.Add(this.groupBox20);
            this.tabPageInstagram.Location = new System.Drawing.Point(304, 4);
            this.tabPageInstagram.Name = "tabPageInstagram";
            this.tabPageInstagram.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageInstagram.Size = new System.Drawing.Size(293, 451);
            this.tabPageInstagram.TabIndex = 16;
            this.tabPageInstagram.Text = "Instagram";
            this.tabPageInstagram.UseVisualStyleBackColor = true;
            // 
            // label37
            // 
            this.label37.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label37.Location = new System.Drawing.Point(0, 5);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(436, 28);
            this.label37.TabIndex = 0;
            this.label37.Text = "Instagram";
            this.label37.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox20
            // 
            this.groupBox20.Controls.Add(this.chkInstagramAllowUserMessage);
            this.groupBox20.Controls.Add(this.label39);
            this.groupBox20.Controls.Add(this.txtInstagramWallMessage);
            this.groupBox20.Location = new System.Drawing.Point(8, 55);
            this.groupBox20.Name = "groupBox20";
            this.groupBox20.Size = new System.Drawing.Size(419, 87);
            this.groupBox20.TabIndex = 1;
            this.groupBox20.TabStop = false;
            this.groupBox20.Text = "Settings";
            // 
            // chkInstagramAllowUserMessage
            // 
            this.chkInstagramAllowUserMessage.AutoSize = true;
            this.chkInstagramAllowUserMessage.Location = new System.Drawing.Point(92, 57);
            this.chkInstagramAllowUserMessage.Name = "chkInstagramAllowUserMessage";
            this.chkInstagramAllowUserMessage.Size = new System.Drawing.Size(158, 17);
            this.chkInstagramAllowUserMessage.TabIndex = 2;
            this.chkInstagramAllowUserMessage.Text = "Allow user entered message";
            this.chkInstagramAllowUserMessage.UseVisualStyleBackColor = true;
            this.chkInstagramAllowUserMessage.CheckedChanged += new System.EventHandler(this.chkInstagramAllowUserMessage_CheckedChanged);
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.Location = new System.Drawing.Point(11, 29);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(74, 13);
            this.label39.TabIndex = 0;
            this.label39.Text = "Wall Message";
            // 
            // txtInstagramWallMessage
            // 
            this.txtInstagramWallMessage.Location = new System.Drawing.Point(92, 26);
            this.txtInstagramWallMessage.Name = "txtInstagramWallMessage";
            this.txtInstagramWallMessage.Size = new System.Drawing.Size(321, 20);
            this.txtInstagramWallMessage.TabIndex = 1;
            this.txtInstagramWallMessage.TextChanged += new System.EventHandler(this.txtInstagramWallMessage_TextChanged);
            // 
            // tabPagePhotoshop
            // 
            this.tabPagePhotoshop.Controls.Add(this.groupBox29);
            this.tabPagePhotoshop.Controls.Add(this.gbPsSettings);
            this.tabPagePhotoshop.Controls.Add(this.label21);
            this.tabPagePhotoshop.Location = new System.Drawing.Point(304, 4);
            this.tabPagePhotoshop.Name = "tabPagePhotoshop";
            this.tabPagePhotoshop.Padding = new System.Windows.Forms.Padding(3);
            this.tabPagePhotoshop.Size = new System.Drawing.Size(293, 451);
            this.tabPagePhotoshop.TabIndex = 19;
            this.tabPagePhotoshop.Text = "Photoshop";
            this.tabPagePhotoshop.UseVisualStyleBackColor = true;
            // 
            // groupBox29
            // 
            this.groupBox29.Controls.Add(this.chkPsAutomation);
            this.groupBox29.Location = new System.Drawing.Point(9, 46);
            this.groupBox29.Name = "groupBox29";
            this.groupBox29.Size = new System.Drawing.Size(418, 46);
            this.groupBox29.TabIndex = 1;
            this.groupBox29.TabStop = false;
            // 
            // chkPsAutomation
            // 
            this.chkPsAutomation.AutoSize = true;
            this.chkPsAutomation.Location = new System.Drawing.Point(12, 18);
            this.chkPsAutomation.Name = "chkPsAutomation";
            this.chkPsAutomation.Size = new System.Drawing.Size(169, 17);
            this.chkPsAutomation.TabIndex = 0;
            this.chkPsAutomation.Text = "Enable Photoshop Automation";
            this.chkPsAutomation.UseVisualStyleBackColor = true;
            this.chkPsAutomation.CheckedChanged += new System.EventHandler(this.chkPsAutomation_CheckedChanged);
            // 
            // gbPsSettings
            // 
            this.gbPsSettings.Controls.Add(this.btnPsDropletPath);
            this.gbPsSettings.Controls.Add(this.label67x);
            this.gbPsSettings.Controls.Add(this.txtPsDropletPath);
            this.gbPsSettings.Controls.Add(this.rbPsStartDroplet);
            this.gbPsSettings.Controls.Add(this.rbPsPerformAction);
            this.gbPsSettings.Controls.Add(this.label31);
            this.gbPsSettings.Controls.Add(this.txtPsAction);
            this.gbPsSettings.Controls.Add(this.label28);
            this.gbPsSettings.Controls.Add(this.txtPsSet);
            this.gbPsSettings.Location = new System.Drawing.Point(9, 98);
            this.gbPsSettings.Name = "gbPsSettings";
            this.gbPsSettings.Size = new System.Drawing.Size(418, 190);
            this.gbPsSettings.TabIndex = 2;
            this.gbPsSettings.TabStop = false;
            this.gbPsSettings.Text = "Settings";
            //
            // btnPsDropletPath
            //
            this.btnPsDropletPath.Location = new System.Drawing.Point(384, 139);
            this.btnPsDropletPath.Name = "btnPsDropletPath";
            this.btnPsDropletPath.Size = new System.Drawing.Size(24, 20);
            this.btnPsDropletPath.TabIndex = 8;
            this.btnPsDropletPath.Text = "...";
            this.btnPsDropletPath.UseVisualStyleBackColor = true;
            this.btnPsDropletPath.Click += new System.EventHandler(this.btnPsDropletPath_Click);
            // 
            // label67x
            // 
            this.label67x.AutoSize = true;
            this.label67x.Location = new System.Drawing.Point(28, 142);
            this.label67x.Name = "label67x";
            this.label67x.Size = new System.Drawing.Size(32, 13);
            this.label67x.TabIndex = 7;
            this.label67x.Text = "Path:";
            // 
            // txtPsDropletPath
            // 
            this.txtPsDropletPath.Location = new System.Drawing.Point(75, 139);
            this.txtPsDropletPath.Name = "txtPsDropletPath";
            this.txtPsDropletPath.Size = new System.Drawing.Size(303, 20);
            this.txtPsDropletPath.TabIndex = 6;
            this.txtPsDropletPath.TextChanged += new System.EventHandler(this.txtDropletPath_TextChanged);
            //
            // rbPsStartDroplet
            //
            this.rbPsStartDroplet.AutoSize = true;
            this.rbPsStartDroplet.Location = new System.Drawing.Point(12, 116);
            this.rbPsStartDroplet.Name = "rbPsStartDroplet";
            this.rbPsStartDroplet.Size = new System.Drawing.Size(84, 17);
            this.rbPsStartDroplet.TabIndex = 5;
            this.rbPsStartDroplet.TabStop = true;
            this.rbPsStartDroplet.Text = "Start Droplet";
            this.rbPsStartDroplet.UseVisualStyleBackColor = true;
            this.rbPsStartDroplet.CheckedChanged += new System.EventHandler(this.rbPsStartDroplet_CheckedChanged);
            //
            // rbPsPerformAction
            //
            this.rbPsPerformAction.AutoSize = true;
            this.rbPsPerformAction.Location = new System.Drawing.Point(12, 20);
            this.rbPsPerformAction.Name = "rbPsPerformAction";
            this.rbPsPerformAction.Size = new System.Drawing.Size(94, 17);
            this.rbPsPerformAction.TabIndex = 4;
            this.rbPsPerformAction.TabStop = true;
            this.rbPsPerformAction.Text = "Perform Action";
            this.rbPsPerformAction.UseVisualStyleBackColor = true;
            this.rbPsPerformAction.CheckedChanged += new System.EventHandler(this.rbPsPerformAction_CheckedChanged);
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new System.Drawing.Point(28, 73);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(40, 13);
            this.label31.TabIndex = 2;
            this.label31.Text = "Action:";
            //
            // txtPsAction
            //
            this.txtPsAction.Location = new System.Drawing.Point(75, 69);
            this.txtPsAction.Name = "txtPsAction";
            this.txtPsAction.Size = new System.Drawing.Size(333, 20);
            this.txtPsAction.TabIndex = 3;
            this.txtPsAction.TextChanged += new System.EventHandler(this.txtPsAction_TextChanged);
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.Location = new System.Drawing.Point(28, 47);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(26, 13);
            this.label28.TabIndex = 0;
            this.label28.Text = "Set:";
            // 
            // txtPsSet
            // 
            this.txtPsSet.Location = new System.Drawing.Point(75, 43);
            this.txtPsSet.Name = "txtPsSet";
            this.txtPsSet.Size = new System.Drawing.Size(333, 20);
            this.txtPsSet.TabIndex = 1;
            this.txtPsSet.TextChanged += new System.EventHandler(this.txtPsSet_TextChanged);
            // 
            // label21
            // 
            this.label21.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.Location = new System.Drawing.Point(6, 5);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(430, 28);
            this.label21.TabIndex = 0;
            this.label21.Text = "Photoshop";
            this.label21.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            //
            // tabPageAnimation
            //
            this.tabPageAnimation.Controls.Add(this.lblAnimPending);
            this.tabPageAnimation.Controls.Add(this.btnAnimRemoveSelected);
            this.tabPageAnimation.Controls.Add(this.label42);
            this.tabPageAnimation.Controls.Add(this.btnAnimReset);
            this.tabPageAnimation.Controls.Add(this.groupBox30);
            this.tabPageAnimation.Controls.Add(this.groupBox28);
            this.tabPageAnimation.Controls.Add(this.label32);
            this.tabPageAnimation.Location = new System.Drawing.Point(304, 4);
            this.tabPageAnimation.Name = "tabPageAnimation";
            this.tabPageAnimation.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAnimation.Size = new System.Drawing.Size(293, 451);
            this.tabPageAnimation.TabIndex = 20;
            this.tabPageAnimation.Text = "Animation";
            this.tabPageAnimation.UseVisualStyleBackColor = true;
            // 
            // lblAnimPending
            // 
            this.lblAnimPending.AutoSize = true;
            this.lblAnimPending.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAnimPending.Location = new System.Drawing.Point(400, 423);
            this.lblAnimPending.Name = "lblAnimPending";
            this.lblAnimPending.Size = new System.Drawing.Size(13, 13);
            this.lblAnimPending.TabIndex = 6;
            this.lblAnimPending.Text = "0";
            // 
            // btnAnimRemoveSelected
            // 
            this.btnAnimRemoveSelected.Location = new System.Drawing.Point(114, 418);
            this.btnAnimRemoveSelected.Name = "btnAnimRemoveSelected";
            this.btnAnimRemoveSelected.Size = new System.Drawing.Size(100, 23);
            this.btnAnimRemoveSelected.TabIndex = 4;
            this.btnAnimRemoveSelected.Text = "Remove Selected";
            this.btnAnimRemoveSelected.UseVisualStyleBackColor = true;
            this.btnAnimRemoveSelected.Click += new System.EventHandler(this.btnAnimRemoveSelected_Click);
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label42.Location = new System.Drawing.Point(351, 423);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(49, 13);
            this.label42.TabIndex = 5;
            this.label42.Text = "Pending:";
            // 
            // btnAnimReset
            // 
            this.btnAnimReset.Location = new System.Drawing.Point(8, 418);
            this.btnAnimReset.Name = "btnAnimReset";
            this.btnAnimReset.Size = new System.Drawing.Size(100, 23);
            this.btnAnimReset.TabIndex = 3;
            this.btnAnimReset.Text = "Clear";
            this.btnAnimReset.UseVisualStyleBackColor = true;
            this.btnAnimReset.Click += new System.EventHandler(this.btnAnimReset_Click);
            // 
            // groupBox30
            // 
            this.groupBox30.Controls.Add(this.flpAnimation);
            this.groupBox30.Location = new System.Drawing.Point(8, 191);
            this.groupBox30.Name = "groupBox30";
            this.groupBox30.Size = new System.Drawing.Size(418, 222);
            this.groupBox30.TabIndex = 2;
            this.groupBox30.TabStop = false;
            this.groupBox30.Text = "Images";
            // 
            // flpAnimation
            // 
            this.flpAnimation.AutoScroll = true;
            this.flpAnimation.Location = new System.Drawing.Point(6, 19);
            this.flpAnimation.Name = "flpAnimation";
            this.flpAnimation.Size = new System.Drawing.Size(406, 197);
            this.flpAnimation.TabIndex = 0;
            // 
            // groupBox28
            // 
            this.groupBox28.Controls.Add(this.numAnimationSize);
            this.groupBox28.Controls.Add(this.label44);
            this.groupBox28.Controls.Add(this.chkAnimationShowGifOnly);
            this.groupBox28.Controls.Add(this.chkAnimationAutoReverse);
            this.groupBox28.Controls.Add(this.cmbAnimationSources);
            this.groupBox28.Controls.Add(this.label16);
            this.groupBox28.Controls.Add(this.btnAnimationOverlayPath);
            this.groupBox28.Controls.Add(this.txtAnimationOverlayPath);
            this.groupBox28.Controls.Add(this.label40);
            this.groupBox28.Controls.Add(this.label15);
            this.groupBox28.Controls.Add(this.numAnimationOverlLength);
            this.groupBox28.Controls.Add(this.numAnimationImageLength);
            this.groupBox28.Controls.Add(this.label38);
            this.groupBox28.Controls.Add(this.numNumPhotosPerAnimation);
            this.groupBox28.Controls.Add(this.chkCreateAnimation);
            this.groupBox28.Location = new System.Drawing.Point(8, 35);
            this.groupBox28.Name = "groupBox28";
            this.groupBox28.Size = new System.Drawing.Size(418, 150);
            this.groupBox28.TabIndex = 1;
            this.groupBox28.TabStop = false;
            // 
            // numAnimationSize
            // 
            this.numAnimationSize.Location = new System.Drawing.Point(121, 96);
            this.numAnimationSize.Maximum = new decimal(new int[] {
            2400,
            0,
            0,
            0});
            this.numAnimationSize.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numAnimationSize.Name = "numAnimationSize";
            this.numAnimationSize.Size = new System.Drawing.Size(62, 20);
            this.numAnimationSize.TabIndex = 15;
            this.numAnimationSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numAnimationSize.Value = new decimal(new int[] {
            600,
            0,
            0,
            0});
            this.numAnimationSize.ValueChanged += new System.EventHandler(this.numAnimationSize_ValueChanged);
            // 
            // label44
            // 
            this.label44.AutoSize = true;
            this.label44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label44.Location = new System.Drawing.Point(6, 97);
            this.label44.Name = "label44";
            this.label44.Size = new System.Drawing.Size(47, 13);
            this.label44.TabIndex = 14;
            this.label44.Text = "Size (px)";
            // 
            // chkAnimationShowGifOnly
            // 
            this.chkAnimationShowGifOnly.AutoSize = true;
            this.chkAnimationShowGifOnly.Location = new System.Drawing.Point(212, 97);
            this.chkAnimationShowGifOnly.Name = "chkAnimationShowGifOnly";
            this.chkAnimationShowGifOnly.Size = new System.Drawing.Size(95, 17);
            this.chkAnimationShowGifOnly.TabIndex = 13;
            this.chkAnimationShowGifOnly.Text = "Show GIF only";
            this.chkAnimationShowGifOnly.UseVisualStyleBackColor = true;
            this.chkAnimationShowGifOnly.CheckedChanged += new System.EventHandler(this.chkAnimationShowGifOnly_CheckedChanged);
            // 
            // chkAnimationAutoReverse
            // 
            this.chkAnimationAutoReverse.AutoSize = true;
            this.chkAnimationAutoReverse.Location = new System.Drawing.Point(212, 70);
            this.chkAnimationAutoReverse.Name = "chkAnimationAutoReverse";
            this.chkAnimationAutoReverse.Size = new System.Drawing.Size(86, 17);
            this.chkAnimationAutoReverse.TabIndex = 12;
            this.chkAnimationAutoReverse.Text = "Auto reverse";
            this.chkAnimationAutoReverse.UseVisualStyleBackColor = true;
            this.chkAnimationAutoReverse.CheckedChanged += new System.EventHandler(this.chkAnimationAutoReverse_CheckedChanged);
            // 
            // cmbAnimationSources
            // 
            this.cmbAnimationSources.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAnimationSources.DropDownWidth = 400;
            this.cmbAnimationSources.FormattingEnabled = true;
            this.cmbAnimationSources.Location = new System.Drawing.Point(120, 15);
            this.cmbAnimationSources.Margin = new System.Windows.Forms.Padding(2);
            this.cmbAnimationSources.Name = "cmbAnimationSources";
            this.cmbAnimationSources.Size = new System.Drawing.Size(293, 21);
            this.cmbAnimationSources.TabIndex = 10;
            this.cmbAnimationSources.SelectedIndexChanged += new System.EventHandler(this.cmbAnimationSources_SelectedIndexChanged);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.Location = new System.Drawing.Point(6, 124);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(46, 13);
            this.label16.TabIndex = 7;
            this.label16.Text = "Overlay:";
            // 
            // btnAnimationOverlayPath
            // 
            this.btnAnimationOverlayPath.Location = new System.Drawing.Point(373, 119);
            this.btnAnimationOverlayPath.Name = "btnAnimationOverlayPath";
            this.btnAnimationOverlayPath.Size = new System.Drawing.Size(39, 23);
            this.btnAnimationOverlayPath.TabIndex = 9;
            this.btnAnimationOverlayPath.Text = "...";
            this.btnAnimationOverlayPath.UseVisualStyleBackColor = true;
            this.btnAnimationOverlayPath.Click += new System.EventHandler(this.btnAnimationOverlayPath_Click);
            // 
            // txtAnimationOverlayPath
            // 
            this.txtAnimationOverlayPath.BackColor = System.Drawing.SystemColors.Window;
            this.txtAnimationOverlayPath.Location = new System.Drawing.Point(58, 121);
            this.txtAnimationOverlayPath.Name = "txtAnimationOverlayPath";
            this.txtAnimationOverlayPath.ReadOnly = true;
            this.txtAnimationOverlayPath.Size = new System.Drawing.Size(309, 20);
        }
    }
}
