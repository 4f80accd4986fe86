/*
 * Queues a Weibo post for a user with the message, the access token, and the app key and secret.
 * These five values go under a WeiboShare element ahead of the shared job fields. On load they are
 * read back after the base fields, and each one is required.
 */
using ValsaVik.Common.Helpers;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class WeiboSharingQueueJob : AbstractSharingQueueJob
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

		public string AppKey
		{
			get; set;
		}

		public string AppSecret
		{
			get; set;
		}

		public WeiboSharingQueueJob()
			: base("Weibo")
		{
		}

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("WeiboShare");

			xmlElement.AppendChild("Token", Token);
			xmlElement.AppendChild("Message", Message);
			xmlElement.AppendChild("User", User);
			xmlElement.AppendChild("AppKey", AppKey);
			xmlElement.AppendChild("AppSecret", AppSecret);

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);
			Token = xmlElement["Token"].InnerText;
			Message = xmlElement["Message"].InnerText;
			User = xmlElement["User"].InnerText;
			AppKey = xmlElement["AppKey"].InnerText;
			AppSecret = xmlElement["AppSecret"].InnerText;
		}
	}
}
