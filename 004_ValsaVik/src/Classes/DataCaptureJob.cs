using System;
using System.Collections.Generic;
using System.Xml;
using ValsaVik.Common.Helpers;
using ValsaVik.EventCloud;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Capture job that round-trips through XML; GetSettings and ApplySettings must use the same
    /// element names.
    /// </summary>
    class DataCaptureJob : AbstractJob
    {
        public AppModes Mode { get; set; }
        public string EventID { get; set; }
        public CaptureType Type { get; set; }        
        public List<string> Files { get; set; }
        public Dictionary<CaptureData, string> Data { get; set; }
        public Boolean ForceUserPrivacy { get; set; }
        public Boolean LocalDataCapture { get; set; }
        
        public Boolean NoCloudStorage { get; set; }

        public DataCaptureJob() : base()
        {
            Files = new List<string>();
            Data = new Dictionary<CaptureData,string>();
        }

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement job = doc.CreateElement("DataCaptureJob");
            // Base settings come from another document, so they are imported before appending.
            job.AppendChild(job.OwnerDocument.ImportNode(base.GetSettings(), true));
            job.AppendChild("Mode", Mode.ToString());
            job.AppendChild("Type", Type.ToString());            
            job.AppendChild("EventID", EventID);
            job.AppendChild("ForceUserPrivacy", ForceUserPrivacy.ToString());
            job.AppendChild("NoCloudStorage", NoCloudStorage.ToString());
            job.AppendChild("LocalDataCapture", LocalDataCapture.ToString());

            foreach (string file in Files)
                job.AppendChild("File", file);

            XmlElement datas = doc.CreateElement("Data");
            job.AppendChild(datas);
            foreach (KeyValuePair<CaptureData, string> data in Data)
                datas.AppendChild(data.Key.ToString(), data.Value);

            return job;
        }

        public override void ApplySettings(XmlElement xmlElement)
        {
            base.ApplySettings(xmlElement);
            // A missing element makes the indexer return null and this line throw; parsing ignores
            // case.
            Mode = (AppModes)Enum.Parse(typeof(AppModes), xmlElement["Mode"].InnerText, true);
            Type = (CaptureType)Enum.Parse(typeof(CaptureType), xmlElement["Type"].InnerText, true);
            EventID = xmlElement["EventID"].InnerText;
            ForceUserPrivacy = Convert.ToBoolean(xmlElement["ForceUserPrivacy"].InnerText);
            NoCloudStorage = Convert.ToBoolean(xmlElement["NoCloudStorage"].InnerText);
            LocalDataCapture = Convert.ToBoolean(xmlElement["LocalDataCapture"].InnerText);

            // Searches all descendants, so any File element inside the base settings would also be
            // picked up.
            foreach (XmlNode n in xmlElement.GetElementsByTagName("File"))
                Files.Add(n.InnerText);

            foreach (XmlNode n in xmlElement["Data"].ChildNodes)
            {
                CaptureData data = (CaptureData)Enum.Parse(typeof(CaptureData), n.Name, true);
                // Add throws on a repeated key, which a second ApplySettings call on the same job
                // would cause.
                Data.Add(data, n.InnerText);
            }
        }
    }
}
