using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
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
    /// multiple-choice kind; the other names that callers use for them are aliases of the same values.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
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
