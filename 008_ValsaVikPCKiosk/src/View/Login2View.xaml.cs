/*
 * Copies each PasswordBox change into the Login2ViewModel data context by hand, because
 * PasswordBox.Password is not a dependency property and cannot be bound.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// Interaction logic for Login2View.xaml
    /// </summary>
    public partial class Login2View : UserControl
    {
        public Login2View()
        {
            InitializeComponent();
        }

        private void pwdPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ViewModel.Login2ViewModel)DataContext).Password = pwdPassword.Password;
        }
    }
}
