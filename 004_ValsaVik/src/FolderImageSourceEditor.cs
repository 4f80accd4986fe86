/*
 * Lets the user edit a watched-folder image source. Each public property reads or writes one
 * control: text is trimmed on read, and numbers are clamped to the control's range on write.
 * LoadSettings must run before ImageSourceSettings is read if an existing source is edited.
 * Without it, the page writes into the settings object created with the page.
 */
using System;
using System.Windows.Forms;
using ValsaVik.Classes;

namespace ValsaVik
{
    /// <summary>
    /// The wizard page for a watched folder. ImageSourceSettings writes the page into one
    /// settings object, so every read during one wizard run gives the same ID; LoadSettings keeps
    /// the edited source's ID and the values the page does not show.
    /// </summary>
    public class FolderImageSourceEditor : UserControl
    {
        /// <summary>
        /// The object the page writes into. LoadSettings replaces it; until then it is a fresh
        /// object, so a page that is never loaded yields a new source.
        /// </summary>
        private FolderImageSourceSettings settings = new FolderImageSourceSettings();

        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private TextBox txtPath;
        private Button btnBrowse;
        private TextBox txtFilter;
        private NumericUpDown nudProcessingDelay;
        private ComboBox cmbImageRotation;
        private CheckBox chkWatchSubfolders;
        private CheckBox chkCreate2x6;
        private System.ComponentModel.IContainer components = null;

        public FolderImageSourceEditor()
        {
            // The combo box holds the boxed enum values themselves, in declaration order. Setting
            // SelectedItem to an ImageRotation therefore finds its item by value.
            InitializeComponent();
            foreach (ImageRotation rotation in Enum.GetValues(typeof(ImageRotation)))
                cmbImageRotation.Items.Add(rotation);
        }

        public string Path
        {
            // Surrounding blanks are dropped on read, and null is stored as an empty box.
            get { return txtPath.Text.Trim(); }
            set { txtPath.Text = value ?? string.Empty; }
        }

        public string Filter
        {
            get { return txtFilter.Text.Trim(); }
            set { txtFilter.Text = value ?? string.Empty; }
        }

        /// <summary>
        /// Seconds to wait after a file appears before it is processed.
        /// </summary>
        public int ProcessingDelay
        {
            get { return (int)nudProcessingDelay.Value; }
            // NumericUpDown.Value throws outside Minimum..Maximum, so the value is clamped first.
            // The designer sets the range to 0..3600, so 5000 becomes 3600 and -5 becomes 0.
            set { nudProcessingDelay.Value = Math.Max(nudProcessingDelay.Minimum, Math.Min(nudProcessingDelay.Maximum, value)); }
        }

        public ImageRotation ImageRotation
        {
            // Nothing is selected on a new page until a rotation is set, and that case reads as
            // None.
            get { return cmbImageRotation.SelectedItem == null ? ImageRotation.None : (ImageRotation)cmbImageRotation.SelectedItem; }
            set { cmbImageRotation.SelectedItem = value; }
        }

        public bool Create2x6
        {
            get { return chkCreate2x6.Checked; }
            set { chkCreate2x6.Checked = value; }
        }

        public bool WatchSubfolders
        {
            get { return chkWatchSubfolders.Checked; }
            set { chkWatchSubfolders.Checked = value; }
        }

        /// <summary>
        /// Set by the wizard's designer code and LoadSettings. It is not written to the settings,
        /// because FolderImageSourceSettings always converts GIFs.
        /// </summary>
        public bool ConvertGifToMp4 { get; set; }

        /// <summary>
        /// The settings as the page shows them, under the loaded source's ID (a new ID for a new
        /// source).
        /// </summary>
        public FolderImageSourceSettings ImageSourceSettings
        {
            get
            {
                // Every read writes into the same object and returns it. A caller that kept an
                // earlier result sees the page's later values too.
                settings.Path = Path;
                settings.Filter = Filter;
                settings.ProcessingDelay = ProcessingDelay;
                settings.ImageRotation = ImageRotation;
                settings.Create2x6 = Create2x6;
                settings.WatchSubfolders = WatchSubfolders;
                return settings;
            }
        }

