/*
 * Describes a survey question and its options as read from JSON, with a kind, a screen URL, and a
 * screen path that is kept out of JSON.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace ValsaVik.EventCloud
{
    [Serializable]
    public class SurveyQuestion
    {
        [JsonProperty(PropertyName = "id")]
        public Int32 ID { get; set; }

        [JsonProperty(PropertyName = "description")]
        public String Description { get; set; }

        [JsonProperty(PropertyName = "question_screen_url")]
        public String QuestionScreenUrl { get; set; }

        /// <summary>
        /// JsonIgnore keeps this path out of serialization, so it holds only what code sets after
        /// loading.
        /// </summary>
        [JsonIgnore]

        public String QuestionScreenPath { get; set; }

        /// <summary>
        /// Starts as String, so a question whose JSON has no "kind" key keeps that kind.
        /// </summary>
        [JsonProperty(PropertyName = "kind")]
        public SurveyQuestonType Kind { get; set; } = SurveyQuestonType.String;

        [JsonProperty(PropertyName = "question_options")]
        public List<SurveyQuestionOption> Options { get; set; } = new List<SurveyQuestionOption>();
    }

    [Serializable]
    public class SurveyQuestionOption
    {
        [JsonProperty(PropertyName = "id")]
        public Int32 ID { get; set; }

        [JsonProperty(PropertyName = "value")]
        public String Value { get; set; }
    }
}
