/*
 * Defines the string names that campaign enums take on the wire through their EnumMember values,
 * and the autoresponder options sent with a campaign. AutoResponder lets callers set Days as a
 * list of weekdays but serializes "days" as a dictionary of the ISO weekday numbers not in that
 * list, which Helper computes on every read. CndParser turns text conditions whose parts are
 * separated by "=>" into SegmentCondition values, dropping any string it cannot parse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace MailChimp.Types
{
    public static partial class Campaign
    {
        /// <summary>
        /// The DataContractSerializer writes the EnumMember string, not the numeric value, so
        /// renaming a member is safe but changing a Value string changes what is sent.
        /// </summary>
        [DataContract(Namespace = "")]
        public enum Type
        {
            [EnumMember(Value = "regular")]
            Regular = 0,
            [EnumMember(Value = "plaintext")]
            PlainText = 1,
            [EnumMember(Value = "absplit")]
            ABSplit = 2,
            [EnumMember(Value = "rss")]
            RSS = 3,
            [EnumMember(Value = "inspection")]
            Inspection = 4,
            [EnumMember(Value = "trans")]
            Trans = 5,
            [EnumMember(Value = "auto")]
            Auto = 6
        }

        [DataContract(Namespace = "")]
        public enum ContentType
        {
            [EnumMember(Value = "html")]
            Html = 0,
            [EnumMember(Value = "template")]
            Template = 1,
            [EnumMember(Value = "url")]
            Url = 2,
            [EnumMember(Value = "cid")]
            CID = 3,
            [EnumMember(Value = "tid")]
            TID = 4,
        }

        [DataContract(Namespace = "")]
        public enum EventType
        {
            [EnumMember(Value = "signup")]
            Signup = 0,
            [EnumMember(Value = "date")]
            Date = 1,
            [EnumMember(Value = "annual")]
            Annual = 2,
            [EnumMember(Value = "birthday")]
            Birthday = 3,
            [EnumMember(Value = "campaignOpen")]
            CampaignOpen = 4,
            [EnumMember(Value = "campaignClicka")]
            CampaignClicka = 5,
            [EnumMember(Value = "campaignClicko")]
            CampaignClicko = 6,
            [EnumMember(Value = "mergeChanged")]
            MergeChanged = 7,
        }

        [DataContract(Namespace = "")]
        public enum OffsetUnits
        {
            [EnumMember(Value = "day")]
            Day = 0,
            [EnumMember(Value = "week")]
            Week = 1,
            [EnumMember(Value = "month")]
            Month = 2,
            [EnumMember(Value = "year")]
            Year = 3
        }

        [DataContract(Namespace = "")]
        public enum OffsetDir
        {
            [EnumMember(Value = "before")]
            Before = 0,
            [EnumMember(Value = "after")]
            After = 1
        }

        /// <summary>
        /// The member names and the wire strings differ: AND is sent as "all" and OR as "any".
        /// </summary>
        [DataContract(Namespace = "")]
        public enum Match
        {
            [EnumMember(Value = "all")]
            AND = 0,
            [EnumMember(Value = "any")]
            OR = 1
        }

        [DataContract(Namespace = "")]
        public enum ScheduleType
        {
            [EnumMember(Value = "daily")]
            Daily = 0,
            [EnumMember(Value = "weekly")]
            Weekly = 1,
            [EnumMember(Value = "monthly")]
            Monthly = 2
        }

        [DataContract(Namespace = "")]
        public enum Status
        {
            [EnumMember(Value = "sent")]
            Sent = 0,
            [EnumMember(Value = "save")]
            Save = 1,
            [EnumMember(Value = "paused")]
            Paused = 2,
            [EnumMember(Value = "schedule")]
            Schedule = 3,
            [EnumMember(Value = "sending")]
            Sending = 4
        }

        [DataContract(Namespace = "")]
        public enum TestEmailType
        {
            [EnumMember(Value = "html")]
            Html = 0,
            [EnumMember(Value = "text")]
            Text = 1
        }

        public static partial class TypeOptions
        {
            /// <summary>
            /// Only fields marked DataMember are serialized, because the class carries
            /// DataContract. Opt-typed fields left at their default of null carry no value.
            /// </summary>
            [Serializable]
            [DataContract(Namespace = "")]
            public class AutoResponder : Base
            {
                [DataMember(Name = "offset-units")]
                public OffsetUnits OffsetUnits = default(OffsetUnits);

                [DataMember(Name = "offset-time")]
                public Opt<int> OffsetTime = default(Opt<int>);

                [DataMember(Name = "offset-dir")]
                public OffsetDir OffsetDir = default(OffsetDir);

                [DataMember(Name = "event")]
                public Opt<EventType> Event = default(Opt<EventType>);

                [DataMember(Name = "event-datemerge")]
                public string EventDatemerge = default(string);

                [DataMember(Name = "campaign_id")]
                public string CampaignID = default(string);

                [DataMember(Name = "campaign_url")]
                public string CampaignUrl = default(string);

                [DataMember(Name = "schedule_hour")]
                public int ScheduleHour = default(int);

                [DataMember(Name = "use_import_time")]
                public bool UseImportTime = default(bool);

                /// <summary>
                /// This field has no DataMember, so it is never written directly and reaches the
                /// output only through ExDays.
                /// </summary>
                public Opt<DayOfWeek[]> Days = default(Opt<DayOfWeek[]>);

                /// <summary>
                /// ExDays is recomputed from Days on each get, so changing Days after construction
                /// is reflected the next time the object is serialized.
                /// </summary>
                [DataMember(Name = "days")]
                internal Opt<Dictionary<int, bool>> ExDays
                {
                    get { return Helper.getExDays<DayOfWeek[]>(Days); }
                }
            }

            internal static class Helper
            {
                /// <summary>
                /// Returns the weekdays missing from xs, each mapped to false. If Common.isoWeekDay
                /// maps xs to {1,2,3,4,5}, the result is {6:false, 7:false}. An empty xs gives all
                /// seven keys from 1 to 7, and duplicate days make no difference because Except
                /// works on sets.
                /// </summary>
                internal static Dictionary<int, bool> BuildExcludedDays(IEnumerable<DayOfWeek> xs)
                {
                    var ys = from z in xs
                             select Common.isoWeekDay(z);
                    return Enumerable.Range(1, 7).ToArray()
                        .Except(ys).ToDictionary(x => x, x => false);
                }

                /// <summary>
                /// A null Opt means no days were given, so null is returned and no day exclusion is
                /// computed. Otherwise the wrapped item is unwrapped and passed to
                /// BuildExcludedDays.
                /// </summary>
                internal static Opt<Dictionary<int, bool>> getExDays<a>(Opt<a> days)
                    where a : IEnumerable<DayOfWeek>
                {
                    if (days != null)
                    {
                        var days_ = days;
                        var xs = days_.item;

                        return new Opt<Dictionary<int, bool>>(
                            Helper.BuildExcludedDays(xs));
                    }
                    else return null;
                }
            }
        }

        internal static class CndParser
        {
            /// <summary>
            /// Returns null, which F# treats as None, for a null or empty string and for any part
            /// count other than three or four. For example, "field =&gt; op =&gt; value" splits
            /// into three parts and uses the three-argument constructor.
            /// </summary>
            internal static FSharpOption<SegmentCondition> ParseCondition(string x)
            {
                if (!(string.IsNullOrEmpty(x)))
                {
                    // The pattern absorbs whitespace around each "=>", so "a=>b" and "a => b"
                    // split the same way.
                    var xs = Regex.Split(x, "\\s*=>\\s*");

                    switch (xs.Length)
                    {
                        // The third part is passed to MCSeqModule.parse before it goes into the
                        // condition.
                        case 1 + 2:
                            return FSharpOption<SegmentCondition>
                                .Some(new SegmentCondition(
                                    xs[0], xs[1], MCSeqModule.parse<string>(xs[2])));
                        // A fourth part is passed through as the constructor's extra string
                        // argument.
                        case 1 + 3:
                            return FSharpOption<SegmentCondition>
                                .Some(new SegmentCondition(
                                    xs[0], xs[1], MCSeqModule.parse<string>(xs[2]), xs[3]));
                        default:
                            return null;
                    }
                }
                else return null;
            }

            /// <summary>
            /// Normalizes the input to a sequence of strings. A SingleValue becomes a one-element
            /// list, a SequenceValue yields its items, and any other value, including null, yields
            /// an empty list.
            /// </summary>
            internal static MCList<SegmentCondition> parse(MCSeq<string> xs)
            {
                var cs = ((Func<IEnumerable<string>>)(() =>
                {
                    if (xs is MCSeq<string>.SingleValue)
                    {
                        MCSeq<string>.SingleValue s = (MCSeq<string>.SingleValue)xs;
                        return FSharpList<string>.Cons(s.item, FSharpList<string>.Empty);
                    }
                    else if (xs is MCSeq<string>.SequenceValue)
                    {
                        return ((MCSeq<string>.SequenceValue)xs).item;
                    }
                    else return FSharpList<string>.Empty;
                }))();

                // The where clause drops strings that ParseCondition rejected, so bad conditions
                // are skipped silently instead of throwing. The remaining conditions keep their
                // input order.
                return MCList<SegmentCondition>.ofSeq(
                    from x in cs
                    select Campaign.CndParser.ParseCondition(x)
                        into m
                        where m != null
                        let v = m.Value
                        select v);
            }
        }
    }
}
