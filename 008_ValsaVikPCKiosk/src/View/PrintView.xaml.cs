/*
 * Code-behind for a window that builds its own PrintViewModel as data context, uses a translucent
 * white background, maximizes itself on Loaded, and jumps the named scroll viewer to its end when
 * the wired button is clicked.
 */
using ValsaVik.PCKiosk.ViewModel;
using System.Windows;
using System.Windows.Media;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// Interaction logic for PrintView.xaml
    /// </summary>
    public partial class PrintView : Window
    {
        public PrintView()
        {
            InitializeComponent();
            ViewModel = new PrintViewModel();
            DataContext = ViewModel;
            Background = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
        }

        public PrintViewModel ViewModel { get; set; }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            scrollViewer.ScrollToEnd();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }
    }
}
