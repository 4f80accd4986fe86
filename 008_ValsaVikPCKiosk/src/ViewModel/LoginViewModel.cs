using System;
using ValsaVik.Common.Logging;
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// Logs the kiosk in to the device server's event. The password that worked is kept
    /// encrypted in the registry, so the next start logs in on its own (AutoLogin).
    /// </summary>
    public class LoginViewModel : ViewModelBase
    {
        private const string PasswordRegistryName = "Password";
        private string password;
        private Command loginCommand = null;

        public LoginViewModel()
        {
            password = RegistryHelper.GetFromRegistry(PasswordRegistryName, string.Empty, true);
        }

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }

        public string EventName
        {
            get
            {
                return ServiceProvider.DeviceServer.EventName;
            }
        }

        public Command LoginCommand
        {
            get
            {
                if (loginCommand == null)
                    loginCommand = new Command((p) => Login(true), (p) => !string.IsNullOrEmpty(Password));
                return loginCommand;
            }
        }

        /// <summary>
        /// Tries the stored password once; a failure only leaves the login screen up.
        /// </summary>
        public void AutoLogin()
        {
            if (!string.IsNullOrEmpty(Password))
                Login(false);
        }

        /// <summary>
        /// DeviceServerProxy.Login does nothing while disconnected, so LoggedIn decides success.
        /// </summary>
        private void Login(bool showError)
        {
            try
            {
                ServiceProvider.DeviceServer.Login(Password);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Login has failed.");
            }

            if (ServiceProvider.DeviceServer.LoggedIn)
            {
                RegistryHelper.SaveToRegistry(string.Empty, PasswordRegistryName, Password, true);
                MainWindowViewModel.Instance.ScreenType = ScreenType.Home;
            }
            else if (showError)
            {
                MainWindowViewModel.Instance.DisplayClosableMessage("Login has failed. Please check the password.");
            }
        }
    }
}
