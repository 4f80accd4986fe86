/*
 * Tracks a job's failure flag, failure count, last processing time and a timestamp, and
 * round-trips them through XML. GetSettings builds a standalone JobStatus element. ApplySettings
 * reads the four values from a JobStatus child of the element it is given, so callers pass an
 * element that wraps the one GetSettings made.
 */
using System;
using System.Xml;
using ValsaVik.Common.Logging;

namespace ValsaVik.Common.Helpers
{
    public sealed class JobStatus
    {
        #region Constructor

        public JobStatus()
        {
            ProcessingFailed = false;
            ProcessingFailedCount = 0;
            LastProcessing = DateTime.MinValue;
            Timestamp = DateTime.Now;
        }

        #endregion Constructor

        public DateTime Timestamp
        {
            get;
            set;
        }

        public bool ProcessingFailed
        {
            get;
            set;
        }

        public int ProcessingFailedCount
        {
            get;
            set;
        }

        public DateTime LastProcessing
        {
            get;
            set;
        }

        public XmlElement GetSettings()
        {
            var xmlDocument = new XmlDocument();
            var xmlElement = xmlDocument.CreateElement("JobStatus");

            // Timestamp is written as local time and LastProcessing as UTC. ApplySettings reads
            // each back with the same mode, so the two must stay paired.
            xmlElement.AppendChild("Timestamp", XmlConvert.ToString(Timestamp, XmlDateTimeSerializationMode.Local));
            xmlElement.AppendChild("LastProcessing", XmlConvert.ToString(LastProcessing, XmlDateTimeSerializationMode.Utc));
            xmlElement.AppendChild("ProcessingFailed", ProcessingFailed.ToString());
            xmlElement.AppendChild("ProcessingFailedCount", ProcessingFailedCount.ToString());
            return xmlElement;
        }

        public void ApplySettings(XmlElement xmlElement)
        {
            // If the JobStatus child or any value element is missing, the indexer returns null and
            // the next access throws. Convert also throws on text that is not a boolean or an
            // integer.
            var settings = xmlElement["JobStatus"];
            ProcessingFailed = Convert.ToBoolean(settings["ProcessingFailed"].InnerText);
            ProcessingFailedCount = Convert.ToInt32(settings["ProcessingFailedCount"].InnerText);
            LastProcessing = XmlConvert.ToDateTime(settings["LastProcessing"].InnerText, XmlDateTimeSerializationMode.Utc);
            Timestamp = XmlConvert.ToDateTime(settings["Timestamp"].InnerText, XmlDateTimeSerializationMode.Local);
        }
    }
}
