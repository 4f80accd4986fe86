/*
 * Texts media to a single phone number through Twilio, either as MMS attachments or as SMS links
 * to uploaded copies; AddMMSJob creates one such job per number. It stores the common attributes
 * and six child elements: the number, whether a custom Twilio account is used, the account SID,
 * token, sender number and message. ApplySettings requires all six, appends File entries and calls
 * the base last.
 */
using System;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class MMSSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties
        
        /// <summary>
        /// Spaces are already removed by AddMMSJob, so "12 34 56" arrives here as "123456".
        /// </summary>
        public string Number { get; set; }
        /// <summary>
        /// Passed, together with the SID, token and sender number, to every TwilioManager call for
        /// this job.
        /// </summary>
        public bool TwilioCustomAccount { get; set; }
        public string TwilioAccountSid { get; set; }
        public string TwilioToken { get; set; }
        public string TwilioFromNumber { get; set; }
        /// <summary>
        /// The text that opens each message: followed by a link for SMS, or sent with the
        /// attachments for MMS.
        /// </summary>
        public string TwilioMessage { get; set; }

        #endregion

        #region Constructor

        public MMSSharingQueueJob()
        {
            // Type "MMS" appears in the log message when a run fails.
            Type = "MMS";
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches "MMSShare", so the two names must stay equal.
            XmlElement node = doc.CreateElement("MMSShare");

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

            // The Twilio credentials are stored as plain child text; the queue encrypts the whole
            // document only when it writes Data.bin.
            node.AppendChild(doc.CreateElement("Number")).InnerText = Number;
            node.AppendChild(doc.CreateElement("TwilioCustomAccount")).InnerText = TwilioCustomAccount.ToString();
            node.AppendChild(doc.CreateElement("TwilioAccountSid")).InnerText = TwilioAccountSid;
            node.AppendChild(doc.CreateElement("TwilioToken")).InnerText = TwilioToken;
            node.AppendChild(doc.CreateElement("TwilioFromNumber")).InnerText = TwilioFromNumber;
            node.AppendChild(doc.CreateElement("TwilioMessage")).InnerText = TwilioMessage;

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
        /// Attributes first, then the six children, then File entries. Every node is required: a
        /// missing one throws NullReferenceException, and a bad GUID, boolean or date throws a
        /// parse exception.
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

            XmlNode ndNumber = element.SelectSingleNode("Number");
            XmlNode ndTwilioCustomAccount = element.SelectSingleNode("TwilioCustomAccount");
            XmlNode ndTwilioAccountSid = element.SelectSingleNode("TwilioAccountSid");
            XmlNode ndTwilioToken = element.SelectSingleNode("TwilioToken");
            XmlNode ndTwilioFromNumber = element.SelectSingleNode("TwilioFromNumber");
            XmlNode ndTwilioMessage = element.SelectSingleNode("TwilioMessage");

            Number = ndNumber.InnerText;
            // Must hold "True" or "False" in any letter case; other text throws FormatException.
            TwilioCustomAccount = bool.Parse(ndTwilioCustomAccount.InnerText);
            TwilioAccountSid = ndTwilioAccountSid.InnerText;
            TwilioToken = ndTwilioToken.InnerText;
            TwilioFromNumber = ndTwilioFromNumber.InnerText;
            TwilioMessage = ndTwilioMessage.InnerText;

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
