/*
 * WCF data contracts for share requests: the base holds the files and metadata that every channel
 * uses, and each subclass adds what its channel needs, such as messages, tokens, email addresses
 * or phone numbers.
 */
using ValsaVik.Classes;
using ValsaVik.SocialNetworking.SharingQueue;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValsaVik.Service
{
	/// <summary>
	/// The KnownType list lets the serializer send any of these subclasses where a ShareRequest is
	/// expected; a new subclass must be added to it.
	/// </summary>
	[DataContract]
	[KnownType(typeof(FacebookShareRequest))]
	[KnownType(typeof(TwitterShareRequest))]
	[KnownType(typeof(InstagramShareRequest))]
	[KnownType(typeof(EmailShareRequest))]
	[KnownType(typeof(MMSShareRequest))]
	[KnownType(typeof(PrintRequest))]
	public abstract class ShareRequest
	{
		/// <summary>
		/// Paths of the files to share.
		/// </summary>
		[DataMember]
		public List<string> Files { get; set; }

		[DataMember]
		public string Metadata { get; set; }
	}

	[DataContract]
	public class FacebookShareRequest : ShareRequest
	{
		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public string Token { get; set; }

		[DataMember]
		public bool Like { get; set; }
	}

	[DataContract]
	public class TwitterShareRequest : ShareRequest
	{
		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public string Token { get; set; }

		[DataMember]
		public string TokenSecret { get; set; }

		[DataMember]
		public string Username { get; set; }
	}
	[DataContract]
	public class InstagramShareRequest : ShareRequest
	{
		[DataMember]
		public string Message { get; set; }

		[DataMember]
		public string Username { get; set; }

		[DataMember]
		public string Password { get; set; }
	}
	[DataContract]
	public class EmailShareRequest : ShareRequest
	{
		[DataMember]
		public List<EmailInfo> Emails { get; set; }
	}
	[DataContract]
	public class MMSShareRequest : ShareRequest
	{
		[DataMember]
		public List<string> Numbers { get; set; }
	}
	[DataContract]
	public class PrintRequest : ShareRequest
	{
		/// <summary>
		/// Number of copies to print, together with optional email addresses.
		/// </summary>
		[DataMember]
		public int Count { get; set; }

		[DataMember]
		public List<EmailInfo> Emails { get; set; }
	}
}
