using System;
using System.ComponentModel;

namespace ValsaVik.Common.MVVM
{
    /// <summary>
    /// Base of the view models: property change notification and disposal.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDisposable
    {
        private bool disposed;

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }

            disposed = true;
            InternalDispose(false);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases what the view model holds; overrides call the base.
        /// </summary>
        protected virtual void InternalDispose(bool unmanagedOnly)
        {
            if (!unmanagedOnly)
            {
                PropertyChanged = null;
            }
        }
    }
}
