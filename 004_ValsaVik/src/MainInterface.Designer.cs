namespace ValsaVik
{
public partial class MainInterface
{
    private void InitializeComponentPart4()
    {
            this.txtAnimationOverlayPath.TabIndex = 8;
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Location = new System.Drawing.Point(6, 72);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(93, 13);
            label40.TabIndex = 5;
            label40.Text = "Overlay Length (s)";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new System.Drawing.Point(209, 46);
            label15.Name = "label15";
            label15.Size = new System.Drawing.Size(86, 13);
            label15.TabIndex = 3;
            label15.Text = "Image Length (s)";
            // 
            // numAnimationOverlLength
            // 
            numAnimationOverlLength.DecimalPlaces = 1;
            numAnimationOverlLength.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            numAnimationOverlLength.Location = new System.Drawing.Point(121, 69);
            numAnimationOverlLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            numAnimationOverlLength.Name = "numAnimationOverlLength";
            numAnimationOverlLength.Size = new System.Drawing.Size(62, 20);
            numAnimationOverlLength.TabIndex = 6;
            numAnimationOverlLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numAnimationOverlLength.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numAnimationOverlLength.ValueChanged += new System.EventHandler(this.numAnimationOverlLength_ValueChanged);
            // 
            // numAnimationImageLength
            // 
            numAnimationImageLength.DecimalPlaces = 1;
            numAnimationImageLength.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            numAnimationImageLength.Location = new System.Drawing.Point(302, 44);
            numAnimationImageLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            numAnimationImageLength.Name = "numAnimationImageLength";
            numAnimationImageLength.Size = new System.Drawing.Size(62, 20);
            numAnimationImageLength.TabIndex = 4;
            numAnimationImageLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numAnimationImageLength.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numAnimationImageLength.ValueChanged += new System.EventHandler(this.numAnimationImageLength_ValueChanged);
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Location = new System.Drawing.Point(6, 46);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(106, 13);
            label38.TabIndex = 1;
            label38.Text = "Photos per animation";
            // 
            // numNumPhotosPerAnimation
            // 
            numNumPhotosPerAnimation.Location = new System.Drawing.Point(121, 43);
            numNumPhotosPerAnimation.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            numNumPhotosPerAnimation.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            numNumPhotosPerAnimation.Name = "numNumPhotosPerAnimation";
            numNumPhotosPerAnimation.Size = new System.Drawing.Size(62, 20);
            numNumPhotosPerAnimation.TabIndex = 2;
            numNumPhotosPerAnimation.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            numNumPhotosPerAnimation.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            numNumPhotosPerAnimation.ValueChanged += new System.EventHandler(this.numNumPhotosPerAnimation_ValueChanged);
            // 
            // chkCreateAnimation
            // 
            chkCreateAnimation.AutoSize = true;
            chkCreateAnimation.Location = new System.Drawing.Point(10, 17);
            chkCreateAnimation.Name = "chkCreateAnimation";
            chkCreateAnimation.Size = new System.Drawing.Size(105, 17);
            chkCreateAnimation.TabIndex = 0;
            chkCreateAnimation.Text = "Create animation";
            chkCreateAnimation.UseVisualStyleBackColor = true;
            chkCreateAnimation.CheckedChanged += new System.EventHandler(this.chkCreateAnimation_CheckedChanged);
            // 
            // label32
            // 
            label32.AutoSize = true;
            label32.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label32.Location = new System.Drawing.Point(158, 3);
            label32.Name = "label32";
            label32.Size = new System.Drawing.Size(123, 28);
            label32.TabIndex = 0;
            label32.Text = "Animation";
            this.tabPageGalleryUpload.Controls.Add(this.groupBox26);
            this.tabPageGalleryUpload.Controls.Add(this.btnUploadQueueRetryFailed);
            this.tabPageGalleryUpload.Controls.Add(this.btnUploadQueuePause);
            this.tabPageGalleryUpload.Controls.Add(this.btnUploadQueueStart);
            this.tabPageGalleryUpload.Controls.Add(this.btnUploadQueueStop);
            this.tabPageGalleryUpload.Location = new System.Drawing.Point(304, 4);
            this.tabPageGalleryUpload.Name = "tabPageGalleryUpload";
            this.tabPageGalleryUpload.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageGalleryUpload.Size = new System.Drawing.Size(293, 451);
            this.tabPageGalleryUpload.TabIndex = 18;
            this.tabPageGalleryUpload.Text = "Gallery Upload";
            this.tabPageGalleryUpload.UseVisualStyleBackColor = true;
            this.groupBox26.Controls.Add(this.listViewUploadQueue);
            this.groupBox26.Location = new System.Drawing.Point(9, 6);
            this.groupBox26.Name = "groupBox26";
            this.groupBox26.Size = new System.Drawing.Size(420, 410);
            this.groupBox26.TabIndex = 0;
            this.groupBox26.TabStop = false;
            this.groupBox26.Text = "Gallery Upload";
            this.listViewUploadQueue.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.listViewUploadQueue.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFile,
            this.columnHeaderStatus,
            this.columnHeaderNotes});
            this.listViewUploadQueue.HideSelection = false;
            this.listViewUploadQueue.Location = new System.Drawing.Point(6, 19);
            this.listViewUploadQueue.Name = "listViewUploadQueue";
            this.listViewUploadQueue.Size = new System.Drawing.Size(408, 385);
            this.listViewUploadQueue.TabIndex = 0;
            this.listViewUploadQueue.UseCompatibleStateImageBehavior = false;
            this.listViewUploadQueue.View = System.Windows.Forms.View.Details;
            this.columnHeaderFile.Text = "File";
            this.columnHeaderFile.Width = 113;
            this.columnHeaderStatus.Text = "Status";
            this.columnHeaderStatus.Width = 79;
            this.columnHeaderNotes.Text = "";
            this.columnHeaderNotes.Width = 210;
            this.btnUploadQueueRetryFailed.Location = new System.Drawing.Point(262, 422);
            this.btnUploadQueueRetryFailed.Name = "btnUploadQueueRetryFailed";
            this.btnUploadQueueRetryFailed.Size = new System.Drawing.Size(75, 23);
            this.btnUploadQueueRetryFailed.TabIndex = 7;
            this.btnUploadQueueRetryFailed.Text = "Retry Failed";
            this.btnUploadQueueRetryFailed.UseVisualStyleBackColor = true;
            this.btnUploadQueueRetryFailed.Visible = false;
            this.btnUploadQueueRetryFailed.Click += new System.EventHandler(this.btnUploadQueueRetryFailed_Click);
            this.btnUploadQueuePause.Location = new System.Drawing.Point(100, 422);
            this.btnUploadQueuePause.Name = "btnUploadQueuePause";
            this.btnUploadQueuePause.Size = new System.Drawing.Size(75, 23);
            this.btnUploadQueuePause.TabIndex = 1;
            this.btnUploadQueuePause.Text = "Pause";
            this.btnUploadQueuePause.UseVisualStyleBackColor = true;
            this.btnUploadQueuePause.Visible = false;
            this.btnUploadQueuePause.Click += new System.EventHandler(this.btnUploadQueuePause_Click);
            this.btnUploadQueueStart.Location = new System.Drawing.Point(181, 422);
            this.btnUploadQueueStart.Name = "btnUploadQueueStart";
            this.btnUploadQueueStart.Size = new System.Drawing.Size(75, 23);
            this.btnUploadQueueStart.TabIndex = 2;
            this.btnUploadQueueStart.Text = "Start";
            this.btnUploadQueueStart.UseVisualStyleBackColor = true;
            this.btnUploadQueueStart.Click += new System.EventHandler(this.btnUploadQueueStart_Click);
            this.btnUploadQueueStop.Location = new System.Drawing.Point(181, 422);
            this.btnUploadQueueStop.Name = "btnUploadQueueStop";
            this.btnUploadQueueStop.Size = new System.Drawing.Size(75, 23);
            this.btnUploadQueueStop.TabIndex = 3;
            this.btnUploadQueueStop.Text = "Clear Queue";
            this.btnUploadQueueStop.UseVisualStyleBackColor = true;
            this.btnUploadQueueStop.Visible = false;
            this.btnUploadQueueStop.Click += new System.EventHandler(this.btnUploadQueueStop_Click);
            this.tabPageSharingQueue.Controls.Add(this.btnSharingQueueRetryFailed);
            this.tabPageSharingQueue.Controls.Add(this.btnSharingQueuePause);
            this.tabPageSharingQueue.Controls.Add(this.btnSharingQueueClear);
            this.tabPageSharingQueue.Controls.Add(this.groupBox27);
            this.tabPageSharingQueue.Controls.Add(this.groupBox32);
            this.tabPageSharingQueue.Controls.Add(this.btnSharingQueueStart);
            this.tabPageSharingQueue.Controls.Add(this.lblSharingQueueStatus);
            this.tabPageSharingQueue.Location = new System.Drawing.Point(304, 4);
            this.tabPageSharingQueue.Name = "tabPageSharingQueue";
            this.tabPageSharingQueue.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageSharingQueue.Size = new System.Drawing.Size(293, 451);
            this.tabPageSharingQueue.TabIndex = 21;
            this.tabPageSharingQueue.Text = "Sharing Queue";
            this.tabPageSharingQueue.UseVisualStyleBackColor = true;
            this.btnSharingQueueRetryFailed.Location = new System.Drawing.Point(258, 421);
            this.btnSharingQueueRetryFailed.Name = "btnSharingQueueRetryFailed";
            this.btnSharingQueueRetryFailed.Size = new System.Drawing.Size(75, 23);
            this.btnSharingQueueRetryFailed.TabIndex = 6;
            this.btnSharingQueueRetryFailed.Text = "Retry Failed";
            this.btnSharingQueueRetryFailed.UseVisualStyleBackColor = true;
            this.btnSharingQueueRetryFailed.Visible = false;
            this.btnSharingQueueRetryFailed.Click += new System.EventHandler(this.btnSharingQueueRetryFailed_Click);
            this.btnSharingQueuePause.Location = new System.Drawing.Point(96, 421);
            this.btnSharingQueuePause.Name = "btnSharingQueuePause";
            this.btnSharingQueuePause.Size = new System.Drawing.Size(75, 23);
            this.btnSharingQueuePause.TabIndex = 2;
            this.btnSharingQueuePause.Text = "Pause";
            this.btnSharingQueuePause.UseVisualStyleBackColor = true;
            this.btnSharingQueuePause.Visible = false;
            this.btnSharingQueuePause.Click += new System.EventHandler(this.btnSharingQueuePause_Click);
            this.btnSharingQueueClear.Location = new System.Drawing.Point(177, 421);
            this.btnSharingQueueClear.Name = "btnSharingQueueClear";
            this.btnSharingQueueClear.Size = new System.Drawing.Size(75, 23);
            this.btnSharingQueueClear.TabIndex = 4;
            this.btnSharingQueueClear.Text = "Clear Queue";
            this.btnSharingQueueClear.UseVisualStyleBackColor = true;
            this.btnSharingQueueClear.Visible = false;
            this.btnSharingQueueClear.Click += new System.EventHandler(this.btnSharingQueueClear_Click);
            this.groupBox27.Controls.Add(this.lblDataCaptureUploadedRecords);
            this.groupBox27.Controls.Add(this.lblDataCapturePendingRecords);
            this.groupBox27.Controls.Add(this.label30);
            this.groupBox27.Controls.Add(this.label29);
            this.groupBox27.Location = new System.Drawing.Point(9, 10);
            this.groupBox27.Name = "groupBox27";
            this.groupBox27.Size = new System.Drawing.Size(420, 47);
            this.groupBox27.TabIndex = 0;
            this.groupBox27.TabStop = false;
            this.groupBox27.Text = "Data Capture";
            this.lblDataCaptureUploadedRecords.AutoSize = true;
            this.lblDataCaptureUploadedRecords.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataCaptureUploadedRecords.Location = new System.Drawing.Point(111, 21);
            this.lblDataCaptureUploadedRecords.Name = "lblDataCaptureUploadedRecords";
            this.lblDataCaptureUploadedRecords.Size = new System.Drawing.Size(13, 13);
            this.lblDataCaptureUploadedRecords.TabIndex = 1;
            this.lblDataCaptureUploadedRecords.Text = "0";
            this.lblDataCapturePendingRecords.AutoSize = true;
            this.lblDataCapturePendingRecords.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDataCapturePendingRecords.Location = new System.Drawing.Point(243, 21);
            this.lblDataCapturePendingRecords.Name = "lblDataCapturePendingRecords";
            this.lblDataCapturePendingRecords.Size = new System.Drawing.Size(13, 13);
            this.lblDataCapturePendingRecords.TabIndex = 3;
            this.lblDataCapturePendingRecords.Text = "0";
            this.label30.AutoSize = true;
            this.label30.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label30.Location = new System.Drawing.Point(155, 21);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(92, 13);
            this.label30.TabIndex = 2;
            this.label30.Text = "Pending Records:";
            this.label29.AutoSize = true;
            this.label29.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label29.Location = new System.Drawing.Point(16, 21);
            this.label29.Name = "label29";
            this.label29.Size = new System.Drawing.Size(99, 13);
            this.label29.TabIndex = 0;
            this.label29.Text = "Uploaded Records:";
            this.groupBox32.Controls.Add(this.dataGridViewSharingQueue);
            this.groupBox32.Location = new System.Drawing.Point(9, 63);
            this.groupBox32.Name = "groupBox32";
            this.groupBox32.Size = new System.Drawing.Size(420, 320);
            this.groupBox32.TabIndex = 1;
            this.groupBox32.TabStop = false;
            this.groupBox32.Text = "Sharing Queue";
            this.dataGridViewSharingQueue.AllowUserToAddRows = false;
            this.dataGridViewSharingQueue.AllowUserToDeleteRows = false;
            this.dataGridViewSharingQueue.AllowUserToResizeRows = false;
            this.dataGridViewSharingQueue.BackgroundColor = System.Drawing.Color.White;
            this.dataGridViewSharingQueue.ColumnHeadersHeight = 27;
            this.dataGridViewSharingQueue.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridViewSharingQueue.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Type,
            this.Status,
            this.FileNames,
            this.Notes});
            this.dataGridViewSharingQueue.Location = new System.Drawing.Point(6, 19);
            this.dataGridViewSharingQueue.Name = "dataGridViewSharingQueue";
            this.dataGridViewSharingQueue.ReadOnly = true;
            this.dataGridViewSharingQueue.RowHeadersVisible = false;
            this.dataGridViewSharingQueue.Size = new System.Drawing.Size(408, 295);
            this.dataGridViewSharingQueue.TabIndex = 0;
            this.Type.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Type.DataPropertyName = "Type";
            this.Type.HeaderText = "Type";
            this.Type.Name = "Type";
            this.Type.ReadOnly = true;
            this.Type.Width = 56;
            this.Status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.DisplayedCells;
            this.Status.DataPropertyName = "Status";
            this.Status.HeaderText = "Status";
            this.Status.Name = "Status";
            this.Status.ReadOnly = true;
            this.Status.Width = 62;
            this.FileNames.DataPropertyName = "FileNames";
            this.FileNames.HeaderText = "";
            this.FileNames.Name = "FileNames";
            this.FileNames.ReadOnly = true;
            this.FileNames.Width = 130;
            this.Notes.DataPropertyName = "Notes";
            this.Notes.HeaderText = "";
            this.Notes.Name = "Notes";
            this.Notes.ReadOnly = true;
            this.Notes.Width = 400;
            this.btnSharingQueueStart.Location = new System.Drawing.Point(171, 421);
            this.btnSharingQueueStart.Name = "btnSharingQueueStart";
            this.btnSharingQueueStart.Size = new System.Drawing.Size(85, 23);
            this.btnSharingQueueStart.TabIndex = 3;
            this.btnSharingQueueStart.Text = "Start Sending";
            this.btnSharingQueueStart.UseVisualStyleBackColor = true;
            this.btnSharingQueueStart.Visible = false;
            this.btnSharingQueueStart.Click += new System.EventHandler(this.btnSharingQueueStart_Click);
            this.lblSharingQueueStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSharingQueueStatus.LinkArea = new System.Windows.Forms.LinkArea(106, 10);
            this.lblSharingQueueStatus.Location = new System.Drawing.Point(9, 390);
            this.lblSharingQueueStatus.Name = "lblSharingQueueStatus";
            this.lblSharingQueueStatus.Size = new System.Drawing.Size(420, 27);
            this.lblSharingQueueStatus.TabIndex = 5;
            this.lblSharingQueueStatus.TabStop = true;
            this.lblSharingQueueStatus.Text = "Your upload speed of is below the recommended speeds. Your uploads may be slow or" +
                " may not process at all. Test Again";
            this.lblSharingQueueStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblSharingQueueStatus.UseCompatibleTextRendering = true;
            this.lblSharingQueueStatus.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblSharingQueueStatus_LinkClicked);
            this.tabPageBarcodeScanning.Controls.Add(this.grpBarcodeStatus);
            this.tabPageBarcodeScanning.Controls.Add(this.grpBarcodeSettings);
            this.tabPageBarcodeScanning.Controls.Add(this.grpBarcodeScanner);
            this.tabPageBarcodeScanning.Controls.Add(this.label45);
            this.tabPageBarcodeScanning.Location = new System.Drawing.Point(304, 4);
            this.tabPageBarcodeScanning.Margin = new System.Windows.Forms.Padding(2);
            this.tabPageBarcodeScanning.Name = "tabPageBarcodeScanning";
            this.tabPageBarcodeScanning.Padding = new System.Windows.Forms.Padding(2);
            this.tabPageBarcodeScanning.Size = new System.Drawing.Size(293, 451);
            this.tabPageBarcodeScanning.TabIndex = 22;
            this.tabPageBarcodeScanning.Text = "Barcode Scanning";
            this.tabPageBarcodeScanning.UseVisualStyleBackColor = true;
            this.grpBarcodeStatus.Controls.Add(this.btnFishCancel);
            this.grpBarcodeStatus.Controls.Add(this.lblFishStatus);
            this.grpBarcodeStatus.Controls.Add(this.prbBarcodeWaiting);
            this.grpBarcodeStatus.Location = new System.Drawing.Point(13, 158);
            this.grpBarcodeStatus.Name = "grpBarcodeStatus";
            this.grpBarcodeStatus.Size = new System.Drawing.Size(421, 85);
            this.grpBarcodeStatus.TabIndex = 8;
            this.grpBarcodeStatus.TabStop = false;
            this.grpBarcodeStatus.Text = "Status";
            this.btnFishCancel.Location = new System.Drawing.Point(316, 45);
            this.btnFishCancel.Name = "btnFishCancel";
            this.btnFishCancel.Size = new System.Drawing.Size(96, 23);
            this.btnFishCancel.TabIndex = 9;
            this.btnFishCancel.Text = "Reset";
            this.btnFishCancel.UseVisualStyleBackColor = true;
            this.btnFishCancel.Click += new System.EventHandler(this.btnFishCancel_Click);
            this.lblFishStatus.Location = new System.Drawing.Point(6, 50);
            this.lblFishStatus.Name = "lblFishStatus";
            this.lblFishStatus.Size = new System.Drawing.Size(302, 14);
            this.lblFishStatus.TabIndex = 8;
            this.lblFishStatus.Text = "Waiting on ID";
            this.lblFishStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.prbBarcodeWaiting.Location = new System.Drawing.Point(8, 26);
            this.prbBarcodeWaiting.Margin = new System.Windows.Forms.Padding(2);
            this.prbBarcodeWaiting.Name = "prbBarcodeWaiting";
            this.prbBarcodeWaiting.Size = new System.Drawing.Size(404, 10);
            this.prbBarcodeWaiting.TabIndex = 8;
            this.grpBarcodeSettings.Controls.Add(this.nudBarcodeOffset);
            this.grpBarcodeSettings.Controls.Add(this.nudFishFilesCount);
            this.grpBarcodeSettings.Controls.Add(this.nudBarcodeLength);
            this.grpBarcodeSettings.Controls.Add(this.label65);
            this.grpBarcodeSettings.Controls.Add(this.label64);
            this.grpBarcodeSettings.Controls.Add(this.label58);
            this.grpBarcodeSettings.Controls.Add(this.nudFishWaitingTime);
            this.grpBarcodeSettings.Controls.Add(this.label63);
            this.grpBarcodeSettings.Location = new System.Drawing.Point(13, 249);
            this.grpBarcodeSettings.Name = "grpBarcodeSettings";
            this.grpBarcodeSettings.Size = new System.Drawing.Size(421, 115);
            this.grpBarcodeSettings.TabIndex = 5;
            this.grpBarcodeSettings.TabStop = false;
            this.grpBarcodeSettings.Text = "Settings";
            this.nudBarcodeOffset.Location = new System.Drawing.Point(336, 29);
            this.nudBarcodeOffset.Name = "nudBarcodeOffset";
            this.nudBarcodeOffset.Size = new System.Drawing.Size(49, 20);
            this.nudBarcodeOffset.TabIndex = 12;
            this.nudBarcodeOffset.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudBarcodeOffset.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBarcodeOffset.ValueChanged += new System.EventHandler(this.nudBarcodeOffset_ValueChanged);
            this.nudFishFilesCount.Location = new System.Drawing.Point(149, 70);
            this.nudFishFilesCount.Maximum = new decimal(new int[] {
            10,
            0,
            0,
            0});
            this.nudFishFilesCount.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFishFilesCount.Name = "nudFishFilesCount";
            this.nudFishFilesCount.Size = new System.Drawing.Size(49, 20);
            this.nudFishFilesCount.TabIndex = 5;
            this.nudFishFilesCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFishFilesCount.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudFishFilesCount.ValueChanged += new System.EventHandler(this.nudFishCountOfImages_ValueChanged);
            this.nudBarcodeLength.Location = new System.Drawing.Point(336, 70);
            this.nudBarcodeLength.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudBarcodeLength.Name = "nudBarcodeLength";
            this.nudBarcodeLength.Size = new System.Drawing.Size(49, 20);
            this.nudBarcodeLength.TabIndex = 10;
            this.nudBarcodeLength.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudBarcodeLength.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudBarcodeLength.ValueChanged += new System.EventHandler(this.nudBarcodeLength_ValueChanged);
            this.label65.AutoSize = true;
            this.label65.Location = new System.Drawing.Point(248, 74);
            this.label65.Name = "label65";
            this.label65.Size = new System.Drawing.Size(82, 13);
            this.label65.TabIndex = 9;
            this.label65.Text = "Barcode length:";
            this.label65.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label64.AutoSize = true;
            this.label64.Location = new System.Drawing.Point(251, 33);
            this.label64.Name = "label64";
            this.label64.Size = new System.Drawing.Size(79, 13);
            this.label64.TabIndex = 11;
            this.label64.Text = "Barcode offset:";
            this.label64.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(72, 74);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(71, 13);
            this.label58.TabIndex = 4;
            this.label58.Text = "Count of files:";
            this.label58.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.nudFishWaitingTime.Location = new System.Drawing.Point(149, 29);
            this.nudFishWaitingTime.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudFishWaitingTime.Name = "nudFishWaitingTime";
            this.nudFishWaitingTime.Size = new System.Drawing.Size(49, 20);
            this.nudFishWaitingTime.TabIndex = 7;
            this.nudFishWaitingTime.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFishWaitingTime.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.nudFishWaitingTime.ValueChanged += new System.EventHandler(this.nudFishWaitingTime_ValueChanged);
            this.label63.AutoSize = true;
            this.label63.Location = new System.Drawing.Point(21, 33);
            this.label63.Name = "label63";
            this.label63.Size = new System.Drawing.Size(122, 13);
            this.label63.TabIndex = 6;
            this.label63.Text = "Barcode waiting time (s):";
            this.label63.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.grpBarcodeScanner.Controls.Add(this.btnIdCancel);
            this.grpBarcodeScanner.Controls.Add(this.btnIDOk);
            this.grpBarcodeScanner.Controls.Add(this.btnManualIDEntry);
            this.grpBarcodeScanner.Controls.Add(this.txtBarcode);
            this.grpBarcodeScanner.Controls.Add(this.chkBarcodeShowPopup);
            this.grpBarcodeScanner.Controls.Add(this.label46);
            this.grpBarcodeScanner.Controls.Add(this.label57);
            this.grpBarcodeScanner.Controls.Add(this.cmbBarcodeScanners);
            this.grpBarcodeScanner.Controls.Add(this.btnRefreshBarcodeScanners);
            this.grpBarcodeScanner.Location = new System.Drawing.Point(13, 44);
            this.grpBarcodeScanner.Name = "grpBarcodeScanner";
            this.grpBarcodeScanner.Size = new System.Drawing.Size(421, 108);
            this.grpBarcodeScanner.TabIndex = 4;
            this.grpBarcodeScanner.TabStop = false;
            this.grpBarcodeScanner.Text = "Barcode Scanner";
            this.btnIdCancel.Location = new System.Drawing.Point(361, 53);
            this.btnIdCancel.Name = "btnIdCancel";
            this.btnIdCancel.Size = new System.Drawing.Size(50, 23);
            this.btnIdCancel.TabIndex = 7;
            this.btnIdCancel.Text = "Cancel";
            this.btnIdCancel.UseVisualStyleBackColor = true;
            this.btnIdCancel.Visible = false;
            this.btnIdCancel.Click += new System.EventHandler(this.btnIdCancel_Click);
            this.btnIDOk.Location = new System.Drawing.Point(316, 53);
            this.btnIDOk.Name = "btnIDOk";
            this.btnIDOk.Size = new System.Drawing.Size(39, 23);
            this.btnIDOk.TabIndex = 6;
            this.btnIDOk.Text = "OK";
            this.btnIDOk.UseVisualStyleBackColor = true;
            this.btnIDOk.Visible = false;
            this.btnIDOk.Click += new System.EventHandler(this.btnIDOk_Click);
            this.btnManualIDEntry.Location = new System.Drawing.Point(316, 53);
            this.btnManualIDEntry.Name = "btnManualIDEntry";
            this.btnManualIDEntry.Size = new System.Drawing.Size(95, 23);
            this.btnManualIDEntry.TabIndex = 5;
            this.btnManualIDEntry.Text = "Manual Entry";
            this.btnManualIDEntry.UseVisualStyleBackColor = true;
            this.btnManualIDEntry.Click += new System.EventHandler(this.btnManualIDEntry_Click);
            this.txtBarcode.Enabled = false;
            this.txtBarcode.Location = new System.Drawing.Point(61, 54);
            this.txtBarcode.Name = "txtBarcode";
            this.txtBarcode.Size = new System.Drawing.Size(251, 20);
            this.txtBarcode.TabIndex = 4;
            this.chkBarcodeShowPopup.AutoSize = true;
            this.chkBarcodeShowPopup.Location = new System.Drawing.Point(61, 85);
            this.chkBarcodeShowPopup.Name = "chkBarcodeShowPopup";
            this.chkBarcodeShowPopup.Size = new System.Drawing.Size(143, 17);
            this.chkBarcodeShowPopup.TabIndex = 8;
            this.chkBarcodeShowPopup.Text = "Popup scanned barcode";
            this.chkBarcodeShowPopup.UseVisualStyleBackColor = true;
            this.chkBarcodeShowPopup.CheckedChanged += new System.EventHandler(this.chkBarcodeShowPopup_CheckedChanged);
            this.label46.AutoSize = true;
            this.label46.Location = new System.Drawing.Point(6, 56);
            this.label46.Name = "label46";
            this.label46.Size = new System.Drawing.Size(21, 13);
            this.label46.TabIndex = 3;
            this.label46.Text = "ID:";
            this.label46.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(6, 24);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(50, 13);
            this.label57.TabIndex = 0;
            this.label57.Text = "Scanner:";
            this.label57.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.cmbBarcodeScanners.DisplayMember = "Value";
            this.cmbBarcodeScanners.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBarcodeScanners.FormattingEnabled = true;
            this.cmbBarcodeScanners.Location = new System.Drawing.Point(61, 20);
            this.cmbBarcodeScanners.Name = "cmbBarcodeScanners";
            this.cmbBarcodeScanners.Size = new System.Drawing.Size(251, 21);
            this.cmbBarcodeScanners.TabIndex = 2;
            this.cmbBarcodeScanners.ValueMember = "Key";
            this.cmbBarcodeScanners.SelectedIndexChanged += new System.EventHandler(this.cmbBarcodeScanners_SelectedIndexChanged);
            this.btnRefreshBarcodeScanners.Location = new System.Drawing.Point(316, 19);
            this.btnRefreshBarcodeScanners.Name = "btnRefreshBarcodeScanners";
            this.btnRefreshBarcodeScanners.Size = new System.Drawing.Size(95, 23);
            this.btnRefreshBarcodeScanners.TabIndex = 2;
            this.btnRefreshBarcodeScanners.Text = "Refresh";
            this.btnRefreshBarcodeScanners.UseVisualStyleBackColor = true;
            this.btnRefreshBarcodeScanners.Click += new System.EventHandler(this.btnRefreshBarcodeScanners_Click);
            this.label45.AutoSize = true;
            this.label45.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label45.Location = new System.Drawing.Point(130, 5);
            this.label45.Name = "label45";
            this.label45.Size = new System.Drawing.Size(208, 28);
            this.label45.TabIndex = 1;
            this.label45.Text = "Barcode Scanning";
            this.tabPrivacy.Controls.Add(this.label68);
            this.tabPrivacy.Controls.Add(this.label69);
            this.tabPrivacy.Controls.Add(this.btnPrivacyBrowse);
            this.tabPrivacy.Controls.Add(this.txtPrivacyCaptureDirectory);
            this.tabPrivacy.Controls.Add(this.chkPrivacyCaptureLocally);
            this.tabPrivacy.Location = new System.Drawing.Point(304, 4);
            this.tabPrivacy.Name = "tabPrivacy";
            this.tabPrivacy.Padding = new System.Windows.Forms.Padding(3);
            this.tabPrivacy.Size = new System.Drawing.Size(293, 451);
            this.tabPrivacy.TabIndex = 23;
            this.tabPrivacy.Text = "Privacy";
            this.tabPrivacy.UseVisualStyleBackColor = true;
            this.label68.AutoSize = true;
            this.label68.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label68.Location = new System.Drawing.Point(177, 7);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(92, 28);
            this.label68.TabIndex = 12;
            this.label68.Text = "Privacy";
            this.label69.Location = new System.Drawing.Point(15, 52);
            this.label69.Name = "label69";
            this.label69.Size = new System.Drawing.Size(423, 35);
            this.label69.TabIndex = 13;
            this.label69.Text = "Privacy mode is enabled. No personal data will be captured and uploaded to the Ev" +
                "ent Cloud server.";
            this.btnPrivacyBrowse.Location = new System.Drawing.Point(399, 120);
            this.btnPrivacyBrowse.Name = "btnPrivacyBrowse";
            this.btnPrivacyBrowse.Size = new System.Drawing.Size(39, 23);
            this.btnPrivacyBrowse.TabIndex = 11;
            this.btnPrivacyBrowse.Text = "...";
            this.btnPrivacyBrowse.UseVisualStyleBackColor = true;
            this.btnPrivacyBrowse.Click += new System.EventHandler(this.btnPrivacyBrowse_Click);
            this.txtPrivacyCaptureDirectory.BackColor = System.Drawing.SystemColors.Window;
            this.txtPrivacyCaptureDirectory.Location = new System.Drawing.Point(18, 122);
            this.txtPrivacyCaptureDirectory.Name = "txtPrivacyCaptureDirectory";
            this.txtPrivacyCaptureDirectory.ReadOnly = true;
            this.txtPrivacyCaptureDirectory.Size = new System.Drawing.Size(375, 20);
            this.txtPrivacyCaptureDirectory.TabIndex = 10;
            this.chkPrivacyCaptureLocally.AutoSize = true;
            this.chkPrivacyCaptureLocally.Location = new System.Drawing.Point(18, 99);
            this.chkPrivacyCaptureLocally.Name = "chkPrivacyCaptureLocally";
            this.chkPrivacyCaptureLocally.Size = new System.Drawing.Size(119, 17);
            this.chkPrivacyCaptureLocally.TabIndex = 5;
            this.chkPrivacyCaptureLocally.Text = "Capture data locally";
            this.chkPrivacyCaptureLocally.UseVisualStyleBackColor = true;
            this.chkPrivacyCaptureLocally.CheckedChanged += new System.EventHandler(this.chkPrivacyCaptureLocally_CheckedChanged);
            this.tabPageMosaic.Controls.Add(this.tabControlMosaicSettings);
            this.tabPageMosaic.Controls.Add(this.groupBox25);
            this.tabPageMosaic.Controls.Add(this.label72);
            this.tabPageMosaic.Location = new System.Drawing.Point(304, 4);
            this.tabPageMosaic.Name = "tabPageMosaic";
            this.tabPageMosaic.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageMosaic.Size = new System.Drawing.Size(293, 451);
            this.tabPageMosaic.TabIndex = 23;
            this.tabPageMosaic.Text = "Mosaic";
            this.tabPageMosaic.UseVisualStyleBackColor = true;
            this.tabControlMosaicSettings.Controls.Add(this.tabPage3);
            this.tabControlMosaicSettings.Controls.Add(this.tabPage4);
            this.tabControlMosaicSettings.Enabled = false;
            this.tabControlMosaicSettings.Location = new System.Drawing.Point(8, 88);
            this.tabControlMosaicSettings.Name = "tabControlMosaicSettings";
            this.tabControlMosaicSettings.SelectedIndex = 0;
            this.tabControlMosaicSettings.Size = new System.Drawing.Size(418, 357);
            this.tabControlMosaicSettings.TabIndex = 2;
            this.tabPage3.Controls.Add(this.label81);
            this.tabPage3.Controls.Add(this.label80);
            this.tabPage3.Controls.Add(this.btnMosaicPrint);
            this.tabPage3.Controls.Add(this.label76);
            this.tabPage3.Controls.Add(this.panel1);
            this.tabPage3.Controls.Add(this.labelPrinter);
            this.tabPage3.Controls.Add(this.comboBoxMosaicPrinter);
            this.tabPage3.Controls.Add(this.comboBoxMosaicPaperSize);
            this.tabPage3.Controls.Add(this.label67);
            this.tabPage3.Controls.Add(this.chkMosaicMaintainAspectRatio);
            this.tabPage3.Controls.Add(this.txtMosaicMasterImage);
            this.tabPage3.Controls.Add(this.lblMosaicCells);
            this.tabPage3.Controls.Add(this.lblMosaicRows);
            this.tabPage3.Controls.Add(this.lblMosaicColumns);
            this.tabPage3.Controls.Add(this.btnMosaicMasterImage);
            this.tabPage3.Controls.Add(this.clbMosaicSources);
            this.tabPage3.Controls.Add(this.label73);
            this.tabPage3.Controls.Add(this.label70);
            this.tabPage3.Controls.Add(this.label78);
            this.tabPage3.Controls.Add(this.nudMosaicCellHeight);
            this.tabPage3.Controls.Add(this.label75);
            this.tabPage3.Controls.Add(this.nudMosaicTotalWidth);
            this.tabPage3.Controls.Add(this.nudMosaicTotalHeight);
            this.tabPage3.Controls.Add(this.nudMosaicCellWidth);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage3.Size = new System.Drawing.Size(410, 331);
            this.tabPage3.TabIndex = 0;
            this.tabPage3.Text = "General";
            this.tabPage3.UseVisualStyleBackColor = true;
            this.label81.AutoSize = true;
            this.label81.Location = new System.Drawing.Point(93, 225);
            this.label81.Name = "label81";
            this.label81.Size = new System.Drawing.Size(24, 13);
            this.label81.TabIndex = 25;
            this.label81.Text = "Tile";
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(3, 8);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(74, 13);
            this.label80.TabIndex = 24;
            this.label80.Text = "Master Image:";
            this.label80.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMosaicPrint.Location = new System.Drawing.Point(326, 159);
            this.btnMosaicPrint.Name = "btnMosaicPrint";
            this.btnMosaicPrint.Size = new System.Drawing.Size(75, 48);
            this.btnMosaicPrint.TabIndex = 7;
            this.btnMosaicPrint.Text = "Pause\r\nPrinting";
            this.btnMosaicPrint.UseVisualStyleBackColor = true;
            this.btnMosaicPrint.Click += new System.EventHandler(this.btnMosaicPrint_Click);
            this.label76.Location = new System.Drawing.Point(293, 273);
            this.label76.Name = "label76";
            this.label76.Size = new System.Drawing.Size(16, 13);
            this.label76.TabIndex = 20;
            this.label76.Text = "x";
            this.label76.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(296, 294);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(100, 1);
            this.panel1.TabIndex = 21;
            this.labelPrinter.AutoSize = true;
            this.labelPrinter.Location = new System.Drawing.Point(27, 162);
            this.labelPrinter.Name = "labelPrinter";
            this.labelPrinter.Size = new System.Drawing.Size(40, 13);
            this.labelPrinter.TabIndex = 5;
            this.labelPrinter.Text = "Printer:";
            this.labelPrinter.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.comboBoxMosaicPrinter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMosaicPrinter.Location = new System.Drawing.Point(73, 159);
            this.comboBoxMosaicPrinter.Name = "comboBoxMosaicPrinter";
            this.comboBoxMosaicPrinter.Size = new System.Drawing.Size(247, 21);
            this.comboBoxMosaicPrinter.TabIndex = 6;
            this.comboBoxMosaicPrinter.SelectedIndexChanged += new System.EventHandler(this.comboBoxMosaicPrinter_SelectedIndexChanged);
            this.comboBoxMosaicPaperSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMosaicPaperSize.Location = new System.Drawing.Point(73, 186);
            this.comboBoxMosaicPaperSize.Name = "comboBoxMosaicPaperSize";
            this.comboBoxMosaicPaperSize.Size = new System.Drawing.Size(247, 21);
            this.comboBoxMosaicPaperSize.TabIndex = 9;
            this.comboBoxMosaicPaperSize.SelectedIndexChanged += new System.EventHandler(this.comboBoxMosaicPaperSize_SelectedIndexChanged);
            this.label67.AutoSize = true;
            this.label67.Location = new System.Drawing.Point(6, 189);
            this.label67.Name = "label67";
            this.label67.Size = new System.Drawing.Size(61, 13);
            this.label67.TabIndex = 8;
            this.label67.Text = "Paper Size:";
            this.label67.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkMosaicMaintainAspectRatio.Checked = true;
            this.chkMosaicMaintainAspectRatio.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMosaicMaintainAspectRatio.Location = new System.Drawing.Point(160, 298);
            this.chkMosaicMaintainAspectRatio.Name = "chkMosaicMaintainAspectRatio";
            this.chkMosaicMaintainAspectRatio.Size = new System.Drawing.Size(129, 16);
            this.chkMosaicMaintainAspectRatio.TabIndex = 18;
            this.chkMosaicMaintainAspectRatio.Text = "Maintain aspect ratio";
            this.chkMosaicMaintainAspectRatio.UseVisualStyleBackColor = true;
            this.chkMosaicMaintainAspectRatio.CheckedChanged += new System.EventHandler(this.chkMosaicMaintainAspectRatio_CheckedChanged);
            this.txtMosaicMasterImage.BackColor = System.Drawing.SystemColors.Window;
            this.txtMosaicMasterImage.Location = new System.Drawing.Point(6, 24);
            this.txtMosaicMasterImage.Name = "txtMosaicMasterImage";
            this.txtMosaicMasterImage.ReadOnly = true;
            this.txtMosaicMasterImage.Size = new System.Drawing.Size(350, 20);
            this.txtMosaicMasterImage.TabIndex = 1;
            this.lblMosaicCells.Location = new System.Drawing.Point(297, 300);
            this.lblMosaicCells.Name = "lblMosaicCells";
            this.lblMosaicCells.Size = new System.Drawing.Size(78, 13);
            this.lblMosaicCells.TabIndex = 22;
            this.lblMosaicCells.Text = "0 tiles";
            this.lblMosaicCells.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblMosaicRows.Location = new System.Drawing.Point(297, 273);
            this.lblMosaicRows.Name = "lblMosaicRows";
            this.lblMosaicRows.Size = new System.Drawing.Size(82, 13);
            this.lblMosaicRows.TabIndex = 23;
            this.lblMosaicRows.Text = "10 rows";
            this.lblMosaicRows.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblMosaicColumns.Location = new System.Drawing.Point(297, 249);
            this.lblMosaicColumns.Name = "lblMosaicColumns";
            this.lblMosaicColumns.Size = new System.Drawing.Size(99, 13);
            this.lblMosaicColumns.TabIndex = 19;
            this.lblMosaicColumns.Text = "600 columns";
            this.lblMosaicColumns.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnMosaicMasterImage.Location = new System.Drawing.Point(362, 23);
            this.btnMosaicMasterImage.Name = "btnMosaicMasterImage";
            this.btnMosaicMasterImage.Size = new System.Drawing.Size(39, 23);
            this.btnMosaicMasterImage.TabIndex = 2;
            this.btnMosaicMasterImage.Text = "...";
            this.btnMosaicMasterImage.UseVisualStyleBackColor = true;
            this.btnMosaicMasterImage.Click += new System.EventHandler(this.btnMosaicMasterImage_Click);
            this.clbMosaicSources.CheckOnClick = true;
            this.clbMosaicSources.FormattingEnabled = true;
            this.clbMosaicSources.Location = new System.Drawing.Point(6, 67);
            this.clbMosaicSources.Name = "clbMosaicSources";
            this.clbMosaicSources.Size = new System.Drawing.Size(395, 79);
            this.clbMosaicSources.TabIndex = 4;
            this.clbMosaicSources.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.clbMosaicSources_ItemCheck);
            this.label73.AutoSize = true;
            this.label73.Location = new System.Drawing.Point(4, 51);
            this.label73.Name = "label73";
            this.label73.Size = new System.Drawing.Size(76, 13);
            this.label73.TabIndex = 3;
            this.label73.Text = "Images to use:";
            this.label73.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label70.AutoSize = true;
            this.label70.Location = new System.Drawing.Point(187, 225);
            this.label70.Name = "label70";
            this.label70.Size = new System.Drawing.Size(31, 13);
            this.label70.TabIndex = 11;
            this.label70.Text = "Total";
            this.label78.AutoSize = true;
            this.label78.Location = new System.Drawing.Point(29, 249);
            this.label78.Name = "label78";
            this.label78.Size = new System.Drawing.Size(38, 13);
            this.label78.TabIndex = 12;
            this.label78.Text = "Width:";
            this.nudMosaicCellHeight.DecimalPlaces = 1;
            this.nudMosaicCellHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMosaicCellHeight.Location = new System.Drawing.Point(73, 271);
            this.nudMosaicCellHeight.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudMosaicCellHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMosaicCellHeight.Name = "nudMosaicCellHeight";
            this.nudMosaicCellHeight.Size = new System.Drawing.Size(70, 20);
            this.nudMosaicCellHeight.TabIndex = 16;
            this.nudMosaicCellHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMosaicCellHeight.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nudMosaicCellHeight.ValueChanged += new System.EventHandler(this.nudMosaicCellHeight_ValueChanged);
            this.label75.AutoSize = true;
            this.label75.Location = new System.Drawing.Point(26, 273);
            this.label75.Name = "label75";
            this.label75.Size = new System.Drawing.Size(41, 13);
            this.label75.TabIndex = 15;
            this.label75.Text = "Height:";
            this.nudMosaicTotalWidth.DecimalPlaces = 1;
            this.nudMosaicTotalWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMosaicTotalWidth.Location = new System.Drawing.Point(160, 245);
            this.nudMosaicTotalWidth.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudMosaicTotalWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMosaicTotalWidth.Name = "nudMosaicTotalWidth";
            this.nudMosaicTotalWidth.Size = new System.Drawing.Size(85, 20);
            this.nudMosaicTotalWidth.TabIndex = 14;
            this.nudMosaicTotalWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMosaicTotalWidth.Value = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.nudMosaicTotalWidth.ValueChanged += new System.EventHandler(this.nudMosaicTotalWidth_ValueChanged);
            this.nudMosaicTotalHeight.DecimalPlaces = 1;
            this.nudMosaicTotalHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMosaicTotalHeight.Location = new System.Drawing.Point(160, 271);
            this.nudMosaicTotalHeight.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.nudMosaicTotalHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMosaicTotalHeight.Name = "nudMosaicTotalHeight";
            this.nudMosaicTotalHeight.Size = new System.Drawing.Size(85, 20);
            this.nudMosaicTotalHeight.TabIndex = 17;
            this.nudMosaicTotalHeight.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMosaicTotalHeight.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.nudMosaicTotalHeight.ValueChanged += new System.EventHandler(this.nudMosaicTotalHeight_ValueChanged);
            this.nudMosaicCellWidth.DecimalPlaces = 1;
            this.nudMosaicCellWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.nudMosaicCellWidth.Location = new System.Drawing.Point(73, 245);
            this.nudMosaicCellWidth.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudMosaicCellWidth.Name = "nudMosaicCellWidth";
            this.nudMosaicCellWidth.Size = new System.Drawing.Size(70, 20);
            this.nudMosaicCellWidth.TabIndex = 13;
            this.nudMosaicCellWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMosaicCellWidth.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.nudMosaicCellWidth.ValueChanged += new System.EventHandler(this.nudMosaicCellWidth_ValueChanged);
            this.tabPage4.Controls.Add(this.label79);
            this.tabPage4.Controls.Add(this.panel5);
            this.tabPage4.Controls.Add(this.label77);
            this.tabPage4.Controls.Add(this.panel2);
            this.tabPage4.Controls.Add(this.chkMosaicShowStatus);
            this.tabPage4.Controls.Add(this.btnMosaicPrintTile);
            this.tabPage4.Controls.Add(this.label74);
            this.tabPage4.Controls.Add(this.txtMosaicColumn);
            this.tabPage4.Controls.Add(this.label71);
            this.tabPage4.Controls.Add(this.txtMosaicRow);
            this.tabPage4.Controls.Add(this.pnlMosaic);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(410, 331);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "Status";
            this.tabPage4.UseVisualStyleBackColor = true;
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(120, 10);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(59, 13);
            this.label79.TabIndex = 3;
            this.label79.Text = "Tile printed";
            this.panel5.BackColor = System.Drawing.Color.DeepSkyBlue;
            this.panel5.Location = new System.Drawing.Point(103, 8);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(15, 16);
            this.panel5.TabIndex = 2;
            this.label77.AutoSize = true;
            this.label77.Location = new System.Drawing.Point(26, 10);
            this.label77.Name = "label77";
            this.label77.Size = new System.Drawing.Size(63, 13);
            this.label77.TabIndex = 1;
            this.label77.Text = "Tile created";
            this.panel2.BackColor = System.Drawing.Color.LightGreen;
            this.panel2.Location = new System.Drawing.Point(9, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(15, 16);
            this.panel2.TabIndex = 0;
            this.chkMosaicShowStatus.AutoSize = true;
            this.chkMosaicShowStatus.Checked = true;
            this.chkMosaicShowStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkMosaicShowStatus.Location = new System.Drawing.Point(320, 8);
            this.chkMosaicShowStatus.Name = "chkMosaicShowStatus";
            this.chkMosaicShowStatus.Size = new System.Drawing.Size(84, 17);
            this.chkMosaicShowStatus.TabIndex = 4;
            this.chkMosaicShowStatus.Text = "Show status";
            this.chkMosaicShowStatus.UseVisualStyleBackColor = true;
            this.chkMosaicShowStatus.CheckedChanged += new System.EventHandler(this.chkMosaicShowStatus_CheckedChanged);
            this.btnMosaicPrintTile.Location = new System.Drawing.Point(322, 302);
            this.btnMosaicPrintTile.Name = "btnMosaicPrintTile";
            this.btnMosaicPrintTile.Size = new System.Drawing.Size(82, 23);
            this.btnMosaicPrintTile.TabIndex = 10;
            this.btnMosaicPrintTile.Text = "Print Selected";
            this.btnMosaicPrintTile.UseVisualStyleBackColor = true;
            this.btnMosaicPrintTile.Click += new System.EventHandler(this.btnMosaicPrintTile_Click);
            this.label74.AutoSize = true;
            this.label74.Location = new System.Drawing.Point(98, 307);
            this.label74.Name = "label74";
            this.label74.Size = new System.Drawing.Size(42, 13);
            this.label74.TabIndex = 8;
            this.label74.Text = "Column";
            this.txtMosaicColumn.Location = new System.Drawing.Point(146, 303);
            this.txtMosaicColumn.Name = "txtMosaicColumn";
            this.txtMosaicColumn.Size = new System.Drawing.Size(48, 20);
            this.txtMosaicColumn.TabIndex = 9;
            this.txtMosaicColumn.TextChanged += new System.EventHandler(this.txtMosaicColumn_TextChanged);
            this.txtMosaicColumn.Validating += new System.ComponentModel.CancelEventHandler(this.txtMosaicColumn_Validating);
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(5, 307);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(29, 13);
            this.label71.TabIndex = 6;
            this.label71.Text = "Row";
            this.txtMosaicRow.Location = new System.Drawing.Point(40, 303);
            this.txtMosaicRow.Name = "txtMosaicRow";
            this.txtMosaicRow.Size = new System.Drawing.Size(48, 20);
            this.txtMosaicRow.TabIndex = 7;
            this.txtMosaicRow.TextChanged += new System.EventHandler(this.txtMosaicRow_TextChanged);
            this.txtMosaicRow.Validating += new System.ComponentModel.CancelEventHandler(this.txtMosaicRow_Validating);
            this.pnlMosaic.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlMosaic.Controls.Add(this.picMosaicStatus);
            this.pnlMosaic.Location = new System.Drawing.Point(6, 30);
            this.pnlMosaic.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMosaic.Name = "pnlMosaic";
            this.pnlMosaic.Size = new System.Drawing.Size(398, 266);
            this.pnlMosaic.TabIndex = 5;
            this.picMosaicStatus.Location = new System.Drawing.Point(0, 0);
            this.picMosaicStatus.Margin = new System.Windows.Forms.Padding(0);
            this.picMosaicStatus.Name = "picMosaicStatus";
            this.picMosaicStatus.Size = new System.Drawing.Size(398, 287);
            this.picMosaicStatus.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picMosaicStatus.TabIndex = 36;
            this.picMosaicStatus.TabStop = false;
            this.picMosaicStatus.Paint += new System.Windows.Forms.PaintEventHandler(this.picMosaicStatus_Paint);
            this.picMosaicStatus.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picMosaicStatus_MouseDown);
            this.picMosaicStatus.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picMosaicStatus_MouseMove);
            this.picMosaicStatus.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picMosaicStatus_MouseUp);
            this.groupBox25.Controls.Add(this.btnMosaicRender);
            this.groupBox25.Controls.Add(this.btnMosaicFinishNow);
            this.groupBox25.Controls.Add(this.btnMosaicReset);
            this.groupBox25.Controls.Add(this.chkMosaicCreate);
            this.groupBox25.Location = new System.Drawing.Point(8, 35);
            this.groupBox25.Name = "groupBox25";
            this.groupBox25.Size = new System.Drawing.Size(418, 47);
            this.groupBox25.TabIndex = 1;
            this.groupBox25.TabStop = false;
            this.btnMosaicRender.Location = new System.Drawing.Point(330, 14);
            this.btnMosaicRender.Name = "btnMosaicRender";
            this.btnMosaicRender.Size = new System.Drawing.Size(75, 23);
            this.btnMosaicRender.TabIndex = 3;
            this.btnMosaicRender.Text = "Render...";
            this.btnMosaicRender.UseVisualStyleBackColor = true;
            this.btnMosaicRender.Click += new System.EventHandler(this.btnMosaicRender_Click);
            this.btnMosaicFinishNow.Location = new System.Drawing.Point(168, 14);
            this.btnMosaicFinishNow.Name = "btnMosaicFinishNow";
            this.btnMosaicFinishNow.Size = new System.Drawing.Size(75, 23);
            this.btnMosaicFinishNow.TabIndex = 2;
            this.btnMosaicFinishNow.Text = "Finish Now";
            this.btnMosaicFinishNow.UseVisualStyleBackColor = true;
            this.btnMosaicFinishNow.Visible = false;
            this.btnMosaicFinishNow.Click += new System.EventHandler(this.btnMosaicFinishNow_Click);
            this.btnMosaicReset.Location = new System.Drawing.Point(249, 14);
            this.btnMosaicReset.Name = "btnMosaicReset";
            this.btnMosaicReset.Size = new System.Drawing.Size(75, 23);
            this.btnMosaicReset.TabIndex = 1;
            this.btnMosaicReset.Text = "Reset";
            this.btnMosaicReset.UseVisualStyleBackColor = true;
            this.btnMosaicReset.Click += new System.EventHandler(this.btnMosaicReset_Click);
            this.chkMosaicCreate.AutoSize = true;
            this.chkMosaicCreate.Location = new System.Drawing.Point(10, 18);
            this.chkMosaicCreate.Name = "chkMosaicCreate";
            this.chkMosaicCreate.Size = new System.Drawing.Size(93, 17);
            this.chkMosaicCreate.TabIndex = 0;
            this.chkMosaicCreate.Text = "Create mosaic";
            this.chkMosaicCreate.UseVisualStyleBackColor = true;
            this.chkMosaicCreate.CheckedChanged += new System.EventHandler(this.chkMosaicCreate_CheckedChanged);
            this.label72.AutoSize = true;
            this.label72.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label72.Location = new System.Drawing.Point(158, 3);
            this.label72.Name = "label72";
            this.label72.Size = new System.Drawing.Size(89, 28);
            this.label72.TabIndex = 0;
            this.label72.Text = "Mosaic";
            this.tabPageCommandFile.Controls.Add(this.btnResetCommandFileLine);
            this.tabPageCommandFile.Controls.Add(this.lblCommandFileStatus);
            this.tabPageCommandFile.Controls.Add(this.label83);
            this.tabPageCommandFile.Controls.Add(this.label82);
            this.tabPageCommandFile.Controls.Add(this.btnCommandFile);
            this.tabPageCommandFile.Controls.Add(this.txtCommandsFile);
            this.tabPageCommandFile.Location = new System.Drawing.Point(304, 4);
            this.tabPageCommandFile.Name = "tabPageCommandFile";
            this.tabPageCommandFile.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageCommandFile.Size = new System.Drawing.Size(293, 451);
            this.tabPageCommandFile.TabIndex = 24;
            this.tabPageCommandFile.Text = "Command File";
            this.tabPageCommandFile.UseVisualStyleBackColor = true;
            this.btnResetCommandFileLine.Location = new System.Drawing.Point(15, 140);
            this.btnResetCommandFileLine.Name = "btnResetCommandFileLine";
            this.btnResetCommandFileLine.Size = new System.Drawing.Size(75, 23);
            this.btnResetCommandFileLine.TabIndex = 20;
            this.btnResetCommandFileLine.Text = "Reset";
            this.btnResetCommandFileLine.UseVisualStyleBackColor = true;
            this.btnResetCommandFileLine.Click += new System.EventHandler(this.btnResetCommandFileLine_Click);
            this.lblCommandFileStatus.AutoSize = true;
            this.lblCommandFileStatus.Location = new System.Drawing.Point(12, 124);
            this.lblCommandFileStatus.Name = "lblCommandFileStatus";
            this.lblCommandFileStatus.Size = new System.Drawing.Size(76, 13);
            this.lblCommandFileStatus.TabIndex = 19;
            this.lblCommandFileStatus.Text = "Current Line: 0";
            this.label83.AutoSize = true;
            this.label83.Location = new System.Drawing.Point(12, 63);
            this.label83.Name = "label83";
            this.label83.Size = new System.Drawing.Size(32, 13);
            this.label83.TabIndex = 18;
            this.label83.Text = "Path:";
            this.label82.AutoSize = true;
            this.label82.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label82.Location = new System.Drawing.Point(147, 9);
            this.label82.Name = "label82";
            this.label82.Size = new System.Drawing.Size(167, 28);
            this.label82.TabIndex = 17;
            this.label82.Text = "Command File";
            this.btnCommandFile.Location = new System.Drawing.Point(396, 77);
            this.btnCommandFile.Name = "btnCommandFile";
            this.btnCommandFile.Size = new System.Drawing.Size(39, 23);
            this.btnCommandFile.TabIndex = 16;
            this.btnCommandFile.Text = "...";
            this.btnCommandFile.UseVisualStyleBackColor = true;
            this.btnCommandFile.Click += new System.EventHandler(this.btnCommandFile_Click);
            this.txtCommandsFile.BackColor = System.Drawing.SystemColors.Window;
            this.txtCommandsFile.Location = new System.Drawing.Point(15, 79);
            this.txtCommandsFile.Name = "txtCommandsFile";
            this.txtCommandsFile.ReadOnly = true;
            this.txtCommandsFile.Size = new System.Drawing.Size(375, 20);
            this.txtCommandsFile.TabIndex = 15;
            this.txtCommandsFile.TextChanged += new System.EventHandler(this.txtCommandsFile_TextChanged);
            tabPageLicense.Controls.Add(this.btnRenew);
            tabPageLicense.Controls.Add(this.lblSubscription);
            tabPageLicense.Controls.Add(this.lblLicInfo);
            tabPageLicense.Controls.Add(this.lblActivations);
            tabPageLicense.Controls.Add(this.linkLabel11);
            tabPageLicense.Controls.Add(this.label8);
            tabPageLicense.Controls.Add(this.btnDeactivateLic);
            tabPageLicense.Location = new System.Drawing.Point(304, 4);
            tabPageLicense.Name = "tabPageLicense";
            tabPageLicense.Padding = new System.Windows.Forms.Padding(3);
            tabPageLicense.Size = new System.Drawing.Size(293, 451);
            tabPageLicense.TabIndex = 11;
            tabPageLicense.Text = "License";
            tabPageLicense.UseVisualStyleBackColor = true;
            btnRenew.Location = new System.Drawing.Point(99, 279);
            btnRenew.Name = "btnRenew";
            btnRenew.Size = new System.Drawing.Size(227, 30);
            btnRenew.TabIndex = 5;
            btnRenew.Text = "Renew Software Subscription for a Year";
            btnRenew.UseVisualStyleBackColor = true;
            btnRenew.Click += new System.EventHandler(btnRenew_Click);
            lblSubscription.AutoSize = true;
            lblSubscription.Location = new System.Drawing.Point(45, 224);
            lblSubscription.Name = "lblSubscription";
            lblSubscription.Size = new System.Drawing.Size(0, 13);
            lblSubscription.TabIndex = 4;
            lblLicInfo.AutoSize = true;
            lblLicInfo.Location = new System.Drawing.Point(45, 185);
            lblLicInfo.Name = "lblLicInfo";
            lblLicInfo.Size = new System.Drawing.Size(0, 13);
            lblLicInfo.TabIndex = 3;
            lblActivations.AutoSize = true;
            lblActivations.Location = new System.Drawing.Point(45, 147);
            lblActivations.Name = "lblActivations";
            lblActivations.Size = new System.Drawing.Size(0, 13);
            lblActivations.TabIndex = 2;
            linkLabel11.AutoSize = true;
            linkLabel11.Location = new System.Drawing.Point(400, 373);
            linkLabel11.Name = "linkLabel11";
            linkLabel11.Size = new System.Drawing.Size(29, 13);
            linkLabel11.TabIndex = 6;
            linkLabel11.TabStop = true;
            linkLabel11.Text = "Help";
            linkLabel11.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkLabel11_LinkClicked);
            label8.AutoSize = true;
            label8.Font = new System.Drawing.Font("Arial Black", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label8.Location = new System.Drawing.Point(117, 5);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(193, 28);
            label8.TabIndex = 0;
            label8.Text = "License Settings";
            btnDeactivateLic.Location = new System.Drawing.Point(99, 69);
            btnDeactivateLic.Name = "btnDeactivateLic";
            btnDeactivateLic.Size = new System.Drawing.Size(227, 50);
            btnDeactivateLic.TabIndex = 1;
            btnDeactivateLic.Text = "Deactivate License";
            btnDeactivateLic.UseVisualStyleBackColor = true;
            btnDeactivateLic.Click += new System.EventHandler(btnDeactivateLic_Click);
            this.labelResizeName.Location = new System.Drawing.Point(10, 53);
            this.labelResizeName.Name = "labelResizeName";
            this.labelResizeName.Size = new System.Drawing.Size(100, 13);
            this.labelResizeName.TabIndex = 3;
            this.labelResizeName.Text = "Resize Name :";
    }
}
}
