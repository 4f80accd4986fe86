using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Uploads event files to the Event Cloud gallery, one at a time, retrying failures once a
    /// minute. UploadQueue mirrors the jobs not yet uploaded for the main window's list; the queue
    /// is kept, encrypted, in Data.bin of WorkingFolder so it survives a restart.
    /// </summary>
    public sealed class EventCloudUploadHelper : AbstractJobRunner<EventCloudFileUploadJob>
    {
        private static EventCloudUploadHelper instance;

        private EventCloudUploadHelper() : base("EventCloudUploadHelper", 1, Int32.MaxValue, TimeSpan.FromMinutes(1), 1000, 1000, true)
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static EventCloudUploadHelper Instance
        {
            get
            {
                if (instance == null)
                    instance = new EventCloudUploadHelper();

                return instance;
            }
        }

        public ObservableCollection<EventCloudFileUploadJob> UploadQueue { get; } = new ObservableCollection<EventCloudFileUploadJob>();

        public static string WorkingFolder => Path.Combine(@"c:\cyrivik social", "EventCloudUpload");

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
                Logger.Error(ex, "EventCloudUploadHelper: Loading settings has failed");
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
                Logger.Error(ex, "EventCloudUploadHelper: Saving settings has failed");
            }
        }

        protected override void JobAdded(EventCloudFileUploadJob job)
        {
            UploadQueue.Add(job);
            SaveSettings();
        }

        protected override void JobRemoved(EventCloudFileUploadJob job)
        {
            UploadQueue.Remove(job);
            SaveSettings();
        }

        protected override void Stoppped()
        {
            UploadQueue.Clear();
            SaveSettings();
        }

        protected override void JobProcessingError(Exception ex, EventCloudFileUploadJob job, out bool repeatJob)
        {
            repeatJob = true;
            job.Status = EventCloudFileStatus.Error;
            Logger.Error(ex, "EventCloudUploadHelper: Uploading '{0}' has failed", job.Path);
        }

        protected override void ProcessJob(EventCloudFileUploadJob job)
        {
            job.Status = EventCloudFileStatus.Uploading;
            if (ImageHelper.IsVideo(job.Path))
                job.Url = EventCloudHelper.AddVideo(job.EventID, job.EventDate, job.EventStart, job.Path);
            else
                job.Url = EventCloudHelper.AddPhoto(job.EventID, job.EventStart, job.FileName, job.Path);
        }
    }
}
