/*
 * Queues publishing the job's event to PublishURL with a token, saved under a PublishEvent element
 * ahead of the shared job fields.
 */
using System.Xml;
using ValsaVik.Common.Helpers;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class PublishEventSharingQueueJob : AbstractSharingQueueJob
	{

		public PublishEventSharingQueueJob()
			: base("Publish Event")
		{
		}


		public string PublishURL { get; set; }
		public string Token { get; set; }

		/// <summary>
		/// Displays EventName in place of the comma-joined file names.
		/// </summary>
		public override string FileNames => this.EventName;

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("PublishEvent");

			xmlElement.AppendChild("PublishURL", PublishURL);
			xmlElement.AppendChild("Token", Token);

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);

			PublishURL = xmlElement["PublishURL"].InnerText;
			Token = xmlElement["Token"].InnerText;
		}
	}
}
