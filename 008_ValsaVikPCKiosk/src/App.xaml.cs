/*
 * Starts the kiosk as a single instance. TLS 1.2 is added to the enabled protocols, then a named
 * mutex decides whether this process continues. Only the process holding the mutex sets the main
 * window and runs OnStartupInternal. That method reads command-line switches into ServiceProvider
 * and saved settings, and hooks logging of UI-thread exceptions. OnExit releases the mutex only
 * when this process took it.
 */
using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Facebook;
using ValsaVik.Common;
using ValsaVik.Common.Helpers;
using Imaging = ValsaVik.Common.Imaging;
using ValsaVik.Common.Logging;
using ValsaVik.PCKiosk.Model;
using ValsaVik.PCKiosk.ViewModel;

namespace ValsaVik.PCKiosk
{
    /// <summary>
    /// App.xaml etkileşim mantığı
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Because the mutex is named, every process on the machine sees the same one; it is
        /// created unowned, and ownership is taken in OnStartup.
        /// </summary>
        Mutex mutex = new Mutex(false, "valsavik_kiosk_mutex");
        bool mutexOwned;

        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);

            try
            {
                // The |= keeps the protocols already enabled and adds TLS 1.2; if this fails, the
                // error is logged and startup continues.
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Forcing TLS 1.2 has failed");
            }

            using (var singleInstancePipe = new NamedPipeClientStream(".", "valsavik_kiosk_pipe", PipeDirection.In))
            {
                try
                {
                    // if it is connected, then an instance is already running                    
                    singleInstancePipe.Connect(1000);
                }
                catch
                {
                    // valid if no other process connected to the pipe
                }
            }

            // Waits at most one second. A false result means another process holds the mutex, so
            // this one shuts down without setting StartupUri and opens no window.
            if (mutex.WaitOne(1000, false))
            {
                mutexOwned = true;
                //execute the rest of the method
                StartupUri = new Uri("View/MainWindow.xaml", UriKind.Relative);

                OnStartupInternal(e);
            }
            else
            {
                //shutdown because another instance of the app is running
                Shutdown();
            }
        }

        protected override void OnExit(ExitEventArgs e)
        {
            base.OnExit(e);
            if (mutex != null)
            {
                // ReleaseMutex throws when the calling thread does not own the mutex, so it is
                // released only after a successful WaitOne.
                if (mutexOwned)
                {
                    mutex.ReleaseMutex();
                    mutexOwned = false;
                }
                mutex.Close();
                // Nulling the field makes a repeated OnExit skip the whole block.
                mutex = null;
            }
        }
        

        private void OnStartupInternal(StartupEventArgs e)
        {
            ServiceProvider.DeviceServer.ClearTemp();
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            WebBrowserHelper.FixBrowserVersion();
            FacebookClient.DefaultVersion = "v2.7";
            Imaging.ThumbnailLoader.ThumbHeight = 300;
            Imaging.ThumbnailLoader.ThumbWidth = 300;

            // GetValue lower-cases each token before it is matched, and options that take a value
            // consume the next token. For example, with "-view -debug" the token after -view is
            // not grid, so i steps back and the loop reads -debug as an option of its own.
            for (int i = 0; i < e.Args.Length; i++)
            {
                string arg = GetValue(e.Args, i);
                if (arg == "-view")
                {
                    i++;
                    arg = GetValue(e.Args, i);

                    if (arg == "grid")
                        ServiceProvider.GridMode = true;
                    else
                        i--;
                }
                else if (arg == "-debug")
                {
                    ServiceProvider.DebugMode = true;
                }
                else if (arg == "-max_selection")
                {
                    i++;
                    arg = GetValue(e.Args, i);
                    // Only 1 to 4 are accepted; any other token leaves MaxSelectionCount unchanged
                    // and is re-read as an option.
                    if (arg == "1")
                        ServiceProvider.MaxSelectionCount = 1;
                    else if (arg == "2")
                        ServiceProvider.MaxSelectionCount = 2;
                    else if (arg == "3")
                        ServiceProvider.MaxSelectionCount = 3;
                    else if (arg == "4")
                        ServiceProvider.MaxSelectionCount = 4;
                    else
                        i--;
                }
            }

            // Matched case-insensitively anywhere in the arguments; if both on and off are given,
            // on wins because it is checked first. The value is saved, so it persists to later
            // runs.
            if (e.Args.Any(p => p.ToLower().Equals("-installprereleases:on")))
            {
                ValsaVik.PCKiosk.Properties.Settings.Default.InstallPreReleases = true;
                ValsaVik.PCKiosk.Properties.Settings.Default.Save();
            }
            else if (e.Args.Any(p => p.ToLower().Equals("-installprereleases:off")))
            {
                ValsaVik.PCKiosk.Properties.Settings.Default.InstallPreReleases = false;
                ValsaVik.PCKiosk.Properties.Settings.Default.Save();
            }

            var fileLog = new FileLog(Path.Combine(Environment.CurrentDirectory, "Logs"));

            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
        }

        /// <summary>
        /// Returns the argument lower-cased, or an empty string past the end, so a value-taking
        /// option given last matches no value.
        /// </summary>
        string GetValue(string[] args, int index)
        {
            if (index < args.Length)
                return args[index].ToLower();
            return string.Empty;
        }

        /// <summary>
        /// Only logs the exception; Handled stays false, so it still takes its default course
        /// afterwards.
        /// </summary>
        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            Logger.Error(e.Exception, "general error ");
        }

    }

}
