using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace ValsaVik.EventCloud
{
    /// <summary>
    /// What a guest charge pays for; only Text is sent as a "kind".
    /// </summary>
    public enum ChargeType
    {
        Print,
        Text,
    }

    /// <summary>
    /// When the survey is shown, by its wire names.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SuveyShowOn
    {
        [EnumMember(Value = "before_sharing")]
        BeforeSharing,
        [EnumMember(Value = "after_sharing")]
        AfterSharing,
    }

    /// <summary>
    /// The kind of a survey question, by its wire names. Radio is the single-choice and Checkbox the
    /// multiple-choice kind; the other names that callers use for them are aliases of the same values,
    /// written under the wire name of the kind they stand for.
    /// </summary>
    [JsonConverter(typeof(SurveyQuestonTypeConverter))]
    public enum SurveyQuestonType
    {
        [EnumMember(Value = "string")]
        String,
        [EnumMember(Value = "text")]
        Text,
        [EnumMember(Value = "radio")]
        Radio,
        [EnumMember(Value = "checkbox")]
        Checkbox,

        Choice = Radio,
        ChoiceSingle = Radio,
        SingleChoice = Radio,
        Select1 = Radio,
        MultipleChoice = Checkbox,
        SelectMany = Checkbox,
    }

    /// <summary>
    /// Reads a <see cref="SurveyQuestonType"/> as <see cref="StringEnumConverter"/> does, and writes it
    /// by the wire name of the member that carries one: Json.NET alone may pick an alias's name.
    /// </summary>
    public class SurveyQuestonTypeConverter : StringEnumConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var member = typeof(SurveyQuestonType).GetFields(BindingFlags.Public | BindingFlags.Static)
                .First(f => f.IsDefined(typeof(EnumMemberAttribute)) && f.GetValue(null).Equals(value));
            writer.WriteValue(member.GetCustomAttribute<EnumMemberAttribute>().Value);
        }
    }

    /// <summary>
    /// The service a file was shared through; its lowercased name is sent as "service".
    /// </summary>
    public enum SharingType
    {
        Email,
        Facebook,
        Twitter,
        Mms,
        Instagram,
        Print,
        Weibo,
    }
}
