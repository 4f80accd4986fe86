using System;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using ValsaVik.Common.Helpers;

namespace ValsaVik.Classes
{
    /// <summary>
    /// One file waiting for upload to the Event Cloud gallery of its event. Round-trips through
    /// XML; GetSettings and ApplySettings must use the same element names.
    /// </summary>
    public class EventCloudFileUploadJob : AbstractJob
    {
        public string Path { get; set; }
        public string EventID { get; set; }
        public DateTime EventDate { get; set; }
        public DateTime EventStart { get; set; }
        public EventCloudFileStatus Status { get; set; }

        /// <summary>
        /// The microsite URL the upload returned.
        /// </summary>
        public string Url { get; set; }

        public string FileName
        {
            get { return System.IO.Path.GetFileName(Path); }
        }

        /// <summary>
        /// The row that shows this job in the main window's upload list; not stored.
        /// </summary>
        public ListViewItem ListViewItem { get; set; }

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement job = doc.CreateElement("EventCloudFileUploadJob");
            job.AppendChild(job.OwnerDocument.ImportNode(base.GetSettings(), true));
            job.AppendChild("Path", Path);
            job.AppendChild("EventID", EventID);
            job.AppendChild("EventDate", EventDate.ToString("o", CultureInfo.InvariantCulture));
            job.AppendChild("EventStart", EventStart.ToString("o", CultureInfo.InvariantCulture));
            return job;
        }

        public override void ApplySettings(XmlElement xmlElement)
        {
            base.ApplySettings(xmlElement);
            Path = xmlElement["Path"].InnerText;
            EventID = xmlElement["EventID"].InnerText;
            EventDate = DateTime.Parse(xmlElement["EventDate"].InnerText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
            EventStart = DateTime.Parse(xmlElement["EventStart"].InnerText, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public override void Reset(bool isRunning)
        {
            Status = EventCloudFileStatus.Pending;
        }
    }
}
