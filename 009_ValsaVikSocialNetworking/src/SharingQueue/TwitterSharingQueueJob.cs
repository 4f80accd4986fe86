/*
 * Queues a tweet for a user, holding the message, the user's token and token secret, and the
 * consumer key and secret that go with them. GetSettings writes the six values under a
 * TwitterShare element, ahead of the shared job fields added by the base class. ApplySettings
 * reads the base fields first and then these six; a missing element makes the read throw.
 */
using ValsaVik.Common.Helpers;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class TwitterSharingQueueJob : AbstractSharingQueueJob
	{
		public string User
		{
			get; set;
		}

		public string Message
		{
			get; set;
		}

		public string Token
		{
			get; set;
		}

		public string TokenSecret
		{
			get; set;
		}

		public string TwitterConsumerKey
		{
			get; set;
		}

		public string TwitterConsumerSecret
		{
			get; set;
		}

		public TwitterSharingQueueJob()
			: base("Twitter")
		{
		}

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("TwitterShare");

			xmlElement.AppendChild("Token", Token);
			xmlElement.AppendChild("TokenSecret", TokenSecret);
			xmlElement.AppendChild("Message", Message);
			xmlElement.AppendChild("User", User);
			xmlElement.AppendChild("TwitterConsumerKey", TwitterConsumerKey);
			xmlElement.AppendChild("TwitterConsumerSecret", TwitterConsumerSecret);

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);
			Token = xmlElement["Token"].InnerText;
			TokenSecret = xmlElement["TokenSecret"].InnerText;
			Message = xmlElement["Message"].InnerText;
			User = xmlElement["User"].InnerText;
			TwitterConsumerKey = xmlElement["TwitterConsumerKey"].InnerText;
			TwitterConsumerSecret = xmlElement["TwitterConsumerSecret"].InnerText;
		}
	}
}
