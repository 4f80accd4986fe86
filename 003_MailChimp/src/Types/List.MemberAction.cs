/*
 * Holds one member activity entry as a serializable record whose six fields map to the wire names
 * given by DataMember, and supplies the static comparison, hashing and equality helpers for it and
 * for MergeVar. CompareMemberActions forwards to the comparer-taking version with F#'s generic
 * comparer, and the first field that differs decides the result. The hash helpers fold fields from
 * last to first with one fixed mixing step. Each equality helper tests its fields in a fixed order
 * and stops at the first mismatch.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;
using Microsoft.FSharp.Core;

namespace MailChimp.Types
{
  public static partial class List
  {
    /// <summary>
    /// One action in a member's activity: what happened, when, and the campaign, link and bounce
    /// details the service gives with it.
    /// </summary>
    [Serializable]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class MemberAction
    {
      [DataMember(Name = "action")]
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public MemberActionType Action;

      [DataMember(Name = "timestamp")]
      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public MCDateTime Timestamp;

      /// <summary>
      /// Serialized under the name "url", so the field name's trailing 2 never appears in the data;
      /// Type2 likewise travels as "type".
      /// </summary>
      [DataMember(Name = "url")]
      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string Url2;

      [DataMember(Name = "bounce_type")]
      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string BounceType;

      [DataMember(Name = "type")]
      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public string Type2;

      [DataMember(Name = "campaign_id")]
      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public string CampaignId;

      /// <summary>
      /// Stores the arguments as given with no checks, so null strings stay null; url fills Url2
      /// and type fills Type2.
      /// </summary>
      public MemberAction(MemberActionType action, MCDateTime timestamp, string url, string bounceType, string type, string campaignId)
      {
        Action = action;
        Timestamp = timestamp;
        Url2 = url;
        BounceType = bounceType;
        Type2 = type;
        CampaignId = campaignId;
      }
    }

    /// <summary>
    /// Orders two member actions with equal Action by timestamp (F# generic comparer), then url,
    /// bounce type, type and campaign id, all ordinal.
    /// </summary>
    internal static int CompareMemberActions(MemberAction @this, MemberAction obj, Unit unitVar0)
    {
      // The null passed as the last argument is the F# unit value, which is represented as null at
      // run time.
      return CompareMemberActionsByComparer(LanguagePrimitives.GenericComparer, @this, obj, null);
    }

    internal static int CompareMemberActionsByComparer(IComparer comp, MemberAction @this, MemberAction obj, Unit unitVar0)
    {
      // Each step returns the first nonzero result, so a later field matters only when all earlier
      // ones are equal; Action takes no part in this ordering.
      int cmp = @this.Timestamp.CompareTo((object)obj.Timestamp, comp);
      if (cmp != 0)
        return cmp;
      // CompareOrdinal compares character codes, so "B" sorts before "a"; a null string sorts
      // before any non-null one, and two nulls are equal.
      cmp = string.CompareOrdinal(@this.Url2, obj.Url2);
      if (cmp != 0)
        return cmp;
      cmp = string.CompareOrdinal(@this.BounceType, obj.BounceType);
      if (cmp != 0)
        return cmp;
      cmp = string.CompareOrdinal(@this.Type2, obj.Type2);
      if (cmp != 0)
        return cmp;
      return string.CompareOrdinal(@this.CampaignId, obj.CampaignId);
    }

    /// <summary>
    /// Hashes the six fields Equals compares, last to first.
    /// </summary>
    internal static int GetMemberActionHash(IEqualityComparer comp, MemberAction @this, Unit unitVar0)
    {
      // Each step shifts the running value left by 6 and right by 2, then adds both shifts, the
      // field's hash and the constant; the int arithmetic wraps on overflow in C#'s default
      // unchecked context.
      int h = 0;
      // Worked example: from h = 0 both shifts give 0, so a null CampaignId leaves h at exactly
      // -1640531527 after this step.
      h = -1640531527 + (StringHash(@this.CampaignId) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (StringHash(@this.Type2) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (StringHash(@this.BounceType) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (StringHash(@this.Url2) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (@this.Timestamp.GetHashCode(comp) + ((h << 6) + (h >> 2)));
      // The enum contributes its underlying integer value.
      h = -1640531527 + ((int)@this.Action + ((h << 6) + (h >> 2)));
      return h;
    }

    /// <summary>
    /// Hashes all eleven MergeVar fields, last to first; the MCBool flags and the choices go
    /// through comp.
    /// </summary>
    internal static int GetMergeVarHash(IEqualityComparer comp, MergeVar @this, Unit unitVar0)
    {
      int h = 0;
      // The choices list is hashed through comp by F#'s generic hash, matching
      // MergeVarEqualsWithComparer, which compares it through the same comparer.
      h = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<string>>(comp, @this.ChoicesValue) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (StringHash(@this.TagValue) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (@this.SizeValue + ((h << 6) + (h >> 2)));
      h = -1640531527 + (StringHash(@this.HelpTextValue) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (StringHash(@this.DefaultValue) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (@this.OrderValue + ((h << 6) + (h >> 2)));
      h = -1640531527 + (@this.ShowValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (@this.PublicValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
      h = -1640531527 + ((int)@this.FieldTypeValue + ((h << 6) + (h >> 2)));
      h = -1640531527 + (@this.RequiredValue.GetHashCode(comp) + ((h << 6) + (h >> 2)));
      h = -1640531527 + (StringHash(@this.NameValue) + ((h << 6) + (h >> 2)));
      return h;
    }

    /// <summary>
    /// The MergeVar fields after name, required and field type, compared through comp.
    /// </summary>
    internal static bool MergeVarEqualsWithComparer(MergeVar @this, MergeVar obj, IEqualityComparer comp, Unit unitVar0)
    {
      // Fields are tested in this order and the first mismatch ends the test; the static
      // string.Equals treats two nulls as equal and compares ordinally.
      return @this.PublicValue.Equals((object)obj.PublicValue, comp)
        && @this.ShowValue.Equals((object)obj.ShowValue, comp)
        && @this.OrderValue == obj.OrderValue
        && string.Equals(@this.DefaultValue, obj.DefaultValue)
        && string.Equals(@this.HelpTextValue, obj.HelpTextValue)
        && @this.SizeValue == obj.SizeValue
        && string.Equals(@this.TagValue, obj.TagValue)
        && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<string>>(comp, @this.ChoicesValue, obj.ChoicesValue);
    }

    /// <summary>
    /// The MergeVar fields after name, with F# ER equality.
    /// </summary>
    internal static bool MergeVarEquals(MergeVar @this, MergeVar obj, Unit unitVar0)
    {
      // ER equality is F#'s equivalence-relation mode, used here for the MCBool flags and the
      // choices list, while the ints and strings are compared directly.
      return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(@this.RequiredValue, obj.RequiredValue)
        && @this.FieldTypeValue == obj.FieldTypeValue
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(@this.PublicValue, obj.PublicValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(@this.ShowValue, obj.ShowValue)
        && @this.OrderValue == obj.OrderValue
        && string.Equals(@this.DefaultValue, obj.DefaultValue)
        && string.Equals(@this.HelpTextValue, obj.HelpTextValue)
        && @this.SizeValue == obj.SizeValue
        && string.Equals(@this.TagValue, obj.TagValue)
        && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<string>>(@this.ChoicesValue, obj.ChoicesValue);
    }

    private static int StringHash(string value)
    {
      // A null string hashes to 0 instead of throwing, so null fields can still take part in the
      // hashes above.
      return value != null ? value.GetHashCode() : 0;
    }
  }
}
