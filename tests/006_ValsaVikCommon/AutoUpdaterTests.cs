using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ValsaVik.Common.AutoUpdater;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The update description read from its address: a running version past its expiration whose
    /// update is cancelled asks the program to stop; one that has not expired goes on.
    /// </summary>
    public class AutoUpdaterTests
    {
        [Theory]
        [InlineData(-1, true)]
        [InlineData(30, false)]
        public void CancellingTheUpdateStopsTheApplicationOnlyOnceTheVersionHasExpired(int expiresInDays, bool stops)
        {
            var current = Assembly.GetEntryAssembly().GetName().Version;
            using (var service = new SharingServicesTests.ServiceStandIn())
            {
                service.Answers["/updates.xml"] = string.Format(
                    "<Updates><Update><Version>{0}</Version><Expiration>{1:yyyy-MM-dd}</Expiration></Update><Update><Version>{2}</Version><URL>{3}setup.exe</URL><Description>New</Description></Update></Updates>",
                    current, DateTime.Today.AddDays(expiresInDays), new Version(current.Major + 1, 0), service.Url);
                var updater = new AutoUpdater("Test", service.Url + "updates.xml");
                bool stopped = false;
                updater.StopApplication += (s, e) => stopped = true;

                // Cancel in the update dialog once it shows.
                using (var timer = new Timer { Interval = 200 })
                {
                    timer.Tick += (s, e) => Application.OpenForms.OfType<DownloadForm>().FirstOrDefault()?.btnNo.PerformClick();
                    timer.Start();
                    updater.TryUpdate();
                }

                Assert.Equal(stops, stopped);
            }
        }
    }
}
