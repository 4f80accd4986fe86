/*
 * Defines read-only data contracts for campaign statistics: per-member send entries, a page of
 * those entries with a reported total, advice messages, analytics goals and an analytics summary,
 * plus equality members for the partial AbuseReport. Each type takes all of its field values in
 * its constructor and exposes them only through getters, so an instance never changes after it is
 * built. DataMember names map fields to serializer keys. Equality and hashing combine every field;
 * ordering, where a type supports it, compares fields one after another and lets the first nonzero
 * result decide.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace MailChimp.Types {
  public static partial class Campaign {

    public static partial class Stats {
      public sealed partial class AbuseReport : IEquatable<Stats.AbuseReport>, IStructuralEquatable, IComparable<Stats.AbuseReport>, IComparable, IStructuralComparable {

        /// <summary>
        /// Compares against an untyped object with an external comparer. Only another AbuseReport
        /// can match, and all three fields must agree: the date through its own Equals(object,
        /// IEqualityComparer), which receives comp, and the email and type through ordinal
        /// string.Equals, where two null strings count as equal.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          var me = this;
          // When this reference is null, the result is true only for a null argument, so null
          // matches only null.
          if (!object.ReferenceEquals(me, null)) {
            var other = obj as Stats.AbuseReport;
            if (other != null) {
              MCDateTime thisDate = me.ReportDate;
              MCDateTime otherDate = other.ReportDate;
              // The && chain stops at the first differing field, so a date mismatch skips both
              // string comparisons.
              return ((thisDate.Equals((object) otherDate, comp) &&
                 string.Equals(me.ReportEmail, other.ReportEmail)) && string.Equals(me.ReportType, other.ReportType));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Typed equality with no external comparer: the date goes through F# generic equality and
        /// the two strings through ordinal string.Equals. A null argument gives false.
        /// </summary>
        public bool Equals(Stats.AbuseReport obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              return ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(me.ReportDate, obj.ReportDate) &&
                       string.Equals(me.ReportEmail, obj.ReportEmail)) && string.Equals(me.ReportType, obj.ReportType));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// The as-cast turns a null argument, or one of any other type, into false before the typed
        /// overload runs.
        /// </summary>
        public sealed override bool Equals(object obj) {
          var me = this;
          Stats.AbuseReport other = obj as Stats.AbuseReport;
          if (other != null) {
            return me.Equals(other);
          } else
            return false;
        }
      }
      /// <summary>
      /// Holds one member's entry in a campaign member listing. Its equality and its ordering use
      /// the same four fields with ordinal string semantics, so CompareTo returns zero exactly when
      /// Equals returns true.
      /// </summary>
      [Serializable]
      [DataContract(Namespace = "")]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed class MembersDataItem : IEquatable<Stats.MembersDataItem>, IStructuralEquatable, IComparable<Stats.MembersDataItem>, IComparable, IStructuralComparable {
        /// <summary>
        /// The DataMember names are the keys the serializer reads and writes. DebuggerBrowsable
        /// Never hides these backing fields, so the debugger shows the public properties instead.
        /// </summary>
        [DataMember(Name = "email")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string MemberEmail;
        /// <summary>
        /// An enum field. CompareTo compares it by its underlying value, and GetHashCode folds it
        /// in as a plain int.
        /// </summary>
        [DataMember(Name = "status")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Stats.SendStatus MemberStatus;
        [DataMember(Name = "absplit_group")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string MemberAbsplitGroup;
        [DataMember(Name = "tz_group")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string MemberTimezoneGroup;

        /// <summary>
        /// Index 0 marks Email as the first record field. It is also the first key in ordering and
        /// the last value mixed into the hash.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Email {
          get {
            var me = this;
            return me.MemberEmail;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Stats.SendStatus Status {
          get {
            var me = this;
            return me.MemberStatus;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string AbsplitGroup {
          get {
            var me = this;
            return me.MemberAbsplitGroup;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public string TimezoneGroup {
          get {
            var me = this;
            return me.MemberTimezoneGroup;
          }
        }
        /// <summary>
        /// Stores each argument as given, with no validation. Null strings are accepted, and the
        /// ordinal comparison and equality code handles them.
        /// </summary>
        public MembersDataItem(string email, Stats.SendStatus status, string absplitGroup, string timezoneGroup) {
          MemberEmail = email;
          MemberStatus = status;
          MemberAbsplitGroup = absplitGroup;
          MemberTimezoneGroup = timezoneGroup;
        }
        /// <summary>
        /// Sorts by Email, then Status, then AbsplitGroup, then TimezoneGroup, and returns the
        /// first nonzero result. For example, emails "a@x" and "b@x" give a negative value, and the
        /// remaining fields are never read. Callers must test only the sign, because the string
        /// steps can return any magnitude.
        /// </summary>
        public int CompareTo(Stats.MembersDataItem obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              int num;
              // CompareOrdinal compares UTF-16 code units, so case matters ("B" sorts before "a"),
              // and a null string sorts before any non-null one.
              num = string.CompareOrdinal(me.MemberEmail, obj.MemberEmail);
              if (num < 0) {
                return num;
              } else if (num > 0) {
                return num;
              }
              else {
                int num2;
                Stats.SendStatus status = me.MemberStatus;
                Stats.SendStatus obj2 = obj.MemberStatus;
                int num3;
                // Produces a three-way result from the enum's underlying values. If this status
                // has value 0 and the other has 2, the result is -1; equal values give 0 and a
                // higher value gives 1.
                num2 = (status >= obj2) ?
                       (status != obj2 ? 1 : 0) :
                       (-1);
                num3 = num2;
                if (num3 < 0) {
                  return num3;
                } else if (num3 > 0) {
                  return num3;
                }
                else {
                  int num4;
                  num4 = string.CompareOrdinal(me.MemberAbsplitGroup, obj.MemberAbsplitGroup);
                  if (num4 < 0) {
                    return num4;
                  } else if (num4 > 0) {
                    return num4;
                  }
                  else {
                    // This is the last tie-breaker, so zero comes back only when all four fields
                    // match.
                    return string.CompareOrdinal(me.MemberTimezoneGroup, obj.MemberTimezoneGroup);
                  }
                }
              }
            } else
              return 1;
          } else
            return (!object.ReferenceEquals(obj, null) ? (-1) : 0);
        }
        /// <summary>
        /// The explicit cast throws InvalidCastException for any other type. A null argument casts
        /// to null, and the typed overload then returns 1.
        /// </summary>
        public int CompareTo(object obj) {
          var me = this;
          return me.CompareTo((Stats.MembersDataItem) obj);
        }

        /// <summary>
        /// Uses the same ordering as the typed overload. The comp argument is not consulted; the
        /// fields are compared directly with ordinal string comparison and enum values.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
          var me = this;
          // The cast runs before any check, so an argument of the wrong type throws here. A null
          // argument passes through and reaches the branch that returns 1.
          Stats.MembersDataItem mDI = (Stats.MembersDataItem)obj;
          if (!object.ReferenceEquals(me, null)) {
            if ((Stats.MembersDataItem) obj != null) {
              int num;
              num = string.CompareOrdinal(me.MemberEmail, mDI.MemberEmail);
              if (num < 0) {
                return num;
              } else if (num > 0) {
                return num;
              }
              else {
                int num2;
                Stats.SendStatus status = me.MemberStatus;
                Stats.SendStatus obj2 = mDI.MemberStatus;
                int num3;
                num2 = (status >= obj2) ?
                       (status != obj2 ? 1 : 0) :
                       (-1);
                num3 = num2;
                if (num3 < 0) {
                  return num3;
                } else if (num3 > 0) {
                  return num3;
                }
                else {
                  int num4;
                  num4 = string.CompareOrdinal(me.MemberAbsplitGroup, mDI.MemberAbsplitGroup);
                  if (num4 < 0) {
                    return num4;
                  } else if (num4 > 0) {
                    return num4;
                  }
                  else {
                    return string.CompareOrdinal(me.MemberTimezoneGroup, mDI.MemberTimezoneGroup);
                  }
                }
              }
            } else
              return 1;
          } else
            return (((Stats.MembersDataItem) obj != null) ? (-1) : 0);
        }
        /// <summary>
        /// Builds the hash by starting at 0 and, for each field, adding that field's hash to the
        /// running value shifted left by 6, the running value shifted right by 2, and the fixed
        /// constant. Fields are folded from TimezoneGroup up to Email, so Email goes in last. The
        /// comp argument is not used.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            int num = 0;
            // With num at 0 both shift terms are 0, so this first step is just the constant plus
            // the TimezoneGroup hash.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashIntrinsic(me.MemberTimezoneGroup) + ((num << 6) + (num >> 2)));
            num = -1640531527 +
                  (LanguagePrimitives.HashCompare.GenericHashIntrinsic(me.MemberAbsplitGroup) + ((num << 6) + (num >> 2)));
            // The status enters as its underlying integer value rather than through a hash
            // function.
            num = -1640531527 + ((int) me.MemberStatus + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashIntrinsic(me.MemberEmail) + ((num << 6) + (num >> 2)));
            return num;
          } else
            return 0;
        }
        /// <summary>
        /// Calls the comparer overload with the F# generic equality comparer. Because all four
        /// fields feed both Equals and the hash, items that are equal get equal hashes.
        /// </summary>
        public sealed override int GetHashCode() {
          var me = this;
          return me.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Matches only another MembersDataItem whose four fields are all equal. The comp argument
        /// is ignored: strings use ordinal string.Equals and the status uses enum ==.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            var mDI = obj as Stats.MembersDataItem;
            if (mDI != null) {
              return
                ((string.Equals(me.MemberEmail, mDI.MemberEmail) &&
                  (me.MemberStatus == mDI.MemberStatus)) && string.Equals(me.MemberAbsplitGroup, mDI.MemberAbsplitGroup)) &&
                string.Equals(me.MemberTimezoneGroup, mDI.MemberTimezoneGroup);
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Runs the same four field checks as the comparer overload. A null argument gives false.
        /// </summary>
        public bool Equals(Stats.MembersDataItem obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              return
                ((string.Equals(me.MemberEmail, obj.MemberEmail) &&
                  (me.MemberStatus == obj.MemberStatus)) && string.Equals(me.MemberAbsplitGroup, obj.MemberAbsplitGroup)) &&
                string.Equals(me.MemberTimezoneGroup, obj.MemberTimezoneGroup);
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Routes through the as-cast, so a null argument or one of another type returns false.
        /// </summary>
        public sealed override bool Equals(object obj) {
          var me = this;
          Stats.MembersDataItem other = obj as Stats.MembersDataItem;
          if (other != null) {
            return me.Equals(other);
          } else
            return false;
        }
      }
      /// <summary>
      /// Holds one page of member entries together with the reported total. It supports equality
      /// and hashing but not ordering.
      /// </summary>
      [Serializable]
      [DataContract(Namespace = "")]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed class Members : IEquatable<Stats.Members>, IStructuralEquatable {
        /// <summary>
        /// Stored as received. Nothing in this type ties it to the number of items in Data.
        /// </summary>
        [DataMember(Name = "total")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int TotalCount;
        /// <summary>
        /// The list's own structural equality and hashing decide how the entries compare, because
        /// F# generic functions call into it.
        /// </summary>
        [DataMember(Name = "data")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCList<Stats.MembersDataItem> MemberItems;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Total {
          get {
            var me = this;
            return me.TotalCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public MCList<Stats.MembersDataItem> Data {
          get {
            var me = this;
            return me.MemberItems;
          }
        }
        /// <summary>
        /// Stores both values as given, with no checks.
        /// </summary>
        public Members(int total, MCList<Stats.MembersDataItem> data) {
          TotalCount = total;
          MemberItems = data;
        }
        /// <summary>
        /// Folds the list hash first and then TotalCount, using the same shift-and-constant mixing.
        /// Here comp is passed into the list hash, so a structural comparer reaches the entries.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            int hashComparer = 0;
            hashComparer =
              -1640531527 +
              (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<Stats.MembersDataItem>>(comp, me.MemberItems) +
               ((hashComparer << 6) + (hashComparer >> 2)));
            // TotalCount enters as its raw int value, with no hashing step.
            hashComparer = -1640531527 + (me.TotalCount + ((hashComparer << 6) + (hashComparer >> 2)));
            return hashComparer;
          } else
            return 0;
        }
        public sealed override int GetHashCode() {
          var me = this;
          return me.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares the cheap int TotalCount first and touches the lists only when the totals
        /// match, passing comp on to the list equality.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            var members = obj as Stats.Members;
            if (members != null) {
              return ((me.TotalCount == members.TotalCount) &&
                      LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Stats.MembersDataItem>>(comp, me.MemberItems, members.MemberItems));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Follows the same order as the comparer overload, but compares the lists through F#
        /// generic equality without an external comparer.
        /// </summary>
        public bool Equals(Stats.Members obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              return ((me.TotalCount == obj.TotalCount) &&
                      LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<Stats.MembersDataItem>>(me.MemberItems, obj.MemberItems));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// The as-cast maps a null argument, or one of any other type, to false.
        /// </summary>
        public sealed override bool Equals(object obj) {
          var me = this;
          Stats.Members other = obj as Stats.Members;
          if (other != null) {
            return me.Equals(other);
          } else
            return false;
        }
      }
      /// <summary>
      /// Pairs an advice text with a MessageType, ordered by the text and then by the type.
      /// </summary>
      [Serializable]
      [DataContract(Namespace = "")]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed class Advice : IEquatable<Stats.Advice>, IStructuralEquatable, IComparable<Stats.Advice>, IComparable, IStructuralComparable {
        [DataMember(Name = "msg")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string MessageText;
        /// <summary>
        /// An enum field. It is compared by its underlying value and hashed as an int.
        /// </summary>
        [DataMember(Name = "type")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal Stats.MessageType AdviceType;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Message {
          get {
            var me = this;
            return me.MessageText;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public Stats.MessageType Type {
          get {
            var me = this;
            return me.AdviceType;
          }
        }
        /// <summary>
        /// Stores both arguments unchanged.
        /// </summary>
        public Advice(string message, Stats.MessageType type) {
          MessageText = message;
          AdviceType = type;
        }
        /// <summary>
        /// Compares the text ordinally first. On a tie the enum values decide: with equal text and
        /// type values 1 and 3 the result is -1.
        /// </summary>
        public int CompareTo(Stats.Advice obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              int num;
              num = string.CompareOrdinal(me.MessageText, obj.MessageText);
              if (num < 0) {
                return num;
              } else if (num > 0) {
                return num;
              }
              else {
                Stats.MessageType type = me.AdviceType;
                Stats.MessageType obj2 = obj.AdviceType;
                // The explicit less and greater tests give exactly -1, 0 or 1, unlike the string
                // step, whose result can have any magnitude.
                if ((type < obj2)) {
                  return -1;
                }
                else {
                  return (type > obj2) ? 1 : 0;
                }
              }
            } else
              return 1;
          } else
            return (!object.ReferenceEquals(obj, null) ? (-1) : 0);
        }
        /// <summary>
        /// Throws InvalidCastException for any other type. A null argument reaches the typed
        /// overload and yields 1.
        /// </summary>
        public int CompareTo(object obj) {
          var me = this;
          return me.CompareTo((Stats.Advice) obj);
        }

        /// <summary>
        /// Uses the same ordering as the typed overload and ignores comp. The cast comes first, so
        /// a wrong type throws before any null test.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
          var me = this;
          Stats.Advice advice = (Stats.Advice) obj;
          if (!object.ReferenceEquals(me, null)) {
            if ((Stats.Advice) obj != null) {
              int num;
              num = string.CompareOrdinal(me.MessageText, advice.MessageText);
              if (num < 0) {
                return num;
              } else if (num > 0) {
                return num;
              }
              else {
                Stats.MessageType type = me.AdviceType;
                Stats.MessageType obj2 = advice.AdviceType;
                if ((type < obj2)) {
                  return -1;
                }
                else {
                  return (type > obj2) ? 1 : 0;
                }
              }
            } else
              return 1;
          } else
            return (((Stats.Advice) obj != null) ? (-1) : 0);
        }
        /// <summary>
        /// Folds the type first and the text last. Starting from 0, the first step is the constant
        /// plus (int)AdviceType, because both shifts of 0 are 0.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            int num = 0;
            num = -1640531527 + ((int) me.AdviceType + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashIntrinsic(me.MessageText) + ((num << 6) + (num >> 2)));
            return num;
          } else
            return 0;
        }
        /// <summary>
        /// Goes through the comparer overload with the F# generic equality comparer. Both fields
        /// feed Equals and the hash, so equal values hash equally.
        /// </summary>
        public sealed override int GetHashCode() {
          var me = this;
          return me.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Equal only to another Advice with the same text (ordinal) and the same type. The comp
        /// argument is not used.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            var advice = obj as Stats.Advice;
            if (advice != null) {
              return
                (string.Equals(me.MessageText, advice.MessageText) &&
                 (me.AdviceType == advice.AdviceType));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Makes the same two checks without a comparer. A null argument gives false.
        /// </summary>
        public bool Equals(Stats.Advice obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              return (string.Equals(me.MessageText, obj.MessageText) &&
                      (me.AdviceType == obj.AdviceType));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }
        /// <summary>
        /// The as-cast rejects null and other types before the typed overload runs.
        /// </summary>
        public sealed override bool Equals(object obj) {
          var me = this;
          Stats.Advice other = obj as Stats.Advice;
          if (other != null) {
            return me.Equals(other);
          } else
            return false;
        }
      }
      /// <summary>
      /// Holds an analytics goal's name and its conversions. Both are strings, so ordering,
      /// equality and hashing are all purely textual.
      /// </summary>
      [Serializable]
      [DataContract(Namespace = "")]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed class AnalyticsGoal : IEquatable<Stats.AnalyticsGoal>, IStructuralEquatable, IComparable<Stats.AnalyticsGoal>, IComparable, IStructuralComparable {
        [DataMember(Name = "name")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string GoalName;
        /// <summary>
        /// Because this value is stored as text, ordering is textual: "10" sorts before "9" because
        /// '1' is lower than '9'.
        /// </summary>
        [DataMember(Name = "conversions")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string ConversionCount;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public string Name {
          get {
            var me = this;
            return me.GoalName;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Conversions {
          get {
            var me = this;
            return me.ConversionCount;
          }
        }
        /// <summary>
        /// Stores both strings as given. Either one may be null.
        /// </summary>
        public AnalyticsGoal(string name, string conversions) {
          GoalName = name;
          ConversionCount = conversions;
        }
        /// <summary>
        /// Compares the name ordinally, then the conversions, and returns the first nonzero result.
        /// A null name sorts before any non-null name.
        /// </summary>
        public int CompareTo(Stats.AnalyticsGoal obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              int num;
              num = string.CompareOrdinal(me.GoalName, obj.GoalName);
              if (num < 0) {
                return num;
              } else if (num > 0) {
                return num;
              }
              else {
                // Breaks ties by conversions. Goals named "signup" with conversions "10" and "9"
                // compare as negative.
                return string.CompareOrdinal(me.ConversionCount, obj.ConversionCount);
              }
            } else
              return 1;
          } else
            return (!object.ReferenceEquals(obj, null) ? (-1) : 0);
        }
        /// <summary>
        /// The explicit cast throws for any other type, while null leads to a result of 1.
        /// </summary>
        public int CompareTo(object obj) {
          var me = this;
          return me.CompareTo((Stats.AnalyticsGoal) obj);
        }

        /// <summary>
        /// Uses the same ordering as the typed overload. The comp argument is unused, and the cast
        /// runs before the null test.
        /// </summary>
        public int CompareTo(object obj, IComparer comp) {
          var me = this;
          Stats.AnalyticsGoal analyticsGoal = (Stats.AnalyticsGoal) obj;
          if (!object.ReferenceEquals(me, null)) {
            if ((Stats.AnalyticsGoal) obj != null) {
              int num;
              num = string.CompareOrdinal(me.GoalName, analyticsGoal.GoalName);
              if (num < 0) {
                return num;
              } else if (num > 0) {
                return num;
              }
              else {
                return string.CompareOrdinal(me.ConversionCount, analyticsGoal.ConversionCount);
              }
            } else
              return 1;
          } else
            return (((Stats.AnalyticsGoal) obj != null) ? (-1) : 0);
        }
        /// <summary>
        /// Mixes ConversionCount first and GoalName last, with the same shift-and-constant step
        /// used by the other types.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            var hashString = 0;
            hashString =
              -1640531527 +
              (LanguagePrimitives.HashCompare.GenericHashIntrinsic(me.ConversionCount) + ((hashString << 6) + (hashString >> 2)));
            hashString = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashIntrinsic(me.GoalName) + ((hashString << 6) + (hashString >> 2)));
            return hashString;
          } else
            return 0;
        }
        /// <summary>
        /// Delegates to the comparer overload with the F# generic equality comparer, so both hash
        /// paths agree.
        /// </summary>
        public sealed override int GetHashCode() {
          var me = this;
          return me.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Both strings must match under ordinal string.Equals. The comp argument is ignored.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            var analyticsGoal = obj as Stats.AnalyticsGoal;
            if (analyticsGoal != null) {
              return (string.Equals(me.GoalName, analyticsGoal.GoalName) &&
                      string.Equals(me.ConversionCount, analyticsGoal.ConversionCount));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Runs the same two ordinal checks. A null argument gives false.
        /// </summary>
        public bool Equals(Stats.AnalyticsGoal obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              return (string.Equals(me.GoalName, obj.GoalName) &&
                      string.Equals(me.ConversionCount, obj.ConversionCount));
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }
        /// <summary>
        /// The as-cast maps null and foreign types to false.
        /// </summary>
        public sealed override bool Equals(object obj) {
          var me = this;
          Stats.AnalyticsGoal other = obj as Stats.AnalyticsGoal;
          if (other != null) {
            return me.Equals(other);
          } else
            return false;
        }
      }
      [Serializable]
      [DataContract(Namespace = "")]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed partial class Analytics : IEquatable<Stats.Analytics>, IStructuralEquatable {
        /// <summary>
        /// The first of eleven serialized fields. The ints are counts, and TimeOnSite, GoalValue
        /// and Revenue are doubles.
        /// </summary>
        [DataMember(Name = "visits")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int VisitCount;
        [DataMember(Name = "pages")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int PageCount;
        [DataMember(Name = "new_visits")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int NewVisitCount;
        [DataMember(Name = "bounces")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int BounceCount;
        /// <summary>
        /// Stored as a double, so fractional values are kept as received.
        /// </summary>
        [DataMember(Name = "time_on_site")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double TimeOnSiteSeconds;
        [DataMember(Name = "goal_conversions")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int GoalConversionCount;
        [DataMember(Name = "goal_value")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double GoalTotalValue;
        [DataMember(Name = "revenue")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal double RevenueTotal;
        [DataMember(Name = "transactions")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int TransactionCount;
        [DataMember(Name = "ecomm_conversions")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal int EcommConversionCount;
        /// <summary>
        /// The list of goals, under the "goals" key. It is the last record field, at index 10.
        /// </summary>
        [DataMember(Name = "goals")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCList<Stats.AnalyticsGoal> GoalList;

        /// <summary>
        /// Field indexes 0 through 10 follow the same order as the constructor parameters.
        /// </summary>
        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public int Visits {
          get {
            var me = this;
            return me.VisitCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public int Pages {
          get {
            var me = this;
            return me.PageCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public int NewVisits {
          get {
            var me = this;
            return me.NewVisitCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 3)]
        public int Bounces {
          get {
            var me = this;
            return me.BounceCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 4)]
        public double TimeOnSite {
          get {
            var me = this;
            return me.TimeOnSiteSeconds;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 5)]
        public int GoalConversions {
          get {
            var me = this;
            return me.GoalConversionCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 6)]
        public double GoalValue {
          get {
            var me = this;
            return me.GoalTotalValue;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 7)]
        public double Revenue {
          get {
            var me = this;
            return me.RevenueTotal;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 8)]
        public int Transactions {
          get {
            var me = this;
            return me.TransactionCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 9)]
        public int EcommConversions {
          get {
            var me = this;
            return me.EcommConversionCount;
          }
        }
        [CompilationMapping(SourceConstructFlags.Field, 10)]
        public MCList<Stats.AnalyticsGoal> Goals {
          get {
            var me = this;
            return me.GoalList;
          }
        }
        /// <summary>
        /// Takes eleven values in field-index order. Several neighbouring parameters share the type
        /// int, so swapping two of them compiles without error and stores each value in the wrong
        /// field.
        /// </summary>
        public Analytics(int visits, int pages, int newVisits, int bounces, double timeOnSite, int goalConversions,
                         double goalValue, double revenue, int transactions, int ecommConversions,
                         MCList<Stats.AnalyticsGoal> goals) {
          VisitCount = visits;
          PageCount = pages;
          NewVisitCount = newVisits;
          BounceCount = bounces;
          TimeOnSiteSeconds = timeOnSite;
          GoalConversionCount = goalConversions;
          GoalTotalValue = goalValue;
          RevenueTotal = revenue;
          TransactionCount = transactions;
          EcommConversionCount = ecommConversions;
          GoalList = goals;
        }
        /// <summary>
        /// A null self gives 0. Otherwise the hash is left to Stats.HashAnalytics, which receives
        /// comp, this instance and a null third argument.
        /// </summary>
        public int GetHashCode(IEqualityComparer comp) {
          var me = this;
          return !object.ReferenceEquals(me, null) ? Stats.HashAnalytics(comp, me, null) : 0;
        }
        /// <summary>
        /// Calls the comparer overload with the F# generic equality comparer.
        /// </summary>
        public sealed override int GetHashCode() {
          var me = this;
          return me.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// Compares Visits and Pages inline as early exits. When both match,
        /// Stats.EqualsAnalyticsWithComparer, given comp, decides the result.
        /// </summary>
        public bool Equals(object obj, IEqualityComparer comp) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            var analytics = obj as Stats.Analytics;
            if (analytics != null) {
              if (me.VisitCount == analytics.VisitCount) {
                if (me.PageCount == analytics.PageCount) {
                  return Stats.EqualsAnalyticsWithComparer(me, analytics, comp, null);
                } else
                  return false;
              } else
                return false;
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }

        /// <summary>
        /// Checks four int fields inline (visits, pages, new visits, bounces), and any mismatch
        /// returns false without calling the helper. When all four match, Stats.EqualsAnalytics
        /// decides.
        /// </summary>
        public bool Equals(Stats.Analytics obj) {
          var me = this;
          if (!object.ReferenceEquals(me, null)) {
            if (!object.ReferenceEquals(obj, null)) {
              if (me.VisitCount == obj.VisitCount) {
                if (me.PageCount == obj.PageCount) {
                  if (me.NewVisitCount == obj.NewVisitCount) {
                    if (me.BounceCount == obj.BounceCount) {
                      return Stats.EqualsAnalytics(me, obj, null);
                    } else
                      return false;
                  } else
                    return false;
                } else
                  return false;
              } else
                return false;
            } else
              return false;
          } else
            return object.ReferenceEquals(obj, null);
        }
      }
    }
  }
}
