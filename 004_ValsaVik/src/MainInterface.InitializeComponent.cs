namespace ValsaVik
{
    public partial class MainInterface : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainInterface));
            this.mainTabControl = new System.Windows.Forms.TabControl();
            this.tabPageGeneral = new System.Windows.Forms.TabPage();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.radioButtonEventMode = new System.Windows.Forms.RadioButton();
            this.lblStatus = new System.Windows.Forms.Label();
            this.groupBox22 = new System.Windows.Forms.GroupBox();
            this.btnRemoveSource = new System.Windows.Forms.Button();
            this.btnEditSource = new System.Windows.Forms.Button();
            this.btnAddSource = new System.Windows.Forms.Button();
            this.panel3 = new System.Windows.Forms.Panel();
            this.pnlSources = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOverlay = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.radioButtonAlbumMode = new System.Windows.Forms.RadioButton();
            this.buttonStart = new System.Windows.Forms.Button();
            this.groupBoxOverlayEventName = new System.Windows.Forms.GroupBox();
            this.label43 = new System.Windows.Forms.Label();
            this.lblSavePath = new System.Windows.Forms.LinkLabel();
            this.labelEventName = new System.Windows.Forms.Label();
            this.textBoxEventName = new System.Windows.Forms.TextBox();
            this.buttonStop = new System.Windows.Forms.Button();
            this.groupBoxServer = new System.Windows.Forms.GroupBox();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.buttonSetPassword = new System.Windows.Forms.Button();
            this.tabPageECServer = new System.Windows.Forms.TabPage();
            this.groupBox23 = new System.Windows.Forms.GroupBox();
            this.btnRemoveSourceEC = new System.Windows.Forms.Button();
            this.btnEditSourceEC = new System.Windows.Forms.Button();
            this.btnAddSourceEC = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.pnlSourcesEC = new System.Windows.Forms.FlowLayoutPanel();
            this.btnOverlayEC = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.lblStatusEC = new System.Windows.Forms.Label();
            this.buttonStartEC = new System.Windows.Forms.Button();
            this.buttonStopEC = new System.Windows.Forms.Button();
            this.label13 = new System.Windows.Forms.Label();
            this.groupBox21 = new System.Windows.Forms.GroupBox();
            this.textBoxNameEC = new System.Windows.Forms.TextBox();
            this.label22 = new System.Windows.Forms.Label();
            this.buttonSetPasswordEC = new System.Windows.Forms.Button();
            this.groupBoxEvent = new System.Windows.Forms.GroupBox();
            this.labelECStatus = new System.Windows.Forms.Label();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelLastUpdateTime = new System.Windows.Forms.Label();
            this.comboBoxEventName = new System.Windows.Forms.ComboBox();
            this.tabPageiPad = new System.Windows.Forms.TabPage();
            this.groupBoxImageQuality = new System.Windows.Forms.GroupBox();
            this.radioButton2048px = new System.Windows.Forms.RadioButton();
            this.radioButton1280px = new System.Windows.Forms.RadioButton();
            this.radioButton1024px = new System.Windows.Forms.RadioButton();
            this.radioButton800px = new System.Windows.Forms.RadioButton();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.linkLabelEditDisclaimer = new System.Windows.Forms.LinkLabel();
            this.checkBoxEnableDisclaimer = new System.Windows.Forms.CheckBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.checkBoxEnableDataCapture = new System.Windows.Forms.CheckBox();
            this.groupBoxCustomization = new System.Windows.Forms.GroupBox();
            this.buttonSetBackgroundImagePortrait = new System.Windows.Forms.Button();
            this.label14 = new System.Windows.Forms.Label();
            this.textBoxCustomAlertViewTitle = new System.Windows.Forms.TextBox();
            this.buttonUseDefaultBackgroundImage = new System.Windows.Forms.Button();
            this.buttonSetBackgroundImage = new System.Windows.Forms.Button();
            this.labelCustomBackground = new System.Windows.Forms.Label();
            this.textBoxCustomAppTitle = new System.Windows.Forms.TextBox();
            this.labelCustomTitle = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.chkEnableInstagram = new System.Windows.Forms.CheckBox();
            this.checkBoxEnablePhotoFilters = new System.Windows.Forms.CheckBox();
            this.checkBoxEnableMms = new System.Windows.Forms.CheckBox();
            this.checkBoxEnablePersonalFacebookPosts = new System.Windows.Forms.CheckBox();
            this.checkBoxTwitterPosts = new System.Windows.Forms.CheckBox();
            this.checkBoxEmailEnabled = new System.Windows.Forms.CheckBox();
            this.enablePrinter = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tabPagePCMode = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnStartPcMode = new System.Windows.Forms.Button();
            this.btnStopPcMode = new System.Windows.Forms.Button();
            this.radioKioskMode = new System.Windows.Forms.RadioButton();
            this.radioBoothMode = new System.Windows.Forms.RadioButton();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.chkEmail = new System.Windows.Forms.CheckBox();
            this.chkPrint = new System.Windows.Forms.CheckBox();
            this.chkTwitter = new System.Windows.Forms.CheckBox();
            this.chkFacebook = new System.Windows.Forms.CheckBox();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.buttonBackgroundPath = new System.Windows.Forms.Button();
            this.lblBGImage = new System.Windows.Forms.Label();
            this.txtImage = new System.Windows.Forms.TextBox();
            this.tabPageEmail = new System.Windows.Forms.TabPage();
            this.tcEmail = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.chkEmailAskName = new System.Windows.Forms.CheckBox();
            this.cmbEmailService = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.pnlSmtp = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkSmtpSsl = new System.Windows.Forms.CheckBox();
            this.txtSmtpPort = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtSmtpPassword = new System.Windows.Forms.TextBox();
            this.label49 = new System.Windows.Forms.Label();
            this.txtSmtpUsername = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.txtSmtpServer = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.groupBox24 = new System.Windows.Forms.GroupBox();
            this.txtSmtpBody = new System.Windows.Forms.TextBox();
            this.label52 = new System.Windows.Forms.Label();
            this.txtSmtpBcc = new System.Windows.Forms.TextBox();
            this.label53 = new System.Windows.Forms.Label();
            this.txtSmtpSubject = new System.Windows.Forms.TextBox();
            this.label54 = new System.Windows.Forms.Label();
            this.txtSmtpFromName = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.txtSmtpFromEmail = new System.Windows.Forms.TextBox();
            this.textBox10 = new System.Windows.Forms.TextBox();
            this.label56 = new System.Windows.Forms.Label();
            this.pnlSendgrid = new System.Windows.Forms.Panel();
            this.linkLabel14 = new System.Windows.Forms.LinkLabel();
            this.groupBox31 = new System.Windows.Forms.GroupBox();
            this.txtSendgridBody = new System.Windows.Forms.TextBox();
            this.label47 = new System.Windows.Forms.Label();
            this.txtSendgridBcc = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.txtSendgridSubject = new System.Windows.Forms.TextBox();
            this.label59 = new System.Windows.Forms.Label();
            this.txtSendgridFromName = new System.Windows.Forms.TextBox();
            this.label60 = new System.Windows.Forms.Label();
            this.txtSendgridFromEmail = new System.Windows.Forms.TextBox();
            this.label61 = new System.Windows.Forms.Label();
            this.txtSendgridApiKey = new System.Windows.Forms.TextBox();
            this.label62 = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.chkMailcimpSendWelcome = new System.Windows.Forms.CheckBox();
            this.textBoxMailchimpApi = new System.Windows.Forms.TextBox();
            this.linkLabel13 = new System.Windows.Forms.LinkLabel();
            this.label17 = new System.Windows.Forms.Label();
            this.chkMailchimpSendConfirmation = new System.Windows.Forms.CheckBox();
            this.comboBoxMailchimpList = new System.Windows.Forms.ComboBox();
            this.label18 = new System.Windows.Forms.Label();
            this.mailchimpRefresh = new System.Windows.Forms.Button();
            this.chklMailchimpGroups = new System.Windows.Forms.CheckedListBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tabPageMms = new System.Windows.Forms.TabPage();
            this.cmdMmsService = new System.Windows.Forms.ComboBox();
            this.label23 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.pnlTwilio = new System.Windows.Forms.Panel();
            this.linkLabel4 = new System.Windows.Forms.LinkLabel();
            this.groupBox19 = new System.Windows.Forms.GroupBox();
            this.txtTwilioMessage = new System.Windows.Forms.TextBox();
            this.label27 = new System.Windows.Forms.Label();
            this.txtTwilioFromNumber = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.txtTwilioToken = new System.Windows.Forms.TextBox();
            this.txtTwilioAccountSid = new System.Windows.Forms.TextBox();
            this.label25 = new System.Windows.Forms.Label();
            this.label26 = new System.Windows.Forms.Label();
            this.tabPageFacebookUser = new System.Windows.Forms.TabPage();
            this.linkLabel6 = new System.Windows.Forms.LinkLabel();
            this.linklabelFacebookUser = new System.Windows.Forms.LinkLabel();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.chkFbUserDefaultCredentials = new System.Windows.Forms.CheckBox();
            this.label41 = new System.Windows.Forms.Label();
            this.textBoxFBAppID = new System.Windows.Forms.TextBox();
            this.labelUserFacebookSettings = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.labelAlbumName = new System.Windows.Forms.Label();
            this.textBoxAlbumName = new System.Windows.Forms.TextBox();
            this.checkBoxFacebookDisableUserMessage = new System.Windows.Forms.CheckBox();
            this.labelWallMessage = new System.Windows.Forms.Label();
            this.textBoxWallMessage = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.checkBoxLikePageToPost = new System.Windows.Forms.CheckBox();
            this.labelAskMessage = new System.Windows.Forms.Label();
            this.textBoxAskMessage = new System.Windows.Forms.TextBox();
            this.labelPageURL = new System.Windows.Forms.Label();
            this.textBoxPageURL = new System.Windows.Forms.TextBox();
            this.radioButtonRequire = new System.Windows.Forms.RadioButton();
            this.radioButtonAsk = new System.Windows.Forms.RadioButton();
            this.tabPageFacebookClient = new System.Windows.Forms.TabPage();
            this.linkLabel7 = new System.Windows.Forms.LinkLabel();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.trackBarUploadQuality = new System.Windows.Forms.TrackBar();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnableFanPageUploads = new System.Windows.Forms.CheckBox();
            this.groupBoxPageAndAlbum = new System.Windows.Forms.GroupBox();
            this.labelFanPage = new System.Windows.Forms.Label();
            this.labelAlbumNameFanPage = new System.Windows.Forms.Label();
            this.buttonRefreshFanPages = new System.Windows.Forms.Button();
            this.textBoxAlbumNameFanPage = new System.Windows.Forms.TextBox();
            this.comboBoxFanPage = new System.Windows.Forms.ComboBox();
            this.label20 = new System.Windows.Forms.Label();
            this.textBoxPhotoCaptionFanPage = new System.Windows.Forms.TextBox();
            this.groupBoxFacebookAuthorization = new System.Windows.Forms.GroupBox();
            this.chkFBAutoUploadDefaultCredentials = new System.Windows.Forms.CheckBox();
            this.labelAppId = new System.Windows.Forms.Label();
            this.labelAppSecret = new System.Windows.Forms.Label();
            this.linkLoginFacebook = new System.Windows.Forms.LinkLabel();
            this.textBoxAppSecret = new System.Windows.Forms.TextBox();
            this.textBoxAppId = new System.Windows.Forms.TextBox();
            this.labelClientFacebookSettings = new System.Windows.Forms.Label();
            this.tabPageTwitter = new System.Windows.Forms.TabPage();
            this.linkLabel12 = new System.Windows.Forms.LinkLabel();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.labelTwitterSettings = new System.Windows.Forms.Label();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.chkTwitterDefaultCredentials = new System.Windows.Forms.CheckBox();
            this.textBoxTwitterSecret = new System.Windows.Forms.TextBox();
            this.labelTwitterSecret = new System.Windows.Forms.Label();
            this.labelTwitterConsumerKey = new System.Windows.Forms.Label();
            this.textBoxTwitterConsumerKey = new System.Windows.Forms.TextBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.checkBoxTwitterDisableUserMessage = new System.Windows.Forms.CheckBox();
            this.textBoxTwitterWallMessage = new System.Windows.Forms.TextBox();
            this.labelTwitterWallMessage = new System.Windows.Forms.Label();
            this.tabPageMicrosites = new System.Windows.Forms.TabPage();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.checkBoxMicrositesEnabled = new System.Windows.Forms.CheckBox();
            this.groupBox18 = new System.Windows.Forms.GroupBox();
            this.label36 = new System.Windows.Forms.Label();
            this.buttonMicrositesRefresh = new System.Windows.Forms.Button();
            this.comboBoxMicrositesEvent = new System.Windows.Forms.ComboBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label34 = new System.Windows.Forms.Label();
            this.textBoxMicrositesPassword = new System.Windows.Forms.TextBox();
            this.textBoxMicrositesUser = new System.Windows.Forms.TextBox();
            this.label35 = new System.Windows.Forms.Label();
            this.tabPageOverlay = new System.Windows.Forms.TabPage();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.checkBoxEnableOverlay = new System.Windows.Forms.CheckBox();
            this.linkLabel10 = new System.Windows.Forms.LinkLabel();
            this.labelOverlay = new System.Windows.Forms.Label();
            this.grpOverlaySettings = new System.Windows.Forms.GroupBox();
            this.label66 = new System.Windows.Forms.Label();
            this.clbOverlayTarget = new System.Windows.Forms.CheckedListBox();
            this.label11 = new System.Windows.Forms.Label();
            this.textBoxOverlayPath = new System.Windows.Forms.TextBox();
            this.textboxPortOverlayPath = new System.Windows.Forms.TextBox();
            this.buttonPortOverlayPath = new System.Windows.Forms.Button();
            this.labelOverlayImage = new System.Windows.Forms.Label();
            this.buttonOverlayPath = new System.Windows.Forms.Button();
            this.tabPageSurveys = new System.Windows.Forms.TabPage();
            this.grpSurveys = new System.Windows.Forms.GroupBox();
            this.pnlSurveys = new System.Windows.Forms.Panel();
            this.chkMandatory = new System.Windows.Forms.CheckBox();
            this.label84 = new System.Windows.Forms.Label();
            this.btnEditSurvey = new System.Windows.Forms.Button();
            this.btnRemoveSurvey = new System.Windows.Forms.Button();
            this.btnAddSurvey = new System.Windows.Forms.Button();
            this.pnlQuestions = new System.Windows.Forms.Panel();
            this.btnEditQuestion = new System.Windows.Forms.Button();
            this.lblQuestions = new System.Windows.Forms.Label();
            this.lstQuestions = new System.Windows.Forms.ListBox();
            this.btnRemoveQuestion = new System.Windows.Forms.Button();
            this.btnAddQuestion = new System.Windows.Forms.Button();
            this.cmbSurveys = new System.Windows.Forms.ComboBox();
            this.linkLabel8 = new System.Windows.Forms.LinkLabel();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.chkEnableSurveys = new System.Windows.Forms.CheckBox();
            this.labelSurveysHeading = new System.Windows.Forms.Label();
            this.tabPagePrint = new System.Windows.Forms.TabPage();
            this.btnPrinterTest = new System.Windows.Forms.Button();
            this.btnEditPrinter = new System.Windows.Forms.Button();
            this.btnRemovePrinter = new System.Windows.Forms.Button();
            this.btnAddPrinter = new System.Windows.Forms.Button();
            this.checkBoxPrinterSinglePrintOnly = new System.Windows.Forms.CheckBox();
            this.chkBoxCreatePrintable4x6Strips = new System.Windows.Forms.CheckBox();
            this.linkLabel9 = new System.Windows.Forms.LinkLabel();
            this.label5 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.flpPrinters = new System.Windows.Forms.FlowLayoutPanel();
            this.tabPageInstagram = new System.Windows.Forms.TabPage();
            this.label37 = new System.Windows.Forms.Label();
            this.groupBox20 = new System.Windows.Forms.GroupBox();
            this.chkInstagramAllowUserMessage = new System.Windows.Forms.CheckBox();
            this.label39 = new System.Windows.Forms.Label();
            this.txtInstagramWallMessage = new System.Windows.Forms.TextBox();
            this.tabPagePhotoshop = new System.Windows.Forms.TabPage();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this.chkPsAutomation = new System.Windows.Forms.CheckBox();
            this.gbPsSettings = new System.Windows.Forms.GroupBox();
            this.btnPsDropletPath = new System.Windows.Forms.Button();
            this.label67x = new System.Windows.Forms.Label();
            this.txtPsDropletPath = new System.Windows.Forms.TextBox();
            this.rbPsStartDroplet = new System.Windows.Forms.RadioButton();
            this.rbPsPerformAction = new System.Windows.Forms.RadioButton();
            this.label31 = new System.Windows.Forms.Label();
            this.txtPsAction = new System.Windows.Forms.TextBox();
            this.label28 = new System.Windows.Forms.Label();
            this.txtPsSet = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.tabPageAnimation = new System.Windows.Forms.TabPage();
            this.lblAnimPending = new System.Windows.Forms.Label();
            this.btnAnimRemoveSelected = new System.Windows.Forms.Button();
            this.label42 = new System.Windows.Forms.Label();
            this.btnAnimReset = new System.Windows.Forms.Button();
            this.groupBox30 = new System.Windows.Forms.GroupBox();
            this.flpAnimation = new System.Windows.Forms.FlowLayoutPanel();
            this.groupBox28 = new System.Windows.Forms.GroupBox();
            this.numAnimationSize = new System.Windows.Forms.NumericUpDown();
            this.label44 = new System.Windows.Forms.Label();
            this.chkAnimationShowGifOnly = new System.Windows.Forms.CheckBox();
            this.chkAnimationAutoReverse = new System.Windows.Forms.CheckBox();
            this.cmbAnimationSources = new System.Windows.Forms.ComboBox();
            this.label16 = new System.Windows.Forms.Label();
            this.btnAnimationOverlayPath = new System.Windows.Forms.Button();
            this.txtAnimationOverlayPath = new System.Windows.Forms.TextBox();
            this.label40 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.numAnimationOverlLength = new System.Windows.Forms.NumericUpDown();
            this.numAnimationImageLength = new System.Windows.Forms.NumericUpDown();
            this.label38 = new System.Windows.Forms.Label();
            this.numNumPhotosPerAnimation = new System.Windows.Forms.NumericUpDown();
            this.chkCreateAnimation = new System.Windows.Forms.CheckBox();
            this.label32 = new System.Windows.Forms.Label();
            this.tabPageGalleryUpload = new System.Windows.Forms.TabPage();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.listViewUploadQueue = new System.Windows.Forms.ListView();
            this.columnHeaderFile = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderStatus = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderNotes = new System.Windows.Forms.ColumnHeader();
            this.btnUploadQueueRetryFailed = new System.Windows.Forms.Button();
            this.btnUploadQueuePause = new System.Windows.Forms.Button();
            this.btnUploadQueueStart = new System.Windows.Forms.Button();
            this.btnUploadQueueStop = new System.Windows.Forms.Button();
            this.tabPageSharingQueue = new System.Windows.Forms.TabPage();
            this.btnSharingQueueRetryFailed = new System.Windows.Forms.Button();
            this.btnSharingQueuePause = new System.Windows.Forms.Button();
            this.btnSharingQueueClear = new System.Windows.Forms.Button();
            this.groupBox27 = new System.Windows.Forms.GroupBox();
            this.lblDataCaptureUploadedRecords = new System.Windows.Forms.Label();
            this.lblDataCapturePendingRecords = new System.Windows.Forms.Label();
            this.label30 = new System.Windows.Forms.Label();
            this.label29 = new System.Windows.Forms.Label();
            this.groupBox32 = new System.Windows.Forms.GroupBox();
            this.dataGridViewSharingQueue = new System.Windows.Forms.DataGridView();
            this.Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Status = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FileNames = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnSharingQueueStart = new System.Windows.Forms.Button();
            this.lblSharingQueueStatus = new System.Windows.Forms.LinkLabel();
            this.tabPageBarcodeScanning = new System.Windows.Forms.TabPage();
            this.grpBarcodeStatus = new System.Windows.Forms.GroupBox();
            this.btnFishCancel = new System.Windows.Forms.Button();
            this.lblFishStatus = new System.Windows.Forms.Label();
            this.prbBarcodeWaiting = new System.Windows.Forms.ProgressBar();
            this.grpBarcodeSettings = new System.Windows.Forms.GroupBox();
            this.nudBarcodeOffset = new System.Windows.Forms.NumericUpDown();
            this.nudFishFilesCount = new System.Windows.Forms.NumericUpDown();
            this.nudBarcodeLength = new System.Windows.Forms.NumericUpDown();
            this.label65 = new System.Windows.Forms.Label();
            this.label64 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.nudFishWaitingTime = new System.Windows.Forms.NumericUpDown();
            this.label63 = new System.Windows.Forms.Label();
            this.grpBarcodeScanner = new System.Windows.Forms.GroupBox();
            this.btnIdCancel = new System.Windows.Forms.Button();
            this.btnIDOk = new System.Windows.Forms.Button();
            this.btnManualIDEntry = new System.Windows.Forms.Button();
            this.txtBarcode = new System.Windows.Forms.TextBox();
            this.chkBarcodeShowPopup = new System.Windows.Forms.CheckBox();
            this.label46 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.cmbBarcodeScanners = new System.Windows.Forms.ComboBox();
            this.btnRefreshBarcodeScanners = new System.Windows.Forms.Button();
            this.label45 = new System.Windows.Forms.Label();
            this.tabPrivacy = new System.Windows.Forms.TabPage();
            this.label68 = new System.Windows.Forms.Label();
            this.label69 = new System.Windows.Forms.Label();
            this.btnPrivacyBrowse = new System.Windows.Forms.Button();
            this.txtPrivacyCaptureDirectory = new System.Windows.Forms.TextBox();
            this.chkPrivacyCaptureLocally = new System.Windows.Forms.CheckBox();
            this.tabPageMosaic = new System.Windows.Forms.TabPage();
            this.tabControlMosaicSettings = new System.Windows.Forms.TabControl();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label81 = new System.Windows.Forms.Label();
            this.label80 = new System.Windows.Forms.Label();
            this.btnMosaicPrint = new System.Windows.Forms.Button();
            this.label76 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelPrinter = new System.Windows.Forms.Label();
            this.comboBoxMosaicPrinter = new System.Windows.Forms.ComboBox();
            this.comboBoxMosaicPaperSize = new System.Windows.Forms.ComboBox();
            this.label67 = new System.Windows.Forms.Label();
            this.chkMosaicMaintainAspectRatio = new System.Windows.Forms.CheckBox();
            this.txtMosaicMasterImage = new System.Windows.Forms.TextBox();
            this.lblMosaicCells = new System.Windows.Forms.Label();
            this.lblMosaicRows = new System.Windows.Forms.Label();
            this.lblMosaicColumns = new System.Windows.Forms.Label();
            this.btnMosaicMasterImage = new System.Windows.Forms.Button();
            this.clbMosaicSources = new System.Windows.Forms.CheckedListBox();
            this.label73 = new System.Windows.Forms.Label();
            this.label70 = new System.Windows.Forms.Label();
            this.label78 = new System.Windows.Forms.Label();
            this.nudMosaicCellHeight = new System.Windows.Forms.NumericUpDown();
            this.label75 = new System.Windows.Forms.Label();
            this.nudMosaicTotalWidth = new System.Windows.Forms.NumericUpDown();
            this.nudMosaicTotalHeight = new System.Windows.Forms.NumericUpDown();
            this.nudMosaicCellWidth = new System.Windows.Forms.NumericUpDown();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.label79 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.label77 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.chkMosaicShowStatus = new System.Windows.Forms.CheckBox();
            this.btnMosaicPrintTile = new System.Windows.Forms.Button();
            this.label74 = new System.Windows.Forms.Label();
            this.txtMosaicColumn = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.txtMosaicRow = new System.Windows.Forms.TextBox();
            this.pnlMosaic = new System.Windows.Forms.Panel();
            this.picMosaicStatus = new System.Windows.Forms.PictureBox();
            this.groupBox25 = new System.Windows.Forms.GroupBox();
            this.btnMosaicRender = new System.Windows.Forms.Button();
            this.btnMosaicFinishNow = new System.Windows.Forms.Button();
            this.btnMosaicReset = new System.Windows.Forms.Button();
            this.chkMosaicCreate = new System.Windows.Forms.CheckBox();
            this.label72 = new System.Windows.Forms.Label();
            this.tabPageCommandFile = new System.Windows.Forms.TabPage();
            this.btnResetCommandFileLine = new System.Windows.Forms.Button();
            this.lblCommandFileStatus = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.label82 = new System.Windows.Forms.Label();
            this.btnCommandFile = new System.Windows.Forms.Button();
            this.txtCommandsFile = new System.Windows.Forms.TextBox();
            this.tabPageLicense = new System.Windows.Forms.TabPage();
            this.btnRenew = new System.Windows.Forms.Button();
            this.lblSubscription = new System.Windows.Forms.Label();
            this.lblLicInfo = new System.Windows.Forms.Label();
            this.lblActivations = new System.Windows.Forms.Label();
            this.linkLabel11 = new System.Windows.Forms.LinkLabel();
            this.label8 = new System.Windows.Forms.Label();
            this.btnDeactivateLic = new System.Windows.Forms.Button();
            this.labelResizeName = new System.Windows.Forms.Label();
            this.textBoxResizeName = new System.Windows.Forms.TextBox();
            this.comboFanPage = new System.Windows.Forms.ComboBox();
            this.openFileDialogOverlay = new System.Windows.Forms.OpenFileDialog();
            this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trayContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.logoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.trayIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssECSubscriptionStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssIpAddress = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tssOverlayStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.openFileDialogBackgroundImage = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiAutoStart = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAutostartEnabled = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAutostartGalleryUpload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiAutoStartIgnoreValidationErrors = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiSeperator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiInstagramLogout = new System.Windows.Forms.ToolStripMenuItem();
            this.logoutToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.tmrECTimer = new System.Windows.Forms.Timer(this.components);
            this.tmrGeneralTimer = new System.Windows.Forms.Timer(this.components);
            this.tmrBarcode = new System.Windows.Forms.Timer(this.components);
            this.mainTabControl.SuspendLayout();
            this.tabPageGeneral.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.groupBox22.SuspendLayout();
            this.panel3.SuspendLayout();
            this.groupBoxOverlayEventName.SuspendLayout();
            this.groupBoxServer.SuspendLayout();
            this.tabPageECServer.SuspendLayout();
            this.groupBox23.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.groupBox21.SuspendLayout();
            this.groupBoxEvent.SuspendLayout();
            this.tabPageiPad.SuspendLayout();
            this.groupBoxImageQuality.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.groupBoxCustomization.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.tabPagePCMode.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.tabPageEmail.SuspendLayout();
            this.tcEmail.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.pnlSmtp.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox24.SuspendLayout();
            this.pnlSendgrid.SuspendLayout();
            this.groupBox31.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPageMms.SuspendLayout();
            this.pnlTwilio.SuspendLayout();
            this.groupBox19.SuspendLayout();
            this.tabPageFacebookUser.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.tabPageFacebookClient.SuspendLayout();
            this.groupBox9.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trackBarUploadQuality)).BeginInit();
            this.groupBox13.SuspendLayout();
            this.groupBoxPageAndAlbum.SuspendLayout();
            this.groupBoxFacebookAuthorization.SuspendLayout();
            this.tabPageTwitter.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.tabPageMicrosites.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox18.SuspendLayout();
            this.tabPageOverlay.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.grpOverlaySettings.SuspendLayout();
            this.tabPageSurveys.SuspendLayout();
            this.grpSurveys.SuspendLayout();
            this.pnlSurveys.SuspendLayout();
            this.pnlQuestions.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.tabPagePrint.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tabPageInstagram.SuspendLayout();
            this.groupBox20.SuspendLayout();
            this.tabPagePhotoshop.SuspendLayout();
            this.groupBox29.SuspendLayout();
            this.gbPsSettings.SuspendLayout();
            this.tabPageAnimation.SuspendLayout();
            this.groupBox30.SuspendLayout();
            this.groupBox28.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numAnimationSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAnimationOverlLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numAnimationImageLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numNumPhotosPerAnimation)).BeginInit();
            this.tabPageGalleryUpload.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.tabPageSharingQueue.SuspendLayout();
            this.groupBox27.SuspendLayout();
            this.groupBox32.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSharingQueue)).BeginInit();
            this.tabPageBarcodeScanning.SuspendLayout();
            this.grpBarcodeStatus.SuspendLayout();
            this.grpBarcodeSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudBarcodeOffset)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFishFilesCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudBarcodeLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFishWaitingTime)).BeginInit();
            this.grpBarcodeScanner.SuspendLayout();
            this.tabPrivacy.SuspendLayout();
            this.tabPageMosaic.SuspendLayout();
            this.tabControlMosaicSettings.SuspendLayout();
            this.tabPage3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicCellHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicTotalWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicTotalHeight)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudMosaicCellWidth)).BeginInit();
            this.tabPage4.SuspendLayout();
            this.pnlMosaic.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picMosaicStatus)).BeginInit();
            this.groupBox25.SuspendLayout();
            this.tabPageCommandFile.SuspendLayout();
            this.tabPageLicense.SuspendLayout();
            this.trayContextMenuStrip.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainTabControl
            // 
            this.mainTabControl.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.mainTabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mainTabControl.Controls.Add(this.tabPageGeneral);
            this.mainTabControl.Controls.Add(this.tabPageECServer);
            this.mainTabControl.Controls.Add(this.tabPageiPad);
            this.mainTabControl.Controls.Add(this.tabPagePCMode);
            this.mainTabControl.Controls.Add(this.tabPageEmail);
            this.mainTabControl.Controls.Add(this.tabPageMms);
            this.mainTabControl.Controls.Add(this.tabPageFacebookUser);
            this.mainTabControl.Controls.Add(this.tabPageFacebookClient);
            this.mainTabControl.Controls.Add(this.tabPageTwitter);
            this.mainTabControl.Controls.Add(this.tabPageMicrosites);
            this.mainTabControl.Controls.Add(this.tabPageOverlay);
            this.mainTabControl.Controls.Add(this.tabPageSurveys);
            this.mainTabControl.Controls.Add(this.tabPagePrint);
            this.mainTabControl.Controls.Add(this.tabPageInstagram);
            this.mainTabControl.Controls.Add(this.tabPagePhotoshop);
            this.mainTabControl.Controls.Add(this.tabPageAnimation);
            this.mainTabControl.Controls.Add(this.tabPageGalleryUpload);
            this.mainTabControl.Controls.Add(this.tabPageSharingQueue);
            this.mainTabControl.Controls.Add(this.tabPageBarcodeScanning);
            this.mainTabControl.Controls.Add(this.tabPrivacy);
            this.mainTabControl.Controls.Add(this.tabPageMosaic);
            this.mainTabControl.Controls.Add(this.tabPageCommandFile);
            this.mainTabControl.Controls.Add(this.tabPageLicense);
            this.mainTabControl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
            this.mainTabControl.ItemSize = new System.Drawing.Size(30, 150);
            this.mainTabControl.Location = new System.Drawing.Point(0, 24);
            this.mainTabControl.Multiline = true;
            this.mainTabControl.Name = "mainTabControl";
            this.mainTabControl.SelectedIndex = 0;
            this.mainTabControl.Size = new System.Drawing.Size(601, 459);
            this.mainTabControl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
            this.mainTabControl.TabIndex = 1;
            this.mainTabControl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.mainTabControl_DrawItem);
            this.mainTabControl.SelectedIndexChanged += new System.EventHandler(this.mainTabControl_SelectedIndexChanged);
            // 
            // tabPageGeneral
            // 
            this.tabPageGeneral.Controls.Add(this.pictureBox3);
            this.tabPageGeneral.Controls.Add(this.radioButtonEventMode);
            this.tabPageGeneral.Controls.Add(this.lblStatus);
            this.tabPageGeneral.Controls.Add(this.groupBox22);
            this.tabPageGeneral.Controls.Add(this.label7);
            this.tabPageGeneral.Controls.Add(this.radioButtonAlbumMode);
            this.tabPageGeneral.Controls.Add(this.buttonStart);
            this.tabPageGeneral.Controls.Add(this.groupBoxOverlayEventName);
            this.tabPageGeneral.Controls.Add(this.buttonStop);
            this.tabPageGeneral.Controls.Add(this.groupBoxServer);
            this.tabPageGeneral.Location = new System.Drawing.Point(304, 4);
            this.tabPageGeneral.Name = "tabPageGeneral";
            this.tabPageGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGeneral.Size = new System.Drawing.Size(293, 451);
            this.tabPageGeneral.TabIndex = 0;
            this.tabPageGeneral.Text = "General";
            this.tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(381, 392);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(52, 49);
            this.pictureBox3.TabIndex = 27;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // radioButtonEventMode
            // 
            this.radioButtonEventMode.AutoSize = true;
            this.radioButtonEventMode.Checked = true;
            this.radioButtonEventMode.Location = new System.Drawing.Point(9, 395);
            this.radioButtonEventMode.Name = "radioButtonEventMode";
            this.radioButtonEventMode.Size = new System.Drawing.Size(83, 17);
            this.radioButtonEventMode.TabIndex = 8;
            this.radioButtonEventMode.TabStop = true;
            this.radioButtonEventMode.Text = "Event Mode";
            this.radioButtonEventMode.UseVisualStyleBackColor = true;
            this.radioButtonEventMode.CheckedChanged += new System.EventHandler(this.radioButtonEventMode_CheckedChanged);
            // 
            // lblStatus
            // 
            this.lblStatus.Location = new System.Drawing.Point(8, 393);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(386, 13);
            this.lblStatus.TabIndex = 2;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // groupBox22
            // 
            this.groupBox22.Controls.Add(this.btnRemoveSource);
            this.groupBox22.Controls.Add(this.btnEditSource);
            this.groupBox22.Controls.Add(this.btnAddSource);
            this.groupBox22.Controls.Add(this.panel3);
            this.groupBox22.Controls.Add(this.btnOverlay);
            this.groupBox22.Location = new System.Drawing.Point(8, 167);
            this.groupBox22.Name = "groupBox22";
            this.groupBox22.Size = new System.Drawing.Size(421, 219);
            this.groupBox22.TabIndex = 3;
            this.groupBox22.TabStop = false;
            this.groupBox22.Text = "Watch Folder && Hashtag Printer";
            // 
            // btnRemoveSource
            // 
            this.btnRemoveSource.Enabled = false;
            this.btnRemoveSource.Location = new System.Drawing.Point(167, 190);
            this.btnRemoveSource.Name = "btnRemoveSource";
            this.btnRemoveSource.Size = new System.Drawing.Size(76, 23);
            this.btnRemoveSource.TabIndex = 30;
            this.btnRemoveSource.Text = "Remove...";
            this.btnRemoveSource.UseVisualStyleBackColor = true;
            this.btnRemoveSource.Click += new System.EventHandler(this.btnRemoveSource_Click);
            // 
            // btnEditSource
            // 
            this.btnEditSource.Enabled = false;
            this.btnEditSource.Location = new System.Drawing.Point(85, 190);
            this.btnEditSource.Name = "btnEditSource";
            this.btnEditSource.Size = new System.Drawing.Size(76, 23);
            this.btnEditSource.TabIndex = 29;
            this.btnEditSource.Text = "Edit...";
            this.btnEditSource.UseVisualStyleBackColor = true;
            this.btnEditSource.Click += new System.EventHandler(this.btnEditSource_Click);
            // 
            // btnAddSource
            // 
            this.btnAddSource.Location = new System.Drawing.Point(3, 190);
            this.btnAddSource.Name = "btnAddSource";
            this.btnAddSource.Size = new System.Drawing.Size(76, 23);
            this.btnAddSource.TabIndex = 28;
            this.btnAddSource.Text = "Add...";
            this.btnAddSource.UseVisualStyleBackColor = true;
            this.btnAddSource.Click += new System.EventHandler(this.btnAddSource_Click);
            // 
            // panel3
            // 
            this.panel3.AutoScroll = true;
            this.panel3.Controls.Add(this.pnlSources);
            this.panel3.Location = new System.Drawing.Point(5, 19);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(411, 165);
            this.panel3.TabIndex = 5;
            // 
            // pnlSources
            // 
            this.pnlSources.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSources.AutoSize = true;
            this.pnlSources.Location = new System.Drawing.Point(0, 0);
            this.pnlSources.Name = "pnlSources";
            this.pnlSources.Size = new System.Drawing.Size(382, 48);
            this.pnlSources.TabIndex = 4;
            // 
            // btnOverlay
            // 
            this.btnOverlay.Enabled = false;
            this.btnOverlay.Location = new System.Drawing.Point(339, 190);
            this.btnOverlay.Name = "btnOverlay";
            this.btnOverlay.Size = new System.Drawing.Size(76, 23);
            this.btnOverlay.TabIndex = 0;
            this.btnOverlay.Text = "Overlay...";
            this.btnOverlay.UseVisualStyleBackColor = true;
            this.btnOverlay.Click += new System.EventHandler(this.btnOverlay_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.Location = new System.Drawing.Point(114, 5);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(194, 28);
            this.label7.TabIndex = 0;
            this.label7.Text = "General Settings";
            // 
            // radioButtonAlbumMode
            // 
            this.radioButtonAlbumMode.AutoSize = true;
            this.radioButtonAlbumMode.Location = new System.Drawing.Point(8, 412);
            this.radioButtonAlbumMode.Name = "radioButtonAlbumMode";
            this.radioButtonAlbumMode.Size = new System.Drawing.Size(84, 17);
            this.radioButtonAlbumMode.TabIndex = 9;
            this.radioButtonAlbumMode.Text = "Album Mode";
            this.radioButtonAlbumMode.UseVisualStyleBackColor = true;
            this.radioButtonAlbumMode.CheckedChanged += new System.EventHandler(this.radioButtonAlbumMode_CheckedChanged);
            // 
            // buttonStart
            // 
            this.buttonStart.Enabled = false;
            this.buttonStart.Location = new System.Drawing.Point(151, 416);
            this.buttonStart.Name = "buttonStart";
            this.buttonStart.Size = new System.Drawing.Size(100, 23);
            this.buttonStart.TabIndex = 10;
            this.buttonStart.Text = "Start";
            this.buttonStart.UseVisualStyleBackColor = true;
            this.buttonStart.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // groupBoxOverlayEventName
            // 
            this.groupBoxOverlayEventName.Controls.Add(this.label43);
            this.groupBoxOverlayEventName.Controls.Add(this.lblSavePath);
            this.groupBoxOverlayEventName.Controls.Add(this.labelEventName);
            this.groupBoxOverlayEventName.Controls.Add(this.textBoxEventName);
            this.groupBoxOverlayEventName.Location = new System.Drawing.Point(8, 92);
            this.groupBoxOverlayEventName.Name = "groupBoxOverlayEventName";
            this.groupBoxOverlayEventName.Size = new System.Drawing.Size(421, 66);
            this.groupBoxOverlayEventName.TabIndex = 2;
            this.groupBoxOverlayEventName.TabStop = false;
            this.groupBoxOverlayEventName.Text = "Event Information";
            // 
            // label43
            // 
            this.label43.AutoSize = true;
            this.label43.Location = new System.Drawing.Point(6, 23);
            this.label43.Name = "label43";
            this.label43.Size = new System.Drawing.Size(69, 13);
            this.label43.TabIndex = 3;
            this.label43.Text = "Event Name:";
            this.label43.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblSavePath
            // 
            this.lblSavePath.AutoSize = true;
            this.lblSavePath.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSavePath.LinkArea = new System.Windows.Forms.LinkArea(35, 62);
            this.lblSavePath.Location = new System.Drawing.Point(102, 47);
            this.lblSavePath.Name = "lblSavePath";
            this.lblSavePath.Size = new System.Drawing.Size(313, 17);
            this.lblSavePath.TabIndex = 2;
            this.lblSavePath.TabStop = true;
            this.lblSavePath.Text = "Event related files are located in C:\\CyriVik Social\\Event Name";
            this.lblSavePath.UseCompatibleTextRendering = true;
            this.lblSavePath.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSavePath_LinkClicked);
            // 
            // labelEventName
            // 
            this.labelEventName.AutoSize = true;
            this.labelEventName.Location = new System.Drawing.Point(10, 24);
            this.labelEventName.Name = "labelEventName";
            this.labelEventName.Size = new System.Drawing.Size(0, 13);
            this.labelEventName.TabIndex = 0;
            this.labelEventName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBoxEventName
            // 
            this.textBoxEventName.Location = new System.Drawing.Point(84, 20);
            this.textBoxEventName.Name = "textBoxEventName";
            this.textBoxEventName.Size = new System.Drawing.Size(327, 20);
            this.textBoxEventName.TabIndex = 1;
            this.textBoxEventName.TextChanged += new System.EventHandler(this.textBoxEventName_TextChanged);
            // 
            // buttonStop
            // 
            this.buttonStop.Location = new System.Drawing.Point(151, 415);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(100, 23);
            this.buttonStop.TabIndex = 10;
            this.buttonStop.Text = "Stop";
            this.buttonStop.UseVisualStyleBackColor = true;
            this.buttonStop.Visible = false;
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // groupBoxServer
            // 
            this.groupBoxServer.Controls.Add(this.textBoxName);
            this.groupBoxServer.Controls.Add(this.labelName);
            this.groupBoxServer.Controls.Add(this.buttonSetPassword);
            this.groupBoxServer.Location = new System.Drawing.Point(8, 34);
            this.groupBoxServer.Name = "groupBoxServer";
            this.groupBoxServer.Size = new System.Drawing.Size(421, 53);
            this.groupBoxServer.TabIndex = 1;
            this.groupBoxServer.TabStop = false;
            this.groupBoxServer.Text = "Server Information";
            // 
            // textBoxName
            // 
            this.textBoxName.Location = new System.Drawing.Point(84, 22);
            this.textBoxName.Name = "textBoxName";
            this.textBoxName.Size = new System.Drawing.Size(198, 20);
            this.textBoxName.TabIndex = 1;
            this.textBoxName.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxName_Validating);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(5, 25);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(75, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Display Name:";
            this.labelName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonSetPassword
            // 
            this.buttonSetPassword.Location = new System.Drawing.Point(288, 20);
            this.buttonSetPassword.Name = "buttonSetPassword";
            this.buttonSetPassword.Size = new System.Drawing.Size(123, 23);
            this.buttonSetPassword.TabIndex = 2;
            this.buttonSetPassword.Text = "Set Server Password...";
            this.buttonSetPassword.UseVisualStyleBackColor = true;
            this.buttonSetPassword.Click += new System.EventHandler(this.buttonSetPassword_Click);
            // 
            // tabPageECServer
            // 
            this.tabPageECServer.Controls.Add(this.groupBox23);
            this.tabPageECServer.Controls.Add(this.pictureBox1);
            this.tabPageECServer.Controls.Add(this.lblStatusEC);
            this.tabPageECServer.Controls.Add(this.buttonStartEC);
            this.tabPageECServer.Controls.Add(this.buttonStopEC);
            this.tabPageECServer.Controls.Add(this.label13);
            this.tabPageECServer.Controls.Add(this.groupBox21);
            this.tabPageECServer.Controls.Add(this.groupBoxEvent);
            this.tabPageECServer.Location = new System.Drawing.Point(304, 4);
            this.tabPageECServer.Name = "tabPageECServer";
            this.tabPageECServer.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageECServer.Size = new System.Drawing.Size(293, 451);
            this.tabPageECServer.TabIndex = 17;
            this.tabPageECServer.Text = "EC Server";
            this.tabPageECServer.UseVisualStyleBackColor = true;
            // 
            // groupBox23
            // 
            this.groupBox23.Controls.Add(this.btnRemoveSourceEC);
            this.groupBox23.Controls.Add(this.btnEditSourceEC);
            this.groupBox23.Controls.Add(this.btnAddSourceEC);
            this.groupBox23.Controls.Add(this.panel4);
            this.groupBox23.Controls.Add(this.btnOverlayEC);
            this.groupBox23.Location = new System.Drawing.Point(8, 167);
            this.groupBox23.Name = "groupBox23";
            this.groupBox23.Size = new System.Drawing.Size(421, 219);
            this.groupBox23.TabIndex = 33;
            this.groupBox23.TabStop = false;
            this.groupBox23.Text = "Watch Folder && Hashtag Printer";
            // 
            // btnRemoveSourceEC
            // 
            this.btnRemoveSourceEC.Enabled = false;
            this.btnRemoveSourceEC.Location = new System.Drawing.Point(167, 190);
            this.btnRemoveSourceEC.Name = "btnRemoveSourceEC";
            this.btnRemoveSourceEC.Size = new System.Drawing.Size(76, 23);
            this.btnRemoveSourceEC.TabIndex = 30;
            this.btnRemoveSourceEC.Text = "Remove...";
            this.btnRemoveSourceEC.UseVisualStyleBackColor = true;
            this.btnRemoveSourceEC.Click += new System.EventHandler(this.btnRemoveSource_Click);
            // 
            // btnEditSourceEC
            // 
            this.btnEditSourceEC.Enabled = false;
            this.btnEditSourceEC.Location = new System.Drawing.Point(85, 190);
            this.btnEditSourceEC.Name = "btnEditSourceEC";
            this.btnEditSourceEC.Size = new System.Drawing.Size(76, 23);
            this.btnEditSourceEC.TabIndex = 29;
            this.btnEditSourceEC.Text = "Edit...";
            this.btnEditSourceEC.UseVisualStyleBackColor = true;
            this.btnEditSourceEC.Click += new System.EventHandler(this.btnEditSource_Click);
            // 
            // btnAddSourceEC
            // 
            this.btnAddSourceEC.Location = new System.Drawing.Point(3, 190);
            this.btnAddSourceEC.Name = "btnAddSourceEC";
            this.btnAddSourceEC.Size = new System.Drawing.Size(76, 23);
            this.btnAddSourceEC.TabIndex = 28;
            this.btnAddSourceEC.Text = "Add...";
            this.btnAddSourceEC.UseVisualStyleBackColor = true;
            this.btnAddSourceEC.Click += new System.EventHandler(this.btnAddSource_Click);
            // 
            // panel4
            // 
            this.panel4.AutoScroll = true;
            this.panel4.Controls.Add(this.pnlSourcesEC);
            this.panel4.Location = new System.Drawing.Point(5, 19);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(411, 165);
            this.panel4.TabIndex = 5;
            // 
            // pnlSourcesEC
            // 
            this.pnlSourcesEC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSourcesEC.AutoSize = true;
            this.pnlSourcesEC.Location = new System.Drawing.Point(0, 0);
            this.pnlSourcesEC.Name = "pnlSourcesEC";
            this.pnlSourcesEC.Size = new System.Drawing.Size(382, 48);
            this.pnlSourcesEC.TabIndex = 4;
            // 
            // btnOverlayEC
            // 
            this.btnOverlayEC.Enabled = false;
            this.btnOverlayEC.Location = new System.Drawing.Point(339, 190);
            this.btnOverlayEC.Name = "btnOverlayEC";
            this.btnOverlayEC.Size = new System.Drawing.Size(76, 23);
            this.btnOverlayEC.TabIndex = 0;
            this.btnOverlayEC.Text = "Overlay...";
            this.btnOverlayEC.UseVisualStyleBackColor = true;
            this.btnOverlayEC.Click += new System.EventHandler(this.btnOverlay_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(381, 392);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(52, 49);
            this.pictureBox1.TabIndex = 32;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Click += new System.EventHandler(this.pictureBox3_Click);
            // 
            // lblStatusEC
            // 
            this.lblStatusEC.Location = new System.Drawing.Point(8, 393);
            this.lblStatusEC.Name = "lblStatusEC";
            this.lblStatusEC.Size = new System.Drawing.Size(386, 13);
            this.lblStatusEC.TabIndex = 5;
            this.lblStatusEC.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // buttonStartEC
            // 
            this.buttonStartEC.Enabled = false;
            this.buttonStartEC.Location = new System.Drawing.Point(151, 416);
            this.buttonStartEC.Name = "buttonStartEC";
            this.buttonStartEC.Size = new System.Drawing.Size(100, 23);
            this.buttonStartEC.TabIndex = 0;
            this.buttonStartEC.Text = "Start";
            this.buttonStartEC.UseVisualStyleBackColor = true;
            this.buttonStartEC.Click += new System.EventHandler(this.buttonStart_Click);
            // 
            // buttonStopEC
            // 
            this.buttonStopEC.Location = new System.Drawing.Point(151, 416);
            this.buttonStopEC.Name = "buttonStopEC";
            this.buttonStopEC.Size = new System.Drawing.Size(100, 23);
            this.buttonStopEC.TabIndex = 6;
            this.buttonStopEC.Text = "Stop";
            this.buttonStopEC.UseVisualStyleBackColor = true;
            this.buttonStopEC.Visible = false;
            this.buttonStopEC.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.Location = new System.Drawing.Point(114, 6);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(194, 28);
            this.label13.TabIndex = 1;
            this.label13.Text = "General Settings";
            // 
            // groupBox21
            // 
            this.groupBox21.Controls.Add(this.textBoxNameEC);
            this.groupBox21.Controls.Add(this.label22);
            this.groupBox21.Controls.Add(this.buttonSetPasswordEC);
            this.groupBox21.Location = new System.Drawing.Point(8, 34);
            this.groupBox21.Name = "groupBox21";
            this.groupBox21.Size = new System.Drawing.Size(421, 53);
            this.groupBox21.TabIndex = 2;
            this.groupBox21.TabStop = false;
            this.groupBox21.Text = "Server Information";
            // 
            // textBoxNameEC
            // 
            this.textBoxNameEC.Location = new System.Drawing.Point(84, 22);
            this.textBoxNameEC.Name = "textBoxNameEC";
            this.textBoxNameEC.Size = new System.Drawing.Size(198, 20);
            this.textBoxNameEC.TabIndex = 1;
            this.textBoxNameEC.TextChanged += new System.EventHandler(this.textBoxName_TextChanged);
            this.textBoxNameEC.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxName_Validating);
            // 
            // label22
            // 
            this.label22.AutoSize = true;
            this.label22.Location = new System.Drawing.Point(5, 25);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(75, 13);
            this.label22.TabIndex = 0;
            this.label22.Text = "Display Name:";
            this.label22.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // buttonSetPasswordEC
            // 
            this.buttonSetPasswordEC.Location = new System.Drawing.Point(288, 20);
            this.buttonSetPasswordEC.Name = "buttonSetPasswordEC";
            this.buttonSetPasswordEC.Size = new System.Drawing.Size(123, 23);
            this.buttonSetPasswordEC.TabIndex = 2;
            this.buttonSetPasswordEC.Text = "Set Server Password...";
            this.buttonSetPasswordEC.UseVisualStyleBackColor = true;
            this.buttonSetPasswordEC.Click += new System.EventHandler(this.buttonSetPassword_Click);
            // 
            // groupBoxEvent
            // 
            this.groupBoxEvent.Controls.Add(this.labelECStatus);
            this.groupBoxEvent.Controls.Add(this.buttonUpdate);
            this.groupBoxEvent.Controls.Add(this.labelLastUpdateTime);
            this.groupBoxEvent.Controls.Add(this.comboBoxEventName);
            this.groupBoxEvent.Location = new System.Drawing.Point(8, 92);
            this.groupBoxEvent.Name = "groupBoxEvent";
            this.groupBoxEvent.Size = new System.Drawing.Size(421, 66);
            this.groupBoxEvent.TabIndex = 3;
            this.groupBoxEvent.TabStop = false;
            this.groupBoxEvent.Text = "Event";
            // 
            // labelECStatus
            // 
            this.labelECStatus.Location = new System.Drawing.Point(6, 45);
            this.labelECStatus.Name = "labelECStatus";
            this.labelECStatus.Size = new System.Drawing.Size(255, 19);
            this.labelECStatus.TabIndex = 2;
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.Location = new System.Drawing.Point(338, 18);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(80, 23);
            this.buttonUpdate.TabIndex = 1;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // labelLastUpdateTime
            // 
            this.labelLastUpdateTime.Location = new System.Drawing.Point(198, 45);
            this.labelLastUpdateTime.Name = "labelLastUpdateTime";
            this.labelLastUpdateTime.Size = new System.Drawing.Size(220, 19);
            this.labelLastUpdateTime.TabIndex = 3;
            this.labelLastUpdateTime.Text = "n/a";
            this.labelLastUpdateTime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // comboBoxEventName
            // 
            this.comboBoxEventName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEventName.FormattingEnabled = true;
            this.comboBoxEventName.Location = new System.Drawing.Point(7, 19);
            this.comboBoxEventName.Name = "comboBoxEventName";
            this.comboBoxEventName.Size = new System.Drawing.Size(323, 21);
            this.comboBoxEventName.TabIndex = 0;
            this.comboBoxEventName.SelectedIndexChanged += new System.EventHandler(this.comboBoxEventName_SelectedIndexChanged);
            // 
            // tabPageiPad
            // 
            this.tabPageiPad.Controls.Add(this.groupBoxImageQuality);
            this.tabPageiPad.Controls.Add(this.groupBox17);
            this.tabPageiPad.Controls.Add(this.groupBoxCustomization);
            this.tabPageiPad.Controls.Add(this.groupBox11);
            this.tabPageiPad.Controls.Add(this.label6);
            this.tabPageiPad.Location = new System.Drawing.Point(304, 4);
            this.tabPageiPad.Name = "tabPageiPad";
            this.tabPageiPad.Size = new System.Drawing.Size(293, 451);
            this.tabPageiPad.TabIndex = 5;
            this.tabPageiPad.Text = "Device Settings";
            this.tabPageiPad.UseVisualStyleBackColor = true;
            // 
            // groupBoxImageQuality
            // 
            this.groupBoxImageQuality.Controls.Add(this.radioButton2048px);
            this.groupBoxImageQuality.Controls.Add(this.radioButton1280px);
            this.groupBoxImageQuality.Controls.Add(this.radioButton1024px);
            this.groupBoxImageQuality.Controls.Add(this.radioButton800px);
            this.groupBoxImageQuality.Location = new System.Drawing.Point(13, 178);
            this.groupBoxImageQuality.Name = "groupBoxImageQuality";
            this.groupBoxImageQuality.Size = new System.Drawing.Size(414, 52);
            this.groupBoxImageQuality.TabIndex = 2;
            this.groupBoxImageQuality.TabStop = false;
            this.groupBoxImageQuality.Text = "Image Quality";
            // 
            // radioButton2048px
            // 
            this.radioButton2048px.AutoSize = true;
            this.radioButton2048px.Checked = true;
            this.radioButton2048px.Location = new System.Drawing.Point(314, 20);
            this.radioButton2048px.Name = "radioButton2048px";
            this.radioButton2048px.Size = new System.Drawing.Size(63, 17);
            this.radioButton2048px.TabIndex = 3;
            this.radioButton2048px.TabStop = true;
            this.radioButton2048px.Text = "2048 px";
            this.radioButton2048px.UseVisualStyleBackColor = true;
            this.radioButton2048px.CheckedChanged += new System.EventHandler(this.radioButton2048px_CheckedChanged);
            // 
            // radioButton1280px
            // 
            this.radioButton1280px.AutoSize = true;
            this.radioButton1280px.Location = new System.Drawing.Point(217, 20);
            this.radioButton1280px.Name = "radioButton1280px";
            this.radioButton1280px.Size = new System.Drawing.Size(63, 17);
            this.radioButton1280px.TabIndex = 2;
            this.radioButton1280px.Text = "1280 px";
            this.radioButton1280px.UseVisualStyleBackColor = true;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
            InitializeComponentPart5();
        }
    }
}
