/*
 * Code-behind for a translucent window that builds its own EmailsViewModel as data context,
 * maximizes itself once loaded, focuses a text box each time its visibility changes, and scrolls
 * the named scroll viewer to its end on the wired button's click.
 */
using ValsaVik.PCKiosk.ViewModel;
using System.Windows;
using System.Windows.Media;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// Interaction logic for EmailsView.xaml
    /// </summary>
    public partial class EmailsView : Window
    {
        public EmailsView()
        {
            InitializeComponent();
            ViewModel = new EmailsViewModel();
           
            DataContext = ViewModel;
            // Alpha 100 of 255 makes the white background about 39% opaque.
            Background = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
        }

        public EmailsViewModel ViewModel { get; private set; }

        private void TextBox_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ((System.Windows.Controls.TextBox)sender).Focus();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            scrollViewer.ScrollToEnd();
        }

        private void window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }
    }
}
