/*
 * Queues an upload of event data to the API at ApiURL, identified by AuthID and ClientID, along
 * with a list of guests. Each guest is stored as a Guest element whose attributes hold its Id and
 * IdType. The list starts empty in the constructor, and ApplySettings appends to it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ValsaVik.Common.Helpers;
using ValsaVik.SocialNetworking.Fish;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class FishUploadSharingQueueJob : AbstractSharingQueueJob
	{

		public FishUploadSharingQueueJob()
			: base("Fish Upload")
		{
			this.Guests = new List<Guest>();
		}

		public string ApiURL { get; set; }
		public string AuthID { get; set; }
		public string ClientID { get; set; }
		public List<Guest> Guests { get; set; }

		/// <summary>
		/// Displays EventName in place of the comma-joined file names.
		/// </summary>
		public override string FileNames => this.EventName;

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("FishUpload");

			xmlElement.AppendChild("ApiURL", ApiURL);
			xmlElement.AppendChild("AuthID", AuthID);
			xmlElement.AppendChild("ClientID", ClientID);

			foreach (var guest in this.Guests)
			{
				// The returned element receives the guest's Id under the attribute name AuthID,
				// which ApplySettings reads back under the same name.
				var guestElement = xmlElement.AppendChild("Guest", "");
				guestElement.SetAttribute("AuthID", guest.Id);
				guestElement.SetAttribute("IdType", guest.IdType.ToString());
				xmlElement.AppendChild(guestElement);
			}

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);

			ApiURL = xmlElement["ApiURL"].InnerText;
			AuthID = xmlElement["AuthID"].InnerText;
			ClientID = xmlElement["ClientID"].InnerText;

			// Matches Guest elements at any depth; an IdType that names no GuestIdType member, or
			// an empty attribute, makes Enum.Parse throw.
			foreach (XmlElement element in xmlElement.GetElementsByTagName("Guest"))
			{
				this.Guests.Add(new Guest
				{
					Id = element.GetAttribute("AuthID"),
					IdType = (GuestIdType)Enum.Parse(typeof(GuestIdType), element.GetAttribute("IdType"))
				});
			}
		}
	}
}
