/*
 * Defines serializable records that hold a user's files and survey response, with one subclass per
 * channel adding that channel's contact or profile fields. The KnownType list lets a
 * DataContractSerializer write and read any of these subclasses through a member typed as
 * UserData. A subclass missing from that list cannot round-trip this way.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValsaVik.SocialNetworking
{
    [DataContract]
    [KnownType(typeof(MmsUserData))]
    [KnownType(typeof(EmailUserData))]
    [KnownType(typeof(FacebookUserData))]
    [KnownType(typeof(TwitterUserData))]
    [KnownType(typeof(InstagramUserData))]
    [KnownType(typeof(WeiboUserData))]
    [KnownType(typeof(PrintUserData))]
    public abstract class UserData
    {
        [DataMember]
        public List<String> Files { get; set; }

        [DataMember]
        public String Metadata { get; set; }

        [DataMember]
        public Int32 SurveyResponseID { get; set; }

        /// <summary>
        /// DataContractSerializer does not call constructors when it deserializes. A deserialized
        /// object's Files therefore holds only what the data carried, and it can be null if the
        /// member was absent. The empty list applies only to objects created in code.
        /// </summary>
        public UserData()
        {
            Files = new List<string>();
        }
    }

    [DataContract]
    public class MmsUserData : UserData
    {
        [DataMember]
        public String Mms { get; set; }
    }

    [DataContract]
    public class EmailUserData : UserData
    {
        [DataMember]
        public String Email { get; set; }
        [DataMember]
        public String FullName { get; set; }
    }

    [DataContract]
    public class InstagramUserData : UserData
    {
        [DataMember]
        public String UserName { get; set; }
        /// <summary>
        /// This property has no DataMember attribute, so it is left out of the serialized form and
        /// reads as zero after deserializing.
        /// </summary>
        public Int32 FriendCount { get; set; }
    }

    [DataContract]
    public class FacebookUserData : UserData
    {
        [DataMember]
        public String ScreenName { get; set; }
        [DataMember]
        public String FirstName { get; set; }
        [DataMember]
        public String LastName { get; set; }
        [DataMember]
        public String Email { get; set; }
        [DataMember]
        public String City { get; set; }
        [DataMember]
        public String State { get; set; }
        [DataMember]
        public String Gender { get; set; }
        /// <summary>
        /// Nullable, so an unknown birth date stays null instead of taking DateTime's default
        /// value.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public Int32 SocialReach { get; set; }
    }

    [DataContract]
    public class TwitterUserData : UserData
    {
        [DataMember]
        public String ScreenName { get; set; }
        [DataMember]
        public String FirstName { get; set; }
        [DataMember]
        public String LastName { get; set; }
        [DataMember]
        public String Email { get; set; }
        [DataMember]
        public String City { get; set; }
        [DataMember]
        public String State { get; set; }
        [DataMember]
        public String Gender { get; set; }
        /// <summary>
        /// Nullable, as in the Facebook record, so an unknown birth date stays null.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public Int32 SocialReach { get; set; }
    }

    [DataContract]
    public class WeiboUserData : UserData
    {
        [DataMember]
        public String FullName { get; set; }
        [DataMember]
        public String Username { get; set; }
        [DataMember]
        public String City { get; set; }
        [DataMember]
        public String Province { get; set; }
        [DataMember]
        public int FriendCount { get; set; }
    }

    [DataContract]
    public class PrintUserData : UserData
    {
        [DataMember]
        public String Email { get; set; }
        [DataMember]
        public String FullName { get; set; }
    }
}
