using System;
using System.Xml;
using ValsaVik.Common.Helpers;
using ValsaVik.EventCloud;

namespace ValsaVik
{
    /// <summary>
    /// Settings for a Virtual Booth source: the Virtual Booth event whose images are taken. The
    /// parameterless constructor creates a new GUID; the string overload keeps a known ID.
    /// </summary>
    public class VirtualBoothImageSourceSettings : IImageSourceSettings
    {
        public string ID { get; private set; }
        public bool Enabled { get; set; }
        public string VirtualBoothId { get; set; }

        public VirtualBoothImageSourceSettings()
            : this(Guid.NewGuid().ToString())
        {
        }

        public VirtualBoothImageSourceSettings(string id)
        {
            ID = id;
            Enabled = true;
            VirtualBoothId = string.Empty;
        }

        public XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            var root = doc.CreateElement("VirtualBoothImageSource");
            root.AppendChild("ID", ID);
            root.AppendChild("Enabled", Enabled.ToString());
            root.AppendChild("VirtualBoothId", VirtualBoothId);
            return root;
        }

        /// <summary>
        /// ID must be present, or loading throws; Enabled and VirtualBoothId fall back to true
        /// and an empty string.
        /// </summary>
        public void ApplySettings(XmlDocument xmlDocument)
        {
            var element = xmlDocument["VirtualBoothImageSource"];
            ID = element["ID"].InnerText;
            Enabled = element.GetBoolValue("Enabled", true);
            VirtualBoothId = element.GetValue("VirtualBoothId");
        }

        /// <summary>
        /// Virtual Booth sources take nothing from the hashtag add-on.
        /// </summary>
        public void ApplySettings(HashtagPrintingAddon hashtagPrintingAddon, int eventId)
        {
        }
    }
}
