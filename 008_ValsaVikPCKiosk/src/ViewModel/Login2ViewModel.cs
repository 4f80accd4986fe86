/*
 * Guards closing the kiosk. ExitCommand passes the typed Password to the device server's
 * CheckPassword and closes the app only when the check passes; otherwise it shows a closable error
 * and stays on this screen. CancelCommand returns to Home.
 */
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The Exit screen: closing the kiosk takes the event password it is logged in with;
    /// cancelling goes back Home.
    /// </summary>
    public class Login2ViewModel : ViewModelBase
    {
        private string password = string.Empty;
        private Command exitCommand = null;
        private Command cancelCommand = null;

        public string Password
        {
            get
            {
                return password;
            }
            set
            {
                password = value;
                // Raising the change keeps the bound password box and this field in step.
                OnPropertyChanged("Password");
            }
        }

        public Command ExitCommand
        {
            get
            {
                // Each command is created on first read and then reused, so every binding gets the
                // same instance.
                if (exitCommand == null)
                    exitCommand = new Command((p) => ExitCommandAction());
                return exitCommand;
            }
        }

        public Command CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                    cancelCommand = new Command((p) => MainWindowViewModel.Instance.ScreenType = ScreenType.Home);
                return cancelCommand;
            }
        }

        private void ExitCommandAction()
        {
            // The text is checked exactly as typed, with no trimming or empty check.
            if (ServiceProvider.DeviceServer.CheckPassword(Password))
                MainWindowViewModel.Instance.CloseApp();
            else
                MainWindowViewModel.Instance.DisplayClosableMessage("Wrong password.");
        }
    }
}
