/*
 * Queues a LinkedIn share holding the message and the API key, secret key and access token used to
 * post it. GetSettings writes them under a LinkedInShare element before the shared job fields.
 * ApplySettings reads the shared fields first and then these four, each of which must be present.
 */
using ValsaVik.Common.Helpers;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class LinkedInQueueJob : AbstractSharingQueueJob
	{
		public string Message
		{
			get; set;
		}

		public string ApiKey
		{
			get; set;
		}

		public string SecretKey
		{
			get; set;
		}

		public string AccessToken
		{
			get; set;
		}

		public LinkedInQueueJob()
			: base("LinkedIn")
		{
		}

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("LinkedInShare");

			xmlElement.AppendChild("Message", Message);
			xmlElement.AppendChild("ApiKey", ApiKey);
			xmlElement.AppendChild("SecretKey", SecretKey);
			xmlElement.AppendChild("AccessToken", AccessToken);

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);
			Message = xmlElement["Message"].InnerText;
			ApiKey = xmlElement["ApiKey"].InnerText;
			SecretKey = xmlElement["SecretKey"].InnerText;
			AccessToken = xmlElement["AccessToken"].InnerText;
		}
	}
}
