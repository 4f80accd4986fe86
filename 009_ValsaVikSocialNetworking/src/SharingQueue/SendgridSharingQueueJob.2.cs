/*
 * Email job used for both SendGrid and SMTP sending. It stores the common attributes and three
 * email options (noresize, micrositeattachments, attachVideos). It also stores an Emails element
 * with one Email child per recipient, holding the name as an attribute and the address as text,
 * plus one child element per message part. ApplySettings rebuilds the recipients into a new list,
 * treats Body, Metadata and EmailText as optional and the other parts as required, then appends
 * File entries and calls the base last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class SendgridSharingQueueJob : AbstractSharingQueueJob
    {
        #region Instance properties
       
        /// <summary>
        /// Not created by the constructor: AddEmailJob assigns the caller's list and ApplySettings
        /// builds a new one. GetSettings iterates it, so it must be set before the job is saved.
        /// </summary>
        public List<EmailInfo> Emails { get; set; }
        /// <summary>
        /// Only the SendGrid path uses this; a job converted to SMTP has it set to null.
        /// </summary>
        public string ApiKey { get; set; }
        public string FromEmail { get; set; }
        public string FromName { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// A single string handed as it is to the email manager.
        /// </summary>
        public string BCC { get; set; }
        /// <summary>
        /// Set per request by AddEmailJob; a saved job without a Body element loads with "".
        /// </summary>
        public string Body { get; set; }
        /// <summary>
        /// Both thumbnail strings are copied from the queue settings when the job is queued and
        /// passed to the sending manager.
        /// </summary>
        public string HtmlThumbnailWithLink { get; set; }
        public string HtmlThumbnail { get; set; }
        public string LinkText { get; set; }
        public string LinkTextMicrosite { get; set; }
        public string Metadata { get; set; }
        /// <summary>
        /// Chosen for each AddEmailJob call and passed only to the SendGrid manager; the SMTP
        /// branch of ProcessEmailSharingSendgrid does not receive it.
        /// </summary>
        public bool NoResize { get; set; }
        /// <summary>
        /// Passed to both the SendGrid and the SMTP manager along with MicrositeToken.
        /// </summary>
        public bool MicrositeEmailAttachments { get; set; }
        public bool AttachVideos { get; set; }
        /// <summary>
        /// Copied from the queue setting of the same name; it loads as "" when the saved element
        /// has none.
        /// </summary>
        public string EmailText { get; set; }

        #endregion

        #region Constructor

        public SendgridSharingQueueJob()
        {
            // Type "SendgridEmail" appears in the log message when a run fails.
            Type = "SendgridEmail";
        }

        #endregion

        #region Internal methods

        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            // ResolveJob matches "SendgridEmailShare" to rebuild this type, so the two names must
            // stay equal.
            XmlElement node = doc.CreateElement("SendgridEmailShare");

            node.Attributes.Append(doc.CreateAttribute("id")).Value = ID.ToString();
            node.Attributes.Append(doc.CreateAttribute("mode")).Value = Mode.ToString();
            node.Attributes.Append(doc.CreateAttribute("prepared")).Value = Prepared.ToString();
            node.Attributes.Append(doc.CreateAttribute("status")).Value = Status;
            node.Attributes.Append(doc.CreateAttribute("disclaimer")).Value = DisclaimerEnabled.ToString();
            node.Attributes.Append(doc.CreateAttribute("microsite")).Value = MicrositeUpload.ToString();
            node.Attributes.Append(doc.CreateAttribute("micrositeToken")).Value = MicrositeToken;
            node.Attributes.Append(doc.CreateAttribute("wifi")).Value = LocalDataCapture.ToString();
            // The three email options are stored as "True"/"False" attributes and are all required
            // on load.
            node.Attributes.Append(doc.CreateAttribute("noresize")).Value = NoResize.ToString();
            node.Attributes.Append(doc.CreateAttribute("micrositeattachments")).Value = MicrositeEmailAttachments.ToString();
            node.Attributes.Append(doc.CreateAttribute("attachVideos")).Value = AttachVideos.ToString();

            node.Attributes.Append(doc.CreateAttribute("event")).Value = EventName;
            // Dates use the current culture's short date format, read back by DateTime.Parse under
            // the same culture.
            node.Attributes.Append(doc.CreateAttribute("start")).Value = EventStart.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("date")).Value = EventDate.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("eventid")).Value = EventID;
            node.Attributes.Append(doc.CreateAttribute("published")).Value = EventPublished.ToString();

            // Each recipient becomes <Email fullname="name">address</Email> under a single Emails
            // element, in list order; an empty list still writes an empty Emails element, which
            // loads back as an empty list.
            XmlNode emailsNode = node.AppendChild(doc.CreateElement("Emails"));
            foreach (var email in Emails)
            {
                XmlElement emailNode = doc.CreateElement("Email");
                emailNode.Attributes.Append(doc.CreateAttribute("fullname")).Value = email.FullName;
                emailNode.InnerText = email.Email;
                emailsNode.AppendChild(emailNode);
            }


            // ApiKey and the sender settings are stored as plain child text; the queue encrypts
            // the whole document only when it writes Data.bin.
            node.AppendChild(doc.CreateElement("ApiKey")).InnerText = ApiKey;
            node.AppendChild(doc.CreateElement("FromEmail")).InnerText = FromEmail;
            node.AppendChild(doc.CreateElement("FromName")).InnerText = FromName;
            node.AppendChild(doc.CreateElement("Subject")).InnerText = Subject;
            node.AppendChild(doc.CreateElement("BCC")).InnerText = BCC;
            node.AppendChild(doc.CreateElement("Body")).InnerText = Body;
            node.AppendChild(doc.CreateElement("HtmlThumbnailWithLink")).InnerText = HtmlThumbnailWithLink;
            node.AppendChild(doc.CreateElement("HtmlThumbnail")).InnerText = HtmlThumbnail;
            node.AppendChild(doc.CreateElement("LinkText")).InnerText = LinkText;
            node.AppendChild(doc.CreateElement("LinkTextMicrosite")).InnerText = LinkTextMicrosite;
            // Metadata is saved here, so a reloaded email job can still pass it to captured-data
            // and survey events.
            node.AppendChild(doc.CreateElement("Metadata")).InnerText = Metadata;
            node.AppendChild(doc.CreateElement("EmailText")).InnerText = EmailText;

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
        /// Attributes first, then recipients, then message parts, then File entries. Every
        /// attribute is required, and a missing one throws NullReferenceException, as does a
        /// missing Emails element or any required part.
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
            XmlNode ndNoResize = element.SelectSingleNode("@noresize");
            XmlNode ndMicrositeAttachments = element.SelectSingleNode("@micrositeattachments");
            XmlNode ndAttachVideos = element.SelectSingleNode("@attachVideos");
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
            NoResize = bool.Parse(ndNoResize.InnerText);
            MicrositeEmailAttachments = bool.Parse(ndMicrositeAttachments.InnerText);
            AttachVideos = bool.Parse(ndAttachVideos.InnerText);
            EventName = ndEvent.InnerText;
            EventStart = DateTime.Parse(ndStart.InnerText);
            EventDate = DateTime.Parse(ndDate.InnerText);
            EventID = ndEventID.InnerText;
            EventPublished = bool.Parse(ndPublished.InnerText);

            // Replaced rather than appended to, so the recipients match the element exactly. Each
            // child of Emails is cast to XmlElement, so only elements may appear under it.
            Emails = new List<EmailInfo>();
            foreach (XmlElement emailNode in element.SelectSingleNode("Emails"))
            {
                // An Email without a fullname attribute loads with an empty name, because
                // GetAttribute returns "" for a missing attribute.
                Emails.Add(new EmailInfo(emailNode.GetAttribute("fullname"), emailNode.InnerText));
            }

            XmlNode ndApiKey = element.SelectSingleNode("ApiKey");
            XmlNode ndFromEmail = element.SelectSingleNode("FromEmail");
            XmlNode ndFromName = element.SelectSingleNode("FromName");
            XmlNode ndSubject = element.SelectSingleNode("Subject");
            XmlNode ndBCC = element.SelectSingleNode("BCC");
            XmlNode ndBody = element.SelectSingleNode("Body");
            XmlNode ndHtmlThumbnailWithLink = element.SelectSingleNode("HtmlThumbnailWithLink");
            XmlNode ndHtmlThumbnail = element.SelectSingleNode("HtmlThumbnail");
            XmlNode ndLinkText = element.SelectSingleNode("LinkText");
            XmlNode ndLinkTextMicrosite = element.SelectSingleNode("LinkTextMicrosite");
            XmlNode ndMetadata = element.SelectSingleNode("Metadata");
            XmlNode ndEmailText = element.SelectSingleNode("EmailText");

            // These parts are required: ApiKey, FromEmail, FromName, Subject, BCC,
            // HtmlThumbnailWithLink, HtmlThumbnail, LinkText and LinkTextMicrosite.
            ApiKey = ndApiKey.InnerText;
            FromEmail = ndFromEmail.InnerText;
            FromName = ndFromName.InnerText;
            Subject = ndSubject.InnerText;
            BCC = ndBCC.InnerText;
            // Body, Metadata and EmailText are optional; each loads as "" when its element is
            // absent.
            Body = ndBody != null ? ndBody.InnerText : string.Empty;
            HtmlThumbnailWithLink = ndHtmlThumbnailWithLink.InnerText;
            HtmlThumbnail = ndHtmlThumbnail.InnerText;
            LinkText = ndLinkText.InnerText;
            LinkTextMicrosite = ndLinkTextMicrosite.InnerText;
            Metadata = ndMetadata != null ? ndMetadata.InnerText : string.Empty;
            EmailText = ndEmailText != null ? ndEmailText.InnerText : string.Empty;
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
