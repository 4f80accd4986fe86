using System;
using System.Threading;
using ValsaVik.Common.MVVM;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// Shown once the device server answers, until its event is started. Then the flow moves on
    /// to Login, or straight to Home when the kiosk is still logged in.
    /// </summary>
    public class WaitingOnServiceViewModel : ViewModelBase
    {
        private bool disposed = false;

        public WaitingOnServiceViewModel()
        {
            ServiceProvider.DeviceServer.Started += DeviceServer_Started;
            ServiceProvider.DeviceServer.Resumed += DeviceServer_Started;

            // The event may already be running. The check runs on another thread because this
            // view model is built inside the ScreenType setter, which a nested switch from here
            // would overwrite; the other thread waits for that setter's lock instead.
            ThreadPool.QueueUserWorkItem(p =>
            {
                if (ServiceProvider.DeviceServer.IsStarted)
                    MoveOn();
            });
        }

        public string EventName
        {
            get
            {
                return ServiceProvider.DeviceServer.EventName;
            }
        }

        private void DeviceServer_Started(object sender, EventArgs e)
        {
            MoveOn();
        }

        private void MoveOn()
        {
            if (disposed)
                return;

            MainWindowViewModel.Instance.ScreenType = ServiceProvider.DeviceServer.LoggedIn ? ScreenType.Home : ScreenType.Login;
        }

        protected override void InternalDispose(bool unmanagedOnly)
        {
            base.InternalDispose(unmanagedOnly);

            if (!unmanagedOnly)
            {
                disposed = true;
                ServiceProvider.DeviceServer.Started -= DeviceServer_Started;
                ServiceProvider.DeviceServer.Resumed -= DeviceServer_Started;
            }
        }
    }
}
