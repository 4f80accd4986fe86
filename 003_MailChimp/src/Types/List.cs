/*
 * Defines serializable data types for list operations: immutable record classes that hold member
 * activity, batch subscribe and unsubscribe counts with per-address errors, and webhook settings,
 * plus mutable option classes that implement IInput. Each serialized field takes its wire name
 * from its DataMember name, and every DataContract uses an empty namespace. Record classes keep
 * their values in internal fields behind read-only properties, so only the constructor or a
 * serializer writing the fields directly sets them. Equality, hashing and ordering walk the fields
 * in a fixed order using FSharp.Core generic helpers. Option classes turn themselves into request
 * input by passing themselves to InputHelper.build.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Collections;
using Microsoft.FSharp.Core;

namespace MailChimp.Types
{
  public static partial class List

  {
    public sealed partial class MemberAction: IEquatable<MemberAction>, IComparable<MemberAction>, IComparable, IStructuralEquatable, IStructuralComparable
    {
      /// <summary>
      /// Orders two MemberActions by Action first and only falls through to
      /// List.CompareMemberActions when the actions tie. A non-null instance sorts after null, and
      /// two nulls compare equal.
      /// </summary>
      public int CompareTo(MemberAction obj) {
        if (!(this == null)) {
          if (obj != null) {
            int order = 0;
            // The enum values are cast to int so the ordering follows their numeric values, not
            // their names. For example, underlying values 2 and 5 give sign -1, and the helper is
            // never called.
            MemberActionType x = Action;
            MemberActionType y = obj.Action;
            int sign;
            if ((int)x < (int)y) sign = -1;
            else {
              sign = (int)x > (int)y ? 1 : 0;
            }
            order = sign;
            if (order < 0)
            {
              return order;
            }
            else {
              if (order > 0)
              {
                return order;
              }
              else {
                // Only reached when both Action values are equal. The remaining tie-break, with a
                // null third argument, is left entirely to the List helper.
                return List.CompareMemberActions(this, obj, null);
              }
            }

          }
          else {
            // A null argument always sorts before this instance.
            return 1;
          }

        }
        else {
          if (obj != null) {
            return -1;
          }
          else {
            return 0;
          }

        }

      }

      /// <summary>
      /// Used by non-generic sorting. An argument of any other type makes the cast throw
      /// InvalidCastException rather than returning an order.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo(((MemberAction)(obj)));
      }

      /// <summary>
      /// Structural comparison with the same shape as CompareTo(MemberAction): Action first, then
      /// the comparer-aware helper on a tie. The caller's comparer is passed through so nested
      /// values are ordered consistently with it.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
        // The cast throws InvalidCastException for a non-MemberAction argument, before any null
        // handling runs.
        MemberAction objTyped = ((MemberAction)(obj));
        if (!(this == null)) {
          if (!((MemberAction)(obj) == null)) {
            int order = 0;
            MemberActionType x = Action;
            MemberActionType y = objTyped.Action;
            int sign;
            if ((int)x < (int)y) sign = -1;
            else {
              sign = (int)x > (int)y ? 1 : 0;
            }
            order = sign;
            if (order < 0)
            {
              return order;
            }
            else {
              if (order > 0)
              {
                return order;
              }
              else {
                // On an Action tie, the IComparer and both instances are handed to
                // List.CompareMemberActionsByComparer for the rest of the ordering.
                return List.CompareMemberActionsByComparer(comp, this, objTyped, null);
              }
            }

          }
          else {
            return 1;
          }

        }
        else {
          if (!((MemberAction)(obj) == null)) {
            return -1;
          }
          else {
            return 0;
          }

        }

      }

      /// <summary>
      /// The whole hash is delegated to List.GetMemberActionHash with the given comparer. Equal
      /// instances must keep producing equal hashes if fields are added to Equals.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          return List.GetMemberActionHash(comp, this, null);
        }
        else {
          return 0;
        }

      }


      /// <summary>
      /// Uses FSharp.Core's generic equality comparer, so plain dictionary use hashes the same way
      /// as structural hashing.
      /// </summary>
      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Short-circuits field by field: Action, Timestamp, Url2, BounceType, Type2, then
      /// CampaignId, returning false at the first mismatch. An argument of another type, or null,
      /// gives false.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          MemberAction dt = (obj as MemberAction);
          if (!(dt == null)) {
            if (Action == dt.Action) {
              // Only Timestamp is compared through the supplied comparer. The string fields below
              // ignore it.
              if (Timestamp.Equals(dt.Timestamp, comp)) {
                // string.Equals is ordinal and case-sensitive, and two null strings count as
                // equal. So "Open" and "open" differ here.
                if (string.Equals(Url2, dt.Url2)) {
                  if (string.Equals(BounceType, dt.BounceType)) {
                    if (string.Equals(Type2, dt.Type2)) {
                      return string.Equals(CampaignId, dt.CampaignId);
                    }
                    else {
                      return false;
                    }

                  }
                  else {
                    return false;
                  }

                }
                else {
                  return false;
                }

              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Same field sequence as the comparer overload, but Timestamp uses FSharp.Core's
      /// equivalence-relation equality instead of a caller-supplied comparer.
      /// </summary>
      public bool Equals(MemberAction obj) {
        if (!(this == null)) {
          if (!(obj == null)) {
            if (Action == obj.Action) {
              if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(Timestamp, obj.Timestamp)) {
                if (string.Equals(Url2, obj.Url2)) {
                  if (string.Equals(BounceType, obj.BounceType)) {
                    if (string.Equals(Type2, obj.Type2)) {
                      return string.Equals(CampaignId, obj.CampaignId);
                    }
                    else {
                      return false;
                    }

                  }
                  else {
                    return false;
                  }

                }
                else {
                  return false;
                }

              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Returns false for null or any object that is not a MemberAction, and otherwise defers to
      /// the typed Equals.
      /// </summary>
      public sealed override bool Equals(object obj) {
        MemberAction _tmpThis = (obj as MemberAction);
        if (!(_tmpThis == null)) {
          return Equals(_tmpThis);
        }
        else {
          return false;
        }

      }

    }

    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class MemberActivity: IEquatable<MemberActivity>, IStructuralEquatable
    {
      /// <summary>
      /// Wire key "success". MCNull&lt;int&gt; lets the count be absent or null in the payload
      /// rather than forcing a zero.
      /// </summary>
      [DataMember(Name="success")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCNull<int> SuccessCount2;

      [DataMember(Name="errors")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCNull<int> ErrorCount2;

      /// <summary>
      /// Wire key "data". This is a list of lists, one inner list of MemberAction per group as
      /// returned.
      /// </summary>
      [DataMember(Name="data")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCList<MCList<MemberAction>> ActionGroups;

      /// <summary>
      /// Carries no DataMember attribute, so a data-contract serializer neither reads nor writes
      /// it. A deserialized instance leaves it at its default unless it is built through the
      /// constructor.
      /// </summary>
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCList<EmailError> ErrorDetails;

      /// <summary>
      /// The CompilationMapping index records this property's position among the record fields for
      /// FSharp.Core reflection. The indexes 0 to 3 match the constructor's parameter order.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public MCNull<int> Success {
        get {
          return SuccessCount2;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public MCNull<int> Errors {
        get {
          return ErrorCount2;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public MCList<MCList<MemberAction>> Data {
        get {
          return ActionGroups;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public MCList<EmailError> ErrorsData {
        get {
          return ErrorDetails;
        }

      }

      /// <summary>
      /// Stores the four values as given, with no validation or copying. The properties return
      /// these same references.
      /// </summary>
      public MemberActivity(MCNull<int> success, MCNull<int> errors, MCList<MCList<MemberAction>> data, MCList<EmailError> errorsData) {
        SuccessCount2 = success;
        ErrorCount2 = errors;
        ActionGroups = data;
        ErrorDetails = errorsData;
        return;
      }

      /// <summary>
      /// Folds field hashes with tmp = (tmp &lt;&lt; 1) + h, starting from the last field. For
      /// example, with hashes 3, 5, 7, 1 in the order below, the steps are 3, 11, 29, then 59.
      /// Overflow wraps silently in the default unchecked context.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          int tmp = 0;
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<EmailError>>(comp, ErrorDetails);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<MCList<MemberAction>>>(comp, ActionGroups);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCNull<int>>(comp, ErrorCount2);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCNull<int>>(comp, SuccessCount2);
          return tmp;
        }
        else {
          return 0;
        }

      }


      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Compares Success, Errors, Data, then ErrorsData with the supplied comparer, stopping at
      /// the first difference. A null argument or one of another type gives false.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          MemberActivity dt = (obj as MemberActivity);
          if (!(dt == null)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCNull<int>>(comp, SuccessCount2, dt.SuccessCount2)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCNull<int>>(comp, ErrorCount2, dt.ErrorCount2)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<MCList<MemberAction>>>(comp, ActionGroups, dt.ActionGroups)) {
                  return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<EmailError>>(comp, ErrorDetails, dt.ErrorDetails);
                }
                else {
                  return false;
                }

              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Uses equivalence-relation equality for every field, so nested lists are compared element
      /// by element rather than by reference.
      /// </summary>
      public bool Equals(MemberActivity obj) {
        if (!(this == null)) {
          if (!(obj == null)) {
            if ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCNull<int>>(SuccessCount2, obj.SuccessCount2))) {
              if ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCNull<int>>(ErrorCount2, obj.ErrorCount2))) {
                if ((LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<MCList<MemberAction>>>(ActionGroups, obj.ActionGroups))) {
                  return (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<EmailError>>(ErrorDetails, obj.ErrorDetails));
                }
                else {
                  return false;
                }

              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Non-MemberActivity arguments, including null, return false without comparing fields.
      /// </summary>
      public sealed override bool Equals(object obj) {
        MemberActivity _tmpThis = (obj as MemberActivity);
        if (!(_tmpThis == null)) {
          return Equals(_tmpThis);
        }
        else {
          return false;
        }

      }

    }

    /// <summary>
    /// Option bag callers fill in before a subscribe request. Any field left unset keeps the
    /// default value of Opt&lt;T&gt;.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class SubscribeOptions: IInput
    {
      /// <summary>
      /// The FSharp.Core DefaultValue attribute marks the field as starting at its type's default.
      /// Wire name is "email_type".
      /// </summary>
      [DefaultValue]
      [DataMember(Name="email_type")]
      public Opt<EmailType> EmailType;

      [DefaultValue]
      [DataMember(Name="double_optin")]
      public Opt<bool> DoubleOptIn;

      [DefaultValue]
      [DataMember(Name="update_existing")]
      public Opt<bool> UpdateExisting;

      [DefaultValue]
      [DataMember(Name="replace_interests")]
      public Opt<bool> ReplaceInterests;

      [DefaultValue]
      [DataMember(Name="send_welcome")]
      public Opt<bool> SendWelcome;

      /// <summary>
      /// Explicit implementation, so ToInput is reachable only through an IInput reference. The
      /// whole object is passed to InputHelper.build, which turns it into an Input.
      /// </summary>
      Input IInput.ToInput() {
        return InputHelper.build(this);
      }

    }

    /// <summary>
    /// Option bag for an unsubscribe request. It works the same way as SubscribeOptions: unset Opt
    /// fields stay at their default.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class UnsubscribeOptions: IInput
    {
      [DefaultValue]
      [DataMember(Name="delete_member")]
      public Opt<bool> DeleteMember;

      /// <summary>
      /// The field name SendGoodby is what C# code uses, while the wire key is "send_goodbye".
      /// </summary>
      [DefaultValue]
      [DataMember(Name="send_goodbye")]
      public Opt<bool> SendGoodby;

      [DefaultValue]
      [DataMember(Name="send_notify")]
      public Opt<bool> SendNotify;

      Input IInput.ToInput() {
        return InputHelper.build(this);
      }

    }

    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class BatchError: IEquatable<BatchError>, IComparable<BatchError>, IComparable, IStructuralEquatable, IStructuralComparable
    {
      /// <summary>
      /// Wire key "code". As a plain int, it reads as 0 when the payload omits it.
      /// </summary>
      [DataMember(Name="code")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int ErrorCode;

      [DataMember(Name="message")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ErrorMessage;

      [DataMember(Name="email")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string ErrorEmail;

      /// <summary>
      /// Read-only view of ErrorCode. A BatchError cannot be changed after construction except by a
      /// serializer writing the internal fields.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int Code {
        get {
          return ErrorCode;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public string Message {
        get {
          return ErrorMessage;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string Email {
        get {
          return ErrorEmail;
        }

      }

      /// <summary>
      /// Stores the code, message and email as given. Null strings are accepted and later compare
      /// as shown in CompareTo and Equals.
      /// </summary>
      public BatchError(int code, string message, string email) {
        ErrorCode = code;
        ErrorMessage = message;
        ErrorEmail = email;
        return;
      }

      /// <summary>
      /// Orders by Code, then Message, then Email, with both strings compared by ordinal value. For
      /// example, (404,"a","x") against (404,"b","a") ties on code, then CompareOrdinal("a","b") is
      /// negative, so that is returned and Email is never looked at.
      /// </summary>
      public int CompareTo(BatchError obj) {
        if (!(this == null)) {
          if (obj != null) {
            int order = 0;
            int x = ErrorCode;
            int y = obj.ErrorCode;
            int sign;
            if (x < y) sign = -1;
            else {
              sign = x > y ? 1 : 0;
            }
            order = sign;
            if (order < 0)
            {
              return order;
            }
            else {
              if (order > 0)
              {
                return order;
              }
              else {
                // CompareOrdinal can return any negative or positive magnitude, not just -1 or 1,
                // so callers must test only the sign. A null string sorts before any non-null one.
                x = string.CompareOrdinal(ErrorMessage, obj.ErrorMessage);
                if (x < 0)
                {
                  return x;
                }
                else {
                  if (x > 0)
                  {
                    return x;
                  }
                  else {
                    // Email decides the order only when both code and message are equal.
                    return string.CompareOrdinal(ErrorEmail, obj.ErrorEmail);
                  }

                }

              }

            }

          }
          else {
            return 1;
          }

        }
        else {
          if (obj != null) {
            return -1;
          }
          else {
            return 0;
          }

        }

      }

      /// <summary>
      /// Throws InvalidCastException for an argument that is not a BatchError.
      /// </summary>
      public int CompareTo(object obj) {
        return CompareTo(((BatchError)(obj)));
      }

      /// <summary>
      /// Same ordering as CompareTo(BatchError). The IComparer is accepted but never consulted,
      /// because all three fields are compared directly.
      /// </summary>
      public int CompareTo(object obj, System.Collections.IComparer comp) {
        BatchError objTyped = ((BatchError)(obj));
        if (!(this == null)) {
          if (!((BatchError)(obj) == null)) {
            int order = 0;
            int x = ErrorCode;
            int y = objTyped.ErrorCode;
            int sign;
            if (x < y) sign = -1;
            else {
              sign = x > y ? 1 : 0;
            }
            order = sign;
            if (order < 0)
            {
              return order;
            }
            else {
              if (order > 0)
              {
                return order;
              }
              else {
                x = string.CompareOrdinal(ErrorMessage, objTyped.ErrorMessage);
                if (x < 0)
                {
                  return x;
                }
                else {
                  if (x > 0)
                  {
                    return x;
                  }
                  else {
                    return string.CompareOrdinal(ErrorEmail, objTyped.ErrorEmail);
                  }

                }

              }

            }

          }
          else {
            return 1;
          }

        }
        else {
          if (!((BatchError)(obj) == null)) {
            return -1;
          }
          else {
            return 0;
          }

        }

      }

      /// <summary>
      /// Shift-and-add fold over Email, Message, then Code. For example, hashes 1, 2, 3 give 1,
      /// then 4, then 11.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          int tmp = 0;
          // Email is hashed as object, so a null email contributes whatever the generic helper
          // yields for null, matching the null-equals-null rule in Equals.
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<object>(comp, ErrorEmail);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<string>(comp, ErrorMessage);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, ErrorCode);
          return tmp;
        }
        else {
          return 0;
        }

      }


      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// The IEqualityComparer is not used here. All three fields go through FSharp.Core generic
      /// equality, so results match the typed Equals for int and string fields.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          BatchError dt = (obj as BatchError);
          if (!(dt == null)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ErrorCode, dt.ErrorCode)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ErrorMessage, dt.ErrorMessage)) {
                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ErrorEmail, dt.ErrorEmail);
              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Code by ==, then Message and Email by ordinal, case-sensitive string.Equals, stopping at
      /// the first mismatch.
      /// </summary>
      public bool Equals(BatchError obj) {
        if (!(this == null)) {
          if (!(obj == null)) {
            if ((ErrorCode == obj.ErrorCode)) {
              if ((string.Equals(ErrorMessage, obj.ErrorMessage))) {
                return (string.Equals(ErrorEmail, obj.ErrorEmail));
              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Null or non-BatchError arguments give false.
      /// </summary>
      public sealed override bool Equals(object obj) {
        BatchError _tmpThis = (obj as BatchError);
        if (!(_tmpThis == null)) {
          return Equals(_tmpThis);
        }
        else {
          return false;
        }

      }

    }

    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class BatchSubscribe: IEquatable<BatchSubscribe>, IStructuralEquatable
    {
      /// <summary>
      /// Wire key "add_count". This count and the next two are plain ints, so they read as 0 when
      /// absent from the payload.
      /// </summary>
      [DataMember(Name="add_count")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int AddedCount;

      [DataMember(Name="update_count")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int UpdatedCount;

      [DataMember(Name="error_count")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int FailedCount;

      /// <summary>
      /// Per-address failures. Nothing here checks that its length agrees with ErrorCount.
      /// </summary>
      [DataMember(Name="errors")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCList<BatchError> ErrorList;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int AddCount {
        get {
          return AddedCount;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int UpdateCount {
        get {
          return UpdatedCount;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public int ErrorCount {
        get {
          return FailedCount;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public MCList<BatchError> Errors {
        get {
          return ErrorList;
        }

      }

      /// <summary>
      /// Takes the three counts and the error list in field order, storing them without checks.
      /// </summary>
      public BatchSubscribe(int addCount, int updateCount, int errorCount, MCList<BatchError> errors) {
        AddedCount = addCount;
        UpdatedCount = updateCount;
        FailedCount = errorCount;
        ErrorList = errors;
        return;
      }

      /// <summary>
      /// Folds ErrorList, ErrorCount, UpdateCount, then AddCount with (tmp &lt;&lt; 1) + h. A
      /// change in any count changes the hash by a multiple of a power of two.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          int tmp = 0;
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<BatchError>>(comp, ErrorList);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, FailedCount);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, UpdatedCount);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, AddedCount);
          return tmp;
        }
        else {
          return 0;
        }

      }


      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Checks AddCount, UpdateCount and ErrorCount before the more expensive list comparison. The
      /// comparer argument is not used.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          BatchSubscribe dt = (obj as BatchSubscribe);
          if (!(dt == null)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(AddedCount, dt.AddedCount)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(UpdatedCount, dt.UpdatedCount)) {
                if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(FailedCount, dt.FailedCount)) {
                  return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ErrorList, dt.ErrorList);
                }
                else {
                  return false;
                }

              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Counts are compared with == and the error list with equivalence-relation equality, so the
      /// lists must match element by element in order.
      /// </summary>
      public bool Equals(BatchSubscribe obj) {
        if (!(this == null)) {
          if (!(obj == null)) {
            if ((AddedCount == obj.AddedCount)) {
              if ((UpdatedCount == obj.UpdatedCount)) {
                if ((FailedCount == obj.FailedCount)) {
                  return (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<BatchError>>(ErrorList, obj.ErrorList));
                }
                else {
                  return false;
                }

              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      public sealed override bool Equals(object obj) {
        BatchSubscribe _tmpThis = (obj as BatchSubscribe);
        if (!(_tmpThis == null)) {
          return Equals(_tmpThis);
        }
        else {
          return false;
        }

      }

    }

    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class BatchUnsubscribe: IEquatable<BatchUnsubscribe>, IStructuralEquatable
    {
      /// <summary>
      /// Wire key "success_count". It maps to the RemovedCount field, which the SuccessCount
      /// property exposes.
      /// </summary>
      [DataMember(Name="success_count")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int RemovedCount;

      [DataMember(Name="error_count")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int FailedCount;

      [DataMember(Name="errors")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCList<BatchError> ErrorList;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public int SuccessCount {
        get {
          return RemovedCount;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int ErrorCount {
        get {
          return FailedCount;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public MCList<BatchError> Errors {
        get {
          return ErrorList;
        }

      }

      /// <summary>
      /// Stores the values as given. The successCount parameter lands in RemovedCount.
      /// </summary>
      public BatchUnsubscribe(int successCount, int errorCount, MCList<BatchError> errors) {
        RemovedCount = successCount;
        FailedCount = errorCount;
        ErrorList = errors;
        return;
      }

      /// <summary>
      /// Same shift-and-add fold as the other records, over ErrorList, ErrorCount, then
      /// SuccessCount. For example, hashes 3, 5, 7 give 3, 11, 29.
      /// </summary>
      public int GetHashCode(System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          int tmp = 0;
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<BatchError>>(comp, ErrorList);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, FailedCount);
          tmp = (tmp << 1) + LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<int>(comp, RemovedCount);
          return tmp;
        }
        else {
          return 0;
        }

      }


      public sealed override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Counts are compared first, and the comparer argument is ignored in favour of generic
      /// equality.
      /// </summary>
      public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
        if (!(this == null)) {
          BatchUnsubscribe dt = (obj as BatchUnsubscribe);
          if (!(dt == null)) {
            if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(RemovedCount, dt.RemovedCount)) {
              if (LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(FailedCount, dt.FailedCount)) {
                return LanguagePrimitives.HashCompare.GenericEqualityIntrinsic(ErrorList, dt.ErrorList);
              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      /// <summary>
      /// Two instances are equal only when both counts match and their error lists match element by
      /// element.
      /// </summary>
      public bool Equals(BatchUnsubscribe obj) {
        if (!(this == null)) {
          if (!(obj == null)) {
            if ((RemovedCount == obj.RemovedCount)) {
              if ((FailedCount == obj.FailedCount)) {
                return (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<BatchError>>(ErrorList, obj.ErrorList));
              }
              else {
                return false;
              }

            }
            else {
              return false;
            }

          }
          else {
            return false;
          }

        }
        else {
          return !(obj != null);
        }

      }

      public sealed override bool Equals(object obj) {
        BatchUnsubscribe _tmpThis = (obj as BatchUnsubscribe);
        if (!(_tmpThis == null)) {
          return Equals(_tmpThis);
        }
        else {
          return false;
        }

      }

    }

    /// <summary>
    /// Mutable flags for which list events a webhook reports. Each bool is false until set, and all
    /// five are serialized.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class WebhookActions: IInput
    {
      /// <summary>
      /// Unlike the Opt fields in the options classes, these are plain bools, so an unset flag is
      /// still sent as false.
      /// </summary>
      [DataMember(Name="subscribe")]
      public bool Subscribe;

      [DataMember(Name="unsubscribe")]
      public bool Unsubscribe;

      [DataMember(Name="profile")]
      public bool Profile;

      [DataMember(Name="cleaned")]
      public bool Cleaned;

      [DataMember(Name="upemail")]
      public bool UpEmail;

      /// <summary>
      /// Explicit IInput implementation. The object is passed whole to InputHelper.build.
      /// </summary>
      Input IInput.ToInput() {
        return InputHelper.build(this);
      }

    }

    /// <summary>
    /// Mutable flags for which origins trigger a webhook. Like WebhookActions, every flag defaults
    /// to false and is always serialized.
    /// </summary>
    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.ObjectType)]
    public class WebhookSources: IInput
    {
      [DataMember(Name="user")]
      public bool User;

      [DataMember(Name="admin")]
      public bool Admin;

      [DataMember(Name="api")]
      public bool Api;

      Input IInput.ToInput() {
        return InputHelper.build(this);
      }

    }

    [Serializable]
    [DataContract(Namespace="")]
    [CompilationMapping(SourceConstructFlags.RecordType)]
    public sealed partial class Webhook: IEquatable<Webhook>, IStructuralEquatable
    {
      /// <summary>
      /// Wire key "url". The nested actions and sources objects are stored by reference, not
      /// copied.
      /// </summary>
      [DataMember(Name="url")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string TargetUrl;

      [DataMember(Name="actions")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WebhookActions ActionSettings;

      [DataMember(Name="sources")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal WebhookSources SourceSettings;

      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string Url {
        get {
          return TargetUrl;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public WebhookActions Actions {
        get {
          return ActionSettings;
        }

      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public WebhookSources Sources {
        get {
          return SourceSettings;
        }

      }

      /// <summary>
      /// Keeps references to the given WebhookActions and WebhookSources. Changing those mutable
      /// objects afterwards also changes what this Webhook exposes.
      /// </summary>
      public Webhook(string url, WebhookActions actions, WebhookSources sources) {
        TargetUrl = url;
        ActionSettings = actions;
        SourceSettings = sources;
        return;
      }

    }

  }
}