        /// <summary>
        /// Shows the source on the page. The source itself is not changed; a copy with its ID,
        /// Enabled, UploadInitImages and ApplyOverlay takes the page's values.
        /// </summary>
        public void LoadSettings(FolderImageSourceSettings source)
        {
            // A new object is built, so the passed-in source keeps its values until the caller
            // takes the result. Only the three values the page does not edit are carried over
            // besides the ID.
            settings = new FolderImageSourceSettings(source.ID)
            {
                Enabled = source.Enabled,
                UploadInitImages = source.UploadInitImages,
                ApplyOverlay = source.ApplyOverlay
            };
            Path = source.Path;
            Filter = source.Filter;
            ProcessingDelay = source.ProcessingDelay;
            ImageRotation = source.ImageRotation;
            Create2x6 = source.Create2x6;
            WatchSubfolders = source.WatchSubfolders;
            // ConvertGifToMp4 is kept only in the property.
            ConvertGifToMp4 = source.ConvertGifToMp4;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (var dlg = new FolderBrowserDialog())
            {
                // The dialog opens at the current path. Cancelling leaves the path as it was.
                dlg.SelectedPath = Path;
                if (dlg.ShowDialog() == DialogResult.OK)
                    Path = dlg.SelectedPath;
            }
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
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.txtPath = new System.Windows.Forms.TextBox();
            this.btnBrowse = new System.Windows.Forms.Button();
            this.txtFilter = new System.Windows.Forms.TextBox();
            this.nudProcessingDelay = new System.Windows.Forms.NumericUpDown();
            this.cmbImageRotation = new System.Windows.Forms.ComboBox();
            this.chkWatchSubfolders = new System.Windows.Forms.CheckBox();
            this.chkCreate2x6 = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudProcessingDelay)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(182, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Folder with the images of this event:";
            // 
            // txtPath
            // 
            this.txtPath.Location = new System.Drawing.Point(30, 40);
            this.txtPath.Name = "txtPath";
            this.txtPath.Size = new System.Drawing.Size(400, 20);
            this.txtPath.TabIndex = 1;
            // 
            // btnBrowse
            // 
            this.btnBrowse.Location = new System.Drawing.Point(436, 38);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 2;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.UseVisualStyleBackColor = true;
            this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(27, 75);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(112, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "File filter (e.g. *.jpg):";
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(170, 72);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Size = new System.Drawing.Size(120, 20);
            this.txtFilter.TabIndex = 4;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(27, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(127, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Processing delay (sec):";
            // 
            // nudProcessingDelay
            // 
            this.nudProcessingDelay.Location = new System.Drawing.Point(170, 100);
            this.nudProcessingDelay.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.nudProcessingDelay.Name = "nudProcessingDelay";
            this.nudProcessingDelay.Size = new System.Drawing.Size(60, 20);
            this.nudProcessingDelay.TabIndex = 6;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(27, 131);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(77, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Rotate images:";
            // 
            // cmbImageRotation
            // 
            this.cmbImageRotation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbImageRotation.Location = new System.Drawing.Point(170, 128);
            this.cmbImageRotation.Name = "cmbImageRotation";
            this.cmbImageRotation.Size = new System.Drawing.Size(120, 21);
            this.cmbImageRotation.TabIndex = 8;
            // 
            // chkWatchSubfolders
            // 
            this.chkWatchSubfolders.AutoSize = true;
            this.chkWatchSubfolders.Location = new System.Drawing.Point(30, 160);
            this.chkWatchSubfolders.Name = "chkWatchSubfolders";
            this.chkWatchSubfolders.Size = new System.Drawing.Size(109, 17);
            this.chkWatchSubfolders.TabIndex = 9;
            this.chkWatchSubfolders.Text = "Watch subfolders";
            this.chkWatchSubfolders.UseVisualStyleBackColor = true;
            // 
            // chkCreate2x6
            // 
            this.chkCreate2x6.AutoSize = true;
            this.chkCreate2x6.Location = new System.Drawing.Point(170, 160);
            this.chkCreate2x6.Name = "chkCreate2x6";
            this.chkCreate2x6.Size = new System.Drawing.Size(110, 17);
            this.chkCreate2x6.TabIndex = 10;
            this.chkCreate2x6.Text = "Create 2x6 strips";
            this.chkCreate2x6.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label5.Location = new System.Drawing.Point(27, 186);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(300, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Images placed in this folder are shared as they arrive.";
            // 
            // FolderImageSourceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPath);
            this.Controls.Add(this.btnBrowse);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.txtFilter);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.nudProcessingDelay);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbImageRotation);
            this.Controls.Add(this.chkWatchSubfolders);
            this.Controls.Add(this.chkCreate2x6);
            this.Controls.Add(this.label5);
            this.Name = "FolderImageSourceEditor";
            this.Size = new System.Drawing.Size(532, 210);
            ((System.ComponentModel.ISupportInitialize)(this.nudProcessingDelay)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
