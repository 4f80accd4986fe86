using System.Windows.Forms;
using ValsaVik.Classes;

namespace ValsaVik
{
    /// <summary>
    /// The wizard page for a Virtual Booth source. ImageSourceSettings writes the page into one
    /// settings object, so every read during one wizard run gives the same ID; LoadSettings keeps
    /// the edited source's ID.
    /// </summary>
    public class VirtualBoothImageSourceEditor : UserControl
    {
        private VirtualBoothImageSourceSettings settings = new VirtualBoothImageSourceSettings();

        private Label label1;
        private Label label2;
        private TextBox txtVirtualBoothId;
        private System.ComponentModel.IContainer components = null;

        public VirtualBoothImageSourceEditor()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The Virtual Booth event whose images are taken.
        /// </summary>
        public string VirtualBoothId
        {
            get { return txtVirtualBoothId.Text.Trim(); }
            set { txtVirtualBoothId.Text = value ?? string.Empty; }
        }

        public VirtualBoothImageSourceSettings ImageSourceSettings
        {
            get
            {
                settings.VirtualBoothId = VirtualBoothId;
                return settings;
            }
        }

        /// <summary>
        /// A source needs a Virtual Booth event. Without one this says so and returns false, so
        /// the wizard stays open.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrEmpty(VirtualBoothId))
            {
                MessageBox.Show("Please enter the Virtual Booth event ID.", ApplicationAttributes.AssemblyProduct, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                txtVirtualBoothId.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the source on the page. The source itself is not changed; a copy with its ID and
        /// Enabled takes the page's values.
        /// </summary>
        public void LoadSettings(VirtualBoothImageSourceSettings source)
        {
            settings = new VirtualBoothImageSourceSettings(source.ID)
            {
                Enabled = source.Enabled
            };
            VirtualBoothId = source.VirtualBoothId;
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
            this.txtVirtualBoothId = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(125, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Virtual Booth event ID:";
            // 
            // txtVirtualBoothId
            // 
            this.txtVirtualBoothId.Location = new System.Drawing.Point(30, 40);
            this.txtVirtualBoothId.Name = "txtVirtualBoothId";
            this.txtVirtualBoothId.Size = new System.Drawing.Size(260, 20);
            this.txtVirtualBoothId.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.label2.Location = new System.Drawing.Point(27, 70);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(300, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Images taken in this Virtual Booth event are shared here.";
            // 
            // VirtualBoothImageSourceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtVirtualBoothId);
            this.Controls.Add(this.label2);
            this.Name = "VirtualBoothImageSourceEditor";
            this.Size = new System.Drawing.Size(532, 210);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
