/*
 * Checks that a guest who shares by e-mail ends up in the data-capture workbook. The constructor
 * sets a unique event name, turns capturing on, marks Utils as online through its private static
 * fields and sets TestModeOverrides.SkipSharing. The test opens a ClassicWindow, queues an e-mail
 * job and waits for DataCaptureManager's JobProcessed before reading the workbook with EPPlus.
 * Dispose undoes each change, unhooks the handler and deletes the workbook's folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using OfficeOpenXml;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using ValsaVik.SocialNetworking.SharingQueue;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// In Classic mode the window's start runs the data-capture queue: a guest who shares by e-mail
    /// is written, with name and opt-in, to the event's workbook in the default capture folder.
    /// </summary>
    [Collection("ConfigManager")]
    public class DataCaptureManagerTests : IDisposable
    {
        /// <summary>
        /// Private static field of Utils, set by reflection in the constructor and again in
        /// Dispose.
        /// </summary>
        static readonly FieldInfo LastCheck = typeof(Utils).GetField("lastCheck", BindingFlags.NonPublic | BindingFlags.Static);
        readonly string eventName = ConfigManager.EventName;
        /// <summary>
        /// Captured before the constructor turns capturing on, so Dispose can restore the earlier
        /// value.
        /// </summary>
        readonly bool capturing = ConfigManager.dataCaptureSettingsManager.dataCapturingEnabled;
        readonly string photo = Path.Combine(Path.GetTempPath(), "vv_capture_" + Guid.NewGuid().ToString("N") + ".jpg");
        readonly ManualResetEventSlim processed = new ManualResetEventSlim();

        public DataCaptureManagerTests()
        {
            ConfigManager.EventName = "vv capture test " + Guid.NewGuid().ToString("N");
            ConfigManager.dataCaptureSettingsManager.dataCapturingEnabled = true;
            // Online (as last checked), and the e-mail itself is built but not sent.
            typeof(Utils).GetField("isOnline", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, true);
            LastCheck.SetValue(null, DateTime.MaxValue);
            TestModeOverrides.SkipSharing = true;
            // Only the path has to exist; the file holds plain text, not an image.
            File.WriteAllText(photo, "photo");
        }

        public void Dispose()
        {
            DataCaptureManager.Instance.JobProcessed -= Processed;
            TestModeOverrides.SkipSharing = false;
            LastCheck.SetValue(null, DateTime.MinValue);
            // The folder is deleted only if it exists, since a failed run may never have created
            // the workbook.
            string folder = Path.GetDirectoryName(DataCaptureManager.LocalWorkbook);
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            File.Delete(photo);
            ConfigManager.EventName = eventName;
            ConfigManager.dataCaptureSettingsManager.dataCapturingEnabled = capturing;
        }

        /// <summary>
        /// Raised by the capture manager once a job is done; the test waits on this signal.
        /// </summary>
        void Processed(DataCaptureJob job)
        {
            processed.Set();
        }

        [Fact]
        public void GuestSharingByEmailIsWrittenToTheCaptureWorkbook()
        {
            using (var classic = new ClassicWindow())
            {
                // The handler is subscribed before the job is added, so the signal cannot be
                // missed.
                DataCaptureManager.Instance.JobProcessed += Processed;
                // The "True" argument is the opt-in value that later appears in column 15.
                SharingQueue.Instance.AddEmailJob(new[] { photo }, new List<EmailInfo> { new EmailInfo { Email = "guest@example.com", FullName = "Guest" } }, "", "True", false);
                // Waits through the window until the handler has set the signal.
                classic.Wait(() => processed.IsSet);
            }

            using (var package = new ExcelPackage(new FileInfo(DataCaptureManager.LocalWorkbook)))
            {
                var cells = package.Workbook.Worksheets["DataCapture"].Cells;
                // EPPlus cells are 1-based. Row 2 is the first row under row 1, and columns 2, 6,
                // 8 and 15 hold the capture type, name, address and opt-in.
                Assert.Equal(new object[] { "Email", "Guest", "guest@example.com", "True" },
                    new[] { cells[2, 2].Value, cells[2, 6].Value, cells[2, 8].Value, cells[2, 15].Value });
            }
        }
    }
}
