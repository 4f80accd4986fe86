using System.Linq;
using System.Windows;
using ValsaVik.Common.MVVM;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// Base of the sharing dialogs. The dialog window closes through its view model: OK closes it
    /// only when Validate passes, and Accepted tells the sharing screen which button was used.
    /// </summary>
    public abstract class DialogViewModel : ViewModelBase
    {
        private string error = string.Empty;
        private Command okCommand = null;
        private Command cancelCommand = null;

        public bool Accepted { get; private set; }

        /// <summary>
        /// Why the last OK was refused; empty when nothing is wrong.
        /// </summary>
        public string Error
        {
            get
            {
                return error;
            }
            protected set
            {
                error = value;
                OnPropertyChanged("Error");
            }
        }

        public Command OkCommand
        {
            get
            {
                if (okCommand == null)
                    okCommand = new Command((p) => OkCommandAction());
                return okCommand;
            }
        }

        public Command CancelCommand
        {
            get
            {
                if (cancelCommand == null)
                    cancelCommand = new Command((p) => Close(false));
                return cancelCommand;
            }
        }

        private void OkCommandAction()
        {
            if (Validate())
            {
                Error = string.Empty;
                Close(true);
            }
        }

        /// <summary>
        /// Checks the input and sets Error when it is refused.
        /// </summary>
        protected abstract bool Validate();

        /// <summary>
        /// Closes the window whose DataContext is this view model.
        /// </summary>
        protected void Close(bool accepted)
        {
            Accepted = accepted;
            var window = Application.Current?.Windows.OfType<Window>().FirstOrDefault(w => w.DataContext == this);
            if (window != null)
                window.Close();
        }
    }
}
