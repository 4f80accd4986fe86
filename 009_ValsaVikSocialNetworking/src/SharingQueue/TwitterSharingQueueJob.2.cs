/*
 * Posts cached media, or their Event Cloud links, to a Twitter account. The guest's token, token
 * secret and user name, the message, and the consumer key pair chosen when the job was queued are
 * written as child elements of a "TwitterShare" element next to the common attributes.
 * ApplySettings requires all six, appends File entries and calls the base last.
 */
using System;
using System.Linq;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class TwitterSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties

        /// <summary>
        /// Token and TokenSecret belong to the guest and are stored as plain element text; the
        /// queue encrypts the whole document only when it writes Data.bin.
        /// </summary>
        public string Token { get; set; }
        public string TokenSecret { get; set; }
        /// <summary>
        /// Stored untrimmed. The processor trims it for direct uploads but uses it as it is in
        /// front of microsite links.
        /// </summary>
        public string Message { get; set; }
        public string User { get; set; }
        /// <summary>
        /// Fixed when the job is queued, using the Pc pair for kiosk requests and the default pair
        /// otherwise, and the saved job keeps that choice.
        /// </summary>
        public string TwitterConsumerKey { get; set; }
        public string TwitterConsumerSecret { get; set; }

        #endregion

        #region Constructor

        public TwitterSharingQueueJob()
        {
            // Type "Twitter" appears in the log message when a run fails.
            Type = "Twitter";
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches "TwitterShare", so the two names must stay equal or saved jobs of
            // this kind no longer load.
            XmlElement node = doc.CreateElement("TwitterShare");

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

            // Child elements hold the free text, and InnerText escapes markup characters, so a
            // message containing < or & round-trips as written.
            node.AppendChild(doc.CreateElement("Token")).InnerText = Token;
            node.AppendChild(doc.CreateElement("TokenSecret")).InnerText = TokenSecret;
            node.AppendChild(doc.CreateElement("User")).InnerText = User;
            node.AppendChild(doc.CreateElement("Message")).InnerText = Message;
            node.AppendChild(doc.CreateElement("TwitterConsumerKey")).InnerText = TwitterConsumerKey;
            node.AppendChild(doc.CreateElement("TwitterConsumerSecret")).InnerText = TwitterConsumerSecret;
            
            // Files must not be null here. Only paths containing "SharingQueue" are saved, so a
            // file under ...\SharingQueue\<event folder>\ is kept while one under ...\Pictures\ is
            // not.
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
        /// Every attribute and child read here is required. A missing one throws
        /// NullReferenceException, and a bad GUID, boolean or date throws a parse exception, which
        /// stops this job's load.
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

            // Each child is read straight through SelectSingleNode(...).InnerText, so an absent
            // element fails on that very line.
            Token = element.SelectSingleNode("Token").InnerText;
            TokenSecret = element.SelectSingleNode("TokenSecret").InnerText;
            User = element.SelectSingleNode("User").InnerText;
            Message = element.SelectSingleNode("Message").InnerText;
            TwitterConsumerKey = element.SelectSingleNode("TwitterConsumerKey").InnerText;
            TwitterConsumerSecret = element.SelectSingleNode("TwitterConsumerSecret").InnerText;
            // Appended to the list the constructor created, so each element should be applied to a
            // new job only once.
            foreach (XmlElement fileNode in element.SelectNodes("File"))
            {
                Files.Add(GetFileFromFileNode(fileNode));
            }
            base.ApplySettings(element);
        }

        #endregion
    }
}
