/*
 * Code-behind for a maximized, translucent window that creates its own TwitterLoginViewModel as
 * data context and copies each PasswordBox change into the model's Password by hand, because
 * PasswordBox.Password cannot be bound; nothing here writes the model's value back into the box.
 */
using System.Windows;
using System.Windows.Media;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// Interaction logic for TwitterLoginView.xaml
    /// </summary>
    public partial class TwitterLoginView : Window
    {
        public TwitterLoginView()
        {
            InitializeComponent();
            ViewModel = new ViewModel.TwitterLoginViewModel();

            DataContext = ViewModel;

            Background = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
        }

        public ViewModel.TwitterLoginViewModel ViewModel { get; set; }

        private void pwdPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ViewModel.TwitterLoginViewModel)DataContext).Password = pwdPassword.Password;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            WindowState = WindowState.Maximized;
        }
    }
}
