using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ValsaVik.EventCloud
{
    /// <summary>
    /// Event data from the events endpoints. SurveyId is overwritten by GetEvent from the booth
    /// survey, not taken from this payload.
    /// </summary>
    public class EventSettings
    {
        /// <summary><c>id</c> Event Id </summary>
        [JsonProperty("id")]
        public int Id { get; set; }

        /// <summary> <c>name</c> Name of the event</summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary> <c>date</c> Date of the event, in the local event timezone</summary>
        [JsonProperty("date")]
        public DateTime Date { get; set; }

        /// <summary> <c>start_at</c> Start time of the event, in the local event timezone. i.e. (11:30 pm)</summary>
        [JsonProperty("start_at")]
        public DateTime StartAt { get; set; }

        /// <summary> <c>end_at</c> End time of the event, in the local event timezone. i.e. (1:15 am)</summary>
        [JsonProperty("end_at")]
        public DateTime EndAt { get; set; }

        /// <summary> <c>published</c> TRUE if the event is published, FALSE otherwise </summary>
        [JsonProperty("published")]
        public bool Published { get; set; }

        /// <summary> <c>survey_id</c> (Nullable) the ID for the survey displayed by the sharing station should it receive it via the API.
        /// This ID should be used to retrieve the results of the survey and to get more 
        /// information about the survey itself. </summary>
        [JsonProperty("survey_id")]
        public int? SurveyId { get; set; }

        /// <summary> <c>template_id</c></summary>
        [JsonProperty("template_id")]
        public int? TemplateId { get; set; }

        /// <summary> <c>chinese_traditional_template_id</c></summary>
        [JsonProperty("chinese_traditional_template_id")]
        public int? ChineseTraditionalTemplateId { get; set; }

        /// <summary> <c>chinese_simplified_template_id</c></summary>
        [JsonProperty("chinese_simplified_template_id")]
        public int? ChineseSimplifiedTemplateId { get; set; }

        /// <summary> <c>photos_count</c> </summary>
        [JsonProperty("photos_count")]
        public int PhotosCount { get; set; }

        /// <summary> <c>text_credits_count</c> </summary>
        [JsonProperty("text_credits_count")]
        public int TextCredits { get; set; }

        /// <summary> <c>tracks_count</c> </summary>
        [JsonProperty("tracks_count")]
        public int TracksCount { get; set; }

        /// <summary> <c>online_booth</c> </summary>
        [JsonProperty("online_booth")]
        public bool IsVirtualEvent { get; set; }

        /// <summary> <c>user_ids</c> </summary>
        [JsonProperty("user_ids")]
        public List<object> UserIds { get; set; }

        /// <summary> <c>microsite</c> Microsites </summary>
        [JsonProperty("microsite")]
        public Microsite Microsite { get; set; }

        /// <summary> <c>sharing_station</c> Sharing station object</summary>
        [JsonProperty("sharing_station")]
        public SharingStation Settings { get; set; }

        /// <summary>
        /// The parameterless override shows the detailed form, while ToString(bool) defaults to the
        /// short form.
        /// </summary>
        public override string ToString()
        {
            return ToString(true);
        }
        public string ToString(bool detailed = false)
        {
            var state = "";
            // The state suffix is only added when detailed and at least one flag is set. Example:
            // a virtual, published event shows "05/01/2024 Gala (Virtual | Published)". With
            // neither flag set, Trim removes the trailing space.
            if (detailed && (Published || IsVirtualEvent))
            {
                state = "(";
                if (IsVirtualEvent)
                    state += "Virtual";

                if(Published && IsVirtualEvent)
                    state += " | ";
                if (Published)
                    state += "Published";
                state += ")";
            }
            // The date format is fixed as MM/dd/yyyy, but separators follow the current culture.
            return $"{Date.ToString("MM/dd/yyyy")} {Name} {state}"
                .Trim();
        }
    }
}
