/*
 * Shows one Twitter source as a 400×40 row in the list of sources: an icon that reflects whether
 * the source is enabled, a fixed caption, and the followed hashtag in grey below it.
 */
using ValsaVik.Classes;
using ValsaVik.Properties;
using System.Windows.Forms;

namespace ValsaVik
{
    /// <summary>
    /// Each child forwards MouseUp to the base handler, so a click anywhere on the row acts as a
    /// click on the control.
    /// </summary>
    public class TwitterImageSourceControl : ImageSourceControl
    {
        private PictureBox picEnabled;
        private Panel pnlSettings;
        private System.Windows.Forms.Label label1;
        private PictureBox picDisabled;
        private System.Windows.Forms.Label lblHashtag;
        private System.ComponentModel.IContainer components = null;

        public TwitterImageSourceControl(TwitterImageSourceSettings settings)
        {
            InitializeComponent();
            Settings = settings;
            // RefreshControl writes to the child labels and icons, so it must run after
            // InitializeComponent has created them.
            RefreshControl();
        }

        public override void RefreshControl()
        {
            // The constructor always assigns TwitterImageSourceSettings, so this cast holds.
            lblHashtag.Text = ((TwitterImageSourceSettings)Settings).Hashtag;
            // picEnabled and picDisabled sit at the same spot (3,3), so showing one and hiding the
            // other leaves exactly one icon visible. The row copies these values only when this
            // method runs, so call it again after Settings changes.
            picEnabled.Visible = ((TwitterImageSourceSettings)Settings).Enabled;
            picDisabled.Visible = !((TwitterImageSourceSettings)Settings).Enabled;
        }
        protected void MouseUpHandler(object sender, MouseEventArgs e)
        {
            base.MouseUpHandler(sender, e);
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
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.picEnabled = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.picDisabled = new System.Windows.Forms.PictureBox();
            this.lblHashtag = new System.Windows.Forms.Label();
            this.pnlSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picEnabled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDisabled)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlSettings
            // 
            this.pnlSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSettings.Controls.Add(this.picEnabled);
            this.pnlSettings.Controls.Add(this.label1);
            this.pnlSettings.Controls.Add(this.picDisabled);
            this.pnlSettings.Controls.Add(this.lblHashtag);
            this.pnlSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(400, 40);
            this.pnlSettings.TabIndex = 1;
            this.pnlSettings.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // picEnabled
            // 
            this.picEnabled.Image = global::ValsaVik.Properties.Resources.twitterSmall;
            this.picEnabled.Location = new System.Drawing.Point(3, 3);
            this.picEnabled.Name = "picEnabled";
            this.picEnabled.Size = new System.Drawing.Size(32, 32);
            this.picEnabled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEnabled.TabIndex = 0;
            this.picEnabled.TabStop = false;
            this.picEnabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(41, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Twitter";
            this.label1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // picDisabled
            // 
            this.picDisabled.Image = global::ValsaVik.Properties.Resources.twitterSmallDisabled;
            this.picDisabled.Location = new System.Drawing.Point(3, 3);
            this.picDisabled.Name = "picDisabled";
            this.picDisabled.Size = new System.Drawing.Size(32, 32);
            this.picDisabled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDisabled.TabIndex = 9;
            this.picDisabled.TabStop = false;
            this.picDisabled.Visible = false;
            this.picDisabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // lblHashtag
            // 
            this.lblHashtag.AutoSize = true;
            this.lblHashtag.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblHashtag.Location = new System.Drawing.Point(41, 18);
            this.lblHashtag.Name = "lblHashtag";
            this.lblHashtag.Size = new System.Drawing.Size(0, 13);
            this.lblHashtag.TabIndex = 1;
            this.lblHashtag.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // TwitterImageSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlSettings);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "TwitterImageSourceControl";
            this.Size = new System.Drawing.Size(400, 40);
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picEnabled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picDisabled)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
