/*
 * Shows the splash screen for three seconds: a timer started in the constructor stops itself on
 * its first tick and switches the shared main window view model to the Loading screen.
 */
using ValsaVik.Common.MVVM;
using System.Threading;
using ValsaVik.PCKiosk.Model;
using ValsaVik.Client;
using ValsaVik.Common.Logging;
using ValsaVik.Common.Helpers;
using System.Net.Sockets;

namespace ValsaVik.PCKiosk.ViewModel
{
    public class SplashViewModel: ViewModelBase
    {

        private System.Timers.Timer timer = null;
        public SplashViewModel()
        {
            timer = new System.Timers.Timer(3000);
            timer.Elapsed += timer_Elapsed;
            timer.Start();
        }

        void timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            timer.Stop();
            MainWindowViewModel.Instance.ScreenType = PCKiosk.ViewModel.ScreenType.Loading;
        }
    }
}
