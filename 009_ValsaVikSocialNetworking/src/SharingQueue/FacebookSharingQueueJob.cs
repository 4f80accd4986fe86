/*
 * Queues a Facebook share: the post message, the access token, the album, an optional like of a
 * web page and whether a GIF is shared as a link. GetSettings writes these under a FacebookShare
 * element before the shared job fields. ApplySettings reads the shared fields first and then
 * these, and every one of them must be present.
 */
using ValsaVik.Common.Helpers;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	class FacebookSharingQueueJob : AbstractSharingQueueJob
	{
		public string Message
		{
			get; set;
		}

		public string Token
		{
			get; set;
		}

		public bool Like
		{
			get; set;
		}

		/// <summary>
		/// Saved separately from Like, so whether the like has already been done survives a save
		/// and reload.
		/// </summary>
		public bool LikePerformed
		{
			get; set;
		}

		public string FacebookAlbum
		{
			get; set;
		}

		public string FacebookLikeWebpage
		{
			get; set;
		}

		public bool ShareGifAsLink { get; set; }

		public FacebookSharingQueueJob() : base("Facebook") { }

		public override XmlElement GetSettings()
		{
			var xmlDoc = new XmlDocument();
			var xmlElement = xmlDoc.CreateElement("FacebookShare");

			xmlElement.AppendChild("Token", Token);
			xmlElement.AppendChild("Message", Message);
			xmlElement.AppendChild("Like", Like.ToString());
			xmlElement.AppendChild("LikePerformed", LikePerformed.ToString());
			xmlElement.AppendChild("FacebookAlbum", FacebookAlbum);
			xmlElement.AppendChild("FacebookLikeWebpage", FacebookLikeWebpage);
			xmlElement.AppendChild("ShareGifAsLink", ShareGifAsLink.ToString());

			this.GetSettings(xmlElement);

			return xmlElement;
		}

		/// <summary>
		/// bool.Parse accepts the True/False text that bool.ToString wrote, ignoring case, and
		/// throws FormatException on anything else.
		/// </summary>
		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);
			Token = xmlElement["Token"].InnerText;
			Message = xmlElement["Message"].InnerText;
			Like = bool.Parse(xmlElement["Like"].InnerText);
			LikePerformed = bool.Parse(xmlElement["LikePerformed"].InnerText);
			FacebookAlbum = xmlElement["FacebookAlbum"].InnerText;
			FacebookLikeWebpage = xmlElement["FacebookLikeWebpage"].InnerText;
			ShareGifAsLink = bool.Parse(xmlElement["ShareGifAsLink"].InnerText);
		}
	}
}
