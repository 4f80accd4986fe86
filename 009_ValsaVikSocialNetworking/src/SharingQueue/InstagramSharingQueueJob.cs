/*
 * Queues an Instagram post made with a username and password, a message, and a flag for whether
 * the media is shared as video. The four values are stored under an InstagramShare element ahead
 * of the shared job fields and read back after them. All four elements are required on load.
 */
using ValsaVik.Common.Helpers;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class InstagramSharingQueueJob : AbstractSharingQueueJob
	{
		public string Message
		{
			get; set;
		}

		public string Username
		{
			get; set;
		}

		public string Password
		{
			get; set;
		}

		public bool ShareAsVideo
		{
			get; set;
		}
		public InstagramSharingQueueJob()
			: base("Instagram")
		{
		}

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("InstagramShare");

			xmlElement.AppendChild("Username", Username);
			xmlElement.AppendChild("Password", Password);
			xmlElement.AppendChild("Message", Message);
			xmlElement.AppendChild("ShareAsVideo", ShareAsVideo.ToString());

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);
			Username = xmlElement["Username"].InnerText;
			Password = xmlElement["Password"].InnerText;
			Message = xmlElement["Message"].InnerText;
			ShareAsVideo = bool.Parse(xmlElement["ShareAsVideo"].InnerText);
		}
	}
}
