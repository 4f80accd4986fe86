/*
 * Polls for the device server once a second while the loading screen is shown; when the server is
 * found, it connects and starts the download. Each tick stops the timer first and restarts it only
 * if the search fails or connecting throws, so a successful connection leaves the timer stopped.
 * Disposal unhooks the tick handler and hides the progress indicator.
 */
using System;
using ValsaVik.Common.MVVM;
using System.Threading;
using ValsaVik.PCKiosk.Model;
using ValsaVik.Client;
using ValsaVik.Common.Logging;
using ValsaVik.Common.Helpers;
using System.Net.Sockets;
using System.Windows;

namespace ValsaVik.PCKiosk.ViewModel
{
    public class LoadingViewModel : ViewModelBase
    {
        private System.Timers.Timer timer = null;
        public Visibility ProgressVisibility { get; private set; } = Visibility.Visible;
        public LoadingViewModel()
        {

            timer = new System.Timers.Timer(1000);
            timer.Elapsed += timer_Elapsed;
            timer.Start();


        }

        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Stopping first keeps the next tick from running alongside a slow search, since
            // System.Timers.Timer raises Elapsed on pool threads.
            timer.Stop();
            ServiceProvider.DeviceServer.SearchServer(true);
            if (ServiceProvider.DeviceServer.ServerSearchState == Client.DeviceServerProxy.ServerSearchStates.Found)
            {
                try
                {
                    ServiceProvider.DeviceServer.ConnectToServer();
                    ServiceProvider.DeviceServer.StartDownload();
                }
                catch (System.Exception ex)
                {
                    Logger.Error(ex, "Connecting to the server has failed.");
                    timer.Start();
                }
            }
            else
                timer.Start();

        }

        protected override void InternalDispose(bool unmanagedOnly)
        {
            base.InternalDispose(unmanagedOnly);

            if (!unmanagedOnly)
            {
                timer.Elapsed -= timer_Elapsed;
                timer.Enabled = false;
                this.ProgressVisibility = Visibility.Collapsed;
                OnPropertyChanged("ProgressVisibility");

            }
        }

    }
}
