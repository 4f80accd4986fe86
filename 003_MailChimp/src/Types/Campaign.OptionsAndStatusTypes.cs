/*
 * Gives campaign reply types value equality, hashing and ordering, and holds static helpers that
 * compare or hash other campaign and stats records field by field. Every comparison walks the
 * fields in a fixed order and returns the first non-zero result, so earlier fields always outrank
 * later ones. Every hash starts at zero and folds one field at a time into the same mixing step
 * with the same constant, working from the last field back to the first. The enums here carry
 * their reply spellings in EnumMember values, which the data contract serializer reads and
 * InputHelper.enumText writes back out.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace MailChimp.Types
{
  public static partial class Campaign
  {
    /// <summary>
    /// The rest of CampaignsForEmailItem.CompareTo(obj) after the ID: a positive ID result is
    /// returned as it is; on a tie, type, title, subject and send time decide in that order.
    /// </summary>
    internal static int pb(CampaignsForEmailItem @this, CampaignsForEmailItem obj, int idCmp, Unit unitVar0)
    {
      if (idCmp > 0)
        return idCmp;
      // Reached whenever idCmp is not above zero; the tie-break fields then decide, with the F#
      // generic comparer passed on for the send time.
      return CompareAfterId(@this, obj, LanguagePrimitives.GenericComparer);
    }

    /// <summary>
    /// The whole of CampaignsForEmailItem.CompareTo(obj, comp): ID first, then the same order as
    /// pb, with the send time compared through comp.
    /// </summary>
    internal static int pd(IComparer comp, CampaignsForEmailItem @this, CampaignsForEmailItem that, Unit unitVar0)
    {
      // Ordinal comparison goes by character codes, and a null ID sorts before any string while
      // two nulls tie.
      int cmp = string.CompareOrdinal(@this.CampaignId, that.CampaignId);
      if (cmp != 0)
        return cmp;
      return CompareAfterId(@this, that, comp);
    }

    /// <summary>
    /// The type is cast to int, so types order by their numeric enum values and not by name.
    /// </summary>
    private static int CompareAfterId(CampaignsForEmailItem @this, CampaignsForEmailItem obj, IComparer comp)
    {
      int cmp = ((int)@this.CampaignType).CompareTo((int)obj.CampaignType);
      if (cmp != 0)
        return cmp;
      // Ordinal, so "B" (code 66) sorts before "a" (code 97) and case is never folded.
      cmp = string.CompareOrdinal(@this.CampaignTitle, obj.CampaignTitle);
      if (cmp != 0)
        return cmp;
      cmp = string.CompareOrdinal(@this.SubjectLine, obj.SubjectLine);
      if (cmp != 0)
        return cmp;
      return @this.ScheduledSendTime.CompareTo((object)obj.ScheduledSendTime, comp);
    }

    /// <summary>
    /// Which kinds of tracking a campaign has on. Equality and hashing are by value.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class Tracking : IEquatable<Tracking>, IStructuralEquatable
    {
      /// <summary>
      /// These DataMember names are the reply's element names. Common.deserializeXml sorts child
      /// elements by ordinal name before reading, so the declaration order here does not need to
      /// match the reply.
      /// </summary>
      [DataMember(Name = "opens")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool OpensValue;
      [DataMember(Name = "html_clicks")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool HtmlClicksValue;
      [DataMember(Name = "text_clicks")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool TextClicksValue;

      /// <summary>
      /// The CompilationMapping indexes 0 to 2 give the record's field order: opens, HTML clicks,
      /// text clicks.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public MCBool Opens
      {
        get { return OpensValue; }
      }
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public MCBool HtmlClicks
      {
        get { return HtmlClicksValue; }
      }
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public MCBool TextClicks
      {
        get { return TextClicksValue; }
      }

      /// <summary>
      /// MCBool is a struct, so no argument can be null and no check is needed.
      /// </summary>
      public Tracking(MCBool opens, MCBool htmlClicks, MCBool textClicks)
      {
        OpensValue = opens;
        HtmlClicksValue = htmlClicks;
        TextClicksValue = textClicks;
      }

      /// <summary>
      /// Fields fold last to first. MCBool hashes to 1 or 0 and ignores comp, so with text clicks
      /// on, the first step gives -1640531527 + 1 = -1640531526. Under C#'s default unchecked
      /// arithmetic, any overflow in the shifts and sums wraps instead of throwing.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int h = 0;
        h = -1640531527 + (TextClicksValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (HtmlClicksValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (OpensValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
        return h;
      }

      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// MCBool's comparer form ignores comp, so this gives the same answer for any comparer: all
      /// three flags must match.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        var that = obj as Tracking;
        return that != null
          && OpensValue.Equals((object)that.OpensValue, comp)
          && HtmlClicksValue.Equals((object)that.HtmlClicksValue, comp)
          && TextClicksValue.Equals((object)that.TextClicksValue, comp);
      }

      /// <summary>
      /// A null argument gives false. Otherwise the flags are checked opens first and the check
      /// stops at the first mismatch.
      /// </summary>
      public bool Equals(Tracking obj)
      {
        return obj != null
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(OpensValue, obj.OpensValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(HtmlClicksValue, obj.HtmlClicksValue)
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(TextClicksValue, obj.TextClicksValue);
      }

      /// <summary>
      /// Because the class is sealed, as only succeeds for an exact Tracking; any other object is
      /// unequal rather than a cast error.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        var that = obj as Tracking;
        return that != null && Equals(that);
      }
    }

    /// <summary>
    /// One segment condition: field, operator and value(s), with an optional extra argument.
    /// </summary>
    [Serializable]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public sealed class SegmentCondition
    {
      /// <summary>
      /// The three-argument form leaves Extra null.
      /// </summary>
      public SegmentCondition(string field, string op, MCSeq<string> value)
        : this(field, op, value, null)
      {
      }

      /// <summary>
      /// The properties have private setters and are set only here, so a condition does not change
      /// after it is built.
      /// </summary>
      public SegmentCondition(string field, string op, MCSeq<string> value, string extra)
      {
        Field = field;
        Op = op;
        Value = value;
        Extra = extra;
      }

      public string Field { get; private set; }
      public string Op { get; private set; }
      public MCSeq<string> Value { get; private set; }
      public string Extra { get; private set; }
    }

    /// <summary>
    /// A campaign's segment: how conditions combine, and the conditions as the reply gives them
    /// ("field =&gt; op =&gt; value" texts, one or a list). Conditions parses them.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class SegmentOptions : IEquatable<SegmentOptions>, IStructuralEquatable
    {
      [DataMember(Name = "match")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Match MatchValue;
      /// <summary>
      /// The reply may give one condition text or a list, which is why this is a VarList of a
      /// single string or an MVList.
      /// </summary>
      [DataMember(Name = "conditions")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal VarList<string, MVList<string>> ConditionsText;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public Match Match
      {
        get { return MatchValue; }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public VarList<string, MVList<string>> RawConditions
      {
        get { return ConditionsText; }
      }

      /// <summary>
      /// The parsed conditions; texts that do not parse are left out.
      /// </summary>
      public MCList<SegmentCondition> Conditions
      {
        // The texts are parsed again on every read and nothing is cached, so a caller that loops
        // over the result should keep it. When there is no list, null is passed to the parser.
        get { return CndParser.parse(ConditionsText == null ? null : ConditionsText.Value); }
      }

      public SegmentOptions(Match match, VarList<string, MVList<string>> conditions)
      {
        MatchValue = match;
        ConditionsText = conditions;
      }

      /// <summary>
      /// A null-safe view shared by hashing and equality. It is null both when the whole list is
      /// missing and when its Value is null.
      /// </summary>
      private MCSeq<string> Texts
      {
        get { return ConditionsText == null ? null : ConditionsText.Value; }
      }

      public int GetHashCode(IEqualityComparer comp)
      {
        int h = 0;
        // The texts fold first and Match last, reversing the field order. Missing texts add 0.
        h = -1640531527 + ((Texts == null ? 0 : Texts.GetHashCode(comp)) + ((h << 6) + (h >> 2)));
        // Match is added as its underlying int value.
        h = -1640531527 + ((int)MatchValue + ((h << 6) + (h >> 2)));
        return h;
      }

      public sealed override int GetHashCode()
      {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      public bool Equals(object obj, IEqualityComparer comp)
      {
        var that = obj as SegmentOptions;
        // The cheap Match test runs first. A null text list equals only another null list, and
        // non-null lists compare through comp.
        return that != null && MatchValue == that.MatchValue
          && (Texts == null ? that.Texts == null : Texts.Equals(that.Texts, comp));
      }

      public bool Equals(SegmentOptions obj)
      {
        // The same rule as the comparer form, but with the sequence's own Equals.
        return obj != null && MatchValue == obj.MatchValue
          && (Texts == null ? obj.Texts == null : Texts.Equals(obj.Texts));
      }

      public sealed override bool Equals(object obj)
      {
        var that = obj as SegmentOptions;
        return that != null && Equals(that);
      }
    }

    public static partial class TypeOptions
    {
      /// <summary>
      /// Base of the campaign type options; builds its request input from the DataMembers of the
      /// derived class.
      /// </summary>
      [Serializable]
      [DataContract(Namespace = "")]
      public abstract class Base : IInput
      {
        /// <summary>
        /// An explicit interface member, so it is reachable only through an IInput reference.
        /// InputHelper.build reads members from the runtime type, so a derived option's DataMembers
        /// are all included, and members that are null are left out of the request.
        /// </summary>
        Input IInput.ToInput()
        {
          return InputHelper.build(this);
        }
      }
    }

    public static partial class ReportData
    {
      /// <summary>
      /// The EnumMember texts are what the reply holds and what InputHelper.enumText sends; the
      /// member names are never sent.
      /// </summary>
      [DataContract(Namespace = "")]
      public enum ActionType
      {
        [EnumMember(Value = "open")]
        Open = 0,
        [EnumMember(Value = "click")]
        Click = 1
      }

      public sealed partial class OpenedAIM
      {
        /// <summary>
        /// The cheap count test runs first. The opens lists compare through comp with F# generic
        /// equality, and a non-OpenedAIM gives false.
        /// </summary>
        public bool Equals(object obj, System.Collections.IEqualityComparer comp)
        {
          Campaign.ReportData.OpenedAIM objTemp = obj as Campaign.ReportData.OpenedAIM;
          if (objTemp == null)
            return false;
          return totalOpens == objTemp.totalOpens
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Campaign.ReportData.OpensData>>(comp, opensList, objTemp.opensList);
        }

        /// <summary>
        /// ReferenceEquals keeps the null test independent of any == operator the type may declare.
        /// </summary>
        public bool Equals(Campaign.ReportData.OpenedAIM obj)
        {
          if (object.ReferenceEquals(obj, null))
            return false;
          return totalOpens == obj.totalOpens
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<Campaign.ReportData.OpensData>>(opensList, obj.opensList);
        }

        public sealed override bool Equals(object obj)
        {
          Campaign.ReportData.OpenedAIM objTemp = obj as Campaign.ReportData.OpenedAIM;
          return objTemp != null && Equals(objTemp);
        }
      }
    }

    public static partial class Stats
    {
      /// <summary>
      /// Reply spellings for a message's send result; "hard" and "soft" are the two bounce kinds.
      /// </summary>
      [DataContract(Namespace = "")]
      public enum SendStatus
      {
        [EnumMember(Value = "sent")]
        Sent = 0,
        [EnumMember(Value = "hard")]
        Hard = 1,
        [EnumMember(Value = "soft")]
        Soft = 2
      }

      /// <summary>
      /// Reply spellings for a message's tone.
      /// </summary>
      [DataContract(Namespace = "")]
      public enum MessageType
      {
        [EnumMember(Value = "negative")]
        Negative = 0,
        [EnumMember(Value = "positive")]
        Positive = 1,
        [EnumMember(Value = "neutral")]
        Neutral = 2
      }

      /// <summary>
      /// One abuse report on a campaign: date, reporting address and report type.
      /// </summary>
      [Serializable]
      [DataContract(Namespace = "")]
      [CompilationMapping(SourceConstructFlags.RecordType)]
      public sealed partial class AbuseReport
      {
        /// <summary>
        /// The date is an MCDateTime, so an empty date element reads as no value and does not fail.
        /// </summary>
        [DataMember(Name = "date")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal MCDateTime ReportDate;
        [DataMember(Name = "email")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string ReportEmail;
        [DataMember(Name = "type")]
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        internal string ReportType;

        [CompilationMapping(SourceConstructFlags.Field, 0)]
        public MCDateTime Date
        {
          get { return ReportDate; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 1)]
        public string Email
        {
          get { return ReportEmail; }
        }
        [CompilationMapping(SourceConstructFlags.Field, 2)]
        public string Type
        {
          get { return ReportType; }
        }

        public AbuseReport(MCDateTime date, string email, string type)
        {
          ReportDate = date;
          ReportEmail = email;
          ReportType = type;
        }

        /// <summary>
        /// Date, then email, then type; the strings compare ordinally. A null argument sorts
        /// before this report.
        /// </summary>
        public int CompareTo(Stats.AbuseReport obj)
        {
          // Sends the call on with the F# generic comparer. That comparer has no effect here,
          // because the date comparison ignores it.
          return CompareTo(obj, LanguagePrimitives.GenericComparer);
        }

        public int CompareTo(object obj)
        {
          // A non-null object of another type throws InvalidCastException from the cast, while
          // null casts cleanly and gives 1.
          return CompareTo((Stats.AbuseReport)obj);
        }

        public int CompareTo(object obj, IComparer comp)
        {
          Stats.AbuseReport other = (Stats.AbuseReport)obj;
          if (other == null)
            return 1;
          // MCDateTime compares with Nullable.Compare and ignores comp, so a report with no date
          // sorts before every dated one.
          int cmp = ReportDate.CompareTo((object)other.ReportDate, comp);
          if (cmp != 0)
            return cmp;
          cmp = string.CompareOrdinal(ReportEmail, other.ReportEmail);
          if (cmp != 0)
            return cmp;
          return string.CompareOrdinal(ReportType, other.ReportType);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
          int h = 0;
          // The strings hash with String.GetHashCode and not through comp. A null adds 0, and the
          // date folds in last.
          h = -1640531527 + ((ReportType != null ? ReportType.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
          h = -1640531527 + ((ReportEmail != null ? ReportEmail.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
          h = -1640531527 + (ReportDate.GetHashCode(comp) + ((h << 6) + (h >> 2)));
          return h;
        }

        public sealed override int GetHashCode()
        {
          return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }
      }

      public sealed partial class EmailDomainPerformance
      {
        /// <summary>
        /// Same order as CompareTo(EmailDomainPerformance); all fields are ints or ordinal
        /// strings, so comp changes nothing.
        /// </summary>
        public int CompareTo(object obj, IComparer comp)
        {
          // The cast throws for a wrong type, while null gives 1. The domain name decides first,
          // then the total sent, then the emails count, then tb for the ten remaining counts.
          EmailDomainPerformance other = (EmailDomainPerformance)obj;
          if (other == null)
            return 1;
          int cmp = string.CompareOrdinal(DomainName, other.DomainName);
          if (cmp != 0)
            return cmp;
          // Int32.CompareTo returns -1, 0 or 1, so with equal domains a total sent of 100 against
          // 120 gives -1.
          cmp = TotalSentCount.CompareTo(other.TotalSentCount);
          if (cmp != 0)
            return cmp;
          cmp = EmailCount.CompareTo(other.EmailCount);
          if (cmp != 0)
            return cmp;
          return Campaign.Stats.tb(this, other, null);
        }

        public int GetHashCode(IEqualityComparer comp)
        {
          int h = 0;
          // The twelve ints are listed in reverse declaration order and each is added as its own
          // value. The domain name folds in last, with null adding 0.
          foreach (int v in new[] { UnsubsPercent, ClicksPercent, OpensPercent, BouncesPercent, EmailsPercent, DeliveredCount, UnsubCount, ClickCountTotal, OpenCount, BounceCount, EmailCount, TotalSentCount })
            h = -1640531527 + (v + ((h << 6) + (h >> 2)));
          h = -1640531527 + ((DomainName != null ? DomainName.GetHashCode() : 0) + ((h << 6) + (h >> 2)));
          return h;
        }

        public sealed override int GetHashCode()
        {
          return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
          EmailDomainPerformance other = obj as EmailDomainPerformance;
          // comp is ignored and the typed Equals decides.
          return other != null && Equals(other);
        }

        public bool Equals(EmailDomainPerformance obj)
        {
          // The static string.Equals treats two nulls as equal. A tb result of 0 means all ten
          // remaining counts match, so this test agrees with CompareTo returning 0.
          return obj != null && string.Equals(DomainName, obj.DomainName)
            && TotalSentCount == obj.TotalSentCount && EmailCount == obj.EmailCount
            && Campaign.Stats.tb(this, obj, null) == 0;
        }

        public sealed override bool Equals(object obj)
        {
          EmailDomainPerformance other = obj as EmailDomainPerformance;
          return other != null && Equals(other);
        }
      }

      /// <summary>
      /// Orders two domain reports by the fields after the emails count, in declaration order.
      /// </summary>
      internal static int tb(EmailDomainPerformance @this, EmailDomainPerformance obj, Unit unitVar0)
      {
        // Both arrays must list the fields in the same order, because index i of one is compared
        // with index i of the other.
        int[] xs = { @this.BounceCount, @this.OpenCount, @this.ClickCountTotal, @this.UnsubCount, @this.DeliveredCount, @this.EmailsPercent, @this.BouncesPercent, @this.OpensPercent, @this.ClicksPercent, @this.UnsubsPercent };
        int[] ys = { obj.BounceCount, obj.OpenCount, obj.ClickCountTotal, obj.UnsubCount, obj.DeliveredCount, obj.EmailsPercent, obj.BouncesPercent, obj.OpensPercent, obj.ClicksPercent, obj.UnsubsPercent };
        for (int i = 0; i < xs.Length; i++)
        {
          // The first differing index decides. For example, BounceCount 3 against 5 returns -1
          // before any later field is read.
          int cmp = xs[i].CompareTo(ys[i]);
          if (cmp != 0)
            return cmp;
        }
        // All ten counts are equal.
        return 0;
      }

      /// <summary>
      /// Referrer order: name (ordinal), clicks, first click, last click; dates by the F# generic
      /// comparer.
      /// </summary>
      internal static int sx(Referrer @this, Referrer obj, Unit unitVar0)
      {
        // The dates compare through the F# generic comparer.
        return CompareReferrers(@this, obj, LanguagePrimitives.GenericComparer);
      }

      /// <summary>
      /// The comparer form of sx; a null argument sorts before this referrer.
      /// </summary>
      internal static int sy(IComparer comp, Referrer @this, object obj, Referrer objTyped, Unit unitVar0)
      {
        // Only objTyped is used for the comparison, and a null there sorts this referrer after it.
        if (objTyped == null)
          return 1;
        return CompareReferrers(@this, objTyped, comp);
      }

      private static int CompareReferrers(Referrer @this, Referrer obj, IComparer comp)
      {
        // Ordinal, with a null referrer text sorting first.
        int cmp = string.CompareOrdinal(@this.ReferrerValue, obj.ReferrerValue);
        if (cmp != 0)
          return cmp;
        cmp = @this.ClickCount.CompareTo(obj.ClickCount);
        if (cmp != 0)
          return cmp;
        // Both click times pass comp on, so the comparer chosen by sx or by the caller of sy
        // reaches the date comparison.
        cmp = @this.FirstClickTime.CompareTo((object)obj.FirstClickTime, comp);
        if (cmp != 0)
          return cmp;
        return @this.LastClickTime.CompareTo((object)obj.LastClickTime, comp);
      }

      /// <summary>
      /// Hashes all eleven Analytics fields, last to first.
      /// </summary>
      internal static int HashAnalytics(IEqualityComparer comp, Analytics @this, Unit unitVar0)
      {
        int h = 0;
        // The goals list hashes through comp with F# generic hashing; the int counts are added
        // directly.
        h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<Stats.AnalyticsGoal>>(comp, @this.GoalList) + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.EcommConversionCount + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.TransactionCount + ((h << 6) + (h >> 2)));
        // These fields use their own GetHashCode and ignore comp.
        h = -1640531527 + (@this.RevenueTotal.GetHashCode() + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.GoalTotalValue.GetHashCode() + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.GoalConversionCount + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.TimeOnSiteSeconds.GetHashCode() + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.BounceCount + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.NewVisitCount + ((h << 6) + (h >> 2)));
        h = -1640531527 + (@this.PageCount + ((h << 6) + (h >> 2)));
        // The visit count folds in last, so the fields fold in reverse order.
        h = -1640531527 + (@this.VisitCount + ((h << 6) + (h >> 2)));
        return h;
      }

      /// <summary>
      /// The fields after visits and pages; doubles compare with == (NaN is unequal to itself) and
      /// the goals through comp.
      /// </summary>
      internal static bool EqualsAnalyticsWithComparer(Analytics @this, Analytics obj, IEqualityComparer comp, Unit unitVar0)
      {
        // VisitCount and PageCount are not checked here, so a true result alone does not mean the
        // two Analytics are equal.
        return @this.NewVisitCount == obj.NewVisitCount
          && @this.BounceCount == obj.BounceCount
          && @this.TimeOnSiteSeconds == obj.TimeOnSiteSeconds
          && @this.GoalConversionCount == obj.GoalConversionCount
          && @this.GoalTotalValue == obj.GoalTotalValue
          && @this.RevenueTotal == obj.RevenueTotal
          && @this.TransactionCount == obj.TransactionCount
          && @this.EcommConversionCount == obj.EcommConversionCount
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Stats.AnalyticsGoal>>(comp, @this.GoalList, obj.GoalList);
      }

      /// <summary>
      /// The fields after visits, pages, new visits and bounces, with F# ER equality (NaN equals
      /// NaN).
      /// </summary>
      internal static bool EqualsAnalytics(Analytics @this, Analytics obj, Unit unitVar0)
      {
        // For floating values, Equals treats NaN as equal to NaN, so two NaN times on site pass
        // here but fail the == test in EqualsAnalyticsWithComparer. Visits, pages, new visits and
        // bounces are not checked here.
        return @this.TimeOnSiteSeconds.Equals(obj.TimeOnSiteSeconds)
          && @this.GoalConversionCount == obj.GoalConversionCount
          && @this.GoalTotalValue.Equals(obj.GoalTotalValue)
          && @this.RevenueTotal.Equals(obj.RevenueTotal)
          && @this.TransactionCount == obj.TransactionCount
          && @this.EcommConversionCount == obj.EcommConversionCount
          && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<Stats.AnalyticsGoal>>(@this.GoalList, obj.GoalList);
      }
    }
  }
}
