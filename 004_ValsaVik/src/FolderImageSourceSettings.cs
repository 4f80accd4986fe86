/*
 * Holds the settings of an image source that reads pictures from a folder, and turns them into,
 * and back from, an XML element named FolderImageSource. GetSettings writes each property as text
 * under a child element, and ApplySettings reads the same child names back. The two methods must
 * keep matching names, or a saved value will not load again.
 */
using System;
using ValsaVik.Classes;
using System.Xml;
using ValsaVik.Common.Helpers;
using ValsaVik.EventCloud;

namespace ValsaVik
{
    public class FolderImageSourceSettings : IImageSourceSettings
    {
        public string ID { get; private set; }
        public bool Enabled { get; set; }
        public int ProcessingDelay { get; set; }
        public ImageRotation ImageRotation { get; set; }
        public bool Create2x6 { get; set; }
        public string Path { get; set; }
        public string Filter { get; set; }
        public bool WatchSubfolders { get; set; }
        /// <summary>
        /// Fixed to true and has no setter, so GetSettings writes it but ApplySettings has nothing
        /// to read it back into.
        /// </summary>
        public bool ConvertGifToMp4 { get { return true; } }
        public bool UploadInitImages { get; set; }
        public bool ApplyOverlay { get; set; }

        /// <summary>
        /// A new instance gets a fresh GUID string as its ID; ApplySettings later replaces it with
        /// the stored ID, so the source keeps its identity across save and load.
        /// </summary>
        public FolderImageSourceSettings()
            : this(Guid.NewGuid().ToString())
        {
        }

        /// <summary>
        /// Enabled and ApplyOverlay start as true; every other setting keeps its type default until
        /// ApplySettings runs.
        /// </summary>
        public FolderImageSourceSettings(string id)
        {
            ID = id;
            Enabled = true;
            ApplyOverlay = true;
        }

        public XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            var root = doc.CreateElement("FolderImageSource");
            root.AppendChild("ID", ID);
            root.AppendChild("Enabled", Enabled.ToString());
            root.AppendChild("FolderPath", this.Path);
            root.AppendChild("ProcessingDelay", ProcessingDelay.ToString());
            root.AppendChild("Create2x6", this.Create2x6.ToString());
            // Written as the enum member name, which Enum.Parse in ApplySettings turns back into
            // the same value.
            root.AppendChild("ImageRotation", this.ImageRotation.ToString());
            root.AppendChild("Filter", Filter);

            root.AppendChild("WatchSubfolders", this.WatchSubfolders.ToString());
            root.AppendChild("ConvertGifToMp4", this.ConvertGifToMp4.ToString());
            root.AppendChild("UploadInitImages", this.UploadInitImages.ToString());
            root.AppendChild("ApplyOverlay", this.ApplyOverlay.ToString());
            
            return root;
        }

        public void ApplySettings(XmlDocument xmlDocument)
        {
            var element = xmlDocument["FolderImageSource"];
            // These first six children are indexed directly, so a missing one throws instead of
            // taking a default. Convert.ToBoolean accepts the True or False text that
            // bool.ToString writes.
            ID = element["ID"].InnerText;
            Enabled = Convert.ToBoolean(element["Enabled"].InnerText);
            Path = element["FolderPath"].InnerText;
            ProcessingDelay = Convert.ToInt32(element["ProcessingDelay"].InnerText);
            this.Create2x6 = Convert.ToBoolean(element["Create2x6"].InnerText);
            this.ImageRotation = (ImageRotation)Enum.Parse(typeof(ImageRotation), element["ImageRotation"].InnerText);

            // The later children go through the GetValue and GetBoolValue helpers instead of
            // direct indexing; the boolean fallbacks passed here match the values a new instance
            // starts with.
            this.Filter = element.GetValue("Filter");
            this.WatchSubfolders = element.GetBoolValue("WatchSubfolders", false);
            this.UploadInitImages = element.GetBoolValue("UploadInitImages", false);
            this.ApplyOverlay = element.GetBoolValue("ApplyOverlay", true);
        }

        /// <summary>
        /// The folder source takes nothing from a hashtag printing addon, so every property keeps
        /// its current value.
        /// </summary>
        public void ApplySettings(HashtagPrintingAddon hashtagPrintingAddon, int id)
        {
        }
    }
}
