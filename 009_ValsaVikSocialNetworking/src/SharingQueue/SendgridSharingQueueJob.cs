/*
 * Queues an email through SendGrid to a list of recipients, with sender details, subject, body
 * pieces, link texts and attachment flags. Recipients are written first as Email elements, each
 * holding EmailAddress and FullName children. The other settings follow, then the shared job
 * fields, all under a SendgridEmailShare element. Loading reads the shared fields first, appends
 * every recipient found to Emails, then reads the rest; only EmailText may be absent.
 */
using ValsaVik.Common.Helpers;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class SendgridSharingQueueJob : AbstractSharingQueueJob
	{

		public SendgridSharingQueueJob()
			: base("Email")
		{
			// Starts empty so that ApplySettings can append recipients straight away.
			this.Emails = new List<EmailInfo>();
		}

		public List<EmailInfo> Emails
		{
			get;
			set;
		}
		public string ApiKey
		{
			get;
			set;
		}

		public string FromEmail
		{
			get;
			set;
		}

		public string FromName
		{
			get;
			set;
		}

		public string Subject
		{
			get;
			set;
		}

		public string BCC
		{
			get;
			set;
		}

		public string Body
		{
			get;
			set;
		}

		public string HtmlThumbnailWithLink
		{
			get;
			set;
		}

		public string HtmlThumbnail
		{
			get;
			set;
		}

		public string LinkText
		{
			get;
			set;
		}

		public string LinkTextMicrosite
		{
			get;
			set;
		}

		public bool AttachVideos
		{
			get;
			set;
		}
		public bool MicrositeEmailAttachments
		{
			get;
			set;
		}

		public string EmailText
		{
			get;
			set;
		}

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("SendgridEmailShare");

			foreach (var email in this.Emails)
			{
				// Created from the same document as the root, so it can be appended to the root
				// without importing.
				var emailElement = xmlDoc.CreateElement("Email");
				emailElement.AppendChild("EmailAddress", email.Email);
				emailElement.AppendChild("FullName", email.FullName);
				xmlElement.AppendChild(emailElement);
			}
			xmlElement.AppendChild("ApiKey", ApiKey);
			xmlElement.AppendChild("FromEmail", FromEmail);
			xmlElement.AppendChild("FromName", FromName);
			xmlElement.AppendChild("Subject", Subject);
			xmlElement.AppendChild("BCC", BCC);
			xmlElement.AppendChild("Body", Body);
			xmlElement.AppendChild("HtmlThumbnailWithLink", HtmlThumbnailWithLink);
			xmlElement.AppendChild("HtmlThumbnail", HtmlThumbnail);
			xmlElement.AppendChild("LinkText", LinkText);
			xmlElement.AppendChild("LinkTextMicrosite", LinkTextMicrosite);
			xmlElement.AppendChild("AttachVideos", AttachVideos.ToString());
			xmlElement.AppendChild("MicrositeEmailAttachments", MicrositeEmailAttachments.ToString());
			xmlElement.AppendChild("EmailText", EmailText);

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);

			// GetElementsByTagName searches all descendants, so any element named Email below the
			// root counts as a recipient. Each one needs EmailAddress and FullName children, or
			// the indexer's null makes the read throw.
			foreach (XmlNode node in xmlElement.GetElementsByTagName("Email"))
			{
				var email = new EmailInfo()
				{
					Email = node["EmailAddress"].InnerText,
					FullName = node["FullName"].InnerText
				};
				Emails.Add(email);
			}
			ApiKey = xmlElement["ApiKey"].InnerText;
			FromEmail = xmlElement["FromEmail"].InnerText;
			FromName = xmlElement["FromName"].InnerText;
			Subject = xmlElement["Subject"].InnerText;
			BCC = xmlElement["BCC"].InnerText;
			Body = xmlElement["Body"].InnerText;
			HtmlThumbnailWithLink = xmlElement["HtmlThumbnailWithLink"].InnerText;
			HtmlThumbnail = xmlElement["HtmlThumbnail"].InnerText;
			LinkText = xmlElement["LinkText"].InnerText;
			LinkTextMicrosite = xmlElement["LinkTextMicrosite"].InnerText;
			AttachVideos = Boolean.Parse(xmlElement["AttachVideos"].InnerText);
			MicrositeEmailAttachments = Boolean.Parse(xmlElement["MicrositeEmailAttachments"].InnerText);
			// The null-conditional read lets XML without an EmailText element load, leaving
			// EmailText as an empty string.
			EmailText = xmlElement["EmailText"]?.InnerText ?? "";
		}
	}
}
