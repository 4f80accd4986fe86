/*
 * Runs an execute delegate as a WPF ICommand, guarded by an optional predicate; with no guard the
 * command can always run, and WPF's CommandManager decides when its enabled state is checked
 * again.
 */
using System;
using System.Windows.Input;

namespace ValsaVik.Common.MVVM
{
    /// <summary>
    /// An <see cref="ICommand"/> that runs a delegate, optionally guarded by another.
    /// </summary>
    public class Command : ICommand
    {
        private readonly Action<object> execute;
        private readonly Func<object, bool> canExecute;

        public Command(Action<object> execute)
            : this(execute, null)
        {
        }

        public Command(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute ?? throw new ArgumentNullException(nameof(execute));
            this.canExecute = canExecute;
        }

        /// <summary>
        /// Handlers are passed straight to CommandManager.RequerySuggested, so this class never
        /// raises the event itself; WPF re-checks CanExecute when the command manager suggests it.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute == null || canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
