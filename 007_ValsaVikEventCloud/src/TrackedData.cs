/*
 * Collects the data tracked for one shared file: the event, the sharing channel, the file's name
 * and cloud id, and whatever profile details the person gave. GetJObject turns this into a JSON
 * object, always sending the core keys and opt_in and adding profile keys only when they hold a
 * value. Copy and the copy constructor duplicate every property one by one, so a new property must
 * also be added to Copy and GetJObject to survive copying and reach the JSON.
 */
using Newtonsoft.Json.Linq;
using System;
using ValsaVik.Common;

namespace ValsaVik.EventCloud
{
    [Serializable]
    public class TrackedData
    {
        public TrackedData()
        {

        }

        /// <summary>
        /// Copies every property of trackedData into the new instance; a null argument throws
        /// NullReferenceException on the first read.
        /// </summary>
        public TrackedData(TrackedData trackedData)
        {
            Copy(trackedData, this);
        }


        public int EventId { get; set; }
        public SharingType SharingType { get; set; }
        public String FileName { get; set; }
        public int FileEventCloudId { get; set; }


        public String FirstName { get; set; }
        public String LastName { get; set; }
        public String FullName { get; set; }
        public String Email { get; set; }
        public DateTime? BirthDate { get; set; }
        public String Gender { get; set; }
        public String City { get; set; }
        public String State { get; set; }
        public int? FriendsCount { get; set; }
        public String Username { get; set; }

        public String MobileNumber { get; set; }

        public String Kind { get; set; }
        public DateTime? CreatedAt { get; set; }
        public DateTime? UpdatedAt { get; set; }

        public bool OptIn { get; set; }

        public string ResponseId { get; set; }


        public JObject GetJObject()
        {
            var r = new JObject();
            r.Add(new JProperty("event_Id", EventId));
            // The channel is sent as the enum member's name in lower case.
            r.Add(new JProperty("service", SharingType.ToString().ToLower()));
            // file_name is added even when FileName is null, which gives a JSON null, unlike the
            // profile fields below.
            r.Add(new JProperty("file_name", FileName));
            r.Add(new JProperty("id", FileEventCloudId));

            // Strings are left out when null or empty, and nullable values when null; for example,
            // an empty FirstName and a null BirthDate add neither first_name nor birth_date.
            if (!String.IsNullOrEmpty(FirstName)) r.Add(new JProperty("first_name", FirstName));
            if (!String.IsNullOrEmpty(LastName)) r.Add(new JProperty("last_name", LastName));
            if (!String.IsNullOrEmpty(FullName)) r.Add(new JProperty("full_name", FullName));
            if (!String.IsNullOrEmpty(Email)) r.Add(new JProperty("email", Email));
            if (BirthDate != null) r.Add(new JProperty("birth_date", BirthDate.Value));
            if (!String.IsNullOrEmpty(Gender)) r.Add(new JProperty("gender", Gender));
            if (!String.IsNullOrEmpty(City)) r.Add(new JProperty("city", City));
            if (!String.IsNullOrEmpty(State)) r.Add(new JProperty("state", State));
            if (FriendsCount != null) r.Add(new JProperty("friends_count", FriendsCount.Value));
            if (!String.IsNullOrEmpty(Username)) r.Add(new JProperty("username", Username));
            if (!String.IsNullOrEmpty(MobileNumber)) r.Add(new JProperty("mobile_number", MobileNumber));
            if (!String.IsNullOrEmpty(Kind)) r.Add(new JProperty("kind", Kind));
            if (CreatedAt != null) r.Add(new JProperty("created_at", CreatedAt.Value));
            if (UpdatedAt != null) r.Add(new JProperty("updated_at", UpdatedAt.Value));
            // opt_in is always sent, so false is written out rather than omitted.
            r.Add(new JProperty("opt_in", OptIn));
            if (!String.IsNullOrEmpty(ResponseId)) r.Add(new JProperty("response_id", ResponseId));


            return r;
        }

        public TrackedData Copy()
        {
            var r = new TrackedData();
            Copy(this, r);

            return r;
        }

        /// <summary>
        /// Every property is a string, a value type or a nullable value, so this
        /// property-by-property copy leaves the two objects independent. It reads nothing from
        /// this, only from from and to.
        /// </summary>
        public void Copy(TrackedData from, TrackedData to)
        {
            to.EventId = from.EventId;
            to.SharingType = from.SharingType;
            to.FileName = from.FileName;
            to.FileEventCloudId = from.FileEventCloudId;

            to.FirstName = from.FirstName;
            to.LastName = from.LastName;
            to.FullName = from.FullName;
            to.Email = from.Email;
            to.BirthDate = from.BirthDate;
            to.Gender = from.Gender;
            to.City = from.City;
            to.State = from.State;
            to.FriendsCount = from.FriendsCount;
            to.Username = from.Username;
            to.MobileNumber = from.MobileNumber;
            to.Kind = from.Kind;
            to.CreatedAt = from.CreatedAt;
            to.UpdatedAt = from.UpdatedAt;
            to.OptIn = from.OptIn;
            to.ResponseId = from.ResponseId;
        }
    }
}
