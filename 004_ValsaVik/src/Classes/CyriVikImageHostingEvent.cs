/*
 * Describes one hosted event for data-contract serialization, mapping ID, Title and Date to the
 * eventcode, eventtitle and eventdate members; ToString returns the title.
 */
using System;
using System.Runtime.Serialization;


namespace ValsaVik.Classes
{
	[DataContract]
	public class CyriVikImageHostingEvent
	{
        [DataMember(Name = "eventcode")]
        public string ID { get; set; }
        [DataMember(Name = "eventtitle")]
        public string Title { get; set; }
        [DataMember(Name = "eventdate")]
		public DateTime Date {get; set;}

		public override string ToString()
		{
			return Title;
		}
	}
}
