using ValsaVik.SocialNetworking.SharingQueue;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Mail;

namespace ValsaVik.SocialNetworking.SMTP
{
    /// <summary>
    /// Supplies the SMTP steps (System.Net.Mail) as delegates to the base Send, as SendgridManager2
    /// does for SendGrid: one HTML message to every recipient, sent through the given server.
    /// </summary>
    public class SMTPManager : AbstractEmailManager2
    {
        string server;
        int port;
        bool ssl;
        string username;
        string password;

        public SMTPManager(string server, int port, bool ssl, string username, string password, Modes mode, Bitly.IUrlHandler urlHandler = null) : base(mode, urlHandler)
        {
            this.server = server;
            this.port = port;
            this.ssl = ssl;
            this.username = username;
            this.password = password;
        }

        public void SendEmail(string fromEmail, string fromName, string subject, string bcc, string body, IEnumerable<EmailInfo> emails, IEnumerable<string> files,
            string micrositeToken, string eventID, DateTime eventDate, DateTime eventStart, bool micrositeAttachments, bool attachVideos,
            string eventName, string emailText, Dictionary<string, object> aditionalTrackedData)
        {
            MailMessage message = null;

            // A new message for each one the base builds; an empty or malformed address throws here.
            InitializeDelegate init = (email, name, subj) =>
            {
                message?.Dispose();
                message = new MailMessage { From = new MailAddress(email, name), Subject = subj, IsBodyHtml = true };
                foreach (var userEmail in emails.Select(e => e.Email))
                    message.To.Add(userEmail);
                if (!string.IsNullOrEmpty(bcc))
                    message.Bcc.Add(bcc);
            };

            AttachFileDelegate attachFile = file => message.Attachments.Add(new Attachment(file));

            // The user name, when there is one, signs in to the server.
            Action sendEmail = () =>
            {
                using (var client = new SmtpClient(server, port) { EnableSsl = ssl })
                {
                    if (!string.IsNullOrEmpty(username))
                        client.Credentials = new NetworkCredential(username, password);
                    client.Send(message);
                }
            };

            try
            {
                this.Send(fromEmail, fromName, subject, files, micrositeToken, micrositeAttachments, attachVideos, eventID, eventDate, eventStart,
                    init, () => body, html => message.Body = html, attachFile, sendEmail, eventName, emailText, aditionalTrackedData);
            }
            finally
            {
                // Releases the attached files.
                message?.Dispose();
            }
        }
    }
}
