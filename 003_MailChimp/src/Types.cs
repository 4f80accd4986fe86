/*
 * Defines immutable record types for the report data of a mail campaign: click details, per-email
 * activity, send statistics, and open counts. Each type is marked as a data contract, so a
 * serializer fills its internal fields from keys such as "total" and "data", and callers read them
 * through get-only properties. Values nest: EmailActivity holds EmailAction items, EmailStatsAIM
 * holds EmailActivity items, and EmailStatsAIMAll maps keys to lists of EmailAction. Equality and
 * hashing are structural over every field, and the nested lists are compared through the same
 * equality. EmailAction and OpensData can also be ordered field by field.
 */
namespace MailChimp {
  namespace Types {
    [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
    public static partial class Campaign {
      [Microsoft.FSharp.Core.CompilationMappingAttribute(Microsoft.FSharp.Core.SourceConstructFlags.Module)]
      public static partial class ReportData {
        /// <summary>
        /// Pairs a reported total with a list of click detail items. Two instances are equal only
        /// when both the total and the list are structurally equal.
        /// </summary>
        [System.Serializable, System.Runtime.Serialization.DataContractAttribute(Namespace="", IsReference=false)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class ClickDetailAIM : System.IEquatable<ClickDetailAIM>, System.Collections.IStructuralEquatable {
          /// <summary>
          /// Filled from the "total" key. Nothing here checks it against the number of items in
          /// Data.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="total")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal int totalCount;
          /// <summary>
          /// Filled from the "data" key. This list takes part in both equality and hashing.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="data")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal MCList<Campaign.ReportData.ClickDetail> clickItems;
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
          public int Total {
            get {
              return this.totalCount;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
          public MCList<Campaign.ReportData.ClickDetail> Data {
            get {
              return this.clickItems;
            }
          }
          /// <summary>
          /// Stores both arguments as given, with no null or range checks. A null list is kept and
          /// later hashes and compares as null.
          /// </summary>
          public ClickDetailAIM(int total, MCList<Campaign.ReportData.ClickDetail> data) {
            this.totalCount = total;
            this.clickItems = data;
          }
          /// <summary>
          /// Folds the fields into one int, starting from zero. Each step adds the constant, the
          /// field's hash, and the previous result shifted left by 6 plus the previous result
          /// shifted right by 2. The unchecked block lets these sums wrap instead of throwing on
          /// overflow.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp) {
            unchecked {
              if (object.ReferenceEquals(this, null)) {
                return 0;
              } else {
                int hashResult = 0;
                // The list is mixed in before the total. Because each step depends on the previous
                // one, swapping the two steps would change every hash this type produces.
                hashResult = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<Campaign.ReportData.ClickDetail>>(comp, clickItems)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + totalCount) + ((hashResult << 6) + (hashResult >> 2)));
                return hashResult;
              }
            }
          }
          /// <summary>
          /// Uses the generic equality comparer, so a hash taken without a comparer matches one
          /// taken with the default structural comparer.
          /// </summary>
          public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
          }
          /// <summary>
          /// The comparer is passed down into the nested list comparison. A null or a differently
          /// typed obj gives false.
          /// </summary>
          public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else {
              Campaign.ReportData.ClickDetailAIM objTemp = obj as Campaign.ReportData.ClickDetailAIM;
              if (objTemp == null) {
                return false;
              } else {
                // The int totals are compared first, so the list is walked only when they match.
                if (totalCount == objTemp.totalCount) {
                  return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Campaign.ReportData.ClickDetail>>(comp, clickItems, objTemp.clickItems);
                } else {
                  return false;
                }
              }
            }
          }
          /// <summary>
          /// This overload takes no comparer and compares the list with the generic equality
          /// intrinsic. Null on both sides counts as equal only through the receiver check.
          /// </summary>
          public bool Equals(Campaign.ReportData.ClickDetailAIM obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else if (object.ReferenceEquals(obj, null)) {
              return false;
            } else {
              if (totalCount == obj.totalCount) {
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<Campaign.ReportData.ClickDetail>>(clickItems, obj.clickItems);
              } else {
                return false;
              }
            }
          }
          /// <summary>
          /// The "as" cast turns a null or a foreign type into false, not an exception, before
          /// delegating to the typed overload.
          /// </summary>
          public sealed override bool Equals(object obj) {
            Campaign.ReportData.ClickDetailAIM objTemp = obj as Campaign.ReportData.ClickDetailAIM;
            if (objTemp == null) {
              return false;
            } else {
              return Equals(objTemp);
            }
          }
        }
        /// <summary>
        /// One recorded action on a campaign email, with its time, link and address. Unlike the
        /// list wrappers, it also supports ordering, so lists of actions can be sorted.
        /// </summary>
        [System.Serializable, System.Runtime.Serialization.DataContractAttribute(Namespace="", IsReference=false)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class EmailAction : System.IEquatable<EmailAction>, System.Collections.IStructuralEquatable, System.IComparable<EmailAction>, System.IComparable, System.Collections.IStructuralComparable {
          /// <summary>
          /// Filled from the "action" key. Ordering uses its underlying integer value.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="action")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal Campaign.ReportData.ActionType actionType;
          /// <summary>
          /// Filled from the "timestamp" key. Comparison and hashing of this field go through
          /// MCDateTime's own structural members.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="timestamp")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal MCDateTime eventTime;
          /// <summary>
          /// Filled from the "url" key. May be null, which hashes as 0 and sorts first under
          /// ordinal comparison.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="url")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal string linkUrl;
          /// <summary>
          /// Filled from the "ip" key. It is the last tie-breaker when ordering.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="ip")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal string ipAddress;
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
          public Campaign.ReportData.ActionType Action {
            get {
              return this.actionType;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
          public MCDateTime Timestamp {
            get {
              return this.eventTime;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
          public string Url {
            get {
              return this.linkUrl;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
          public string IP {
            get {
              return this.ipAddress;
            }
          }
          /// <summary>
          /// Stores all four values unchanged. The parameter iP becomes the IP property.
          /// </summary>
          public EmailAction(Campaign.ReportData.ActionType action, MCDateTime timestamp, string url, string iP) {
            this.actionType = action;
            this.eventTime = timestamp;
            this.linkUrl = url;
            this.ipAddress = iP;
          }
          /// <summary>
          /// Delegates to the CompareEmailAction helper in ReportData and passes a null comparer.
          /// </summary>
          public int CompareTo(Campaign.ReportData.EmailAction obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null) ? 0 : -1;
            } else {
              return Campaign.ReportData.CompareEmailAction(this, obj, null);
            }
          }
          /// <summary>
          /// Uses a hard cast, so an argument of another type throws InvalidCastException, while
          /// null passes through as a null EmailAction.
          /// </summary>
          public int CompareTo(object obj) {
            return this.CompareTo((Campaign.ReportData.EmailAction)obj);
          }
          /// <summary>
          /// Orders by action, then timestamp, then url, then ip, stopping at the first field that
          /// differs. A null argument ranks below any instance.
          /// </summary>
          public int CompareTo(object obj, System.Collections.IComparer comp) {
            Campaign.ReportData.EmailAction objTemp = (Campaign.ReportData.EmailAction)obj;
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(objTemp, null) ? 0 : -1;
            } else if (object.ReferenceEquals(objTemp, null)) {
              return 1;
            } else {
              int cmp = 0;
              // Compares the enum values as ints. For example, underlying values 1 and 3 give -1,
              // and equal values fall through to the timestamp.
              cmp = ((int)actionType < (int)objTemp.actionType ? -1 : ((int)actionType > (int)objTemp.actionType ? 1 : 0));
              if (cmp != 0) {
                return cmp;
              } else {
                // Only the timestamp comparison receives the comparer. Both string comparisons
                // below ignore it.
                cmp = eventTime.CompareTo(objTemp.eventTime, comp);
                if (cmp != 0) {
                  return cmp;
                } else {
                  // Ordinal comparison is culture-independent and case-sensitive. A null url sorts
                  // before any non-null url, and two nulls tie.
                  cmp = System.String.CompareOrdinal(linkUrl, objTemp.linkUrl);
                  if (cmp != 0) {
                    return cmp;
                  } else {
                    return System.String.CompareOrdinal(ipAddress, objTemp.ipAddress);
                  }
                }
              }
            }
          }
          /// <summary>
          /// Hashes the fields in reverse declaration order (ip, url, timestamp, action) with the
          /// same shift-and-add mixing as the other records.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp) {
            unchecked {
              if (object.ReferenceEquals(this, null)) {
                return 0;
              } else {
                int hashResult = 0;
                // A null string contributes 0 instead of throwing. This keeps the hash consistent
                // with Equals, which treats two null strings as equal.
                hashResult = ((-1640531527 + ((null != ipAddress) ? ipAddress.GetHashCode() : 0)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + ((null != linkUrl) ? linkUrl.GetHashCode() : 0)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + eventTime.GetHashCode(comp)) + ((hashResult << 6) + (hashResult >> 2)));
                // The action's int value is mixed in last. For example, with a previous result of
                // 0 and value 2, the sum is -1640531527 + 2.
                hashResult = ((-1640531527 + (int)actionType) + ((hashResult << 6) + (hashResult >> 2)));
                return hashResult;
              }
            }
          }
          public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
          }
          /// <summary>
          /// Checks fields in the same order as the ordering: action, timestamp, url, ip. It
          /// returns false at the first mismatch.
          /// </summary>
          public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else {
              Campaign.ReportData.EmailAction objTemp = obj as Campaign.ReportData.EmailAction;
              if (objTemp == null) {
                return false;
              } else {
                if (actionType == objTemp.actionType) {
                  // The timestamp is compared with the supplied comparer, but url and ip use
                  // ordinal string equality.
                  if (eventTime.Equals(objTemp.eventTime, comp)) {
                    if (System.String.Equals(linkUrl, objTemp.linkUrl)) {
                      return System.String.Equals(ipAddress, objTemp.ipAddress);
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
            }
          }
          /// <summary>
          /// Same field-by-field check without a comparer. The timestamp goes through the generic
          /// equality intrinsic.
          /// </summary>
          public bool Equals(Campaign.ReportData.EmailAction obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else if (object.ReferenceEquals(obj, null)) {
              return false;
            } else {
              if (actionType == obj.actionType) {
                if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(eventTime, obj.eventTime)) {
                  if (System.String.Equals(linkUrl, obj.linkUrl)) {
                    return System.String.Equals(ipAddress, obj.ipAddress);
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
          }
          /// <summary>
          /// A null or foreign object gives false, then the typed overload does the work.
          /// </summary>
          public sealed override bool Equals(object obj) {
            Campaign.ReportData.EmailAction objTemp = obj as Campaign.ReportData.EmailAction;
            if (objTemp == null) {
              return false;
            } else {
              return Equals(objTemp);
            }
          }
        }
        /// <summary>
        /// Groups the actions recorded for one email address. Equality covers the address and the
        /// whole action list.
        /// </summary>
        [System.Serializable, System.Runtime.Serialization.DataContractAttribute(Namespace="", IsReference=false)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class EmailActivity : System.IEquatable<EmailActivity>, System.Collections.IStructuralEquatable {
          /// <summary>
          /// Filled from the "email_address" key. It is compared with ordinal, case-sensitive
          /// string equality.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="email_address")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal string emailAddress;
          /// <summary>
          /// Filled from the "activity" key. Its items are EmailAction values, so list equality
          /// relies on EmailAction's structural Equals.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="activity")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal MCList<Campaign.ReportData.EmailAction> activityList;
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
          public string Email {
            get {
              return this.emailAddress;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
          public MCList<Campaign.ReportData.EmailAction> Activity {
            get {
              return this.activityList;
            }
          }
          /// <summary>
          /// Keeps both references as given, with no copy or validation.
          /// </summary>
          public EmailActivity(string email, MCList<Campaign.ReportData.EmailAction> activity) {
            this.emailAddress = email;
            this.activityList = activity;
          }
          /// <summary>
          /// Mixes the activity list first, then the address. A null address contributes 0.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp) {
            unchecked {
              if (object.ReferenceEquals(this, null)) {
                return 0;
              } else {
                int hashResult = 0;
                hashResult = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<Campaign.ReportData.EmailAction>>(comp, activityList)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + ((null != emailAddress) ? emailAddress.GetHashCode() : 0)) + ((hashResult << 6) + (hashResult >> 2)));
                return hashResult;
              }
            }
          }
          public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
          }
          public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else {
              Campaign.ReportData.EmailActivity objTemp = obj as Campaign.ReportData.EmailActivity;
              if (objTemp == null) {
                return false;
              } else {
                // The address string is checked first, so the list comparison runs only for
                // matching addresses.
                if (System.String.Equals(emailAddress, objTemp.emailAddress)) {
                  return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Campaign.ReportData.EmailAction>>(comp, activityList, objTemp.activityList);
                } else {
                  return false;
                }
              }
            }
          }
          /// <summary>
          /// This overload takes no comparer. It returns false when obj is null, and otherwise
          /// matches the address before the list.
          /// </summary>
          public bool Equals(Campaign.ReportData.EmailActivity obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else if (object.ReferenceEquals(obj, null)) {
              return false;
            } else {
              if (System.String.Equals(emailAddress, obj.emailAddress)) {
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<Campaign.ReportData.EmailAction>>(activityList, obj.activityList);
              } else {
                return false;
              }
            }
          }
          /// <summary>
          /// A safe cast to EmailActivity, then the typed comparison.
          /// </summary>
          public sealed override bool Equals(object obj) {
            Campaign.ReportData.EmailActivity objTemp = obj as Campaign.ReportData.EmailActivity;
            if (objTemp == null) {
              return false;
            } else {
              return Equals(objTemp);
            }
          }
        }
        /// <summary>
        /// Send statistics: success and error counts, per-email activity, and detailed error items.
        /// All four fields take part in equality and hashing.
        /// </summary>
        [System.Serializable, System.Runtime.Serialization.DataContractAttribute(Namespace="", IsReference=false)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class EmailStatsAIM : System.IEquatable<EmailStatsAIM>, System.Collections.IStructuralEquatable {
          /// <summary>
          /// Filled from the "success" key. It is the first field compared by Equals.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="success")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal int successCount;
          /// <summary>
          /// Filled from the "error" key and exposed as Errors. It is a count, separate from the
          /// ErrorsData list.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="error")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal int errorCount;
          /// <summary>
          /// Filled from the "data" key, with one EmailActivity per address.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="data")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal MCList<Campaign.ReportData.EmailActivity> activityData;
          /// <summary>
          /// The error items are read from the "errors" key. This field takes part in Equals and
          /// GetHashCode.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="errors")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal MCList<EmailError> errorItems;
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
          public int Success {
            get {
              return this.successCount;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
          public int Errors {
            get {
              return this.errorCount;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 2)]
          public MCList<Campaign.ReportData.EmailActivity> Data {
            get {
              return this.activityData;
            }
          }
          /// <summary>
          /// ErrorsData is filled through the constructor or when reading a report through the
          /// data contract.
          /// </summary>
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 3)]
          public MCList<EmailError> ErrorsData {
            get {
              return this.errorItems;
            }
          }
          /// <summary>
          /// Assigns the four arguments in order, with no check that the counts match the list
          /// lengths.
          /// </summary>
          public EmailStatsAIM(int success, int errors, MCList<Campaign.ReportData.EmailActivity> data, MCList<EmailError> errorsData) {
            this.successCount = success;
            this.errorCount = errors;
            this.activityData = data;
            this.errorItems = errorsData;
          }
          /// <summary>
          /// Hashes in reverse declaration order: error items, activity data, error count, success
          /// count.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp) {
            unchecked {
              if (object.ReferenceEquals(this, null)) {
                return 0;
              } else {
                int hashResult = 0;
                // The error list's hash uses the supplied comparer, like the activity list in the
                // next step.
                hashResult = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<EmailError>>(comp, errorItems)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<Campaign.ReportData.EmailActivity>>(comp, activityData)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + errorCount) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + successCount) + ((hashResult << 6) + (hashResult >> 2)));
                return hashResult;
              }
            }
          }
          public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
          }
          /// <summary>
          /// Compares the two cheap int counts before either list, so differing counts skip the
          /// list walks.
          /// </summary>
          public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else {
              Campaign.ReportData.EmailStatsAIM objTemp = obj as Campaign.ReportData.EmailStatsAIM;
              if (objTemp == null) {
                return false;
              } else {
                // A false result at any level ends the method, so later fields are not touched.
                if (successCount == objTemp.successCount) {
                  if (errorCount == objTemp.errorCount) {
                    if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<Campaign.ReportData.EmailActivity>>(comp, activityData, objTemp.activityData)) {
                      return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<EmailError>>(comp, errorItems, objTemp.errorItems);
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
            }
          }
          /// <summary>
          /// The typed overload uses the generic equality intrinsic for both lists and no comparer.
          /// </summary>
          public bool Equals(Campaign.ReportData.EmailStatsAIM obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else if (object.ReferenceEquals(obj, null)) {
              return false;
            } else {
              if (successCount == obj.successCount) {
                if (errorCount == obj.errorCount) {
                  if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<Campaign.ReportData.EmailActivity>>(activityData, obj.activityData)) {
                    return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<EmailError>>(errorItems, obj.errorItems);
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
          }
          /// <summary>
          /// Returns false for null or another type, without throwing.
          /// </summary>
          public sealed override bool Equals(object obj) {
            Campaign.ReportData.EmailStatsAIM objTemp = obj as Campaign.ReportData.EmailStatsAIM;
            if (objTemp == null) {
              return false;
            } else {
              return Equals(objTemp);
            }
          }
        }
        /// <summary>
        /// A total plus a dictionary of action lists, unlike EmailStatsAIM, which holds a list of
        /// EmailActivity items.
        /// </summary>
        [System.Serializable, System.Runtime.Serialization.DataContractAttribute(Namespace="", IsReference=false)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class EmailStatsAIMAll : System.IEquatable<EmailStatsAIMAll>, System.Collections.IStructuralEquatable {
          [System.Runtime.Serialization.DataMemberAttribute(Name="total")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal int totalCount;
          /// <summary>
          /// Filled from the "data" key. Each dictionary value is a list of EmailAction, and the
          /// whole dictionary takes part in equality.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="data")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal MCDict<MCList<Campaign.ReportData.EmailAction>> dataByEmail;
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
          public int Total {
            get {
              return this.totalCount;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
          public MCDict<MCList<Campaign.ReportData.EmailAction>> Data {
            get {
              return this.dataByEmail;
            }
          }
          /// <summary>
          /// Stores the total and the dictionary reference unchanged.
          /// </summary>
          public EmailStatsAIMAll(int total, MCDict<MCList<Campaign.ReportData.EmailAction>> data) {
            this.totalCount = total;
            this.dataByEmail = data;
          }
          /// <summary>
          /// The dictionary is hashed through the generic hash intrinsic with the given comparer,
          /// then the total is mixed in.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp) {
            unchecked {
              if (object.ReferenceEquals(this, null)) {
                return 0;
              } else {
                int hashResult = 0;
                hashResult = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCDict<MCList<Campaign.ReportData.EmailAction>>>(comp, dataByEmail)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + totalCount) + ((hashResult << 6) + (hashResult >> 2)));
                return hashResult;
              }
            }
          }
          public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
          }
          public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else {
              Campaign.ReportData.EmailStatsAIMAll objTemp = obj as Campaign.ReportData.EmailStatsAIMAll;
              if (objTemp == null) {
                return false;
              } else {
                if (totalCount == objTemp.totalCount) {
                  // Reached only when the totals match. The comparer is passed into the dictionary
                  // comparison.
                  return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCDict<MCList<Campaign.ReportData.EmailAction>>>(comp, dataByEmail, objTemp.dataByEmail);
                } else {
                  return false;
                }
              }
            }
          }
          /// <summary>
          /// Returns false for a null argument. Otherwise it compares the totals, then the
          /// dictionaries, without a comparer.
          /// </summary>
          public bool Equals(Campaign.ReportData.EmailStatsAIMAll obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else if (object.ReferenceEquals(obj, null)) {
              return false;
            } else {
              if (totalCount == obj.totalCount) {
                return Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDict<MCList<Campaign.ReportData.EmailAction>>>(dataByEmail, obj.dataByEmail);
              } else {
                return false;
              }
            }
          }
          /// <summary>
          /// Wraps the typed Equals for untyped callers.
          /// </summary>
          public sealed override bool Equals(object obj) {
            Campaign.ReportData.EmailStatsAIMAll objTemp = obj as Campaign.ReportData.EmailStatsAIMAll;
            if (objTemp == null) {
              return false;
            } else {
              return Equals(objTemp);
            }
          }
        }
        /// <summary>
        /// An email address with its open count. It can be ordered by address, then by count.
        /// </summary>
        [System.Serializable, System.Runtime.Serialization.DataContractAttribute(Namespace="", IsReference=false)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed class OpensData : System.IEquatable<OpensData>, System.Collections.IStructuralEquatable, System.IComparable<OpensData>, System.IComparable, System.Collections.IStructuralComparable {
          /// <summary>
          /// Filled from the "email" key. It is the primary sort key.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="email")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal string recipientEmail;
          /// <summary>
          /// Filled from the "open_count" key. It is used only to break ties between equal
          /// addresses.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="open_count")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal int numberOfOpens;
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
          public string Email {
            get {
              return this.recipientEmail;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
          public int OpenCount {
            get {
              return this.numberOfOpens;
            }
          }
          /// <summary>
          /// Stores both values directly, with no check that the count is non-negative.
          /// </summary>
          public OpensData(string email, int openCount) {
            this.recipientEmail = email;
            this.numberOfOpens = openCount;
          }
          /// <summary>
          /// A null argument ranks below any instance, and a null receiver ties only with null.
          /// </summary>
          public int CompareTo(Campaign.ReportData.OpensData obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null) ? 0 : -1;
            } else if (object.ReferenceEquals(obj, null)) {
              return 1;
            } else {
              int cmp = 0;
              // Ordinal comparison can return any negative or positive int, not just -1 or 1.
              // Callers should test the sign only.
              cmp = System.String.CompareOrdinal(recipientEmail, obj.recipientEmail);
              if (cmp != 0) {
                return cmp;
              } else {
                // The counts are compared explicitly, not by subtraction. For example, 3 against 7
                // gives -1, 7 against 3 gives 1, and equal counts give 0.
                return (numberOfOpens < obj.numberOfOpens ? -1 : (numberOfOpens > obj.numberOfOpens ? 1 : 0));
              }
            }
          }
          public int CompareTo(object obj) {
            return this.CompareTo((Campaign.ReportData.OpensData)obj);
          }
          /// <summary>
          /// The hard cast throws for a non-OpensData argument. The comparer is not used, because
          /// both fields are compared directly.
          /// </summary>
          public int CompareTo(object obj, System.Collections.IComparer comp) {
            Campaign.ReportData.OpensData objTemp = (Campaign.ReportData.OpensData)obj;
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(objTemp, null) ? 0 : -1;
            } else if (object.ReferenceEquals(objTemp, null)) {
              return 1;
            } else {
              int cmp = 0;
              cmp = System.String.CompareOrdinal(recipientEmail, objTemp.recipientEmail);
              if (cmp != 0) {
                return cmp;
              } else {
                return (numberOfOpens < objTemp.numberOfOpens ? -1 : (numberOfOpens > objTemp.numberOfOpens ? 1 : 0));
              }
            }
          }
          /// <summary>
          /// The count is mixed first, then the email. For example, with openCount 5 the first step
          /// gives -1640531527 + 5 + 0 = -1640531522, which is then shifted into the email step.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp) {
            unchecked {
              if (object.ReferenceEquals(this, null)) {
                return 0;
              } else {
                int hashResult = 0;
                hashResult = ((-1640531527 + numberOfOpens) + ((hashResult << 6) + (hashResult >> 2)));
                // A null email adds 0, so two instances with null emails and equal counts hash the
                // same, matching Equals.
                hashResult = ((-1640531527 + ((null != recipientEmail) ? recipientEmail.GetHashCode() : 0)) + ((hashResult << 6) + (hashResult >> 2)));
                return hashResult;
              }
            }
          }
          public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
          }
          /// <summary>
          /// Returns false unless the addresses match ordinally and the counts are equal. The
          /// comparer is not needed for these field types.
          /// </summary>
          public bool Equals(object obj, System.Collections.IEqualityComparer comp) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else {
              Campaign.ReportData.OpensData objTemp = obj as Campaign.ReportData.OpensData;
              if (objTemp == null) {
                return false;
              } else {
                if (System.String.Equals(recipientEmail, objTemp.recipientEmail)) {
                  return numberOfOpens == objTemp.numberOfOpens;
                } else {
                  return false;
                }
              }
            }
          }
          /// <summary>
          /// Same check as the comparer overload, with an explicit null guard on the argument.
          /// </summary>
          public bool Equals(Campaign.ReportData.OpensData obj) {
            if (object.ReferenceEquals(this, null)) {
              return object.ReferenceEquals(obj, null);
            } else if (object.ReferenceEquals(obj, null)) {
              return false;
            } else {
              if (System.String.Equals(recipientEmail, obj.recipientEmail)) {
                return numberOfOpens == obj.numberOfOpens;
              } else {
                return false;
              }
            }
          }
          /// <summary>
          /// Returns false for a null or foreign object, then uses the typed comparison.
          /// </summary>
          public sealed override bool Equals(object obj) {
            Campaign.ReportData.OpensData objTemp = obj as Campaign.ReportData.OpensData;
            if (objTemp == null) {
              return false;
            } else {
              return Equals(objTemp);
            }
          }
        }
        [System.Serializable, System.Runtime.Serialization.DataContractAttribute(Namespace="", IsReference=false)]
        [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.RecordType)]
        public sealed partial class OpenedAIM : System.IEquatable<OpenedAIM>, System.Collections.IStructuralEquatable {
          /// <summary>
          /// OpenedAIM pairs a total from the "total" key with the per-address open counts. This
          /// field holds that total.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="total")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal int totalOpens;
          /// <summary>
          /// Filled from the "data" key. Each item is an OpensData entry.
          /// </summary>
          [System.Runtime.Serialization.DataMemberAttribute(Name="data")]
          [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
          internal MCList<Campaign.ReportData.OpensData> opensList;
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 0)]
          public int Total {
            get {
              return this.totalOpens;
            }
          }
          [Microsoft.FSharp.Core.CompilationMapping(Microsoft.FSharp.Core.SourceConstructFlags.Field, 1)]
          public MCList<Campaign.ReportData.OpensData> Data {
            get {
              return this.opensList;
            }
          }
          /// <summary>
          /// Keeps the total and list as given, without copying.
          /// </summary>
          public OpenedAIM(int total, MCList<Campaign.ReportData.OpensData> data) {
            this.totalOpens = total;
            this.opensList = data;
          }
          /// <summary>
          /// Mixes the list hash first, then the total, with the same wrapping shift-and-add steps
          /// as the other records.
          /// </summary>
          public int GetHashCode(System.Collections.IEqualityComparer comp) {
            unchecked {
              if (object.ReferenceEquals(this, null)) {
                return 0;
              } else {
                int hashResult = 0;
                hashResult = ((-1640531527 + Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<Campaign.ReportData.OpensData>>(comp, opensList)) + ((hashResult << 6) + (hashResult >> 2)));
                hashResult = ((-1640531527 + totalOpens) + ((hashResult << 6) + (hashResult >> 2)));
                return hashResult;
              }
            }
          }
          /// <summary>
          /// Routes through the comparer overload with the generic equality comparer, so both hash
          /// entry points agree.
          /// </summary>
          public sealed override int GetHashCode() {
            return this.GetHashCode(Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
          }
        }
      }
    }
  }
}
