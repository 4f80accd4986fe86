namespace ValsaVik.Surveys
{
    partial class SurveyQuestionsEditor
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SurveyQuestionsEditor));
            this.txtQuestion = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cmbType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.btnOption1Remove = new System.Windows.Forms.Button();
            this.btnOption5Remove = new System.Windows.Forms.Button();
            this.btnOption4Remove = new System.Windows.Forms.Button();
            this.btnOption4Add = new System.Windows.Forms.Button();
            this.btnOption3Remove = new System.Windows.Forms.Button();
            this.btnOption2Remove = new System.Windows.Forms.Button();
            this.btnOption1Add = new System.Windows.Forms.Button();
            this.btnOption3Add = new System.Windows.Forms.Button();
            this.lblOption5 = new System.Windows.Forms.Label();
            this.txtOption5 = new System.Windows.Forms.TextBox();
            this.btnOption2Add = new System.Windows.Forms.Button();
            this.lblOption4 = new System.Windows.Forms.Label();
            this.txtOption4 = new System.Windows.Forms.TextBox();
            this.lblOption3 = new System.Windows.Forms.Label();
            this.txtOption3 = new System.Windows.Forms.TextBox();
            this.lblOption2 = new System.Windows.Forms.Label();
            this.txtOption2 = new System.Windows.Forms.TextBox();
            this.lblOption1 = new System.Windows.Forms.Label();
            this.txtOption1 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.pnlOptions.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtQuestion
            // 
            this.txtQuestion.Location = new System.Drawing.Point(24, 34);
            this.txtQuestion.Name = "txtQuestion";
            this.txtQuestion.Size = new System.Drawing.Size(394, 20);
            this.txtQuestion.TabIndex = 1;
            this.txtQuestion.TextChanged += new System.EventHandler(this.txtQuestion_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 18);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Question:";
            // 
            // cmbType
            // 
            this.cmbType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbType.FormattingEnabled = true;
            this.cmbType.Location = new System.Drawing.Point(24, 85);
            this.cmbType.Name = "cmbType";
            this.cmbType.Size = new System.Drawing.Size(165, 21);
            this.cmbType.TabIndex = 3;
            this.cmbType.SelectedIndexChanged += new System.EventHandler(this.cmbType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(21, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(72, 13);
            this.label4.TabIndex = 2;
            this.label4.Text = "Answer Type:";
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.btnOption1Remove);
            this.pnlOptions.Controls.Add(this.btnOption5Remove);
            this.pnlOptions.Controls.Add(this.btnOption4Remove);
            this.pnlOptions.Controls.Add(this.btnOption4Add);
            this.pnlOptions.Controls.Add(this.btnOption3Remove);
            this.pnlOptions.Controls.Add(this.btnOption2Remove);
            this.pnlOptions.Controls.Add(this.btnOption1Add);
            this.pnlOptions.Controls.Add(this.btnOption3Add);
            this.pnlOptions.Controls.Add(this.lblOption5);
            this.pnlOptions.Controls.Add(this.txtOption5);
            this.pnlOptions.Controls.Add(this.btnOption2Add);
            this.pnlOptions.Controls.Add(this.lblOption4);
            this.pnlOptions.Controls.Add(this.txtOption4);
            this.pnlOptions.Controls.Add(this.lblOption3);
            this.pnlOptions.Controls.Add(this.txtOption3);
            this.pnlOptions.Controls.Add(this.lblOption2);
            this.pnlOptions.Controls.Add(this.txtOption2);
            this.pnlOptions.Controls.Add(this.lblOption1);
            this.pnlOptions.Controls.Add(this.txtOption1);
            this.pnlOptions.Controls.Add(this.label5);
            this.pnlOptions.Location = new System.Drawing.Point(24, 123);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(394, 146);
            this.pnlOptions.TabIndex = 12;
            this.pnlOptions.Visible = false;
            // 
            // btnOption1Remove
            // 
            this.btnOption1Remove.Location = new System.Drawing.Point(364, 15);
            this.btnOption1Remove.Name = "btnOption1Remove";
            this.btnOption1Remove.Size = new System.Drawing.Size(30, 20);
            this.btnOption1Remove.TabIndex = 3;
            this.btnOption1Remove.Tag = "0";
            this.btnOption1Remove.Text = "-";
            this.btnOption1Remove.UseVisualStyleBackColor = true;
            this.btnOption1Remove.Visible = false;
            this.btnOption1Remove.Click += new System.EventHandler(this.btnOptionRemove_Click);
            // 
            // btnOption5Remove
            // 
            this.btnOption5Remove.Location = new System.Drawing.Point(364, 120);
            this.btnOption5Remove.Name = "btnOption5Remove";
            this.btnOption5Remove.Size = new System.Drawing.Size(30, 20);
            this.btnOption5Remove.TabIndex = 19;
            this.btnOption5Remove.Tag = "4";
            this.btnOption5Remove.Text = "-";
            this.btnOption5Remove.UseVisualStyleBackColor = true;
            this.btnOption5Remove.Visible = false;
            this.btnOption5Remove.Click += new System.EventHandler(this.btnOptionRemove_Click);
            // 
            // btnOption4Remove
            // 
            this.btnOption4Remove.Location = new System.Drawing.Point(364, 94);
            this.btnOption4Remove.Name = "btnOption4Remove";
            this.btnOption4Remove.Size = new System.Drawing.Size(30, 20);
            this.btnOption4Remove.TabIndex = 15;
            this.btnOption4Remove.Tag = "3";
            this.btnOption4Remove.Text = "-";
            this.btnOption4Remove.UseVisualStyleBackColor = true;
            this.btnOption4Remove.Visible = false;
            this.btnOption4Remove.Click += new System.EventHandler(this.btnOptionRemove_Click);
            // 
            // btnOption4Add
            // 
            this.btnOption4Add.Location = new System.Drawing.Point(27, 120);
            this.btnOption4Add.Name = "btnOption4Add";
            this.btnOption4Add.Size = new System.Drawing.Size(30, 20);
            this.btnOption4Add.TabIndex = 17;
            this.btnOption4Add.Text = "+";
            this.btnOption4Add.UseVisualStyleBackColor = true;
            this.btnOption4Add.Visible = false;
            this.btnOption4Add.Click += new System.EventHandler(this.btnOptionAdd_Click);
            // 
            // btnOption3Remove
            // 
            this.btnOption3Remove.Location = new System.Drawing.Point(364, 68);
            this.btnOption3Remove.Name = "btnOption3Remove";
            this.btnOption3Remove.Size = new System.Drawing.Size(30, 20);
            this.btnOption3Remove.TabIndex = 11;
            this.btnOption3Remove.Tag = "2";
            this.btnOption3Remove.Text = "-";
            this.btnOption3Remove.UseVisualStyleBackColor = true;
            this.btnOption3Remove.Visible = false;
            this.btnOption3Remove.Click += new System.EventHandler(this.btnOptionRemove_Click);
            // 
            // btnOption2Remove
            // 
            this.btnOption2Remove.Location = new System.Drawing.Point(364, 42);
            this.btnOption2Remove.Name = "btnOption2Remove";
            this.btnOption2Remove.Size = new System.Drawing.Size(30, 20);
            this.btnOption2Remove.TabIndex = 7;
            this.btnOption2Remove.Tag = "1";
            this.btnOption2Remove.Text = "-";
            this.btnOption2Remove.UseVisualStyleBackColor = true;
            this.btnOption2Remove.Visible = false;
            this.btnOption2Remove.Click += new System.EventHandler(this.btnOptionRemove_Click);
            // 
            // btnOption1Add
            // 
            this.btnOption1Add.Location = new System.Drawing.Point(27, 42);
            this.btnOption1Add.Name = "btnOption1Add";
            this.btnOption1Add.Size = new System.Drawing.Size(30, 20);
            this.btnOption1Add.TabIndex = 5;
            this.btnOption1Add.Text = "+";
            this.btnOption1Add.UseVisualStyleBackColor = true;
            this.btnOption1Add.Click += new System.EventHandler(this.btnOptionAdd_Click);
            // 
            // btnOption3Add
            // 
            this.btnOption3Add.Location = new System.Drawing.Point(27, 94);
            this.btnOption3Add.Name = "btnOption3Add";
            this.btnOption3Add.Size = new System.Drawing.Size(30, 20);
            this.btnOption3Add.TabIndex = 13;
            this.btnOption3Add.Text = "+";
            this.btnOption3Add.UseVisualStyleBackColor = true;
            this.btnOption3Add.Visible = false;
            this.btnOption3Add.Click += new System.EventHandler(this.btnOptionAdd_Click);
            // 
            // lblOption5
            // 
            this.lblOption5.AutoSize = true;
            this.lblOption5.Location = new System.Drawing.Point(2, 123);
            this.lblOption5.Name = "lblOption5";
            this.lblOption5.Size = new System.Drawing.Size(16, 13);
            this.lblOption5.TabIndex = 16;
            this.lblOption5.Text = "5.";
            this.lblOption5.Visible = false;
            // 
            // txtOption5
            // 
            this.txtOption5.Location = new System.Drawing.Point(27, 120);
            this.txtOption5.Name = "txtOption5";
            this.txtOption5.Size = new System.Drawing.Size(331, 20);
            this.txtOption5.TabIndex = 18;
            this.txtOption5.Tag = "4";
            this.txtOption5.Visible = false;
            this.txtOption5.TextChanged += new System.EventHandler(this.txtOption_TextChanged);
            // 
            // btnOption2Add
            // 
            this.btnOption2Add.Location = new System.Drawing.Point(27, 68);
            this.btnOption2Add.Name = "btnOption2Add";
            this.btnOption2Add.Size = new System.Drawing.Size(30, 20);
            this.btnOption2Add.TabIndex = 9;
            this.btnOption2Add.Text = "+";
            this.btnOption2Add.UseVisualStyleBackColor = true;
            this.btnOption2Add.Visible = false;
            this.btnOption2Add.Click += new System.EventHandler(this.btnOptionAdd_Click);
            // 
            // lblOption4
            // 
            this.lblOption4.AutoSize = true;
            this.lblOption4.Location = new System.Drawing.Point(2, 97);
            this.lblOption4.Name = "lblOption4";
            this.lblOption4.Size = new System.Drawing.Size(16, 13);
            this.lblOption4.TabIndex = 12;
            this.lblOption4.Text = "4.";
            this.lblOption4.Visible = false;
            // 
            // txtOption4
            // 
            this.txtOption4.Location = new System.Drawing.Point(27, 94);
            this.txtOption4.Name = "txtOption4";
            this.txtOption4.Size = new System.Drawing.Size(331, 20);
            this.txtOption4.TabIndex = 14;
            this.txtOption4.Tag = "3";
            this.txtOption4.Visible = false;
            this.txtOption4.TextChanged += new System.EventHandler(this.txtOption_TextChanged);
            // 
            // lblOption3
            // 
            this.lblOption3.AutoSize = true;
            this.lblOption3.Location = new System.Drawing.Point(2, 71);
            this.lblOption3.Name = "lblOption3";
            this.lblOption3.Size = new System.Drawing.Size(16, 13);
            this.lblOption3.TabIndex = 8;
            this.lblOption3.Text = "3.";
            this.lblOption3.Visible = false;
            // 
            // txtOption3
            // 
            this.txtOption3.Location = new System.Drawing.Point(27, 68);
            this.txtOption3.Name = "txtOption3";
            this.txtOption3.Size = new System.Drawing.Size(331, 20);
            this.txtOption3.TabIndex = 10;
            this.txtOption3.Tag = "2";
            this.txtOption3.Visible = false;
            this.txtOption3.TextChanged += new System.EventHandler(this.txtOption_TextChanged);
            // 
            // lblOption2
            // 
            this.lblOption2.AutoSize = true;
            this.lblOption2.Location = new System.Drawing.Point(2, 45);
            this.lblOption2.Name = "lblOption2";
            this.lblOption2.Size = new System.Drawing.Size(16, 13);
            this.lblOption2.TabIndex = 4;
            this.lblOption2.Text = "2.";
            this.lblOption2.Visible = false;
            // 
            // txtOption2
            // 
            this.txtOption2.Location = new System.Drawing.Point(27, 42);
            this.txtOption2.Name = "txtOption2";
            this.txtOption2.Size = new System.Drawing.Size(331, 20);
            this.txtOption2.TabIndex = 6;
            this.txtOption2.Tag = "1";
            this.txtOption2.Visible = false;
            this.txtOption2.TextChanged += new System.EventHandler(this.txtOption_TextChanged);
            // 
            // lblOption1
            // 
            this.lblOption1.AutoSize = true;
            this.lblOption1.Location = new System.Drawing.Point(2, 19);
            this.lblOption1.Name = "lblOption1";
            this.lblOption1.Size = new System.Drawing.Size(16, 13);
            this.lblOption1.TabIndex = 1;
            this.lblOption1.Text = "1.";
            // 
            // txtOption1
            // 
            this.txtOption1.Location = new System.Drawing.Point(27, 16);
            this.txtOption1.Name = "txtOption1";
            this.txtOption1.Size = new System.Drawing.Size(331, 20);
            this.txtOption1.TabIndex = 2;
            this.txtOption1.Tag = "0";
            this.txtOption1.TextChanged += new System.EventHandler(this.txtOption_TextChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(-3, 0);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(46, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Options:";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(343, 312);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(262, 312);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 4;
            this.btnOk.Text = "OK";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // SurveyQuestionsEditor
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(446, 347);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.pnlOptions);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbType);
            this.Controls.Add(this.txtQuestion);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SurveyQuestionsEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Survey Question";
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtQuestion;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cmbType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.TextBox txtOption1;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblOption1;
        private System.Windows.Forms.Button btnOption5Remove;
        private System.Windows.Forms.Button btnOption4Remove;
        private System.Windows.Forms.Button btnOption4Add;
        private System.Windows.Forms.Button btnOption3Remove;
        private System.Windows.Forms.Button btnOption3Add;
        private System.Windows.Forms.Button btnOption2Remove;
        private System.Windows.Forms.Button btnOption2Add;
        private System.Windows.Forms.Button btnOption1Add;
        private System.Windows.Forms.Label lblOption5;
        private System.Windows.Forms.TextBox txtOption5;
        private System.Windows.Forms.Label lblOption4;
        private System.Windows.Forms.TextBox txtOption4;
        private System.Windows.Forms.Label lblOption3;
        private System.Windows.Forms.TextBox txtOption3;
        private System.Windows.Forms.Label lblOption2;
        private System.Windows.Forms.TextBox txtOption2;
        private System.Windows.Forms.Button btnOption1Remove;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
    }
}
