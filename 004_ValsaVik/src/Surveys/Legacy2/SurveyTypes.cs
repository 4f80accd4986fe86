/*
 * Defines the survey, question, option, answer and response shapes exchanged as JSON. Each
 * JsonProperty maps a C# property to a lowercase, underscore-separated key. A Survey carries its
 * questions, each question carries its options, and a SurveyResponse carries answers keyed by id.
 * Questions and options can be cloned, so an edited copy does not share an options list with its
 * source.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ValsaVik.Surveys.Legacy2
{
    public class SurveyQuestion : ICloneable
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }
        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "kind")]
        public SurveyQuestonType Kind { get; set; } = SurveyQuestonType.String;

        [JsonProperty(PropertyName = "question_screen_url")]
        public string QuestionScreenUrl { get; set; }
        [JsonProperty(PropertyName = "options")]
        public List<SurveyOption> Options { get; set; } = new List<SurveyOption>();
        /// <summary>
        /// MemberwiseClone copies the reference to Options, so the list is replaced and each option
        /// cloned. Without this, adding or removing options on the clone would change the original.
        /// </summary>
        public object Clone()
        {
            var clone = (SurveyQuestion)MemberwiseClone();
            clone.Options = new List<SurveyOption>();
            Options.ForEach(o => clone.Options.Add((SurveyOption)o.Clone()));
            return clone;
        }
    }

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

        /// <summary>
        /// Json.NET leaves this initial value in place when the incoming JSON has no show_on key.
        /// </summary>
        [JsonProperty(PropertyName = "show_on")]
        public string ShowOn { get; set; } = "before_sharing";

        [JsonProperty(PropertyName = "welcome_screen_url")]
        public string WelcomeScreenUrl { get; set; }

        /// <summary>
        /// JsonIgnore keeps this property out of both written and parsed JSON.
        /// </summary>
        [JsonIgnore]
        public string WelcomeScreenPath { get; set; }
        [JsonProperty(PropertyName = "questions")]
        public List<SurveyQuestion> Questions { get; set; } = new List<SurveyQuestion>();
    }


    public class SurveyOption : ICloneable
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }

        /// <summary>
        /// A shallow copy is a full copy here, because the only members are an int and an immutable
        /// string.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
    }

    public class SurveyQuestionAnswer
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }

        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }


    public class SurveyResponse
    {
        [JsonProperty(PropertyName = "id")]
        public int ID { get; set; }

        /// <summary>
        /// Unlike the lists above, this property has no initializer, so it stays null when the JSON
        /// has no answers key.
        /// </summary>
        [JsonProperty(PropertyName = "answers")]
        public List<SurveyQuestionAnswer> Answers { get; set; }

        [JsonProperty(PropertyName = "type")]
        public string Type { get; set; }

        [JsonProperty(PropertyName = "started")]
        public DateTime Started { get; set; }

        [JsonProperty(PropertyName = "time_spent")]
        public int Time_Spent { get; set; }

    }
}
