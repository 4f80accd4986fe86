/*
 * Links an answer value, as text, to a question by its id.
 */
using Newtonsoft.Json;

namespace ValsaVik.EventCloud
{
    public class SurveyAnswer
    {
        [JsonProperty("question_id")]
        public int ID { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
