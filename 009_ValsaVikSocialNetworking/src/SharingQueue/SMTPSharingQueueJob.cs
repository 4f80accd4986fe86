using ValsaVik.Common.Helpers;
using System;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	/// <summary>
	/// The e-mail job sent through an SMTP server: the same recipients, message and files, and
	/// the server with its sign-in. Saved under SMTPEmailShare.
	/// </summary>
	class SMTPSharingQueueJob : SendgridSharingQueueJob
	{
		public SMTPSharingQueueJob()
		{
		}

		/// <summary>
		/// Takes over everything the e-mail job holds, through its saved form.
		/// </summary>
		public SMTPSharingQueueJob(SendgridSharingQueueJob email)
		{
			base.ApplySettings(email.GetSettings());
		}

		public string Server { get; set; }
		public int Port { get; set; }
		public bool SSL { get; set; }
		public string Username { get; set; }
		public string Password { get; set; }

		public override XmlElement GetSettings()
		{
			var email = base.GetSettings();
			var xmlElement = email.OwnerDocument.CreateElement("SMTPEmailShare");
			while (email.HasChildNodes)
				xmlElement.AppendChild(email.FirstChild);
			xmlElement.AppendChild("Server", Server);
			xmlElement.AppendChild("Port", Port.ToString());
			xmlElement.AppendChild("SSL", SSL.ToString());
			xmlElement.AppendChild("Username", Username);
			xmlElement.AppendChild("Password", Password);
			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);
			Server = xmlElement["Server"].InnerText;
			Port = Int32.Parse(xmlElement["Port"].InnerText);
			SSL = Boolean.Parse(xmlElement["SSL"].InnerText);
			Username = xmlElement["Username"].InnerText;
			Password = xmlElement["Password"].InnerText;
		}
	}
}
