/*
 * Twitter login window that uses a frozen screenshot of the primary screen as its background. It
 * hosts a WinForms web browser, which TwitterWebLoginViewModel receives and drives for the
 * sign-in.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// TwitterWebLoginView.xaml etkileşim mantığı
    /// </summary>
    public partial class TwitterWebLoginView : Window
    {
        ExtendedWebBrowser extendedWebBrowser = null;

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public TwitterWebLoginView()
        {
            InitializeComponent();
            // Captured in the constructor, before this window appears, so the image is the screen
            // content underneath it.
            using (Bitmap background = new Bitmap((int)SystemParameters.PrimaryScreenWidth, (int)SystemParameters.PrimaryScreenHeight, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (Graphics graphics = Graphics.FromImage(background))
                {
                    graphics.CopyFromScreen(0, 0, 0, 0, background.Size);
                    // The HBITMAP from GetHbitmap is a GDI object outside garbage collection, so
                    // it is deleted in finally once WPF has copied the pixels.
                    IntPtr hBitmap = background.GetHbitmap();
                    try
                    {
                        this.layout.Background = new ImageBrush(System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));
                    }
                    finally
                    {
                        DeleteObject(hBitmap);
                    }
                    this.layout.Background.Freeze();
                }
            }
            extendedWebBrowser = new ExtendedWebBrowser();
            winFormsHost.Child = extendedWebBrowser;
            // Script errors from loaded pages are suppressed instead of shown as dialogs.
            extendedWebBrowser.ScriptErrorsSuppressed = true;
            this.ViewModel = new TwitterWebLoginViewModel(extendedWebBrowser);
            this.DataContext = this.ViewModel;
        }

        public TwitterWebLoginViewModel ViewModel { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Maximized;
        }
    }
}
