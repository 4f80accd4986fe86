using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using OfficeOpenXml;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// A guest's captured details, kept locally and not in the cloud, are written to the event's
    /// workbook in the folder chosen for local data capture.
    /// </summary>
    [Collection("ConfigManager")]
    public class DataCaptureManagerTests : IDisposable
    {
        readonly string localPath = ConfigManager.LocalDataCapturePath;
        readonly string folder = Path.Combine(Path.GetTempPath(), "vv_capture_" + Guid.NewGuid().ToString("N"));
        readonly ManualResetEventSlim processed = new ManualResetEventSlim();

        public void Dispose()
        {
            DataCaptureManager.Instance.JobProcessed -= Processed;
            DataCaptureManager.Instance.StopAndWait();
            File.Delete(Path.Combine(DataCaptureManager.WorkingFolder, "Data.bin"));
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            ConfigManager.LocalDataCapturePath = localPath;
        }

        void Processed(DataCaptureJob job)
        {
            processed.Set();
        }

        [Fact]
        public void LocallyCapturedDetailsAreWrittenToTheWorkbook()
        {
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            ConfigManager.LocalDataCapturePath = folder;
            DataCaptureManager.Instance.JobProcessed += Processed;
            DataCaptureManager.Instance.Start();

            var data = new Dictionary<CaptureData, string> { { CaptureData.Email, "guest@example.com" }, { CaptureData.FullName, "Guest" } };
            DataCaptureManager.Instance.AddJob(CaptureType.Email, new List<string> { "photo.jpg" }, data, "42", AppModes.EventCloudServer, false, true, true);
            Assert.True(processed.Wait(30000));

            var workbook = Assert.Single(Directory.GetFiles(folder, "*.xlsx", SearchOption.AllDirectories));
            using (var package = new ExcelPackage(new FileInfo(workbook)))
            {
                var cells = package.Workbook.Worksheets["DataCapture"].Cells;
                Assert.Equal(new object[] { "Email", "photo.jpg", "Guest", "guest@example.com" },
                    new[] { cells[2, 2].Value, cells[2, 3].Value, cells[2, 6].Value, cells[2, 8].Value });
            }
        }
    }
}
