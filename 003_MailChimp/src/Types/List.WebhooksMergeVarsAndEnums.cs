/*
 * Defines list-related data types for the MailChimp client that travel as data contracts:
 * structural equality and hashing for the webhook record, the merge-variable record, an options
 * object for merge variables, abuse-report records with a total ordering, their result wrapper,
 * and string-mapped enums. Record types hold their data in internal fields whose DataMember names
 * give the wire keys, and they expose read-only properties, so an instance is filled only by its
 * constructor or by deserialization. For the webhook, abuse report and abuse reports types, the
 * equality and hash methods read the same fields, so equal records hash alike and work as
 * dictionary keys. The enums travel as their EnumMember strings.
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
    public sealed partial class Webhook: IEquatable<Webhook>, IStructuralEquatable
    {
      /// <summary>
      /// Folds the source settings, the action settings and the target URL into one value. Each
      /// step adds the constant, the field's hash and the running value shifted left by 6 plus
      /// shifted right by 2. For example, a running value of 4 contributes 256 + 1 = 257. The two
      /// settings are hashed through comp, but TargetUrl uses string.GetHashCode, and a null URL
      /// counts as 0. The sums rely on int overflow wrapping, which is what C# does unless checked
      /// arithmetic is turned on.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          // Starting from 0, this first step leaves only the constant plus the hash of
          // SourceSettings. The fold depends on order, so swapping these steps would change every
          // hash.
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List.WebhookSources>(comp, SourceSettings) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<List.WebhookActions>(comp, ActionSettings) + ((num << 6) + (num >> 2)));
          int num1 = -1640531527;
          string str = TargetUrl;
          int num2;
          if (str != null)
          {
            num2 = str.GetHashCode();
          }
          else
          {
            num2 = 0;
          }
          num = num1 + (num2 + ((num << 6) + (num >> 2)));
          return num;
        }
        else
        {
          return 0;
        }
      }

      /// <summary>
      /// Hashes through F#'s generic equality comparer, so the default hash matches the
      /// comparer-taking overload under generic equality.
      /// </summary>
      public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Structural equality for IStructuralEquatable. The URL is compared ordinally with
      /// string.Equals, so a null URL only matches another null. Both settings are compared through
      /// comp, and the checks stop at the first mismatch. Any argument that is not a Webhook,
      /// including null, is unequal.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          List.Webhook webhook = obj as List.Webhook;
          if (webhook != null)
          {
            if (string.Equals(TargetUrl, webhook.TargetUrl))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List.WebhookActions>(comp, ActionSettings, webhook.ActionSettings))
              {
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<List.WebhookSources>
                  (comp, SourceSettings, webhook.SourceSettings);
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj == null;
        }
      }

      /// <summary>
      /// Checks the same three fields in the same order as the comparer overload, but compares the
      /// settings with F# generic equality instead of a supplied comparer. The object override ends
      /// up here.
      /// </summary>
      public bool Equals(List.Webhook obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(TargetUrl, obj.TargetUrl))
            {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List.WebhookActions>(ActionSettings, obj.ActionSettings))
              {
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<List.WebhookSources>
                  (SourceSettings, obj.SourceSettings);
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj == null;
        }
      }

      /// <summary>
      /// Null and arguments of another type return false before the typed overload is reached.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        List.Webhook obj1 = obj as List.Webhook;
        if (obj1 != null)
        {
          return Equals(obj1);
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Read-only record for one merge variable of a list. The DataMember names give the wire keys;
    /// for example, Required is read from "req", and FieldType is read from "field_type" as one of
    /// the FieldType strings.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class MergeVar: IEquatable<MergeVar>, IStructuralEquatable
    {
      /// <summary>
      /// These fields are internal and are written only by the constructor or by deserialization;
      /// the public properties below are read-only views of them.
      /// </summary>
      [DataMember(Name = "name")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string NameValue;

      [DataMember(Name = "req")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool RequiredValue;

      [DataMember(Name = "field_type")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal List.FieldType FieldTypeValue;

      [DataMember(Name = "public")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool PublicValue;

      [DataMember(Name = "show")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool ShowValue;

      [DataMember(Name = "order")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int OrderValue;

      [DataMember(Name = "default")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string DefaultValue;

      [DataMember(Name = "helptext")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string HelpTextValue;

      [DataMember(Name = "size")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int SizeValue;

      [DataMember(Name = "tag")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string TagValue;

      [DataMember(Name = "choices")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCList<string> ChoicesValue;

      /// <summary>
      /// The CompilationMapping index gives each property's position in the record, 0 to 10, which
      /// matches the constructor's parameter order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string Name
      {
        get
        {
          return NameValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public MCBool Required
      {
        get
        {
          return RequiredValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public List.FieldType FieldType
      {
        get
        {
          return FieldTypeValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public MCBool Public
      {
        get
        {
          return PublicValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public MCBool Show
      {
        get
        {
          return ShowValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public int Order
      {
        get
        {
          return OrderValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public string Default
      {
        get
        {
          return DefaultValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public string HelpText
      {
        get
        {
          return HelpTextValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public int Size
      {
        get
        {
          return SizeValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public string Tag
      {
        get
        {
          return TagValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public MCList<string> Choices
      {
        get
        {
          return ChoicesValue;
        }
      }

      public MergeVar(string name, MCBool required, List.FieldType fieldType, MCBool @public, MCBool show,
        int order, string @default, string helpText, int size, string tag, MCList<string> choices) 
      {
        NameValue = name;
        RequiredValue = required;
        FieldTypeValue = fieldType;
        PublicValue = @public;
        ShowValue = show;
        OrderValue = order;
        DefaultValue = @default;
        HelpTextValue = helpText;
        SizeValue = size;
        TagValue = tag;
        ChoicesValue = choices;
      }

      /// <summary>
      /// Gets the hash from List.GetMergeVarHash, given comp and this record. It must stay in step
      /// with List.MergeVarEquals and List.MergeVarEqualsWithComparer, which finish the equality
      /// checks below, so that equal merge variables hash alike.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          return List.GetMergeVarHash(comp, this, null);
        }
        return 0;
      }

      public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Checks Name ordinally, Required through comp, and FieldType as an enum value, then passes
      /// the rest of the comparison to List.MergeVarEqualsWithComparer. Any mismatch, or an
      /// argument that is not a MergeVar, returns false.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          List.MergeVar mergevar = obj as List.MergeVar;
          if (mergevar != null)
          {
            if (string.Equals(NameValue, mergevar.NameValue))
            {
              // Required is boxed and compared through its comparer-aware Equals, so comp decides
              // this step.
              if (RequiredValue.Equals((object)mergevar.RequiredValue, comp))
              {
                // FieldType is compared as a plain enum value, whatever comp is.
                if (FieldTypeValue == mergevar.FieldTypeValue)
                {
                  return List.MergeVarEqualsWithComparer(this, mergevar, comp, null);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
              return false;
          }
          return false;
        }
        else
        {
          return obj == null;
        }
      }

      /// <summary>
      /// Compares only Name here and hands every further check to List.MergeVarEquals; the object
      /// override ends up in this method.
      /// </summary>
      public bool Equals(List.MergeVar obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (string.Equals(NameValue, obj.NameValue))
            {
              return List.MergeVarEquals(this, obj, null);
            }
            else
              return false;
          }
          return false;
        }
        else
        {
          return obj == null;
        }
      }

      public sealed override bool Equals(object obj)
      {
        List.MergeVar obj1 = obj as List.MergeVar;
        if (obj1 != null)
        {
          return Equals(obj1);
        }
        else
        {
          return false;
        }
      }
    }

    /// <summary>
    /// Mutable options object for a merge variable: callers set only the fields they need, and the
    /// rest keep their defaults. The default text goes out under "default_value", not under the
    /// "default" key that MergeVar reads. The object becomes a request Input only through IInput.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class MergeVarOptions: IInput
    {
      /// <summary>
      /// The boolean, field-type and choice settings are wrapped in Opt, while the text settings
      /// below are plain strings.
      /// </summary>
      [DefaultValue]
      [DataMember(Name = "field_type")]
      public Opt<List.FieldType> FieldType;

      [DefaultValue]
      [DataMember(Name = "req")]
      public Opt<bool> Required;

      [DefaultValue]
      [DataMember(Name = "public")]
      public Opt<bool> Public;

      [DefaultValue]
      [DataMember(Name = "show")]
      public Opt<bool> Show;

      [DefaultValue]
      [DataMember(Name = "default_value")]
      public string Default;

      [DefaultValue]
      [DataMember(Name = "choices")]
      public Opt<string[]> Choices;

      [DefaultValue]
      [DataMember(Name = "dateformat")]
      public string DateFormat;

      [DefaultValue]
      [DataMember(Name = "phoneformat")]
      public string PhoneFormat;

      [DefaultValue]
      [DataMember(Name = "defaultcountry")]
      public string DefaultCountry;

      /// <summary>
      /// Explicit implementation, so callers reach it only through IInput; InputHelper.build
      /// receives the whole options object.
      /// </summary>
      Input IInput.ToInput() => InputHelper.build(this);
    }


    /// <summary>
    /// Read-only record of one abuse report, read from the "date", "email", "campaign_id" and
    /// "type" keys. Besides equality it defines a total order, so reports can be sorted by date and
    /// then by their text fields.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AbuseReport: IEquatable<AbuseReport>, IStructuralEquatable, IComparable<AbuseReport>, System.IComparable, IStructuralComparable
    {
      [DataMember(Name = "date")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCDateTime DateValue;

      [DataMember(Name = "email")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string EmailValue;

      [DataMember(Name = "campaign_id")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string CampaignIdValue;

      [DataMember(Name = "type")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string TypeValue;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public MCDateTime Date
      {
        get
        {
          return DateValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string Email
      {
        get
        {
          return EmailValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string CampaignID
      {
        get
        {
          return CampaignIdValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string Type
      {
        get
        {
          return TypeValue;
        }
      }

      /// <summary>
      /// Stores each argument as given, with no validation.
      /// </summary>
      public AbuseReport(MCDateTime date, string email, string campaignID, string type) 
      {
        DateValue = date;
        EmailValue = email;
        CampaignIdValue = campaignID;
        TypeValue = type;
      }

      /// <summary>
      /// Orders by date first, using F#'s generic comparer, then by email, campaign id and type
      /// with ordinal string comparison, and returns the first nonzero result. A null argument
      /// sorts before this instance, so the result is 1. Example: two reports with the same date
      /// and emails "a@x" and "b@x" give a negative result at the email step, so the first sorts
      /// earlier and the campaign and type fields are never read.
      /// </summary>
      public int CompareTo(AbuseReport obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            int num = 0;
            IComparer genericComparer = LanguagePrimitives.GenericComparer;
            MCDateTime mcDateTime = DateValue;
            MCDateTime mcDateTime1 = obj.DateValue;
            num = mcDateTime.CompareTo((object)mcDateTime1, genericComparer);
            if (num < 0)
            {
              return num;
            }
            else
            {
              if (num > 0)
              {
                return num;
              }
              // CompareOrdinal compares UTF-16 code units, so the order is case-sensitive and
              // independent of culture: "B" sorts before "a". A null string sorts before any
              // non-null string, and two nulls are equal.
              int num1 = string.CompareOrdinal(EmailValue, obj.EmailValue);
              if (num1 < 0)
              {
                return num1;
              }
              else
              {
                if (num1 > 0)
                {
                  return num1;
                }
                int num2 = string.CompareOrdinal(CampaignIdValue, obj.CampaignIdValue);
                if (num2 < 0)
                {
                  return num2;
                }
                else
                {
                  if (num2 > 0)
                  {
                    return num2;
                  }
                  // Type is the last tiebreaker: when all four fields match, the result is 0.
                  return string.CompareOrdinal(TypeValue, obj.TypeValue);
                }
              }
            }
          }
          else
          {
            return 1;
          }
        }
        else
        {
          if (obj != null)
          {
            return -1;
          }
          else
          {
            return 0;
          }
        }
      }

      /// <summary>
      /// The cast is unchecked, so an argument of another type throws InvalidCastException, while
      /// null passes the cast and compares as smaller.
      /// </summary>
      public int CompareTo(object obj)
      {
        return CompareTo((List.AbuseReport)obj);
      }

      /// <summary>
      /// Gives the same ordering as the typed CompareTo, except that the date step uses the
      /// supplied comp; the strings are still compared ordinally whatever comp does. The cast
      /// throws for arguments of another type.
      /// </summary>
      public int CompareTo(object obj, IComparer comp)
      {
        List.AbuseReport obj1 = (List.AbuseReport)obj;
        if (this != null)
        {
          if ((List.AbuseReport)obj != null)
          {
            int num;
            MCDateTime mcDateTime = DateValue;
            MCDateTime mcDateTime1 = obj1.DateValue;
            num = mcDateTime.CompareTo((object)mcDateTime1, comp);
            if (num < 0)
            {
              return num;
            }
            else
            {
              if (num > 0)
              {
                return num;
              }
              int num1 = string.CompareOrdinal(EmailValue, obj1.EmailValue);
              if (num1 < 0)
              {
                return num1;
              }
              else
              {
                if (num1 > 0)
                {
                  return num1;
                }
                int num2 = string.CompareOrdinal(CampaignIdValue, obj1.CampaignIdValue);
                if (num2 < 0)
                {
                  return num2;
                }
                else
                {
                  if (num2 > 0)
                  {
                    return num2;
                  }
                  return string.CompareOrdinal(TypeValue, obj1.TypeValue);
                }
              }
            }
          }
          else
          {
            return 1;
          }
        }
        else
        {
          if ((List.AbuseReport)obj != null)
          {
            return -1;
          }
          else
          {
            return 0;
          }
        }
      }

      /// <summary>
      /// Uses the same fold as Webhook, but over Type, CampaignID, Email and then Date, which is
      /// the reverse of the comparison order. Only the set of fields has to match Equals for equal
      /// reports to hash alike. Null strings contribute 0.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          int num1 = -1640531527;
          string str = TypeValue;
          int num2;
          if (str != null)
          {
            num2 = str.GetHashCode();
          }
          else
          {
            num2 = 0;
          }
          num = num1 + (num2 + ((num << 6) + (num >> 2)));
          int num3 = -1640531527;
          str = CampaignIdValue;
          int num4;
          if (str != null)
          {
            num4 = str.GetHashCode();
          }
          else
          {
            num4 = 0;
          }
          num = num3 + (num4 + ((num << 6) + (num >> 2)));
          int num5 = -1640531527;
          str = EmailValue;
          int num6;
          if (str != null)
          {
            num6 = str.GetHashCode();
          }
          else
          {
            num6 = 0;
          }
          num = num5 + (num6 + ((num << 6) + (num >> 2)));
          int num7 = -1640531527;
          MCDateTime mcDateTime = DateValue;
          // Only the date hash goes through comp; the string hashes above use string.GetHashCode.
          num = num7 + (mcDateTime.GetHashCode(comp) + ((num << 6) + (num >> 2)));
          return num;
        }
        else
        {
          return 0;
        }
      }

      /// <summary>
      /// Hashes through F#'s generic equality comparer, as the other records here do.
      /// </summary>
      public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Compares the date through comp and the three strings ordinally, and returns false at the
      /// first mismatch or for an argument that is not an AbuseReport.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp)
      {
        if (this != null)
        {
          List.AbuseReport abusereport = obj as List.AbuseReport;
          if (abusereport != null)
          {
            MCDateTime mcDateTime = DateValue;
            MCDateTime mcDateTime1 = abusereport.DateValue;
            if (mcDateTime.Equals((object)mcDateTime1, comp))
            {
              if (string.Equals(EmailValue, abusereport.EmailValue))
              {
                if (string.Equals(CampaignIdValue, abusereport.CampaignIdValue))
                {
                  return string.Equals(TypeValue, abusereport.TypeValue);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj == null;
        }
      }

      /// <summary>
      /// Compares the date with F# generic equality instead of a supplied comparer, and the three
      /// strings ordinally, in the same order as the comparer overload.
      /// </summary>
      public bool Equals(List.AbuseReport obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(DateValue, obj.DateValue))
            {
              if (string.Equals(EmailValue, obj.EmailValue))
              {
                if (string.Equals(CampaignIdValue, obj.CampaignIdValue))
                {
                  return string.Equals(TypeValue, obj.TypeValue);
                }
                else
                {
                  return false;
                }
              }
              else
              {
                return false;
              }
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj == null;
        }
      }

      /// <summary>
      /// Null and arguments of another type return false; every other argument goes to the typed
      /// Equals.
      /// </summary>
      public sealed override bool Equals(object obj)
      {
        List.AbuseReport abusereport = obj as List.AbuseReport;
        if (abusereport != null)
        {
          return Equals(abusereport);
        }
        else
        {
          return false;
        }
      }
    }


    /// <summary>
    /// Result set of abuse reports: the count comes from "total" and the reports from "data".
    /// Equality and hashing both include Total, so two results with the same reports but different
    /// totals are unequal.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed class AbuseReports: IEquatable<AbuseReports>, IStructuralEquatable
    {
      [DataMember(Name = "total")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int TotalValue;

      [DataMember(Name = "data")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCList<List.AbuseReport> DataValue;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int Total
      {
        get
        {
          return TotalValue;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public MCList<List.AbuseReport> Data
      {
        get
        {
          return DataValue;
        }
      }

      public AbuseReports(int total, MCList<List.AbuseReport> data) 
      {
        TotalValue = total;
        DataValue = data;
      }

      /// <summary>
      /// Folds in Data, hashed through comp, and then Total, whose int value serves directly as its
      /// hash. For example, with Total = 3 the last step adds the constant, 3 and the shifted
      /// running value.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        if (this != null)
        {
          int num = 0;
          num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<List.AbuseReport>>
            (comp, DataValue) + ((num << 6) + (num >> 2)));
          num = -1640531527 + (TotalValue + ((num << 6) + (num >> 2)));
          return num;
        }
        else
        {
          return 0;
        }
      }

      public override int GetHashCode() =>
        GetHashCode(LanguagePrimitives.GenericEqualityComparer);

      /// <summary>
      /// Checks the plain int Total first, and compares the report lists through comp only when the
      /// totals match.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        if (this != null)
        {
          List.AbuseReports abusereports = obj as List.AbuseReports;
          if (abusereports != null)
          {
            if (TotalValue == abusereports.TotalValue)
            {
              return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<List.AbuseReport>>(comp, DataValue, abusereports.DataValue);
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj == null;
        }
      }

      /// <summary>
      /// Compares Total first and then the report lists with F# generic equality, not a supplied
      /// comparer.
      /// </summary>
      public bool Equals(List.AbuseReports obj)
      {
        if (this != null)
        {
          if (obj != null)
          {
            if (TotalValue == obj.TotalValue)
            {
              return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<List.AbuseReport>>(DataValue, obj.DataValue);
            }
            else
            {
              return false;
            }
          }
          else
          {
            return false;
          }
        }
        else
        {
          return obj == null;
        }
      }

      public sealed override bool Equals(object obj)
      {
        List.AbuseReports abusereports = obj as List.AbuseReports;
        if (abusereports != null)
        {
          return Equals(abusereports);
        }
        else
        {
          return false;
        }
      }
    }


    /// <summary>
    /// Travels as its EnumMember string, so the wire carries "html", "text" or "mobile" and not the
    /// numbers 0 to 2. Renaming a member leaves the wire format unchanged, but changing a Value
    /// string does not.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum EmailType
    {
      [EnumMember(Value = "html")]
      Html,
      [EnumMember(Value = "text")]
      Text,
      [EnumMember(Value = "mobile")]
      Mobile,
    }


    /// <summary>
    /// Field kinds used by MergeVar and MergeVarOptions; MergeVar.Equals compares them as plain
    /// enum values. The numeric values follow declaration order, from Text = 0 to ImageUrl = 9, so
    /// inserting a member renumbers every member after it for code that keeps the number.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum FieldType
    {
      [EnumMember(Value = "text")]
      Text,
      [EnumMember(Value = "email")]
      Email,
      [EnumMember(Value = "number")]
      Number,
      [EnumMember(Value = "radio")]
      Radio,
      [EnumMember(Value = "dropdown")]
      Dropdown,
      [EnumMember(Value = "date")]
      Date,
      [EnumMember(Value = "address")]
      Address,
      [EnumMember(Value = "phone")]
      Phone,
      [EnumMember(Value = "url")]
      Url,
      [EnumMember(Value = "imageurl")]
      ImageUrl,
    }


    /// <summary>
    /// Radio and Dropdown share wire strings with FieldType, but their numbers differ: Radio is 1
    /// here and 3 in FieldType. Casting between the two enums by number would therefore pick the
    /// wrong member.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum GroupingType
    {
      [EnumMember(Value = "checkboxes")]
      Checkboxes,
      [EnumMember(Value = "radio")]
      Radio,
      [EnumMember(Value = "dropdown")]
      Dropdown,
      [EnumMember(Value = "hidden")]
      Hidden,
    }
    /// <summary>
    /// Kinds of member activity; an unsubscription appears on the wire as "unsub".
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum MemberActionType
    {
      [EnumMember(Value = "sent")]
      Sent,
      [EnumMember(Value = "open")]
      Open,
      [EnumMember(Value = "click")]
      Click,
      [EnumMember(Value = "bounce")]
      Bounce,
      [EnumMember(Value = "unsub")]
      Unsub,
      [EnumMember(Value = "abuse")]
      Abuse,
    }


    /// <summary>
    /// Member states as lower-case wire strings, numbered 0 to 3 in declaration order.
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum MemberStatus
    {
      [EnumMember(Value = "subscribed")]
      Subscribed,
      [EnumMember(Value = "unsubscribed")]
      Unsubscribed,
      [EnumMember(Value = "cleaned")]
      Cleaned,
      [EnumMember(Value = "updated")]
      Updated,
    }
    /// <summary>
    /// Two sort keys, sent as "created" or "web".
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum SortField
    {
      [EnumMember(Value = "created")]
      Created,
      [EnumMember(Value = "web")]
      Web,
    }


    /// <summary>
    /// Unlike the other enums here, the wire strings are upper case; for example, NoSignup travels
    /// as "NOSIGNUP".
    /// </summary>
    [Serializable()]
    [DataContract(Namespace = "")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public enum UnsubscribeReason
    {
      [EnumMember(Value = "NORMAL")]
      Normal,
      [EnumMember(Value = "NOSIGNUP")]
      NoSignup,
      [EnumMember(Value = "INAPPROPRIATE")]
      Inappropriate,
      [EnumMember(Value = "SPAM")]
      Spam,
      [EnumMember(Value = "OTHER")]
      Other,
    }
  }
}
