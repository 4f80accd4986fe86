/*
 * Uploads cached media to an Instagram account signed in with a username and password. All of its
 * own values are attributes. The password passes through Crypto.EncryptStringAES when written and
 * Crypto.DecryptStringAES when read, while message and videoshare are optional on load. It neither
 * writes nor reads the microsite attributes, and the queue always uploads this job's files
 * directly.
 */
using System;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class InstagramSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties
        
        public string Username { get; set; }
        /// <summary>
        /// Held in plain form on the job; only the saved attribute holds the encrypted value.
        /// </summary>
        public string Password { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// When true, ProcessInstagramSharing turns each still image into a video before upload;
        /// videos and GIFs are sent as they are.
        /// </summary>
        public bool ShareAsVideo { get; set; }

        #endregion

        #region Constructor

        public InstagramSharingQueueJob()
        {
            // Type "Instagram" appears in the log message when a run fails.
            Type = "Instagram";
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches "InstagramShare" to rebuild this type, so the two names must stay
            // equal.
            XmlElement node = doc.CreateElement("InstagramShare");

            node.Attributes.Append(doc.CreateAttribute("id")).Value = ID.ToString();
            node.Attributes.Append(doc.CreateAttribute("mode")).Value = Mode.ToString();
            node.Attributes.Append(doc.CreateAttribute("prepared")).Value = Prepared.ToString();
            node.Attributes.Append(doc.CreateAttribute("status")).Value = Status;
            node.Attributes.Append(doc.CreateAttribute("disclaimer")).Value = DisclaimerEnabled.ToString();
            node.Attributes.Append(doc.CreateAttribute("wifi")).Value = LocalDataCapture.ToString();

            node.Attributes.Append(doc.CreateAttribute("event")).Value = EventName;
            // Dates use the current culture's short date format on write and DateTime.Parse on
            // read, so both steps need the same culture.
            node.Attributes.Append(doc.CreateAttribute("start")).Value = EventStart.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("date")).Value = EventDate.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("eventid")).Value = EventID;
            node.Attributes.Append(doc.CreateAttribute("published")).Value = EventPublished.ToString();
            node.Attributes.Append(doc.CreateAttribute("username")).Value = Username;
            // The attribute holds the output of EncryptStringAES, which ApplySettings passes back
            // through DecryptStringAES.
            node.Attributes.Append(doc.CreateAttribute("password")).Value = ValsaVik.Common.Helpers.Crypto.EncryptStringAES(Password);
            node.Attributes.Append(doc.CreateAttribute("message")).Value = Message;
            node.Attributes.Append(doc.CreateAttribute("videoshare")).Value = ShareAsVideo.ToString();

            // Files must not be null here; only paths containing "SharingQueue" are kept.
            foreach (string item in Files)
            {
                // Only cached files are going to be saved
                if (item.Contains("SharingQueue"))
                {
                    node.AppendChild(GetFileNodeFromFile(doc, item));
                }
            }

            return node;
        }

        /// <summary>
        /// Every attribute except message and videoshare is required: a missing one throws
        /// NullReferenceException, and a bad GUID, boolean or date throws a parse exception.
        /// </summary>
        public override void ApplySettings(XmlElement element)
        {
            XmlNode ndId = element.SelectSingleNode("@id");
            XmlNode ndMode = element.SelectSingleNode("@mode");
            XmlNode ndPrepared = element.SelectSingleNode("@prepared");
            XmlNode ndStatus = element.SelectSingleNode("@status");
            XmlNode ndDisclaimer = element.SelectSingleNode("@disclaimer");
            XmlNode ndLocalCapture = element.SelectSingleNode("@wifi");
            XmlNode ndEvent = element.SelectSingleNode("@event");
            XmlNode ndStart = element.SelectSingleNode("@start");
            XmlNode ndDate = element.SelectSingleNode("@date");
            XmlNode ndEventID = element.SelectSingleNode("@eventid");
            XmlNode ndPublished = element.SelectSingleNode("@published");
            XmlNode ndUsername = element.SelectSingleNode("@username");
            XmlNode ndPassword = element.SelectSingleNode("@password");
            XmlNode ndMessage = element.SelectSingleNode("@message");
            XmlNode ndVideoShare = element.SelectSingleNode("@videoshare");

            ID = Guid.Parse(ndId.InnerText);
            Mode = (Modes)Enum.Parse(typeof(Modes), ndMode.InnerText);
            Prepared = bool.Parse(ndPrepared.InnerText);
            // Don't load a new status if the value is an empty string
            if (!string.IsNullOrEmpty(ndStatus.InnerText))
            {
                Status = ndStatus.InnerText;
            }
            DisclaimerEnabled = bool.Parse(ndDisclaimer.InnerText);
            LocalDataCapture = bool.Parse(ndLocalCapture.InnerText);
            EventName = ndEvent.InnerText;
            EventStart = DateTime.Parse(ndStart.InnerText);
            EventDate = DateTime.Parse(ndDate.InnerText);
            EventID = ndEventID.InnerText;
            EventPublished = bool.Parse(ndPublished.InnerText);
            Username = ndUsername.InnerText;
            // Decryption happens while loading, so the job in memory always holds the plain
            // password again.
            Password = ValsaVik.Common.Helpers.Crypto.DecryptStringAES(ndPassword.InnerText);
            // Optional values: a missing message loads as "", and a missing videoshare loads as
            // false.
            Message = ndMessage != null ? ndMessage.InnerText : string.Empty;
            ShareAsVideo = ndVideoShare != null ? bool.Parse(ndVideoShare.InnerText) : false;
            // Appended to the constructor's list, so each element should be applied to a new job
            // only once.
            foreach (XmlElement fileNode in element.SelectNodes("File"))
            {
                Files.Add(GetFileFromFileNode(fileNode));
            }
            base.ApplySettings(element);
        }

        #endregion
    }
}
