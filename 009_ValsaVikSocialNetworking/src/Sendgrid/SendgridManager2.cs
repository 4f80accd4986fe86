/*
 * Sends one HTML email through SendGrid to a list of recipients, with an optional BCC and file
 * attachments. SendEmail builds callbacks that share local state by closure (sender, recipient
 * list, final HTML and attachment map) and hands them, with the event details, to the inherited
 * Send. The init callback must run before attachFile or sendEmail, because it creates the
 * attachment map and address objects they use. sendEmail builds the message from the HTML that
 * setHtml last stored and blocks until SendGrid replies.
 */
using ValsaVik.Common;
using ValsaVik.SocialNetworking.SharingQueue;
using SendGrid;
using SendGrid.Helpers.Mail;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ValsaVik.SocialNetworking.Sendgrid
{
    public class SendgridManager2 : AbstractEmailManager2
    {
        #region Constructors etc
        /// <summary>
        /// SendGrid API key set at construction and used for every client this instance creates.
        /// </summary>
        string apiKey = null;

        public SendgridManager2(string apiKey, Modes mode, Bitly.IUrlHandler urlHandler = null) : base(mode, urlHandler)
        {
            this.apiKey = apiKey;
        }

        #endregion Constructors etc

        public void SendEmail(
            string fromEmail,
            string fromName, 
            string subject, 
            string bcc, 
            string body,
            IEnumerable<EmailInfo> emails, 
            IEnumerable<string> files, 
            string micrositeToken,
            string eventID, 
            DateTime eventDate, 
            DateTime eventStart, 
            bool noResize,
            bool micrositeAttachments, 
            bool attachVideos, 
            string eventName, 
            string emailText,
            Dictionary<string, object> aditionalTrackedData)
        {
            // Each call creates a new client, pointed at the API URL from application settings.
            var client = new SendGridClient(this.apiKey, Properties.Settings.Default.SendGridApiUrl);
            SendGridMessage emailMessage = null;
            EmailAddress from = null;
            List<EmailAddress> to = null;

            Dictionary<string, string> attachments = null; // file name -> base64 encoded attachment
            string htmlTemplate = body; // The html as a template from the server
            string htmlContent = string.Empty; // The final html that sent to the user

            // Init  
            InitializeDelegate init = (email, name, subj) =>
            {
                // Each init run resets the HTML and the attachments, so nothing carries over from
                // an earlier message.
                htmlContent = string.Empty;
                attachments = new Dictionary<string, string>();
                from = new EmailAddress(email, name);
                to = new List<EmailAddress>();
                // Recipients come only from the emails list; the init arguments set just the
                // sender.
                foreach (var userEmail in emails.Select(e => e.Email))
                {
                    to.Add(new EmailAddress(userEmail));
                }
            };

            // Get html
            GetHtmlDelegate getHtml = () =>
            {
                // Always returns the unchanged template from body, never the HTML stored by
                // setHtml.
                return htmlTemplate;
            };

            // Set html
            SetHtmlDelegate setHtml = html =>
            {
                htmlContent = html;
            };


            // Attach file
            AttachFileDelegate attachFile = file =>
            {
                var fileName = Path.GetFileName(file);
                // Attachments are keyed by bare file name, so two paths ending in the same name
                // make Dictionary.Add throw; each file is read fully into memory and stored as
                // base64.
                attachments.Add(fileName, Convert.ToBase64String(File.ReadAllBytes(file)));
            };

            // SendEmail
            Action sendEmail = () =>
            {
                emailMessage = MailHelper.CreateSingleEmailToMultipleRecipients(from, to, subject, "", htmlContent);
                emailMessage.AddCustomArg("source", "cyrivik-server");
                emailMessage.AddCustomArg("fromEmail", fromEmail);
                // Records all recipients as one comma-separated custom argument, alongside the
                // event ID.
                emailMessage.AddCustomArg("toEmail", string.Join(",", emails.Select(e => e.Email)));
                emailMessage.AddCustomArg("eventID", eventID);
                emailMessage.AddCustomArg("companyId", "");
                if (!string.IsNullOrEmpty(bcc))
                    emailMessage.AddBcc(bcc);
                foreach (var attachment in attachments)
                {
                    emailMessage.AddAttachment(attachment.Key, attachment.Value);
                }
                // Wait blocks until the send completes, and a failed send surfaces as an
                // AggregateException.
                client.SendEmailAsync(emailMessage).Wait();
            };


            this.Send(fromEmail, fromName, subject, files, micrositeToken,
                micrositeAttachments, attachVideos, eventID, eventDate,
                eventStart, init, getHtml, setHtml, attachFile, sendEmail, eventName, emailText, aditionalTrackedData);
        }


    }
}
