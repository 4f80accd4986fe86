using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Surveys;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The main window as "Classic Mode" opens it: shown, and through its first start, which loads
    /// and starts the queues. Its queues invoke the window, so waits pump its messages.
    /// </summary>
    sealed class ClassicWindow : IDisposable
    {
        public MainInterface Window { get; }

        public ClassicWindow()
        {
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            ConfigManager.AppMode = AppModes.DeviceServer;
            // The first start keeps the sharing queue in "c:\cyrivik social" under the current directory:
            // the build output's, not the test project's (whose file globs can't take that name).
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Window = new MainInterface();
            Window.Show();
            Wait(() => Window.Enabled && SharingQueue.Instance.IsRunning && SurveyManager.Instance.IsRunning && DataCaptureManager.Instance.IsRunning);
        }

        public void Wait(Func<bool> done)
        {
            var watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(60), "The window's queues did not get there.");
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public void Dispose()
        {
            SharingQueue.Instance.Clear();
            SharingQueue.Instance.SyncObject = null;
            SharingQueue.Instance.StopAndWait();
            SurveyManager.Instance.StopAndWait();
            DataCaptureManager.Instance.StopAndWait();
            Window.Dispose();
        }
    }
}
