/*
 * Queues an MMS to one phone number with the message text and Twilio account details.
 * TwilioCustomAccount is saved alongside the Twilio account SID, token and sender number. These
 * six values go under an MMSShare element ahead of the shared job fields. On load the base fields
 * are read first, and each of the six elements must exist, or the indexer's null makes the read
 * throw.
 */
using ValsaVik.Common.Helpers;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class MMSSharingQueueJob : AbstractSharingQueueJob
	{

		public MMSSharingQueueJob()
			: base("MMS")
		{

		}

		public string Number
		{
			get;
			set;
		}

		public bool TwilioCustomAccount
		{
			get;
			set;
		}

		public string TwilioAccountSid
		{
			get;
			set;
		}

		public string TwilioToken
		{
			get;
			set;
		}

		public string TwilioFromNumber
		{
			get;
			set;
		}

		public string TwilioMessage
		{
			get;
			set;
		}

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("MMSShare");

			xmlElement.AppendChild("Number", Number);
			xmlElement.AppendChild("TwilioCustomAccount", TwilioCustomAccount.ToString());
			xmlElement.AppendChild("TwilioAccountSid", TwilioAccountSid);
			xmlElement.AppendChild("TwilioToken", TwilioToken);
			xmlElement.AppendChild("TwilioFromNumber", TwilioFromNumber);
			xmlElement.AppendChild("TwilioMessage", TwilioMessage);

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);

			Number = xmlElement["Number"].InnerText;
			// Reads the True/False text written by bool.ToString; any other text throws
			// FormatException.
			TwilioCustomAccount = bool.Parse(xmlElement["TwilioCustomAccount"].InnerText);
			TwilioAccountSid = xmlElement["TwilioAccountSid"].InnerText;
			TwilioToken = xmlElement["TwilioToken"].InnerText;
			TwilioFromNumber = xmlElement["TwilioFromNumber"].InnerText;
			TwilioMessage = xmlElement["TwilioMessage"].InnerText;
		}
	}
}
