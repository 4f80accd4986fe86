/*
 * Sends cached files together with a list of guest records to an upload API through FishManager.
 * Besides the common attributes, it keeps authid, apiurl and clientid as attributes and writes
 * each guest as a Guest element with id, display_name, email_address and mobile_number children.
 * ApplySettings rebuilds the guests in document order, appends the File entries and calls the base
 * last.
 */
using ValsaVik.SocialNetworking.Fish;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class FishUploadSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties

        /// <summary>
        /// Created empty by the constructor. AddFishUploadDataJob then assigns the caller's own
        /// list, so the job and the caller share one list object.
        /// </summary>
        public List<Guest> Guests { get; set; }
        /// <summary>
        /// AuthID, ApiURL and ClientID are copied from the queue settings when the job is queued
        /// and handed unchanged to the FishManager constructor.
        /// </summary>
        public string AuthID { get; set; }
        public string ApiURL { get; set; }
        public string ClientID { get; set; }

        #endregion

        #region Constructor

        public FishUploadSharingQueueJob()
        {
            // Type "Fish" appears in the log message when a run of this job fails.
            Type = "Fish";
            Guests = new List<Guest>();
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches the element name "FishUpload", so the two names must stay equal.
            XmlElement node = doc.CreateElement("FishUpload");

            node.Attributes.Append(doc.CreateAttribute("id")).Value = ID.ToString();
            node.Attributes.Append(doc.CreateAttribute("mode")).Value = Mode.ToString();
            node.Attributes.Append(doc.CreateAttribute("prepared")).Value = Prepared.ToString();
            node.Attributes.Append(doc.CreateAttribute("status")).Value = Status;
            node.Attributes.Append(doc.CreateAttribute("disclaimer")).Value = DisclaimerEnabled.ToString();
            node.Attributes.Append(doc.CreateAttribute("microsite")).Value = MicrositeUpload.ToString();
            node.Attributes.Append(doc.CreateAttribute("micrositeToken")).Value = MicrositeToken;
            node.Attributes.Append(doc.CreateAttribute("wifi")).Value = LocalDataCapture.ToString();

            node.Attributes.Append(doc.CreateAttribute("event")).Value = EventName;
            // Dates are written as the current culture's short date and read with DateTime.Parse,
            // so both steps need the same culture.
            node.Attributes.Append(doc.CreateAttribute("start")).Value = EventStart.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("date")).Value = EventDate.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("eventid")).Value = EventID;
            node.Attributes.Append(doc.CreateAttribute("published")).Value = EventPublished.ToString();

            // Stored as attributes, in the same plain form as the other attributes; the queue
            // encrypts the whole document only when it writes Data.bin.
            node.Attributes.Append(doc.CreateAttribute("authid")).Value = AuthID;
            node.Attributes.Append(doc.CreateAttribute("apiurl")).Value = ApiURL;
            node.Attributes.Append(doc.CreateAttribute("clientid")).Value = ClientID;

            // One Guest element per guest, in list order. ApplySettings adds them back in document
            // order, so the order survives a round trip.
            foreach (Guest item in Guests)
            {
                XmlNode guestNode = node.AppendChild(doc.CreateElement("Guest"));
                guestNode.AppendChild(doc.CreateElement("id")).InnerText = item.ID;
                guestNode.AppendChild(doc.CreateElement("display_name")).InnerText = item.DisplayName;
                guestNode.AppendChild(doc.CreateElement("email_address")).InnerText = item.EmailAddress;
                guestNode.AppendChild(doc.CreateElement("mobile_number")).InnerText = item.MobileNumber;
            }

            // Files must not be null here; only paths containing "SharingQueue" are kept, so a
            // guest's file outside the cache folder is not saved with the job.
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
        /// All attributes, including authid, apiurl and clientid, are required: a missing one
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
            XmlNode ndAuthID = element.SelectSingleNode("@authid");
            XmlNode ndApiURL = element.SelectSingleNode("@apiurl");
            XmlNode ndClientID = element.SelectSingleNode("@clientid");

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
            AuthID = ndAuthID.InnerText;
            ApiURL = ndApiURL.InnerText;
            ClientID = ndClientID.InnerText;
            // Each Guest must carry all four children, or SelectSingleNode returns null and the
            // read throws. Guests are appended to the existing list, so the element should be
            // applied to a new job only once.
            foreach (XmlNode guestNode in element.SelectNodes("Guest"))
            {
                Guest guest = new Guest();
                guest.ID = guestNode.SelectSingleNode("id").InnerText;
                guest.DisplayName = guestNode.SelectSingleNode("display_name").InnerText;
                guest.EmailAddress = guestNode.SelectSingleNode("email_address").InnerText;
                guest.MobileNumber = guestNode.SelectSingleNode("mobile_number").InnerText;
                Guests.Add(guest);
            }
            foreach (XmlElement fileNode in element.SelectNodes("File"))
            {
                Files.Add(GetFileFromFileNode(fileNode));
            }
            base.ApplySettings(element);
        }

        #endregion
    }
}
