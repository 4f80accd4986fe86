/*
 * Maximized, translucent white Instagram login window, bound to a new InstagramLoginViewModel.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// InstagramLoginView.xaml etkileşim mantığı
    /// </summary>
    public partial class InstagramLoginView : Window
    {
        public InstagramLoginView()
        {
            InitializeComponent();

            this.ViewModel = new InstagramLoginViewModel();
            this.DataContext = this.ViewModel;
            // Alpha 100 of 255 lets the screen behind show through the white.
            this.Background = new SolidColorBrush(Color.FromArgb(100, 255, 255, 255));
        }

        public InstagramLoginViewModel ViewModel { get; set; }

        /// <summary>
        /// PasswordBox.Password is not a dependency property and cannot be bound, so each change is
        /// copied into the view model here.
        /// </summary>
        private void pwdPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((InstagramLoginViewModel)this.DataContext).Password = pwdPassword.Password;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Maximized;
        }
    }
}
