/*
 * Posts cached media, or their Event Cloud links, to LinkedIn with an API key, a secret key and a
 * guest's access token. It writes the common attributes and four child elements (Message, ApiKey,
 * SecretKey, AccessToken) into a "LinkedInShare" element. ApplySettings requires all of them
 * before it appends File entries and calls the base last.
 */
using System;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class LinkedInQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties
        
        public string Message { get; set; }
        /// <summary>
        /// ApiKey and SecretKey come from the queue's LinkedIn settings when the job is queued,
        /// while AccessToken comes from the guest's request; all three go to the LinkedInManager
        /// constructor.
        /// </summary>
        public string ApiKey { get; set; }
        public string SecretKey { get; set; }
        public string AccessToken { get; set; }

        #endregion

        #region Constructor

        public LinkedInQueueJob()
        {
            // Type "LinkedIn" appears in the log message when a run fails.
            Type = "LinkedIn";
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches "LinkedInShare", so the two names must stay equal.
            XmlElement node = doc.CreateElement("LinkedInShare");

            node.Attributes.Append(doc.CreateAttribute("id")).Value = ID.ToString();
            node.Attributes.Append(doc.CreateAttribute("mode")).Value = Mode.ToString();
            node.Attributes.Append(doc.CreateAttribute("prepared")).Value = Prepared.ToString();
            node.Attributes.Append(doc.CreateAttribute("status")).Value = Status;
            node.Attributes.Append(doc.CreateAttribute("disclaimer")).Value = DisclaimerEnabled.ToString();
            node.Attributes.Append(doc.CreateAttribute("microsite")).Value = MicrositeUpload.ToString();
            node.Attributes.Append(doc.CreateAttribute("micrositeToken")).Value = MicrositeToken;
            node.Attributes.Append(doc.CreateAttribute("wifi")).Value = LocalDataCapture.ToString();

            node.Attributes.Append(doc.CreateAttribute("event")).Value = EventName;
            // Dates use the current culture's short date format, which DateTime.Parse must read
            // back under the same culture.
            node.Attributes.Append(doc.CreateAttribute("start")).Value = EventStart.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("date")).Value = EventDate.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("eventid")).Value = EventID;
            node.Attributes.Append(doc.CreateAttribute("published")).Value = EventPublished.ToString();
            
            // The keys and token are stored as plain child text; the queue encrypts the whole
            // document only when it writes Data.bin.
            node.AppendChild(doc.CreateElement("Message")).InnerText = Message;
            node.AppendChild(doc.CreateElement("ApiKey")).InnerText = ApiKey;
            node.AppendChild(doc.CreateElement("SecretKey")).InnerText = SecretKey;
            node.AppendChild(doc.CreateElement("AccessToken")).InnerText = AccessToken;

            // Files must not be null here; only paths containing "SharingQueue" are saved.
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
        /// Attributes are read first and then the four children. Each one is required: a missing
        /// node throws NullReferenceException, and a bad GUID, boolean or date throws a parse
        /// exception, which stops this job's load.
        /// </summary>
        public override void ApplySettings(XmlElement element)
        {
            XmlNode ndId = element.SelectSingleNode("@id");
            XmlNode ndMode = element.SelectSingleNode("@mode");
            XmlNode ndPrepared = element.SelectSingleNode("@prepared");
            XmlNode ndStatus = element.SelectSingleNode("@status");
            XmlNode ndDisclaimer = element.SelectSingleNode("@disclaimer");
            XmlNode ndMicrosite = element.SelectSingleNode("@microsite");
            XmlNode ndMicrositeToken = element.SelectSingleNode("@micrositeToken");
            XmlNode ndLocalCapture = element.SelectSingleNode("@wifi");
            XmlNode ndEvent = element.SelectSingleNode("@event");
            XmlNode ndStart = element.SelectSingleNode("@start");
            XmlNode ndDate = element.SelectSingleNode("@date");
            XmlNode ndEventID = element.SelectSingleNode("@eventid");
            XmlNode ndPublished = element.SelectSingleNode("@published");
            
            ID = Guid.Parse(ndId.InnerText);
            Mode = (Modes)Enum.Parse(typeof(Modes), ndMode.InnerText);
            Prepared = bool.Parse(ndPrepared.InnerText);
            // Don't load a new status if the value is an empty string
            if (!string.IsNullOrEmpty(ndStatus.InnerText))
            {
                Status = ndStatus.InnerText;
            }
            DisclaimerEnabled = bool.Parse(ndDisclaimer.InnerText);
            MicrositeUpload = bool.Parse(ndMicrosite.InnerText);
            MicrositeToken = ndMicrositeToken.InnerText;
            LocalDataCapture = bool.Parse(ndLocalCapture.InnerText);
            EventName = ndEvent.InnerText;
            EventStart = DateTime.Parse(ndStart.InnerText);
            EventDate = DateTime.Parse(ndDate.InnerText);
            EventID = ndEventID.InnerText;
            EventPublished = bool.Parse(ndPublished.InnerText);
            
            XmlNode ndMessage = element.SelectSingleNode("Message");
            XmlNode ndApiKey = element.SelectSingleNode("ApiKey");
            XmlNode ndSecretKey = element.SelectSingleNode("SecretKey");
            XmlNode ndAccessToken = element.SelectSingleNode("AccessToken");
            
            // Message is stored untrimmed; ProcessLinkedInSharing trims it just before posting.
            Message = ndMessage.InnerText;
            ApiKey = ndApiKey.InnerText;
            SecretKey = ndSecretKey.InnerText;
            AccessToken = ndAccessToken.InnerText;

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
