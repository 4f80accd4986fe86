/*
 * A WinForms row control that shows one folder image source as an icon, a "Folder" caption and the
 * folder path. The constructor builds the child controls, stores the settings and calls
 * RefreshControl, which copies the path into the label and picks the enabled or disabled icon.
 * Every child control sends its MouseUp to the base class handler. OnFolderPathChanged pushes the
 * current path to remote control clients as an event.
 */
using ValsaVik.Classes;
using ValsaVik.Properties;
using System.Windows.Forms;

namespace ValsaVik
{
    public class FolderImageSourceControl : ImageSourceControl
    {
        private PictureBox picEnabled;
        private Panel pnlSettings;
        private System.Windows.Forms.Label label1;
        private PictureBox picDisabled;
        private System.Windows.Forms.Label lblFolder;
        private System.ComponentModel.IContainer components = null;

        public FolderImageSourceControl(FolderImageSourceSettings settings)
        {
            InitializeComponent();
            Settings = settings;
            // Must come after Settings is assigned, because RefreshControl casts and reads it;
            // without it the path label keeps its designer text.
            RefreshControl();
        }

        public void OnFolderPathChanged()
        {
            // Send notification for remote control clients
            EventClientSocket.AddNewEventToAllSockets(PhotoEvent.NewFilePathChangedEvent(((FolderImageSourceSettings)Settings).Path));
        }

        public override void RefreshControl()
        {
            lblFolder.Text = ((FolderImageSourceSettings)Settings).Path;
            // Both icons sit at (3,3) with the same size, so setting them to opposite values shows
            // exactly one of them.
            picEnabled.Visible = ((FolderImageSourceSettings)Settings).Enabled;
            picDisabled.Visible = !((FolderImageSourceSettings)Settings).Enabled;
        }
        /// <summary>
        /// Every child is wired to this handler, so a mouse-up anywhere on the row reaches the base
        /// class handling.
        /// </summary>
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
            this.picEnabled = new System.Windows.Forms.PictureBox();
            this.pnlSettings = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.picDisabled = new System.Windows.Forms.PictureBox();
            this.lblFolder = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picEnabled)).BeginInit();
            this.pnlSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDisabled)).BeginInit();
            this.SuspendLayout();
            // 
            // picEnabled
            // 
            this.picEnabled.Image = global::ValsaVik.Properties.Resources.folderSmall;
            this.picEnabled.Location = new System.Drawing.Point(3, 3);
            this.picEnabled.Name = "picEnabled";
            this.picEnabled.Size = new System.Drawing.Size(32, 32);
            this.picEnabled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picEnabled.TabIndex = 0;
            this.picEnabled.TabStop = false;
            this.picEnabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // pnlSettings
            // 
            this.pnlSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSettings.BackColor = System.Drawing.Color.Transparent;
            this.pnlSettings.Controls.Add(this.picEnabled);
            this.pnlSettings.Controls.Add(this.label1);
            this.pnlSettings.Controls.Add(this.picDisabled);
            this.pnlSettings.Controls.Add(this.lblFolder);
            this.pnlSettings.Location = new System.Drawing.Point(0, 0);
            this.pnlSettings.Name = "pnlSettings";
            this.pnlSettings.Size = new System.Drawing.Size(400, 40);
            this.pnlSettings.TabIndex = 1;
            this.pnlSettings.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(41, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(36, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Folder";
            this.label1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // picDisabled
            // 
            this.picDisabled.Image = global::ValsaVik.Properties.Resources.folderSmallDisabled;
            this.picDisabled.Location = new System.Drawing.Point(3, 3);
            this.picDisabled.Name = "picDisabled";
            this.picDisabled.Size = new System.Drawing.Size(32, 32);
            this.picDisabled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.picDisabled.TabIndex = 9;
            this.picDisabled.TabStop = false;
            this.picDisabled.Visible = false;
            this.picDisabled.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // lblFolder
            // 
            this.lblFolder.AutoSize = true;
            this.lblFolder.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblFolder.Location = new System.Drawing.Point(41, 18);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(36, 13);
            this.lblFolder.TabIndex = 1;
            this.lblFolder.Text = "Folder";
            this.lblFolder.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // FolderImageSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.pnlSettings);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "FolderImageSourceControl";
            this.Size = new System.Drawing.Size(400, 40);
            ((System.ComponentModel.ISupportInitialize)(this.picEnabled)).EndInit();
            this.pnlSettings.ResumeLayout(false);
            this.pnlSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picDisabled)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
