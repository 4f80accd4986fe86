/*
 * One email recipient, its address and full name, marked for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	[DataContract]
	public class EmailInfo
	{
		[DataMember]
		public string Email { get; set; }

		[DataMember]
		public string FullName { get; set; }
	}
}
