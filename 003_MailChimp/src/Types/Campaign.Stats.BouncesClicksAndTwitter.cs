/*
 * Holds read-only record types for campaign statistics: bounce messages and their counted list,
 * click counts, tweet statuses with a Twitter summary, and click locations. Each value is set
 * once, by its constructor or by a data-contract serializer through the DataMember keys, and is
 * read back only through getter properties. BounceMessage, BounceMessages, ClickStats,
 * TwitterStatus and Twitter test equality field by field in declaration order and stop at the
 * first mismatch. They hash by folding the fields in reverse order with a shift-and-add mix.
 * BounceMessage, ClickStats and TwitterStatus also sort lexicographically in that same field
 * order, with strings compared ordinally and MCDateTime or MCBool compared through F# generic
 * comparison. The object overloads and the parameterless GetHashCode forward to the typed or
 * comparer-based versions, so any field change must be made in all of them together.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Collections;
using Microsoft.FSharp.Core;

namespace MailChimp.Types
{
    public static partial class Campaign
    {
        public static partial class Stats
        {
            public sealed partial class Analytics : IEquatable<Analytics>, IStructuralEquatable
            {
                /// <summary>
                /// Sends an untyped comparison to the typed Equals(Analytics) overload. The as-cast
                /// yields null both for a null argument and for any object of another type, so both
                /// cases return false without calling that overload.
                /// </summary>
                public sealed override bool Equals(object obj) {
                    Analytics f1 = obj as Analytics;
                    if (f1 != null) {
                        return this.Equals(f1);
                    }
                    else {
                        return false;
                    }
                }
            }
            [Serializable]
            [DataContract(Namespace="")]
            public sealed partial class BounceMessage : IEquatable<BounceMessage>, IStructuralEquatable, IComparable<BounceMessage>, IComparable, IStructuralComparable
            {
                /// <summary>
                /// Serialized under the key "date". Like the other fields here, it is internal and
                /// hidden from the debugger, so callers reach it only through the matching
                /// read-only property.
                /// </summary>
                [DataMember(Name="date"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCDateTime date;
                [DataMember(Name="email"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string email;
                [DataMember(Name="message"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string message;
    
                /// <summary>
                /// Stores the three values exactly as given, with no null or format checks. A null
                /// email or message is kept. The hash counts it as 0, and ordinal comparison sorts
                /// null before any string, while two nulls compare equal.
                /// </summary>
                public BounceMessage(MailChimp.Types.MCDateTime date, string email, string message) {
                    this.date = date;
                    this.email = email;
                    this.message = message;
                }
    
                /// <summary>
                /// The CompilationMapping index (0, 1, 2 across Date, Email, Message) gives each
                /// property's position in the record's field order. That is the same order that
                /// comparison and equality walk.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public global::MailChimp.Types.MCDateTime Date {
                    get {
                        return this.date;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public string Email {
                    get {
                        return this.email;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public string Message {
                    get {
                        return this.message;
                    }
                }
    
                /// <summary>
                /// Casts obj before any null check. A non-null object of another type therefore
                /// throws InvalidCastException, while null passes the cast and reaches the obj !=
                /// null branch, which returns 1. Fields are compared lexicographically: date
                /// through MCDateTime's own structural CompareTo with comp, then email, then
                /// message.
                /// </summary>
                public int CompareTo(object obj, IComparer comp) {
                    BounceMessage f1 = (BounceMessage)obj;
                    if (this != null) {
                        if (obj != null) {
                            int c0 = date.CompareTo((object)f1.date, comp);
                            // A non-zero date result decides the order at once. Only equal dates
                            // fall through to the email comparison, so email never overrides a
                            // date difference.
                            if (c0 < 0)
                              return c0;
                            else if (c0 > 0)
                              return c0;
                            else {
                                // Ordinal comparison uses UTF-16 code values, not culture rules.
                                // For example, "Zed@x" sorts before "abe@x" because 'Z' is 90 and
                                // 'a' is 97, and the result is the same on every machine.
                                int c1 = System.String.CompareOrdinal(email, f1.email);
                                if (c1 < 0)
                                  return c1;
                                else if (c1 > 0)
                                  return c1;
                                else {
                                    // This is the last tie-breaker. Two bounces equal in date,
                                    // email and message compare as 0.
                                    return System.String.CompareOrdinal(message, f1.message);
                                }
                            }
                        } else {
                            // A null argument sorts before this instance.
                            return 1;
                        }
                    }
                    else if (obj != null) {
                        return -1;
                    } else {
                        return 0;
                    }
                }
    
                /// <summary>
                /// Uses the same field order and the same ordinal string rules as the comparer
                /// overload, but compares the date with F# generic comparison and no external
                /// comparer. Example: two bounces on the same date with emails "a@x" and "b@x"
                /// return a negative value at the email step, and the message is never looked at.
                /// </summary>
                public int CompareTo(BounceMessage obj) {
                    if (this != null) {
                        if (obj != null) {
                            int c0 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<global::MailChimp.Types.MCDateTime>(date, obj.date);
                            if (c0 < 0)
                              return c0;
                            else if (c0 > 0)
                              return c0;
                            else {
                                int c1 = System.String.CompareOrdinal(email, obj.email);
                                if (c1 < 0)
                                  return c1;
                                else if (c1 > 0)
                                  return c1;
                                else {
                                    return System.String.CompareOrdinal(message, obj.message);
                                }
                            }
                        } else {
                            return 1;
                        }
                    }
                    else if (obj != null) {
                        return -1;
                    } else {
                        return 0;
                    }
                }
    
                /// <summary>
                /// The cast makes an argument of another type throw InvalidCastException. Null
                /// casts without error and reaches the typed overload, which returns 1.
                /// </summary>
                public int CompareTo(object obj) {
                    return this.CompareTo((BounceMessage)obj);
                }
    
                /// <summary>
                /// Folds the fields in reverse declaration order (message, email, date) into tmp.
                /// Each step adds the field's hash to (tmp &lt;&lt; 6) + (tmp &gt;&gt; 2) and then
                /// adds the fixed constant. With tmp starting at 0 and a null message, the first
                /// step leaves tmp equal to the constant alone. Null strings contribute 0, and the
                /// date hash goes through comp.
                /// </summary>
                public int GetHashCode(IEqualityComparer comp) {
                    if (this != null) {
                        int tmp = 0;
                        // Strings are hashed with String.GetHashCode, which matches the ordinal
                        // String.Equals used by both Equals overloads. Records that compare equal
                        // therefore get equal hashes.
                        tmp = (-1640531527) + (((message == null) ? 0 : message.GetHashCode()) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (((email == null) ? 0 : email.GetHashCode()) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, this.date) + ((tmp << 6) + (tmp >> 2)));
                        return tmp;
                    }
                    else {
                        return 0;
                    }
                }
    
                /// <summary>
                /// Passes F#'s generic equality comparer, so the plain hash matches the
                /// comparer-based hash that structural collections use.
                /// </summary>
                public sealed override int GetHashCode() {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
    
                /// <summary>
                /// Returns false for null or for another type. Otherwise it checks the date with
                /// comp, then the email, then the message, and returns false at the first
                /// difference. Strings use String.Equals, which is ordinal and case-sensitive, so
                /// "A@x" and "a@x" count as different.
                /// </summary>
                public bool Equals(object obj, IEqualityComparer comp) {
                    if (this != null) {
                        BounceMessage f1 = obj as BounceMessage;
                        if (f1 != null) {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, date, f1.date)) {
                                if (System.String.Equals(email, f1.email)) {
                                    return System.String.Equals(message, f1.message);
                                } else {
                                    return false;
                                }
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Makes the same checks in the same order as the comparer overload. The date uses
                /// F#'s generic ER equality instead of a supplied comparer, and a null argument
                /// gives false.
                /// </summary>
                public bool Equals(BounceMessage obj) {
                    if (this != null) {
                        if (obj != null) {
                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCDateTime>(date, obj.date)) {
                                if (System.String.Equals(email, obj.email)) {
                                    return System.String.Equals(message, obj.message);
                                } else {
                                    return false;
                                }
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Forwards to the typed Equals. The as-cast turns null or a different type into
                /// false.
                /// </summary>
                public sealed override bool Equals(object obj) {
                    BounceMessage f1 = obj as BounceMessage;
                    if (f1 != null) {
                        return this.Equals(f1);
                    }
                    else {
                        return false;
                    }
                }
            }
            [Serializable]
            [DataContract(Namespace="")]
            public sealed partial class BounceMessages : IEquatable<BounceMessages>, IStructuralEquatable
            {
                /// <summary>
                /// Count read from the "total" key. The constructor stores it separately from the
                /// data list and does not derive it from the list, so the two can disagree.
                /// </summary>
                [DataMember(Name="total"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int total;
                /// <summary>
                /// Bounce entries from the "data" key. Equality and hashing look into the list
                /// through F# structural equality and hashing, not by reference.
                /// </summary>
                [DataMember(Name="data"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCList<BounceMessage> data;
    
                /// <summary>
                /// Stores the total and the list reference as given. The list is not copied here,
                /// and a null list is kept as it is.
                /// </summary>
                public BounceMessages(int total, MailChimp.Types.MCList<BounceMessage> data) {
                    this.total = total;
                    this.data = data;
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public int Total {
                    get {
                        return this.total;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public global::MailChimp.Types.MCList<BounceMessage> Data {
                    get {
                        return this.data;
                    }
                }
    
                /// <summary>
                /// Folds data first and total last, the reverse of the equality order. For one
                /// step: with tmp at 0 and a list hash of h, tmp becomes the constant plus h. The
                /// total is then added together with the shifted tmp and the constant again.
                /// </summary>
                public int GetHashCode(IEqualityComparer comp) {
                    if (this != null) {
                        int tmp = 0;
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCList<BounceMessage>>(comp, this.data) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (total + ((tmp << 6) + (tmp >> 2)));
                        return tmp;
                    }
                    else {
                        return 0;
                    }
                }
    
                public sealed override int GetHashCode() {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
    
                /// <summary>
                /// Compares the integer total first and walks the list only when the totals match,
                /// so lists with different totals are never traversed. Null or another type gives
                /// false.
                /// </summary>
                public bool Equals(object obj, IEqualityComparer comp) {
                    if (this != null) {
                        BounceMessages f1 = obj as BounceMessages;
                        if (f1 != null) {
                            if (total == f1.total) {
                                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCList<BounceMessage>>(comp, data, f1.data);
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Typed form of the check above. A null argument gives false, and the list is
                /// compared with F# ER equality instead of comp.
                /// </summary>
                public bool Equals(BounceMessages obj) {
                    if (this != null) {
                        if (obj != null) {
                            if (total == obj.total) {
                                return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCList<BounceMessage>>(data, obj.data);
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Forwards to the typed Equals. Null or another type gives false.
                /// </summary>
                public sealed override bool Equals(object obj) {
                    BounceMessages f1 = obj as BounceMessages;
                    if (f1 != null) {
                        return this.Equals(f1);
                    }
                    else {
                        return false;
                    }
                }
            }
            [Serializable]
            [DataContract(Namespace="")]
            public sealed partial class ClickStats : IEquatable<ClickStats>, IStructuralEquatable, IComparable<ClickStats>, IComparable, IStructuralComparable
            {
                /// <summary>
                /// Total clicks, read from the "clicks" key.
                /// </summary>
                [DataMember(Name="clicks"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int clicks;
                /// <summary>
                /// Unique clickers, read from the "unique" key. Nothing here requires it to be at
                /// most the clicks count.
                /// </summary>
                [DataMember(Name="unique"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int unique;
    
                /// <summary>
                /// Stores both counts with no range checks. Zero or negative values are kept
                /// unchanged.
                /// </summary>
                public ClickStats(int clicks, int unique) {
                    this.clicks = clicks;
                    this.unique = unique;
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public int Clicks {
                    get {
                        return this.clicks;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public int Unique {
                    get {
                        return this.unique;
                    }
                }
    
                /// <summary>
                /// Orders by clicks, then by unique. Both fields are ints compared through
                /// LanguagePrimitives.GenericComparison, which gives numeric order. Example: (5, 2)
                /// against (5, 7) ties on clicks and returns a negative value from unique, while
                /// (6, 0) against (5, 9) returns a positive value from clicks alone. Casting first
                /// makes another type throw.
                /// </summary>
                public int CompareTo(object obj, IComparer comp) {
                    ClickStats f1 = (ClickStats)obj;
                    if (this != null) {
                        if (obj != null) {
                            int c0 = LanguagePrimitives.GenericComparison ( clicks, f1.clicks);
                            if (c0 < 0)
                              return c0;
                            else if (c0 > 0)
                              return c0;
                            else {
                                return LanguagePrimitives.GenericComparison ( unique, f1.unique);
                            }
                        } else {
                            // A null argument sorts before this instance.
                            return 1;
                        }
                    }
                    else if (obj != null) {
                        return -1;
                    } else {
                        return 0;
                    }
                }
    
                /// <summary>
                /// Typed ordering with the same two-field rule. Example: (3, 1) against (3, 1) ties
                /// on both fields and returns 0, and a null argument returns 1.
                /// </summary>
                public int CompareTo(ClickStats obj) {
                    if (this != null) {
                        if (obj != null) {
                            int c0 = LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<int>(clicks, obj.clicks);
                            if (c0 < 0)
                              return c0;
                            else if (c0 > 0)
                              return c0;
                            else {
                                return LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<int>(unique, obj.unique);
                            }
                        } else {
                            return 1;
                        }
                    }
                    else if (obj != null) {
                        return -1;
                    } else {
                        return 0;
                    }
                }
    
                /// <summary>
                /// The cast makes another type throw InvalidCastException. Null reaches the typed
                /// overload and returns 1.
                /// </summary>
                public int CompareTo(object obj) {
                    return this.CompareTo((ClickStats)obj);
                }
    
                /// <summary>
                /// Folds unique first and clicks second into tmp. For (clicks 0, unique 0): tmp
                /// starts at 0, and the first step leaves it equal to the constant. The second step
                /// adds the constant to (constant &lt;&lt; 6) + (constant &gt;&gt; 2). Swapping the
                /// two counts generally changes the hash, because the fold depends on order.
                /// </summary>
                public int GetHashCode(IEqualityComparer comp) {
                    if (this != null) {
                        int tmp = 0;
                        tmp = (-1640531527) + (unique + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (clicks + ((tmp << 6) + (tmp >> 2)));
                        return tmp;
                    }
                    else {
                        return 0;
                    }
                }
    
                public sealed override int GetHashCode() {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
    
                /// <summary>
                /// Both fields are ints compared directly with ==, clicks first. Null or another
                /// type returns false.
                /// </summary>
                public bool Equals(object obj, IEqualityComparer comp) {
                    if (this != null) {
                        ClickStats f1 = obj as ClickStats;
                        if (f1 != null) {
                            if (clicks == f1.clicks) {
                                return unique == f1.unique;
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Typed equality on the same two ints. A null argument gives false.
                /// </summary>
                public bool Equals(ClickStats obj) {
                    if (this != null) {
                        if (obj != null) {
                            if (clicks == obj.clicks) {
                                return unique == obj.unique;
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Forwards to the typed Equals. Null or another type gives false.
                /// </summary>
                public sealed override bool Equals(object obj) {
                    ClickStats f1 = obj as ClickStats;
                    if (f1 != null) {
                        return this.Equals(f1);
                    }
                    else {
                        return false;
                    }
                }
            }
            [Serializable]
            [DataContract(Namespace="")]
            public sealed partial class TwitterStatus : IEquatable<TwitterStatus>, IStructuralEquatable, IComparable<TwitterStatus>, IComparable, IStructuralComparable
            {
                /// <summary>
                /// Tweet text from the "status" key. It is the primary sort key for this record.
                /// </summary>
                [DataMember(Name="status"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string status;
                /// <summary>
                /// The serialized key is "screen_name" while the field is screenName. The
                /// DataMember name, not the field name, decides which key is read and written.
                /// </summary>
                [DataMember(Name="screen_name"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string screenName;
                /// <summary>
                /// The id is held as a string, so ordering on it is textual, not numeric. For
                /// example, "9" sorts after "10" because '9' is greater than '1'.
                /// </summary>
                [DataMember(Name="status_id"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string statusId;
                [DataMember(Name="datetime"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCDateTime datetime;
                /// <summary>
                /// Flag from the "is_retweet" key. It is the last field in equality and ordering
                /// and the first one folded into the hash.
                /// </summary>
                [DataMember(Name="is_retweet"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCBool isRetweet;
    
                /// <summary>
                /// Stores all five values as given, with no validation. The statusID parameter
                /// fills the statusId field.
                /// </summary>
                public TwitterStatus(string status, string screenName, string statusID, MailChimp.Types.MCDateTime datetime, MailChimp.Types.MCBool isRetweet) {
                    this.status = status;
                    this.screenName = screenName;
                    this.statusId = statusID;
                    this.datetime = datetime;
                    this.isRetweet = isRetweet;
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public string Status {
                    get {
                        return this.status;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public string ScreenName {
                    get {
                        return this.screenName;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public string StatusID {
                    get {
                        return this.statusId;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 3)]
                public global::MailChimp.Types.MCDateTime Datetime {
                    get {
                        return this.datetime;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 4)]
                public global::MailChimp.Types.MCBool IsRetweet {
                    get {
                        return this.isRetweet;
                    }
                }
    
                /// <summary>
                /// Compares status, screenName and statusId ordinally, then datetime and isRetweet
                /// through F# generic comparison with comp. Casting first makes another type throw,
                /// and a null argument returns 1.
                /// </summary>
                public int CompareTo(object obj, IComparer comp) {
                    TwitterStatus f1 = (TwitterStatus)obj;
                    if (this != null) {
                        if (obj != null) {
                            // Statuses are ordered first by their text, not by time. Two tweets
                            // with the same text fall back to screen name and then id before the
                            // datetime is consulted.
                            int c0 = System.String.CompareOrdinal(status, f1.status);
                            if (c0 < 0)
                              return c0;
                            else if (c0 > 0)
                              return c0;
                            else {
                                int c1 = System.String.CompareOrdinal(screenName, f1.screenName);
                                if (c1 < 0)
                                  return c1;
                                else if (c1 > 0)
                                  return c1;
                                else {
                                    int c2 = System.String.CompareOrdinal(statusId, f1.statusId);
                                    if (c2 < 0)
                                      return c2;
                                    else if (c2 > 0)
                                      return c2;
                                    else {
                                        // Reached only when all three strings match exactly. The
                                        // datetime then decides, and isRetweet breaks any
                                        // remaining tie.
                                        int c3 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, datetime, f1.datetime);
                                        if (c3 < 0)
                                          return c3;
                                        else if (c3 > 0)
                                          return c3;
                                        else {
                                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic<global::MailChimp.Types.MCBool>(comp, isRetweet, f1.isRetweet);
                                        }
                                    }
                                }
                            }
                        } else {
                            return 1;
                        }
                    }
                    else if (obj != null) {
                        return -1;
                    } else {
                        return 0;
                    }
                }
    
                /// <summary>
                /// Uses the same five-field order as the comparer overload, but datetime and
                /// isRetweet use F# generic comparison without an external comparer. Example: equal
                /// text, name and id with different datetimes returns the datetime result, and
                /// isRetweet is not examined.
                /// </summary>
                public int CompareTo(TwitterStatus obj) {
                    if (this != null) {
                        if (obj != null) {
                            int c0 = System.String.CompareOrdinal(status, obj.status);
                            if (c0 < 0)
                              return c0;
                            else if (c0 > 0)
                              return c0;
                            else {
                                int c1 = System.String.CompareOrdinal(screenName, obj.screenName);
                                if (c1 < 0)
                                  return c1;
                                else if (c1 > 0)
                                  return c1;
                                else {
                                    int c2 = System.String.CompareOrdinal(statusId, obj.statusId);
                                    if (c2 < 0)
                                      return c2;
                                    else if (c2 > 0)
                                      return c2;
                                    else {
                                        int c3 = global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<global::MailChimp.Types.MCDateTime>(datetime, obj.datetime);
                                        if (c3 < 0)
                                          return c3;
                                        else if (c3 > 0)
                                          return c3;
                                        else {
                                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericComparisonIntrinsic<global::MailChimp.Types.MCBool>(isRetweet, obj.isRetweet);
                                        }
                                    }
                                }
                            }
                        } else {
                            return 1;
                        }
                    }
                    else if (obj != null) {
                        return -1;
                    } else {
                        return 0;
                    }
                }
    
                /// <summary>
                /// The cast makes another type throw InvalidCastException. Null reaches the typed
                /// overload and returns 1.
                /// </summary>
                public int CompareTo(object obj) {
                    return this.CompareTo((TwitterStatus)obj);
                }
    
                /// <summary>
                /// Folds isRetweet, datetime, statusId, screenName and status in that order, the
                /// reverse of declaration, with the same shift-and-add step and constant. Null
                /// strings add 0, and both MC values are hashed through comp.
                /// </summary>
                public int GetHashCode(IEqualityComparer comp) {
                    if (this != null) {
                        int tmp = 0;
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCBool>(comp, this.isRetweet) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, this.datetime) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (((statusId == null) ? 0 : statusId.GetHashCode()) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (((screenName == null) ? 0 : screenName.GetHashCode()) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (((status == null) ? 0 : status.GetHashCode()) + ((tmp << 6) + (tmp >> 2)));
                        return tmp;
                    }
                    else {
                        return 0;
                    }
                }
    
                public sealed override int GetHashCode() {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
    
                /// <summary>
                /// Returns false for null or another type. Otherwise it checks the three strings
                /// with ordinal String.Equals, then datetime and isRetweet with comp, and returns
                /// false at the first difference.
                /// </summary>
                public bool Equals(object obj, IEqualityComparer comp) {
                    if (this != null) {
                        TwitterStatus f1 = obj as TwitterStatus;
                        if (f1 != null) {
                            if (System.String.Equals(status, f1.status)) {
                                if (System.String.Equals(screenName, f1.screenName)) {
                                    if (System.String.Equals(statusId, f1.statusId)) {
                                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, datetime, f1.datetime)) {
                                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCBool>(comp, isRetweet, f1.isRetweet);
                                        } else {
                                            return false;
                                        }
                                    } else {
                                        return false;
                                    }
                                } else {
                                    return false;
                                }
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Makes the same five checks as the comparer overload, using F# ER equality for
                /// datetime and isRetweet. A null argument gives false.
                /// </summary>
                public bool Equals(TwitterStatus obj) {
                    if (this != null) {
                        if (obj != null) {
                            if (System.String.Equals(status, obj.status)) {
                                if (System.String.Equals(screenName, obj.screenName)) {
                                    if (System.String.Equals(statusId, obj.statusId)) {
                                        if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCDateTime>(datetime, obj.datetime)) {
                                            return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCBool>(isRetweet, obj.isRetweet);
                                        } else {
                                            return false;
                                        }
                                    } else {
                                        return false;
                                    }
                                } else {
                                    return false;
                                }
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Forwards to the typed Equals. Null or another type gives false.
                /// </summary>
                public sealed override bool Equals(object obj) {
                    TwitterStatus f1 = obj as TwitterStatus;
                    if (f1 != null) {
                        return this.Equals(f1);
                    }
                    else {
                        return false;
                    }
                }
            }
            [Serializable]
            [DataContract(Namespace="")]
            public sealed partial class Twitter : IEquatable<Twitter>, IStructuralEquatable
            {
                /// <summary>
                /// Tweet count from the "tweets" key. It is stored apart from the statuses list and
                /// is not computed from it.
                /// </summary>
                [DataMember(Name="tweets"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int tweets;
                /// <summary>
                /// Times of the first and last tweet, read from "first_tweet" and "last_tweet".
                /// Nothing here checks that first precedes last.
                /// </summary>
                [DataMember(Name="first_tweet"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCDateTime firstTweet;
                [DataMember(Name="last_tweet"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCDateTime lastTweet;
                /// <summary>
                /// Retweet count from "retweets". It is paired with the "first_retweet" and
                /// "last_retweet" times that follow.
                /// </summary>
                [DataMember(Name="retweets"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int retweets;
                [DataMember(Name="first_retweet"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCDateTime firstRetweet;
                [DataMember(Name="last_retweet"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCDateTime lastRetweet;
                /// <summary>
                /// Individual tweet records from the "statuses" key. Equality and hashing compare
                /// this list structurally, element by element, through TwitterStatus equality.
                /// </summary>
                [DataMember(Name="statuses"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal global::MailChimp.Types.MCList<TwitterStatus> statuses;
    
                /// <summary>
                /// Stores the seven values as given. The list reference is kept without copying,
                /// and the counts are not checked against the list length.
                /// </summary>
                public Twitter(int tweets, MailChimp.Types.MCDateTime firstTweet, MailChimp.Types.MCDateTime lastTweet, int retweets, MailChimp.Types.MCDateTime firstRetweet, MailChimp.Types.MCDateTime lastRetweet, MailChimp.Types.MCList<TwitterStatus> statuses) {
                    this.tweets = tweets;
                    this.firstTweet = firstTweet;
                    this.lastTweet = lastTweet;
                    this.retweets = retweets;
                    this.firstRetweet = firstRetweet;
                    this.lastRetweet = lastRetweet;
                    this.statuses = statuses;
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public int Tweets {
                    get {
                        return this.tweets;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public global::MailChimp.Types.MCDateTime FirstTweet {
                    get {
                        return this.firstTweet;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 2)]
                public global::MailChimp.Types.MCDateTime LastTweet {
                    get {
                        return this.lastTweet;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 3)]
                public int Retweets {
                    get {
                        return this.retweets;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 4)]
                public global::MailChimp.Types.MCDateTime FirstRetweet {
                    get {
                        return this.firstRetweet;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 5)]
                public global::MailChimp.Types.MCDateTime LastRetweet {
                    get {
                        return this.lastRetweet;
                    }
                }
    
                [CompilationMapping(SourceConstructFlags.Field, 6)]
                public global::MailChimp.Types.MCList<TwitterStatus> Statuses {
                    get {
                        return this.statuses;
                    }
                }
    
                /// <summary>
                /// Folds the seven fields from statuses back to tweets, the reverse of declaration,
                /// using the same shift-and-add step. Each MCDateTime and the list are hashed
                /// through comp, while the two counts are added as plain ints.
                /// </summary>
                public int GetHashCode(IEqualityComparer comp) {
                    if (this != null) {
                        int tmp = 0;
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCList<TwitterStatus>>(comp, this.statuses) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, this.lastRetweet) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, this.firstRetweet) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (retweets + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, this.lastTweet) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, this.firstTweet) + ((tmp << 6) + (tmp >> 2)));
                        tmp = (-1640531527) + (tweets + ((tmp << 6) + (tmp >> 2)));
                        return tmp;
                    }
                    else {
                        return 0;
                    }
                }
    
                public sealed override int GetHashCode() {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
    
                /// <summary>
                /// Checks in declaration order: tweets, the two tweet times, retweets, the two
                /// retweet times, and last the statuses list. The list walk, the costliest step,
                /// runs only when every scalar field already agrees. Null or another type gives
                /// false.
                /// </summary>
                public bool Equals(object obj, IEqualityComparer comp) {
                    if (this != null) {
                        Twitter f1 = obj as Twitter;
                        if (f1 != null) {
                            if (tweets == f1.tweets) {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, firstTweet, f1.firstTweet)) {
                                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, lastTweet, f1.lastTweet)) {
                                        if (retweets == f1.retweets) {
                                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, firstRetweet, f1.firstRetweet)) {
                                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCDateTime>(comp, lastRetweet, f1.lastRetweet)) {
                                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<global::MailChimp.Types.MCList<TwitterStatus>>(comp, statuses, f1.statuses);
                                                } else {
                                                    return false;
                                                }
                                            } else {
                                                return false;
                                            }
                                        } else {
                                            return false;
                                        }
                                    } else {
                                        return false;
                                    }
                                } else {
                                    return false;
                                }
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Typed form with the same order of checks, using F# ER equality for the dates and
                /// the list. A null argument gives false.
                /// </summary>
                public bool Equals(Twitter obj) {
                    if (this != null) {
                        if (obj != null) {
                            if (tweets == obj.tweets) {
                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCDateTime>(firstTweet, obj.firstTweet)) {
                                    if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCDateTime>(lastTweet, obj.lastTweet)) {
                                        if (retweets == obj.retweets) {
                                            if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCDateTime>(firstRetweet, obj.firstRetweet)) {
                                                if (global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCDateTime>(lastRetweet, obj.lastRetweet)) {
                                                    return global::Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<global::MailChimp.Types.MCList<TwitterStatus>>(statuses, obj.statuses);
                                                } else {
                                                    return false;
                                                }
                                            } else {
                                                return false;
                                            }
                                        } else {
                                            return false;
                                        }
                                    } else {
                                        return false;
                                    }
                                } else {
                                    return false;
                                }
                            } else {
                                return false;
                            }
                        } else {
                            return false;
                        }
                    }
                    else {
                        return (obj == null);
                    }
                }
    
                /// <summary>
                /// Forwards to the typed Equals. Null or another type gives false.
                /// </summary>
                public sealed override bool Equals(object obj) {
                    Twitter f1 = obj as Twitter;
                    if (f1 != null) {
                        return this.Equals(f1);
                    }
                    else {
                        return false;
                    }
                }
            }
            [Serializable]
            [DataContract(Namespace="")]
            public sealed partial class ClickLocation : IEquatable<ClickLocation>, IStructuralEquatable, IComparable<ClickLocation>, IComparable, IStructuralComparable
            {
                /// <summary>
                /// The fields are named CountryName, RegionName and ClickTotal but serialize under
                /// "country", "region" and "clicks". Renaming a field leaves the serialized keys
                /// unchanged, while editing a DataMember name changes which key is read.
                /// </summary>
                [DataMember(Name="country"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string CountryName;
                [DataMember(Name="region"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal string RegionName;
                [DataMember(Name="clicks"),  DebuggerBrowsable(DebuggerBrowsableState.Never)]
                internal int ClickTotal;
    
                /// <summary>
                /// Exposes CountryName read-only. Index 0 marks it as the record's first field.
                /// </summary>
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public string Country {
                    get {
                        return this.CountryName;
                    }
                }
            }
        }
    }
}
