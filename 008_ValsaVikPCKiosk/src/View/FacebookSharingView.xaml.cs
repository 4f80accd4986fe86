/*
 * Shows the Facebook sharing window over a frozen screenshot of the primary screen. It hosts a
 * WinForms web browser, which FacebookSharingViewModel drives with the given files. On closing,
 * the browser is sent to the logout URL with the view model's access token.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Media;
using Application = System.Windows.Application;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk.View
{
    public partial class FacebookSharingView : Window
    {
        ExtendedWebBrowser extendedWebBrowser = null;

        public FacebookSharingView(string[] file)
        {
            InitializeComponent();
            // The screen is captured in the constructor, before this window appears, so the
            // background shows what was on screen beneath it.
            using (Bitmap background = new Bitmap((int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics graphics = Graphics.FromImage(background))
                {
                    graphics.CopyFromScreen(0, 0, 0, 0, background.Size);
                    // GetHbitmap creates a GDI bitmap that garbage collection does not free, so
                    // DeleteObject runs in finally after WPF has copied it into a BitmapSource.
                    IntPtr hBitmap = background.GetHbitmap();
                    try
                    {
                        this.layout.Background = new ImageBrush(System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));
                    }
                    finally
                    {
                        DeleteObject(hBitmap);
                    }
                    // Freezing makes the brush read-only and usable from any thread.
                    this.layout.Background.Freeze();
                }
            }
            extendedWebBrowser = new ExtendedWebBrowser();
            winFormsHost.Child = extendedWebBrowser;
            extendedWebBrowser.ScriptErrorsSuppressed = true;
            // The view model receives the same browser instance that winFormsHost displays, so the
            // browser must be created first.
            this.ViewModel = new FacebookSharingViewModel(extendedWebBrowser, file);
            this.DataContext = this.ViewModel;
        }        

        public FacebookSharingViewModel ViewModel { get; set; }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // If OAuth is null or navigation throws, the exception is swallowed and the window
                // still closes.
                extendedWebBrowser.Navigate(new Uri(Properties.Settings.Default.FacebookLogoutUrl + "?next=http://www.facebook.com&access_token=" + ViewModel.OAuth.AccessToken));
            }
            catch (Exception)
            {               
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Maximized;
        }
    }
}
