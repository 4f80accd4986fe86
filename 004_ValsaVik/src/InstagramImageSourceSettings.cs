/*
 * Holds the settings of an Instagram hashtag image source and fills them from one of three places:
 * constructor defaults, an XML element named InstagramImageSource, or a HashtagPrintingAddon plus
 * layout text kept in the registry for each event. The client ID and secret are never written to
 * the XML. When loading from XML they are read again from the registry-backed defaults, and the
 * addon path sets them to empty strings. The layout is stored as a nested serialized element. Any
 * failure to read it is logged and replaced by a default InstagramLayoutSettings, so loading still
 * completes.
 */
using PictureAlbum.Model;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using ValsaVik.EventCloud;
using System;
using System.Xml;

namespace ValsaVik
{
    public class InstagramImageSourceSettings : IImageSourceSettings
    {
        /// <summary>
        /// Registry value names under which the default credentials are kept; the getters below
        /// pass them to RegistryHelper together with a second string and true.
        /// </summary>
        private const string DefaultClientIDKey = "InstagramDefaultClientID";
        private const string DefaultSecretKey = "InstagramDefaultSecret";

        public string ID
        {
            get;
            private set;
        }

        public bool Enabled
        {
            get;
            set;
        }

        public string Hashtag { get; set; }

        public string ClientID
        {
            get;
            private set;
        }

        public string Secret
        {
            get;
            private set;
        }

        /// <summary>
        /// Each read goes to the registry again, so a value saved through the setter is picked up
        /// by the next instance constructed or loaded from XML.
        /// </summary>
        internal static string DefaultClientID
        {
            get { return RegistryHelper.GetFromRegistry(DefaultClientIDKey, "INSTAGRAM_CLIENT_ID", true); }
            set { RegistryHelper.SaveToRegistry(DefaultClientIDKey, value, true); }
        }

        internal static string DefaultSecret
        {
            get { return RegistryHelper.GetFromRegistry(DefaultSecretKey, "INSTAGRAM_CLIENT_SECRET", true); }
            set { RegistryHelper.SaveToRegistry(DefaultSecretKey, value, true); }
        }

        public int InitialCount { get; set; }

        public bool AutoPrint { get; set; }

        public InstagramLayoutSettings Layout { get; set; }

        public InstagramImageSourceSettings()
        {
            this.Layout = new InstagramLayoutSettings();
            this.ID = Guid.NewGuid().ToString();
            this.Enabled = true;
            // Credentials are taken from the registry defaults at construction time.
            this.ClientID = InstagramImageSourceSettings.DefaultClientID;
            this.Secret = InstagramImageSourceSettings.DefaultSecret;
        }

        public System.Xml.XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            var root = doc.CreateElement("InstagramImageSource");
            root.AppendChild("ID", this.ID);
            root.AppendChild("Enabled", this.Enabled.ToString());
            root.AppendChild("Hashtag", this.Hashtag);
            root.AppendChild("InitialCount", this.InitialCount.ToString());
            root.AppendChild("AutoPrint", this.AutoPrint.ToString());

            // The layout is serialized to a string and parsed into a separate document. ImportNode
            // then copies that element into doc, because an XmlDocument only appends nodes it
            // owns.
            string inputxmlJson = RegistryHelper.XmlSerializeToString(Layout);
            var _doc = new XmlDocument()
            {
            };
            _doc.LoadXml(inputxmlJson);
            var xmlJson = doc.ImportNode(_doc.DocumentElement, true);
            root.AppendChild(xmlJson);

            return root;
        }

        public void ApplySettings(XmlDocument xmlDocument)
        {
            var element = xmlDocument["InstagramImageSource"];
            this.ID = element["ID"].InnerText;
            this.Enabled = Convert.ToBoolean(element["Enabled"].InnerText);
            this.Hashtag = element["Hashtag"].InnerText;
            this.InitialCount = Convert.ToInt32(element["InitialCount"].InnerText);
            this.AutoPrint = Convert.ToBoolean(element["AutoPrint"].InnerText);
            // Credentials are not part of the XML, so they are taken from the current registry
            // defaults instead.
            this.ClientID = InstagramImageSourceSettings.DefaultClientID;
            this.Secret = InstagramImageSourceSettings.DefaultSecret;
            try
            {
                string xmlJson = "";
                // The layout is found by the child name InstagramLayoutSettings, so the root
                // element that GetSettings writes must carry that name for a saved layout to come
                // back. If the child is absent, a default layout is used.
                if (element["InstagramLayoutSettings"] != null)
                    xmlJson = element["InstagramLayoutSettings"].OuterXml;
                if (string.IsNullOrEmpty(xmlJson))
                    Layout = new InstagramLayoutSettings();
                else
                    Layout = (InstagramLayoutSettings)RegistryHelper.XmlDeserializeFromString(xmlJson, typeof(InstagramLayoutSettings));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Loading instagram layout from xml file has failed.");
                Layout = new InstagramLayoutSettings();
            }
        }

        public void ApplySettings(HashtagPrintingAddon hashtagPrintingAddon, int eventId)
        {
            Enabled = hashtagPrintingAddon.InstagramEnabled;
            // Removes every '#', so "#party" becomes "party". The credentials are set to empty
            // strings on this path.
            Hashtag = hashtagPrintingAddon.InstagramHashtag.Replace("#", "");
            ClientID = string.Empty;
            Secret = string.Empty;
            InitialCount = hashtagPrintingAddon.InitialCount;
            AutoPrint = hashtagPrintingAddon.Autoprint;
            try
            {
                // Layout text comes from the registry key Overlays\ followed by the event ID,
                // value Instagram. Empty text gives a default layout; unreadable text is logged
                // and also gives a default.
                var xmlJson = RegistryHelper.GetFromRegistry("Overlays\\" + eventId.ToString(), "Instagram", string.Empty, true);
                if (string.IsNullOrEmpty(xmlJson))
                    Layout = new InstagramLayoutSettings();
                else
                    Layout = (InstagramLayoutSettings)RegistryHelper.XmlDeserializeFromString(xmlJson, typeof(InstagramLayoutSettings));
            }
            catch (Exception e)
            {
                Logger.Error(e, "Loading instagram layout from registry has failed.");
                Layout = new InstagramLayoutSettings();
            }
        }
    }
}
