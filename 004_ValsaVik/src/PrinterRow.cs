/*
 * Shows one PrinterSettings entry as a row with a check box, two labels and a mode drop-down, and
 * writes the user's changes back into that same object. The constructor fills the controls while
 * the loading flag is set, so the change handlers skip saving during setup. After that, each
 * change to the check box or mode sets the matching field and calls ConfigManager.SaveToRegistry
 * at once. A mouse-up on the row or either label sets Selected, which recolours the row and raises
 * SelectionChanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ValsaVik.Classes;
using ValsaVik.SocialNetworking.Print;

namespace ValsaVik
{
    /// <summary>
    /// One printer in the printers list: its name and paper size, whether it is used and its
    /// print mode. A click selects the row for the window's edit, remove and test buttons; the
    /// check box and the mode are stored in the row's PrinterSettings and saved at once.
    /// </summary>
    public class PrinterRow : UserControl
    {
        private bool selected;
        private bool loading;

        private CheckBox chkEnabled;
        private Label lblPrinter;
        private Label lblPaperSize;
        private ComboBox cmbMode;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Raised when Selected changes, on the row whose state changed.
        /// </summary>
        public event EventHandler SelectionChanged;

        public PrinterRow(PrinterSettings printerSettings)
        {
            InitializeComponent();
            PrinterSettings = printerSettings;

            loading = true;
            chkEnabled.Checked = printerSettings.Enabled;
            lblPrinter.Text = printerSettings.Printer;
            lblPaperSize.Text = printerSettings.PaperSize;
            // Items must be added before SelectedItem is set, or the stored mode could not be
            // matched and no item would be selected.
            foreach (PrintModes mode in Enum.GetValues(typeof(PrintModes)))
                cmbMode.Items.Add(mode);
            cmbMode.SelectedItem = printerSettings.Mode;
            loading = false;
        }

        public PrinterSettings PrinterSettings { get; private set; }

        /// <summary>
        /// A selected row is drawn highlighted.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                // Setting the current value again returns here, so it neither recolours the row
                // nor raises SelectionChanged.
                if (selected == value)
                    return;
                selected = value;
                BackColor = selected ? SystemColors.GradientInactiveCaption : Color.Transparent;
                if (SelectionChanged != null)
                    SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Wired to the row and both labels, but not to the check box or the drop-down, so clicking
        /// those does not select the row.
        /// </summary>
        private void MouseUpHandler(object sender, MouseEventArgs e)
        {
            Selected = true;
        }

        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if (loading)
                return;
            PrinterSettings.Enabled = chkEnabled.Checked;
            ConfigManager.SaveToRegistry();
        }

        private void cmbMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedItem is null when no item is chosen, and casting null to PrintModes would
            // throw.
            if (loading || cmbMode.SelectedItem == null)
                return;
            PrinterSettings.Mode = (PrintModes)cmbMode.SelectedItem;
            ConfigManager.SaveToRegistry();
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
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.lblPrinter = new System.Windows.Forms.Label();
            this.lblPaperSize = new System.Windows.Forms.Label();
            this.cmbMode = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.Location = new System.Drawing.Point(6, 12);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(15, 14);
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // lblPrinter
            // 
            this.lblPrinter.AutoEllipsis = true;
            this.lblPrinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPrinter.Location = new System.Drawing.Point(27, 4);
            this.lblPrinter.Name = "lblPrinter";
            this.lblPrinter.Size = new System.Drawing.Size(270, 14);
            this.lblPrinter.TabIndex = 1;
            this.lblPrinter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // lblPaperSize
            // 
            this.lblPaperSize.AutoEllipsis = true;
            this.lblPaperSize.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblPaperSize.Location = new System.Drawing.Point(27, 19);
            this.lblPaperSize.Name = "lblPaperSize";
            this.lblPaperSize.Size = new System.Drawing.Size(270, 14);
            this.lblPaperSize.TabIndex = 2;
            this.lblPaperSize.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            // 
            // cmbMode
            // 
            this.cmbMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMode.Location = new System.Drawing.Point(305, 8);
            this.cmbMode.Name = "cmbMode";
            this.cmbMode.Size = new System.Drawing.Size(65, 21);
            this.cmbMode.TabIndex = 3;
            this.cmbMode.SelectedIndexChanged += new System.EventHandler(this.cmbMode_SelectedIndexChanged);
            // 
            // PrinterRow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.lblPrinter);
            this.Controls.Add(this.lblPaperSize);
            this.Controls.Add(this.cmbMode);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "PrinterRow";
            this.Size = new System.Drawing.Size(375, 38);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUpHandler);
            this.ResumeLayout(false);

        }
    }
}
