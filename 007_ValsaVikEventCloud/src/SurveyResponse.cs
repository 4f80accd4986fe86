/*
 * Records one survey response: id, service, start time, time spent, media URL and the answers,
 * which are written under "answers_attributes".
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ValsaVik.EventCloud
{
    public class SurveyResponse
    {
        [JsonProperty("id")]
        public int ID { get; set; }

        [JsonProperty("service")]
        public string Service { get; set; }

        /// <summary>
        /// Started is not nullable, so a JSON null here makes Json.NET throw during
        /// deserialization.
        /// </summary>
        [JsonProperty("started")]
        public DateTime Started { get; set; }

        [JsonProperty("time_spent")]
        public int TimeSpent { get; set; }

        [JsonProperty("media_url")]
        public string MediaUrl { get; set; }

        [JsonProperty("answers_attributes")]
        public List<SurveyAnswer> Answers { get; set; } = new List<SurveyAnswer>();


    }
}
