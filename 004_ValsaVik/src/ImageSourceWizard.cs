/*
 * Runs a dialog that either creates a new image source in two steps (pick a type, then configure
 * it) or edits an existing one by going straight to its configuration. Four editor controls share
 * pnlMain at the same position. The Step setter decides whether the type-selection panel or one of
 * those editors is visible, using Mode and the radio-button-derived SourceType. Constructors must
 * set SourceType before Mode, because setting Mode sets Step, which reads SourceType to pick the
 * editor. On OK, folder and Virtual Booth settings are checked against
 * ConfigManager.ImageSourceSettings for duplicates, and the caller then reads the result from
 * ImageSourceSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValsaVik.Classes;
using System.IO;

namespace ValsaVik
{
    public class ImageSourceWizard : Form
    {
        private Button btnCancel;
        private Button btnNext;
        private PictureBox pictureBox1;
        private PictureBox picTwitter;
        private PictureBox picInstagram;
        private RadioButton rbtFolder;
        private RadioButton rbtTwitter;
        private RadioButton rbtInstagram;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label lblTwitter2;
        private Label lblTwitter1;
        private Label lblInstagram2;
        private Label lblInstagram1;
        private Button btnPrevious;
        private Panel pnlSourceType;
        private Panel pnlMain;
        private TwitterImageSourceEditor twitterImageSourceEditor;
        private FolderImageSourceEditor folderImageSourceEditor;
        private InstagramImageSourceEditor instagramImageSourceEditor;
        private RadioButton radioButton1;
        private RadioButton radioButton3;
        private PictureBox picInstagramDisabled;
        private PictureBox picTwitterDisabled;
        private PictureBox picVirtualBooth;
        private RadioButton rbtVirtualBooth;
        private Label label5;
        private Label label6;
        private VirtualBoothImageSourceEditor virtualBoothImageSourceEditor;
        private IContainer components = null;

        /// <summary>
        /// Both initial values are overwritten by each constructor through the Mode setter, which
        /// also drives the visible controls.
        /// </summary>
        private Modes mode = Modes.New;
        private Steps step = Steps.SourceSelection;

        public ImageSourceWizard()
        {
            InitializeComponent();
            // Setting Mode to New also sets Step to SourceSelection, which shows the type panel
            // and enables or disables the Twitter and Instagram options.
            Mode = Modes.New;
            twitterImageSourceEditor.LoadDefaultSettings();
            instagramImageSourceEditor.LoadDefaultSettings();
        }

        public ImageSourceWizard(IImageSourceSettings imageSourceSettings)
        {
            InitializeComponent();
            // Kept so the duplicate checks in IsValid skip the source being edited; without it, an
            // unchanged folder would collide with itself.
            EditedImageSourceSettingsID = imageSourceSettings.ID;
            if (imageSourceSettings is FolderImageSourceSettings)
            {
                SourceType = SourceTypes.Folder;
                folderImageSourceEditor.LoadSettings((FolderImageSourceSettings)imageSourceSettings);
            }
            else if (imageSourceSettings is TwitterImageSourceSettings)
            {
                SourceType = SourceTypes.Twitter;
                twitterImageSourceEditor.LoadSettings((TwitterImageSourceSettings)imageSourceSettings);
            }
            else if (imageSourceSettings is InstagramImageSourceSettings)
            {
                SourceType = SourceTypes.Instagram;
                instagramImageSourceEditor.LoadSettings((InstagramImageSourceSettings)imageSourceSettings);
            }
            else if (imageSourceSettings is VirtualBoothImageSourceSettings)
            {
                SourceType = SourceTypes.VirtualBooth;
                virtualBoothImageSourceEditor.LoadSettings((VirtualBoothImageSourceSettings)imageSourceSettings);
            }
            // Must come after SourceType is set: Mode sets Step, and Step shows the editor for the
            // checked radio button. If no branch above matched, rbtFolder stays checked from
            // InitializeComponent and the folder editor is shown.
            Mode = Modes.Edit;
        }

        /// <summary>
        /// Chosen by the checked radio button, so it returns the settings of the editor matching
        /// the selected type, whatever was typed into the others.
        /// </summary>
        public IImageSourceSettings ImageSourceSettings
        {
            get
            {
                if (SourceType == SourceTypes.Instagram)
                    return instagramImageSourceEditor.ImageSourceSettings;
                else if (SourceType == SourceTypes.Twitter)
                    return twitterImageSourceEditor.ImageSourceSettings;
                else if (SourceType == SourceTypes.VirtualBooth)
                    return virtualBoothImageSourceEditor.ImageSourceSettings;
                else
                    return folderImageSourceEditor.ImageSourceSettings;
            }
        }

        /// <summary>
        /// Only the editing constructor assigns this; in new mode it stays null.
        /// </summary>
        private string EditedImageSourceSettingsID { get; set; }

        private Modes Mode
        {
            get { return mode; }
            set
            {
                // The field is stored before Step is assigned because the Step setter reads Mode
                // to choose its layout.
                mode = value;
                if (mode == Modes.Edit)
                {
                    Step = Steps.SourceConfiguration;
                }
                else
                {
                    Step = Steps.SourceSelection;
                }
            }
        }

        /// <summary>
        /// Not stored: derived from the radio buttons each time, with Folder as the fallback when
        /// none of the other three is checked.
        /// </summary>
        private SourceTypes SourceType
        {
            get
            {
                if (rbtTwitter.Checked)
                    return SourceTypes.Twitter;
                else if (rbtInstagram.Checked)
                    return SourceTypes.Instagram;
                else if (rbtVirtualBooth.Checked)
                    return SourceTypes.VirtualBooth;
                else
                    return SourceTypes.Folder;
            }
            set
            {
                if (value == SourceTypes.Twitter)
                    rbtTwitter.Checked = true;
                else if (value == SourceTypes.Instagram)
                    rbtInstagram.Checked = true;
                else if (value == SourceTypes.VirtualBooth)
                    rbtVirtualBooth.Checked = true;
                else
                    rbtFolder.Checked = true;
            }
        }

        private Steps Step
        {
            get { return step; }
            set
            {
                // Every branch first hides all editors and then shows at most one, so only the
                // selected view remains visible.
                step = value;
                if (Mode == Modes.New)
                {
                    if (step == Steps.SourceSelection)
                    {
                        pnlSourceType.Visible = true;
                        folderImageSourceEditor.Visible = false;
                        twitterImageSourceEditor.Visible = false;
                        instagramImageSourceEditor.Visible = false;
                        virtualBoothImageSourceEditor.Visible = false;

                        // Instagram is disabled in EventCloudServer mode or when the configuration
                        // already holds an Instagram source, so a second one cannot be picked
                        // here; the same rule follows for Twitter.
                        if (ConfigManager.AppMode == AppModes.EventCloudServer || ConfigManager.ImageSourceSettings.OfType<InstagramImageSourceSettings>().Any())
                        {
                            rbtInstagram.Enabled = false;
                            picInstagram.Visible = false;
                            picInstagramDisabled.Visible = false;
                            lblInstagram1.Enabled = false;
                            lblInstagram2.Enabled = false;
                        }
                        else
                        {
                            rbtInstagram.Enabled = true;
                            picInstagram.Visible = true;
                            picInstagramDisabled.Visible = false;
                            lblInstagram1.Enabled = true;
                            lblInstagram2.Enabled = true;
                        }

                        if (ConfigManager.AppMode == AppModes.EventCloudServer || ConfigManager.ImageSourceSettings.OfType<TwitterImageSourceSettings>().Any())
                        {
                            rbtTwitter.Enabled = false;
                            picTwitter.Visible = false;
                            picTwitterDisabled.Visible = false;
                            lblTwitter1.Enabled = false;
                            lblTwitter2.Enabled = false;
                        }
                        else
                        {
                            rbtTwitter.Enabled = true;
                            picTwitter.Visible = true;
                            picTwitterDisabled.Visible = false;
                            lblTwitter1.Enabled = true;
                            lblTwitter2.Enabled = true;
                        }
                        btnPrevious.Visible = false;
                        btnNext.Text = "Next";
                    }
                    else if (Step == Steps.SourceConfiguration)
                    {
                        pnlSourceType.Visible = false;
                        folderImageSourceEditor.Visible = false;
                        twitterImageSourceEditor.Visible = false;
                        instagramImageSourceEditor.Visible = false;
                        virtualBoothImageSourceEditor.Visible = false;
                        // Shows the editor for the type picked on the previous step; Previous
                        // stays visible so the type can still be changed.
                        if (SourceType == SourceTypes.Folder)
                            folderImageSourceEditor.Visible = true;
                        else if (SourceType == SourceTypes.Instagram)
                            instagramImageSourceEditor.Visible = true;
                        else if (SourceType == SourceTypes.Twitter)
                            twitterImageSourceEditor.Visible = true;
                        else if (SourceType == SourceTypes.VirtualBooth)
                            virtualBoothImageSourceEditor.Visible = true;
                        btnPrevious.Visible = true;
                        btnNext.Text = "OK";
                    }
                }
                else if (Mode == Modes.Edit)
                {
                    // In edit mode the type is fixed, so the selection panel and Previous are
                    // hidden and only the matching editor is shown.
                    pnlSourceType.Visible = false;
                    folderImageSourceEditor.Visible = false;
                    twitterImageSourceEditor.Visible = false;
                    instagramImageSourceEditor.Visible = false;
                    virtualBoothImageSourceEditor.Visible = false;
                    if (SourceType == SourceTypes.Folder)
                        folderImageSourceEditor.Visible = true;
                    else if (SourceType == SourceTypes.Instagram)
                        instagramImageSourceEditor.Visible = true;
                    else if (SourceType == SourceTypes.Twitter)
                        twitterImageSourceEditor.Visible = true;
                    else if (SourceType == SourceTypes.VirtualBooth)
                        virtualBoothImageSourceEditor.Visible = true;
                    btnPrevious.Visible = false;
                    btnNext.Text = "OK";
                }
            }
        }

        private void btnPrevious_Click(object sender, EventArgs e)
        {
            // The guard keeps Step from going below SourceSelection; the decrement works because
            // the Steps values are consecutive, 0 and 1.
            if (Step > Steps.SourceSelection)
                Step--;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnNext_Click(object sender, EventArgs e)
        {
            if (Step == Steps.SourceConfiguration)
            {
                // On the last step a passing check finishes the dialog; a failing one shows a
                // message and leaves the dialog open.
                if (SourceType == SourceTypes.Folder)
                {
                    if (IsValid(folderImageSourceEditor.ImageSourceSettings))
                    {
                        DialogResult = DialogResult.OK;
                    }
                }
                else if (SourceType == SourceTypes.VirtualBooth)
                {
                    // The editor's own check runs first, and && short-circuits, so the duplicate
                    // message appears only for otherwise valid input.
                    if (virtualBoothImageSourceEditor.IsValid() && IsValid(virtualBoothImageSourceEditor.ImageSourceSettings))
                    {
                        DialogResult = DialogResult.OK;
                    }
                }
                else
                {
                    // Twitter and Instagram sources get no duplicate check here; their client ID
                    // and secret are written to the registry under fixed key names before closing.
                    if (SourceType == SourceTypes.Instagram)
                    {
                        RegistryHelper.SaveToRegistry("InstagramLastClientID", instagramImageSourceEditor.ImageSourceSettings.ClientID, true);
                        RegistryHelper.SaveToRegistry("InstagramLastSecret", instagramImageSourceEditor.ImageSourceSettings.Secret, true);
                    }
                    else if (SourceType == SourceTypes.Twitter)
                    {
                        RegistryHelper.SaveToRegistry("TwitterLastClientID", twitterImageSourceEditor.ImageSourceSettings.ClientID, true);
                        RegistryHelper.SaveToRegistry("TwitterLastSecret", twitterImageSourceEditor.ImageSourceSettings.Secret, true);
                    }

                    // Assigning DialogResult on a form shown with ShowDialog closes it and returns
                    // this value to the caller.
                    DialogResult = DialogResult.OK;
                }
            }
            else
            {
                // Reached only on SourceSelection, so this moves to SourceConfiguration and the
                // editor for the checked type appears.
                Step++;
            }
        }

        /// <summary>
        /// The picture boxes and their labels route their clicks here, so clicking an icon or its
        /// text selects the matching radio button.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            rbtFolder.Checked = true;
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            rbtTwitter.Checked = true;
        }

        private void pictureBox3_Click(object sender, EventArgs e)
        {
            rbtInstagram.Checked = true;
        }

        private void picVirtualBooth_Click(object sender, EventArgs e)
        {
            rbtVirtualBooth.Checked = true;
        }

        /// <summary>
        /// Returns false and shows a message when the tested folder would overlap any other folder
        /// source with the same Filter. Overlap means the same path, or one path lying under the
        /// other while that outer source watches subfolders.
        /// </summary>
        private bool IsValid(FolderImageSourceSettings testedSource)
        {
            IEnumerable<FolderImageSourceSettings> sources = ConfigManager.ImageSourceSettings.Where(s => ((s is FolderImageSourceSettings) && (s.ID != EditedImageSourceSettingsID))).Cast<FolderImageSourceSettings>();
            foreach (FolderImageSourceSettings s in sources)
            {
                // Both paths are normalised so comparisons ignore case, surrounding spaces and a
                // trailing separator.
                string testedPath = NormalizePath(testedSource.Path);
                string settingPath = NormalizePath(s.Path);

                // Sources with different filters never conflict, even when they watch the same
                // folder.
                if (testedSource.Filter == s.Filter)
                {
                    if (testedPath == settingPath)
                    {
                        MessageBox.Show("This folder is already watched and cannot be added again.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    else if (s.WatchSubfolders && testedPath.StartsWith(settingPath))
                    {
                        // Example: an existing "C:\Photos" with WatchSubfolders normalises to
                        // "c:\photos\", and a tested "C:\Photos\Day1" becomes "c:\photos\day1\",
                        // which starts with it and is rejected.
                        MessageBox.Show("This folder cannot be added because folder '" + s.Path + "' is already watched with all its subfolders.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                    else if (testedSource.WatchSubfolders && settingPath.StartsWith(testedPath))
                    {
                        // This is the reverse case: the new source watches subfolders and an
                        // existing source sits inside it, so the new one would cover the existing
                        // one.
                        MessageBox.Show("This folder cannot be added because its subfolder '" + s.Path + "' is already watched.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Rejects a Virtual Booth source whose VirtualBoothId equals that of any other stored
        /// Virtual Booth source, using case-sensitive string equality.
        /// </summary>
        private bool IsValid(VirtualBoothImageSourceSettings testedSource)
        {
            IEnumerable<VirtualBoothImageSourceSettings> sources = ConfigManager.ImageSourceSettings
                .Where(s => ((s is VirtualBoothImageSourceSettings) && (s.ID != EditedImageSourceSettingsID))).Cast<VirtualBoothImageSourceSettings>();
            foreach (VirtualBoothImageSourceSettings s in sources)
            {
                if (testedSource.VirtualBoothId == s.VirtualBoothId)
                {
                    MessageBox.Show("This Virtual Booth event is already watched and cannot be added again.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
            return true;
        }

        private string NormalizePath(string path)
        {
            // Example: " C:\Photos\ " is trimmed to "C:\Photos\", then to "C:\Photos", and becomes
            // "c:\photos\". The appended separator stops "c:\photos2\" from counting as inside
            // "c:\photos\" in the StartsWith checks.
            return path.Trim().TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar).ToLowerInvariant() + Path.DirectorySeparatorChar;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places pnlSourceType and all four editors at (0,0) inside pnlMain, so only the
        /// visibility set by Step decides which one is seen. The Twitter and Instagram controls
        /// start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ImageSourceWizard));
            btnCancel = new Button();
            btnNext = new Button();
            pictureBox1 = new PictureBox();
            picTwitter = new PictureBox();
            picInstagram = new PictureBox();
            rbtFolder = new RadioButton();
            rbtTwitter = new RadioButton();
            rbtInstagram = new RadioButton();
            label1 = new Label();
            label2 = new Label();
            label3 = new Label();
            label4 = new Label();
            lblTwitter2 = new Label();
            lblTwitter1 = new Label();
            lblInstagram2 = new Label();
            lblInstagram1 = new Label();
            btnPrevious = new Button();
            pnlSourceType = new Panel();
            picVirtualBooth = new PictureBox();
            rbtVirtualBooth = new RadioButton();
            label5 = new Label();
            label6 = new Label();
            picTwitterDisabled = new PictureBox();
            picInstagramDisabled = new PictureBox();
            pnlMain = new Panel();
            radioButton1 = new RadioButton();
            radioButton3 = new RadioButton();
            twitterImageSourceEditor = new TwitterImageSourceEditor();
            folderImageSourceEditor = new FolderImageSourceEditor();
            instagramImageSourceEditor = new InstagramImageSourceEditor();
            virtualBoothImageSourceEditor = new VirtualBoothImageSourceEditor();
            ((ISupportInitialize)pictureBox1).BeginInit();
            ((ISupportInitialize)picTwitter).BeginInit();
            ((ISupportInitialize)picInstagram).BeginInit();
            pnlSourceType.SuspendLayout();
            ((ISupportInitialize)picVirtualBooth).BeginInit();
            ((ISupportInitialize)picTwitterDisabled).BeginInit();
            ((ISupportInitialize)picInstagramDisabled).BeginInit();
            pnlMain.SuspendLayout();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.Location = new Point(316, 216);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(100, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "Cancel";
            btnCancel.UseVisualStyleBackColor = true;
            btnCancel.Click += new EventHandler(btnCancel_Click);
            // 
            // btnNext
            // 
            btnNext.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnNext.Location = new Point(422, 216);
            btnNext.Name = "btnNext";
            btnNext.Size = new Size(100, 23);
            btnNext.TabIndex = 2;
            btnNext.Text = "Next";
            btnNext.UseVisualStyleBackColor = true;
            btnNext.Click += new EventHandler(btnNext_Click);
            // 
            // pictureBox1
            // 
            pictureBox1.Image = ValsaVik.Properties.Resources.folderSmall;
            pictureBox1.Location = new Point(65, 48);
            pictureBox1.Name = "pictureBox1";
            pictureBox1.Size = new Size(32, 32);
            pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            pictureBox1.TabIndex = 16;
            pictureBox1.TabStop = false;
            pictureBox1.Click += new EventHandler(pictureBox1_Click);
            // 
            // picTwitter
            // 
            picTwitter.Image = ValsaVik.Properties.Resources.twitterSmall;
            picTwitter.Location = new Point(65, 119);
            picTwitter.Name = "picTwitter";
            picTwitter.Size = new Size(32, 32);
            picTwitter.SizeMode = PictureBoxSizeMode.StretchImage;
            picTwitter.TabIndex = 17;
            picTwitter.TabStop = false;
            picTwitter.Visible = false;
            picTwitter.Click += new EventHandler(pictureBox2_Click);
            // 
            // picInstagram
            // 
            picInstagram.Image = ValsaVik.Properties.Resources.instagramSmall;
            picInstagram.Location = new Point(65, 157);
            picInstagram.Name = "picInstagram";
            picInstagram.Size = new Size(32, 32);
            picInstagram.SizeMode = PictureBoxSizeMode.StretchImage;
            picInstagram.TabIndex = 18;
            picInstagram.TabStop = false;
            picInstagram.Visible = false;
            picInstagram.Click += new EventHandler(pictureBox3_Click);
            // 
            // rbtFolder
            // 
            rbtFolder.Checked = true;
            rbtFolder.Location = new Point(45, 58);
            rbtFolder.Name = "rbtFolder";
            rbtFolder.Size = new Size(14, 13);
            rbtFolder.TabIndex = 1;
            rbtFolder.TabStop = true;
            rbtFolder.UseVisualStyleBackColor = true;
            // 
            // rbtTwitter
            // 
            rbtTwitter.AutoSize = true;
            rbtTwitter.Location = new Point(45, 129);
            rbtTwitter.Name = "rbtTwitter";
            rbtTwitter.Size = new Size(14, 13);
            rbtTwitter.TabIndex = 5;
            rbtTwitter.UseVisualStyleBackColor = true;
            rbtTwitter.Visible = false;
            // 
            // rbtInstagram
            // 
            rbtInstagram.AutoSize = true;
            rbtInstagram.Location = new Point(45, 167);
            rbtInstagram.Name = "rbtInstagram";
            rbtInstagram.Size = new Size(14, 13);
            rbtInstagram.TabIndex = 8;
            rbtInstagram.UseVisualStyleBackColor = true;
            rbtInstagram.Visible = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(27, 21);
            label1.Name = "label1";
            label1.Size = new Size(224, 13);
            label1.TabIndex = 0;
            label1.Text = "Select new source of images for current event";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(103, 50);
            label2.Name = "label2";
            label2.Size = new Size(42, 13);
            label2.TabIndex = 2;
            label2.Text = "Folder";
            label2.Click += new EventHandler(pictureBox1_Click);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(103, 65);
            label3.Name = "label3";
            label3.Size = new Size(337, 13);
            label3.TabIndex = 3;
            label3.Text = "Use this option if images are placed on this computer or network folder";
            label3.Click += new EventHandler(pictureBox1_Click);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(27, 100);
            label4.Name = "label4";
            label4.Size = new Size(84, 13);
            label4.TabIndex = 4;
            label4.Text = "Hashtag printers";
            label4.Visible = false;
            // 
            // lblTwitter2
            // 
            lblTwitter2.AutoSize = true;
            lblTwitter2.Location = new Point(103, 137);
            lblTwitter2.Name = "lblTwitter2";
            lblTwitter2.Size = new Size(284, 13);
            lblTwitter2.TabIndex = 7;
            lblTwitter2.Text = "Use this option to get latest images by hashtag from Twitter";
            lblTwitter2.Visible = false;
            lblTwitter2.Click += new EventHandler(pictureBox2_Click);
            // 
            // lblTwitter1
            // 
            lblTwitter1.AutoSize = true;
            lblTwitter1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblTwitter1.Location = new Point(103, 122);
            lblTwitter1.Name = "lblTwitter1";
            lblTwitter1.Size = new Size(46, 13);
            lblTwitter1.TabIndex = 6;
            lblTwitter1.Text = "Twitter";
            lblTwitter1.Visible = false;
            lblTwitter1.Click += new EventHandler(pictureBox2_Click);
            // 
            // lblInstagram2
            // 
            lblInstagram2.AutoSize = true;
            lblInstagram2.Location = new Point(103, 175);
            lblInstagram2.Name = "lblInstagram2";
            lblInstagram2.Size = new Size(298, 13);
            lblInstagram2.TabIndex = 10;
            lblInstagram2.Text = "Use this option to get latest images by hashtag from Instagram";
            lblInstagram2.Visible = false;
            lblInstagram2.Click += new EventHandler(pictureBox3_Click);
            // 
            // lblInstagram1
            // 
            lblInstagram1.AutoSize = true;
            lblInstagram1.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblInstagram1.Location = new Point(103, 160);
            lblInstagram1.Name = "lblInstagram1";
            lblInstagram1.Size = new Size(62, 13);
            lblInstagram1.TabIndex = 9;
            lblInstagram1.Text = "Instagram";
            lblInstagram1.Visible = false;
            lblInstagram1.Click += new EventHandler(pictureBox3_Click);
            // 
            // btnPrevious
            // 
            btnPrevious.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnPrevious.Location = new Point(12, 216);
            btnPrevious.Name = "btnPrevious";
            btnPrevious.Size = new Size(100, 23);
            btnPrevious.TabIndex = 0;
            btnPrevious.Text = "Previous";
            btnPrevious.UseVisualStyleBackColor = true;
            btnPrevious.Click += new EventHandler(btnPrevious_Click);
            // 
            // pnlSourceType
            // 
            pnlSourceType.Controls.Add(picVirtualBooth);
            pnlSourceType.Controls.Add(rbtVirtualBooth);
            pnlSourceType.Controls.Add(label5);
            pnlSourceType.Controls.Add(label6);
            pnlSourceType.Controls.Add(label1);
            pnlSourceType.Controls.Add(pictureBox1);
            pnlSourceType.Controls.Add(picTwitter);
            pnlSourceType.Controls.Add(lblInstagram2);
            pnlSourceType.Controls.Add(picInstagram);
            pnlSourceType.Controls.Add(lblInstagram1);
            pnlSourceType.Controls.Add(rbtFolder);
            pnlSourceType.Controls.Add(lblTwitter2);
            pnlSourceType.Controls.Add(rbtTwitter);
            pnlSourceType.Controls.Add(lblTwitter1);
            pnlSourceType.Controls.Add(rbtInstagram);
            pnlSourceType.Controls.Add(label4);
            pnlSourceType.Controls.Add(label2);
            pnlSourceType.Controls.Add(label3);
            pnlSourceType.Controls.Add(picTwitterDisabled);
            pnlSourceType.Controls.Add(picInstagramDisabled);
            pnlSourceType.Dock = DockStyle.Fill;
            pnlSourceType.Location = new Point(0, 0);
            pnlSourceType.Name = "pnlSourceType";
            pnlSourceType.Size = new Size(535, 211);
            pnlSourceType.TabIndex = 2;
            // 
            // picVirtualBooth
            // 
            picVirtualBooth.Image = ValsaVik.Properties.Resources.VirtualBoothSmall;
            picVirtualBooth.Location = new Point(64, 93);
            picVirtualBooth.Name = "picVirtualBooth";
            picVirtualBooth.Size = new Size(32, 32);
            picVirtualBooth.SizeMode = PictureBoxSizeMode.StretchImage;
            picVirtualBooth.TabIndex = 24;
            picVirtualBooth.TabStop = false;
            picVirtualBooth.Click += new EventHandler(picVirtualBooth_Click);
            // 
            // rbtVirtualBooth
            // 
            rbtVirtualBooth.Location = new Point(44, 103);
            rbtVirtualBooth.Name = "rbtVirtualBooth";
            rbtVirtualBooth.Size = new Size(14, 13);
            rbtVirtualBooth.TabIndex = 21;
            rbtVirtualBooth.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label5.Location = new Point(102, 95);
            label5.Name = "label5";
            label5.Size = new Size(80, 13);
            label5.TabIndex = 22;
            label5.Text = "Virtual Booth";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(102, 110);
            label6.Name = "label6";
            label6.Size = new Size(229, 13);
            label6.TabIndex = 23;
            label6.Text = "Use this option to get images from Virtual Booth";
            // 
            // picTwitterDisabled
            // 
            picTwitterDisabled.Image = ValsaVik.Properties.Resources.twitterSmallDisabled;
            picTwitterDisabled.Location = new Point(65, 119);
            picTwitterDisabled.Name = "picTwitterDisabled";
            picTwitterDisabled.Size = new Size(32, 32);
            picTwitterDisabled.SizeMode = PictureBoxSizeMode.StretchImage;
            picTwitterDisabled.TabIndex = 19;
            picTwitterDisabled.TabStop = false;
            picTwitterDisabled.Visible = false;
            // 
            // picInstagramDisabled
            // 
            picInstagramDisabled.Image = ValsaVik.Properties.Resources.instagramSmallDisabled;
            picInstagramDisabled.Location = new Point(65, 157);
            picInstagramDisabled.Name = "picInstagramDisabled";
            picInstagramDisabled.Size = new Size(32, 32);
            picInstagramDisabled.SizeMode = PictureBoxSizeMode.StretchImage;
            picInstagramDisabled.TabIndex = 20;
            picInstagramDisabled.TabStop = false;
            picInstagramDisabled.Visible = false;
            // 
            // pnlMain
            // 
            pnlMain.Controls.Add(pnlSourceType);
            pnlMain.Location = new Point(0, 0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(535, 211);
            pnlMain.TabIndex = 33;
            pnlMain.Controls.Add(twitterImageSourceEditor);
            pnlMain.Controls.Add(folderImageSourceEditor);
            pnlMain.Controls.Add(instagramImageSourceEditor);
            pnlMain.Controls.Add(virtualBoothImageSourceEditor);
            // 
            // radioButton1
            // 
            radioButton1.AutoSize = true;
            radioButton1.Checked = true;
            radioButton1.Location = new Point(45, 51);
            radioButton1.Name = "radioButton1";
            radioButton1.Size = new Size(14, 13);
            radioButton1.TabIndex = 19;
            radioButton1.TabStop = true;
            radioButton1.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            radioButton3.AutoSize = true;
            radioButton3.Location = new Point(45, 167);
            radioButton3.Name = "radioButton3";
            radioButton3.Size = new Size(14, 13);
            radioButton3.TabIndex = 21;
            radioButton3.UseVisualStyleBackColor = true;
            // 
            // twitterImageSourceEditor
            // 
            twitterImageSourceEditor.AutoPrint = false;
            twitterImageSourceEditor.Hashtag = "";
            twitterImageSourceEditor.InitialCount = 1;
            twitterImageSourceEditor.Location = new Point(0, 0);
            twitterImageSourceEditor.Name = "twitterImageSourceEditor";
            twitterImageSourceEditor.Size = new Size(532, 210);
            twitterImageSourceEditor.TabIndex = 0;
            // 
            // folderImageSourceEditor
            // 
            folderImageSourceEditor.ConvertGifToMp4 = false;
            folderImageSourceEditor.Create2x6 = false;
            folderImageSourceEditor.Filter = "";
            folderImageSourceEditor.ImageRotation = ImageRotation.None;
            folderImageSourceEditor.Location = new Point(0, 0);
            folderImageSourceEditor.Name = "folderImageSourceEditor";
            folderImageSourceEditor.Path = "";
            folderImageSourceEditor.ProcessingDelay = 1;
            folderImageSourceEditor.Size = new Size(532, 210);
            folderImageSourceEditor.TabIndex = 0;
            folderImageSourceEditor.WatchSubfolders = false;
            // 
            // instagramImageSourceEditor
            // 
            instagramImageSourceEditor.AutoPrint = false;
            instagramImageSourceEditor.Hashtag = "";
            instagramImageSourceEditor.InitialCount = 1;
            instagramImageSourceEditor.Location = new Point(0, 0);
            instagramImageSourceEditor.Name = "instagramImageSourceEditor";
            instagramImageSourceEditor.Size = new Size(532, 210);
            instagramImageSourceEditor.TabIndex = 0;
            // 
            // virtualBoothImageSourceEditor
            // 
            virtualBoothImageSourceEditor.Location = new Point(0, 0);
            virtualBoothImageSourceEditor.Name = "virtualBoothImageSourceEditor";
            virtualBoothImageSourceEditor.Size = new Size(532, 210);
            virtualBoothImageSourceEditor.TabIndex = 0;
            virtualBoothImageSourceEditor.VirtualBoothId = "";
            // 
            // ImageSourceWizard
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(534, 251);
            Controls.Add(pnlMain);
            Controls.Add(btnPrevious);
            Controls.Add(btnCancel);
            Controls.Add(btnNext);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ImageSourceWizard";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "New Image Source";
            ((ISupportInitialize)pictureBox1).EndInit();
            ((ISupportInitialize)picTwitter).EndInit();
            ((ISupportInitialize)picInstagram).EndInit();
            pnlSourceType.ResumeLayout(false);
            pnlSourceType.PerformLayout();
            ((ISupportInitialize)picVirtualBooth).EndInit();
            ((ISupportInitialize)picTwitterDisabled).EndInit();
            ((ISupportInitialize)picInstagramDisabled).EndInit();
            pnlMain.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Edit skips the type selection and hides Previous; New starts at SourceSelection.
        /// </summary>
        private enum Modes
        {
            New = 0,
            Edit = 1
        }

        private enum SourceTypes
        {
            Folder = 0,
            Twitter = 1,
            Instagram = 2,
            VirtualBooth = 3
        }

        /// <summary>
        /// btnPrevious_Click and btnNext_Click step through these values with -- and ++, so they
        /// must stay consecutive.
        /// </summary>
        private enum Steps
        {
            SourceSelection = 0,
            SourceConfiguration = 1
        }
    }
}
