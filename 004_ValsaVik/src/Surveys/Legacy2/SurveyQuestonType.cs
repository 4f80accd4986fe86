/*
 * Legacy survey question types, serialized as lowercase JSON strings.
 */
namespace ValsaVik.Surveys.Legacy2
{
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using System.Runtime.Serialization;

    /// <summary>
    /// StringEnumConverter uses each EnumMember value, so Checkbox becomes "checkbox"; changing a
    /// Value changes the JSON, while renaming a member does not.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum SurveyQuestonType
    {
        [EnumMember(Value = "string")]
        String,
        [EnumMember(Value = "text")]
        Text,
        [EnumMember(Value = "checkbox")]
        Checkbox,
        [EnumMember(Value = "radio")]
        Radio,
        [EnumMember(Value = "multiselect")]
        Multiselect
    }

}
