using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using OfficeOpenXml;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Queues the captured user data of every share and print. Jobs of an Event Cloud server go to
    /// the cloud (unless NoCloudStorage); jobs of a device server, and any job with
    /// LocalDataCapture, are written to the event's data capture workbook. The queue is kept,
    /// encrypted, in Data.bin of WorkingFolder so pending jobs survive a restart.
    /// </summary>
    sealed class DataCaptureManager : AbstractJobRunner<DataCaptureJob>
    {
        private static DataCaptureManager instance;

        private DataCaptureManager() : base("DataCaptureManager", 1, Int32.MaxValue, TimeSpan.FromMinutes(1), 1000, 1000, true)
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static DataCaptureManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new DataCaptureManager();

                return instance;
            }
        }

        public static string WorkingFolder => Path.Combine(@"c:\cyrivik social", "DataCapture");

        /// <summary>
        /// The workbook that local captures of the current event are appended to, in the folder
        /// chosen for local data capture.
        /// </summary>
        public static string LocalWorkbook => Path.Combine(ConfigManager.LocalDataCapturePath, ImageHelper.SafeEventName, "DataCapture" + ConfigManager.EventStart.ToString("_yyyy_MM_dd_HH_mm_ss") + ".xlsx");

        public void AddJob(CaptureType type, List<string> files, Dictionary<CaptureData, string> data, string eventId, AppModes mode,
            bool forceUserPrivacy = false, bool noCloudStorage = false, bool localDataCapture = false)
        {
            AddJob(new DataCaptureJob
            {
                Type = type,
                Files = new List<string>(files ?? new List<string>()),
                Data = new Dictionary<CaptureData, string>(data),
                EventID = eventId,
                Mode = mode,
                ForceUserPrivacy = forceUserPrivacy,
                NoCloudStorage = noCloudStorage,
                LocalDataCapture = localDataCapture
            });
        }

        /// <summary>
        /// A missing Data.bin leaves the queue empty. Failures are logged and not thrown.
        /// </summary>
        public void LoadSettings()
        {
            try
            {
                string data = Path.Combine(WorkingFolder, "Data.bin");
                if (File.Exists(data))
                {
                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(Crypto.DecryptStringAES(File.ReadAllText(data)));
                    ApplySettings(doc.OuterXml);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DataCaptureManager: Loading settings has failed");
            }
        }

        private void SaveSettings()
        {
            try
            {
                if (!xmlLoading)
                {
                    lock (syncRoot)
                    {
                        if (!Directory.Exists(WorkingFolder))
                            Directory.CreateDirectory(WorkingFolder);

                        File.WriteAllText(Path.Combine(WorkingFolder, "Data.bin"), Crypto.EncryptStringAES(GetSettings().OuterXml));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "DataCaptureManager: Saving settings has failed");
            }
        }

        protected override void JobAdded(DataCaptureJob job)
        {
            SaveSettings();
        }

        protected override void JobRemoved(DataCaptureJob job)
        {
            SaveSettings();
        }

        /// <summary>
        /// Every failure is retried once a minute.
        /// </summary>
        protected override void JobProcessingError(Exception ex, DataCaptureJob job, out bool repeatJob)
        {
            repeatJob = true;
            Logger.Error(ex, "DataCaptureManager: Processing {0} data capture has failed", job.Type);
        }

        protected override void ProcessJob(DataCaptureJob job)
        {
            if (job.Mode == AppModes.EventCloudServer && !job.NoCloudStorage)
            {
                EventCloudHelper.SendDataCapture(job.EventID, job.Type, job.ForceUserPrivacy, job.Data, job.Files.Select(Path.GetFileName).ToArray());
            }

            if (job.Mode == AppModes.DeviceServer || job.LocalDataCapture)
            {
                AddToWorkbook(job, LocalWorkbook);
            }
        }

        /// <summary>
        /// Appends one row per job: time, type, files, then one column per CaptureData value.
        /// </summary>
        private static void AddToWorkbook(DataCaptureJob job, string path)
        {
            FileInfo fileInfo = new FileInfo(path);
            if (!fileInfo.Directory.Exists) fileInfo.Directory.Create();

            string[] dataNames = Enum.GetNames(typeof(CaptureData));

            using (ExcelPackage excelPackage = new ExcelPackage(fileInfo))
            {
                ExcelWorksheet worksheet = excelPackage.Workbook.Worksheets["DataCapture"];
                if (worksheet == null)
                {
                    worksheet = excelPackage.Workbook.Worksheets.Add("DataCapture");
                    worksheet.Cells[1, 1].Value = "Time";
                    worksheet.Cells[1, 2].Value = "Type";
                    worksheet.Cells[1, 3].Value = "Files";
                    for (int i = 0; i < dataNames.Length; i++)
                        worksheet.Cells[1, i + 4].Value = dataNames[i];
                    worksheet.Row(1).Style.Font.Bold = true;
                }

                int row = (worksheet.Dimension?.End.Row ?? 1) + 1;
                worksheet.Cells[row, 1].Value = job.JobStatus.Timestamp.ToString("yyyy-MM-dd HH:mm:ss");
                worksheet.Cells[row, 2].Value = job.Type.ToString();
                worksheet.Cells[row, 3].Value = string.Join(", ", job.Files.Select(Path.GetFileName));
                foreach (var data in job.Data)
                    worksheet.Cells[row, Array.IndexOf(dataNames, data.Key.ToString()) + 4].Value = data.Value;

                excelPackage.Save();
            }
        }
    }
}
