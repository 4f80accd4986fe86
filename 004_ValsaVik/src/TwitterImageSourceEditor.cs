/*
 * Holds the fields of a Twitter hashtag source on a wizard page and turns them into a
 * TwitterImageSourceSettings. LoadDefaultSettings or LoadSettings replaces the private settings
 * object and fills the fields. ImageSourceSettings then writes the current field values into that
 * same object and returns it. Values the page does not show, such as the credentials and Enabled,
 * stay in the object untouched.
 */
using System;
using System.Windows.Forms;
using ValsaVik.Classes;

namespace ValsaVik
{
    /// <summary>
    /// The wizard page for a Twitter hashtag source. ImageSourceSettings writes the page into one
    /// settings object, so every read during one wizard run gives the same source.
    /// </summary>
    public class TwitterImageSourceEditor : UserControl
    {
        /// <summary>
        /// Starts as a fresh object, so ImageSourceSettings returns usable settings even if neither
        /// load method has been called.
        /// </summary>
        private TwitterImageSourceSettings settings = new TwitterImageSourceSettings();

        private Label label1;
        private Label label2;
        private TextBox txtHashtag;
        private NumericUpDown nudInitialCount;
        private CheckBox chkAutoPrint;
        private System.ComponentModel.IContainer components = null;

        public TwitterImageSourceEditor()
        {
            InitializeComponent();
        }

        public string Hashtag
        {
            // Trimmed, so text typed as " cats " is stored as "cats", and text made only of spaces
            // gives an empty string.
            get { return txtHashtag.Text.Trim(); }
            set { txtHashtag.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// How many of the latest images are taken when the source starts.
        /// </summary>
        public int InitialCount
        {
            get { return (int)nudInitialCount.Value; }
            // Clamped to the control's range because NumericUpDown throws when Value is set
            // outside Minimum..Maximum. With the default range of 0 to 100, 250 becomes 100 and -5
            // becomes 0.
            set { nudInitialCount.Value = Math.Max(nudInitialCount.Minimum, Math.Min(nudInitialCount.Maximum, value)); }
        }

        public bool AutoPrint
        {
            get { return chkAutoPrint.Checked; }
            set { chkAutoPrint.Checked = value; }
        }

        public TwitterImageSourceSettings ImageSourceSettings
        {
            get
            {
                settings.Hashtag = Hashtag;
                settings.InitialCount = InitialCount;
                settings.AutoPrint = AutoPrint;
                return settings;
            }
        }

        /// <summary>
        /// Starts a new source with the app credentials used last (the wizard stores them on OK),
        /// or the built-in ones when none were stored.
        /// </summary>
        public void LoadDefaultSettings()
        {
            settings = new TwitterImageSourceSettings();
            string clientID = RegistryHelper.GetFromRegistry("TwitterLastClientID", string.Empty, true);
            string secret = RegistryHelper.GetFromRegistry("TwitterLastSecret", string.Empty, true);
            // Both values must be stored. If only one of them is present, the new settings keep
            // their own defaults for both.
            if (!string.IsNullOrEmpty(clientID) && !string.IsNullOrEmpty(secret))
            {
                settings.ClientID = clientID;
                settings.Secret = secret;
            }
            // The shown fields take the fresh object's defaults, so the page no longer shows the
            // previous source's hashtag.
            Hashtag = settings.Hashtag;
            AutoPrint = settings.AutoPrint;
        }

        /// <summary>
        /// Shows the source on the page. The source itself is not changed; a copy with its
        /// credentials and Enabled takes the page's values.
        /// </summary>
        public void LoadSettings(TwitterImageSourceSettings source)
        {
            settings = new TwitterImageSourceSettings()
            {
                Enabled = source.Enabled,
                ClientID = source.ClientID,
                Secret = source.Secret
            };
            Hashtag = source.Hashtag;
            InitialCount = source.InitialCount;
            AutoPrint = source.AutoPrint;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txtHashtag = new System.Windows.Forms.TextBox();
            this.nudInitialCount = new System.Windows.Forms.NumericUpDown();
            this.chkAutoPrint = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudInitialCount)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(124, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Twitter hashtag to follow:";
            // 
            // txtHashtag
            // 
            this.txtHashtag.Location = new System.Drawing.Point(30, 40);
            this.txtHashtag.Name = "txtHashtag";
            this.txtHashtag.Size = new System.Drawing.Size(260, 20);
            this.txtHashtag.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(160, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Latest images to get on start:";
            // 
            // nudInitialCount
            // 
            this.nudInitialCount.Location = new System.Drawing.Point(200, 72);
            this.nudInitialCount.Name = "nudInitialCount";
            this.nudInitialCount.Size = new System.Drawing.Size(60, 20);
            this.nudInitialCount.TabIndex = 3;
            // 
            // chkAutoPrint
            // 
            this.chkAutoPrint.AutoSize = true;
            this.chkAutoPrint.Location = new System.Drawing.Point(30, 105);
            this.chkAutoPrint.Name = "chkAutoPrint";
            this.chkAutoPrint.Size = new System.Drawing.Size(170, 17);
            this.chkAutoPrint.TabIndex = 4;
            this.chkAutoPrint.Text = "Print new images automatically";
            this.chkAutoPrint.UseVisualStyleBackColor = true;
            // 
            // TwitterImageSourceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtHashtag);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.nudInitialCount);
            this.Controls.Add(this.chkAutoPrint);
            this.Name = "TwitterImageSourceEditor";
            this.Size = new System.Drawing.Size(532, 210);
            ((System.ComponentModel.ISupportInitialize)(this.nudInitialCount)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
