/*
 * A WinForms WebBrowser that raises Closing when a child window is being destroyed, which Windows
 * reports to the parent as WM_PARENTNOTIFY with WM_DESTROY in WParam; the event is skipped in
 * design mode.
 */
using System;
using System.Windows.Forms;

namespace ValsaVik.PCKiosk.View
{

    public class ExtendedWebBrowser : WebBrowser
    {
        private const int WM_PARENTNOTIFY = 0x0210;
        private const int WM_DESTROY = 0x02;
        public event ClosingEventHandler Closing;
        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_PARENTNOTIFY:
                    {
                        if (!DesignMode)
                        {
                            if (m.WParam.ToInt32() == WM_DESTROY)
                            {
                                Closing?.Invoke(this, EventArgs.Empty);
                            }
                        }
                        // WM_PARENTNOTIFY goes straight to the default window procedure, bypassing
                        // the WebBrowser's own WndProc; all other messages take the base path.
                        DefWndProc(ref m);
                        break;
                    }
                default: base.WndProc(ref m); break;
            }
        }
    }
}
