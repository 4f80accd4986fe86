/*
 * Tells a web endpoint to publish or unpublish an event with a PATCH request that carries a token
 * and the event ID. It has no media: GetSettings writes no File elements and ApplySettings reads
 * none, keeping only the common attributes plus Token and Url child elements. Other jobs for the
 * same event list this job in DependsOn through CheckJobDependency, and JobAdded puts it at the
 * top of the visible queue.
 */
using System;
using System.Linq;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class PublishEventSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties

        public string Token { get; set; }
        /// <summary>
        /// The endpoint address; ProcessPublishEvent appends the query string to it.
        /// </summary>
        public string PublishURL { get; set; }

        /// <summary>
        /// Worked out from the URL alone: a PublishURL ending in "unpublish" counts as an unpublish
        /// request. A null PublishURL throws NullReferenceException.
        /// </summary>
        public bool IsUnpublishJob
        {
            get
            {
                return PublishURL.EndsWith("unpublish");
            }
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches "PublishEvent", so the two names must stay equal.
            XmlElement node = doc.CreateElement("PublishEvent");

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

            // The token is stored as plain child text; the queue encrypts the whole document only
            // when it writes Data.bin.
            node.AppendChild(doc.CreateElement("Token")).InnerText = Token;
            node.AppendChild(doc.CreateElement("Url")).InnerText = PublishURL;

            return node;
        }

        /// <summary>
        /// Every attribute is required, and so are the Token and Url elements: a missing node
        /// throws NullReferenceException, and a bad GUID, boolean or date throws a parse exception.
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

            Token = element.SelectSingleNode("Token").InnerText;
            PublishURL = element.SelectSingleNode("Url").InnerText;

            // No File entries exist for this type, so the base call only restores PerformTracking
            // during a load.
            base.ApplySettings(element);
        }

        #endregion
    }
}
