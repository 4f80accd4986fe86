/*
 * Posts cached media, or their Event Cloud links, to a Weibo account with a guest's token. It
 * writes the common attributes and Token, User, Message, AppKey and AppSecret child elements into
 * a "WeiboShare" element. ApplySettings treats User as optional and the other children as
 * required, then appends File entries and calls the base last.
 */
using System;
using System.Linq;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class WeiboSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties

        /// <summary>
        /// The guest's token; the processor builds its WeiboManager from it alone.
        /// </summary>
        public string Token { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Passed to WeiboManager.GetUser when user data is needed; a missing User element loads as
        /// "".
        /// </summary>
        public string User { get; set; }
        /// <summary>
        /// AppKey and AppSecret are copied from the queue's Weibo settings when the job is queued
        /// and saved with it as plain child text.
        /// </summary>
        public string AppKey { get; set; }
        public string AppSecret { get; set; }

        #endregion

        #region Constructor

        public WeiboSharingQueueJob()
        {
            // Equal to the element name "WeiboShare", and shown in the log message when a run
            // fails.
            Type = "WeiboShare";
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches "WeiboShare", so the two names must stay equal.
            XmlElement node = doc.CreateElement("WeiboShare");

            node.Attributes.Append(doc.CreateAttribute("id")).Value = ID.ToString();
            node.Attributes.Append(doc.CreateAttribute("mode")).Value = Mode.ToString();
            node.Attributes.Append(doc.CreateAttribute("prepared")).Value = Prepared.ToString();
            node.Attributes.Append(doc.CreateAttribute("status")).Value = Status;
            node.Attributes.Append(doc.CreateAttribute("disclaimer")).Value = DisclaimerEnabled.ToString();
            node.Attributes.Append(doc.CreateAttribute("microsite")).Value = MicrositeUpload.ToString();
            node.Attributes.Append(doc.CreateAttribute("micrositeToken")).Value = MicrositeToken;
            node.Attributes.Append(doc.CreateAttribute("wifi")).Value = LocalDataCapture.ToString();

            node.Attributes.Append(doc.CreateAttribute("event")).Value = EventName;
            // Dates use the current culture's short date format, read back by DateTime.Parse under
            // the same culture.
            node.Attributes.Append(doc.CreateAttribute("start")).Value = EventStart.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("date")).Value = EventDate.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("eventid")).Value = EventID;
            node.Attributes.Append(doc.CreateAttribute("published")).Value = EventPublished.ToString();
            
            node.AppendChild(doc.CreateElement("Token")).InnerText = Token;
            node.AppendChild(doc.CreateElement("User")).InnerText = User;
            node.AppendChild(doc.CreateElement("Message")).InnerText = Message;
            node.AppendChild(doc.CreateElement("AppKey")).InnerText = AppKey;
            node.AppendChild(doc.CreateElement("AppSecret")).InnerText = AppSecret;
            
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
        /// Every attribute is required: a missing one throws NullReferenceException, and a bad
        /// GUID, boolean or date throws a parse exception.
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
            
            XmlNode ndToken = element.SelectSingleNode("Token");
            XmlNode ndUser = element.SelectSingleNode("User");
            XmlNode ndMessage = element.SelectSingleNode("Message");
            XmlNode ndAppKey = element.SelectSingleNode("AppKey");
            XmlNode ndAppSecret = element.SelectSingleNode("AppSecret");
           
            Token = ndToken.InnerText;
            // Only User may be absent. An element without User loads with User "", while one
            // without Token, Message, AppKey or AppSecret throws.
            User = ndUser != null ? ndUser.InnerText : string.Empty;
            Message = ndMessage.InnerText;
            AppKey = ndAppKey.InnerText;
            AppSecret = ndAppSecret.InnerText;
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
