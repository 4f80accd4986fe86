/*
 * Maximized, translucent white survey window, bound to a new SurveyScreenViewModel. A button
 * handler scrolls its content back to the top.
 */
using System.Windows;
using System.Windows.Media;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// SurveyScreenView.xaml etkileşim mantığı
    /// </summary>
    public partial class SurveyScreenView : Window
    {
        public SurveyScreenView()
        {
            InitializeComponent();

            this.ViewModel = new SurveyScreenViewModel();
            this.DataContext = this.ViewModel;
            this.Background = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255)); ;
        }

        public SurveyScreenViewModel ViewModel { get; set; }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Maximized;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Returns the scrolled content to its start, for example after the button moves to a
            // new page of questions.
            this.scrollViewer.ScrollToTop();
        }
    }
}
