/*
 * Keeps the PasswordBox and the LoginViewModel data context in step by hand, since
 * PasswordBox.Password cannot be bound: typing pushes the text to the model, a new data context
 * pushes its Password back into the box, and loading calls the model's AutoLogin.
 */
using System.Windows;
using System.Windows.Controls;

namespace ValsaVik.PCKiosk.View
{
    /// <summary>
    /// Interaction logic for LoginView.xaml
    /// </summary>
    public partial class LoginView : UserControl
    {
        public LoginView()
        {
            InitializeComponent();
        }

        private void pwdPassword_PasswordChanged(object sender, RoutedEventArgs e)
        {
            ((ViewModel.LoginViewModel)DataContext).Password = pwdPassword.Password;
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext != null)
            {
                pwdPassword.Password = ((ViewModel.LoginViewModel)DataContext).Password;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext != null)
            {
                ((ViewModel.LoginViewModel)DataContext).AutoLogin();
            }
        }
    }
}
