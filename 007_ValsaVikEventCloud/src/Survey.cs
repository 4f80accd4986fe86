/*
 * Describes a survey read from JSON: title, description, a mandatory flag, when it is shown, a
 * welcome screen URL and its questions in JSON order. [Serializable] also lets it pass through
 * runtime serialization.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ValsaVik.EventCloud
{
    [Serializable]
    public class Survey
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "mandatory")]
        public bool Mandatory { get; set; }

        [JsonProperty(PropertyName = "show_on")]
        public SuveyShowOn ShowOn { get; set; }

        [JsonProperty(PropertyName = "welcome_screen_url")]
        public string WelcomeScreenUrl { get; set; }

        /// <summary>
        /// Starts as an empty list, so a survey with no "questions" key yields no questions rather
        /// than null.
        /// </summary>
        [JsonProperty(PropertyName = "questions")]
        public List<SurveyQuestion> Questions { get; set; } = new List<SurveyQuestion>();
    }
}
