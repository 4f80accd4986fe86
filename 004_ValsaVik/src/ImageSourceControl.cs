using System;
using System.Drawing;
using System.Windows.Forms;

namespace ValsaVik
{
    /// <summary>
    /// Base of the rows in the image source list. A mouse click on a row selects it and clears
    /// the selection of the other rows in the same panel, so at most one row is Selected.
    /// </summary>
    public class ImageSourceControl : UserControl, IImageSourceControl
    {
        private bool selected;

        /// <summary>
        /// Raised when Selected changes, on the row whose state changed.
        /// </summary>
        public event EventHandler SelectionChanged;

        public IImageSourceSettings Settings { get; set; }

        /// <summary>
        /// A selected row is drawn highlighted.
        /// </summary>
        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value)
                    return;
                selected = value;
                BackColor = selected ? SystemColors.GradientInactiveCaption : Color.Transparent;
                if (SelectionChanged != null)
                    SelectionChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Redraws the row from Settings; each source type overrides this to show its own text.
        /// </summary>
        public virtual void RefreshControl()
        {
            Invalidate(true);
        }

        /// <summary>
        /// The rows wire the MouseUp of every child here, so a click anywhere on a row selects it.
        /// </summary>
        protected void MouseUpHandler(object sender, MouseEventArgs e)
        {
            if (Parent != null)
            {
                foreach (Control c in Parent.Controls)
                {
                    var row = c as ImageSourceControl;
                    if (row != null && row != this)
                        row.Selected = false;
                }
            }
            Selected = true;
        }
    }
}
