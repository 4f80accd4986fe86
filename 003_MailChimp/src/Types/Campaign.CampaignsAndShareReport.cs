/*
 * Declares read-only data-contract records for campaign listings, short campaign entries, shared
 * report links and per-recipient click counts, plus one mutable options record used to request a
 * shared report. Each record declared in full here keeps its values in internal fields tagged with
 * DataMember key names, so a data-contract serializer can fill them directly, while public getter
 * properties with CompilationMapping indexes expose them in declaration order. Equality walks the
 * fields in declaration order and stops at the first mismatch. Hashing folds the same fields in
 * reverse order through one shared shift-and-add step. Where ordering is offered, fields are
 * compared one after another until a non-zero result appears. ShareReportOptions is the input
 * side: the caller sets its public fields, and converting it through IInput hands the whole object
 * to InputHelper.build.
 */
using Microsoft.FSharp.Core;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using System.Security.Permissions;


namespace MailChimp.Types
{
    public static partial class Campaign
    {
        public sealed partial class CampaignsDataItem : IEquatable<CampaignsDataItem>, IStructuralEquatable
        {
            /// <summary>
            /// Field-by-field equality in a fixed order: the id fields, then content and kind,
            /// title, dates and status, the sender, subject and recipient text, the archive link
            /// and sent count, the MCBool switches, analytics text, timewarp, tracking, segment and
            /// finally typeSettings. The first mismatch returns false and later fields are never
            /// read. Strings use the static string.Equals, which is ordinal and treats two nulls as
            /// equal. MCDateTime, MCBool, Tracking and the MCDict go through FSharp.Core's
            /// equivalence-relation generic equality, which defers to each type's own equality.
            /// </summary>
            public bool Equals(CampaignsDataItem obj)
            {
                // The else branch treats a null receiver as equal only to a null argument; with a
                // non-null receiver, a null obj ends at the false return of the next branch.
                if ((this != null))
                {
                    if ((obj != null))
                    {
                        // Static string.Equals compares ordinally and handles nulls itself: two
                        // null campaign ids count as equal, but a null id never equals an empty
                        // one.
                        if (string.Equals(this.campaignId, obj.campaignId))
                        {
                            // webId is tested with ==, so its type's equality operator decides;
                            // the two locals only hold the values for that test.
                            var arg00 = this.webId;
                            var arg01 = obj.webId;
                            if ((arg00 == arg01))
                            {
                                // parentId and listId follow the same ordinal, null-tolerant
                                // string rule as campaignId, so a case difference alone makes the
                                // items unequal.
                                if (string.Equals(this.parentId, obj.parentId))
                                {
                                    if (string.Equals(this.listId, obj.listId))
                                    {
                                        // folderId and templateId are compared with ==, like
                                        // webId, before any text beyond the ids is examined.
                                        var arg10 = this.folderId;
                                        var arg11 = obj.folderId;
                                        if ((arg10 == arg11))
                                        {
                                            var arg20 = this.templateId;
                                            var arg21 = obj.templateId;
                                            if ((arg20 == arg21))
                                            {
                                                // contentKind, and below campaignKind and
                                                // campaignStatus, are compared with == in the same
                                                // way as the numeric ids.
                                                var arg30 = this.contentKind;
                                                var arg31 = obj.contentKind;
                                                if ((arg30 == arg31))
                                                {
                                                    if (string.Equals(this.campaignTitle, obj.campaignTitle))
                                                    {
                                                        var arg40 = this.campaignKind;
                                                        var arg41 = obj.campaignKind;
                                                        if ((arg40 == arg41))
                                                        {
                                                            // The creation and send dates go through
                                                            // GenericEqualityERIntrinsic rather than ==, so
                                                            // MCDateTime's own equality implementation decides
                                                            // instead of reference identity.
                                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.createdAt, obj.createdAt))
                                                            {
                                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.sentAt, obj.sentAt))
                                                                {
                                                                    var arg50 = this.campaignStatus;
                                                                    var arg51 = obj.campaignStatus;
                                                                    if ((arg50 == arg51))
                                                                    {
                                                                        // The sender name, sender address, subject and
                                                                        // recipient name are compared as exact ordinal
                                                                        // strings, each only after every earlier field has
                                                                        // matched.
                                                                        if (string.Equals(this.fromSenderName, obj.fromSenderName))
                                                                        {
                                                                            if (string.Equals(this.fromSenderEmail, obj.fromSenderEmail))
                                                                            {
                                                                                if (string.Equals(this.emailSubject, obj.emailSubject))
                                                                                {
                                                                                    if (string.Equals(this.recipientName, obj.recipientName))
                                                                                    {
                                                                                        if (string.Equals(this.archiveLink, obj.archiveLink))
                                                                                        {
                                                                                            // sentCount is compared with ==; two items that
                                                                                            // differ only in this count are unequal.
                                                                                            var arg60 = this.sentCount;
                                                                                            var arg61 = obj.sentCount;
                                                                                            if ((arg60 == arg61))
                                                                                            {
                                                                                                // The MCBool switches start here. Each must match in
                                                                                                // turn, and a difference in any one of them makes
                                                                                                // the whole comparison false even when all the text
                                                                                                // fields agree.
                                                                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(this.inlineStyles, obj.inlineStyles))
                                                                                                {
                                                                                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(this.inlineStyles2, obj.inlineStyles2))
                                                                                                    {
                                                                                                        if (string.Equals(this.analyticsProvider, obj.analyticsProvider))
                                                                                                        {
                                                                                                            if (string.Equals(this.analyticsTagText, obj.analyticsTagText))
                                                                                                            {
                                                                                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(this.authenticated, obj.authenticated))
                                                                                                                {
                                                                                                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(this.ecommTracking, obj.ecommTracking))
                                                                                                                    {
                                                                                                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(this.autoTweetEnabled, obj.autoTweetEnabled))
                                                                                                                        {
                                                                                                                            // autoFbPostText is a string among the MCBool
                                                                                                                            // switches and uses the ordinal string rule, not
                                                                                                                            // generic equality.
                                                                                                                            if (string.Equals(this.autoFbPostText, obj.autoFbPostText))
                                                                                                                            {
                                                                                                                                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(this.autoFooterEnabled, obj.autoFooterEnabled))
                                                                                                                                {
                                                                                                                                    if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCBool>(this.timewarpEnabled, obj.timewarpEnabled))
                                                                                                                                    {
                                                                                                                                        // timewarpAt is the third MCDateTime field and, like
                                                                                                                                        // the other dates, uses generic equality.
                                                                                                                                        if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.timewarpAt, obj.timewarpAt))
                                                                                                                                        {
                                                                                                                                            // trackingOptions holds a nested Campaign.Tracking
                                                                                                                                            // value, so this step defers to that type's own
                                                                                                                                            // equality through F# generic equality.
                                                                                                                                            if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Campaign.Tracking>(this.trackingOptions, obj.trackingOptions))
                                                                                                                                            {
                                                                                                                                                if (string.Equals(this.segmentText, obj.segmentText))
                                                                                                                                                {
                                                                                                                                                    // segmentSettings is the one member compared through
                                                                                                                                                    // its own instance Equals method, called on this
                                                                                                                                                    // item's value with the other item's value as the
                                                                                                                                                    // argument.
                                                                                                                                                    if (this.segmentSettings.Equals(obj.segmentSettings))
                                                                                                                                                    {
                                                                                                                                                        // typeSettings is the last field checked and its
                                                                                                                                                        // result becomes the method's result: reaching this
                                                                                                                                                        // line means every earlier field already matched.
                                                                                                                                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDict<string>>(this.typeSettings, obj.typeSettings);
                                                                                                                                                    }
                                                                                                                                                    else
                                                                                                                                                    {
                                                                                                                                                        // Each else branch in this chain returns false for
                                                                                                                                                        // the field tested at its level; once one field
                                                                                                                                                        // differs, no later field is examined.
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
                        return false;
                    }
                }
                else
                {
                    return (obj == null);
                }
            }
            /// <summary>
            /// Object.Equals entry: the as cast turns null or any other type into null, and both
            /// give false without reaching the typed overload.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var that = obj as CampaignsDataItem;
                if ((that != null))
                {
                    return this.Equals(that);
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Holds a campaign listing result: an int read from the "total" key beside a list of
        /// CampaignsDataItem read from "data". It offers equality and hashing but no CompareTo, so
        /// sorting these values needs an external comparer.
        /// </summary>
        [Serializable, DataContract(Namespace = ""), CompilationMapping(SourceConstructFlags.ObjectType)]
        public sealed class Campaigns : IEquatable<Campaigns>, IStructuralEquatable
        {
            /// <summary>
            /// Backing field for Total, filled from the "total" key during deserialization.
            /// DebuggerBrowsable Never hides it in the debugger, so only the property is shown.
            /// </summary>
            [DataMember(Name = "total"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal int TotalCount;
            /// <summary>
            /// Backing field for Data, filled from the "data" key. No shown code ties the list's
            /// length to TotalCount, and the constructor stores whatever list it is given.
            /// </summary>
            [DataMember(Name = "data"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal MCList<CampaignsDataItem> DataItems;
            /// <summary>
            /// Read-only view of TotalCount. The CompilationMapping index 0 marks it as the first
            /// field for F# reflection, matching the constructor's first parameter.
            /// </summary>
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public int Total
            {
                get
                {
                    return this.TotalCount;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public MCList<CampaignsDataItem> Data
            {
                get
                {
                    return this.DataItems;
                }
            }
            /// <summary>
            /// Stores both values as given with no validation. The type has no setters, so after
            /// construction the values change only if a serializer writes the fields.
            /// </summary>
            public Campaigns(int total, MCList<CampaignsDataItem> data)
            {
                this.TotalCount = total;
                this.DataItems = data;
            }
            /// <summary>
            /// Combines field hashes one step per field: h = -1640531527 + (fieldHash + (h &lt;&lt;
            /// 6) + (h &gt;&gt; 2)), starting from h = 0. The list is folded in first and
            /// TotalCount second, the reverse of declaration order. Worked first step: with a list
            /// hash of 10, h becomes -1640531527 + 10 = -1640531517. TotalCount is then added to
            /// the constant plus that value shifted left 6 and arithmetically right 2, with int
            /// arithmetic wrapping on overflow in the default unchecked context.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if ((this != null))
                {
                    int h = 0;
                    // The list hash is computed through FSharp.Core with the supplied comparer, so
                    // the hashing of MCList and its items follows comp.
                    var tmp00 = LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCList<CampaignsDataItem>>(comp, this.DataItems);
                    // The same constant is added at every step, so even a zero field hash moves h
                    // away from 0; for example, a first field hashing to 0 leaves h at
                    // -1640531527.
                    var tmp01 = -1640531527;
                    var tmp02 = tmp01 + (tmp00 + ((h << 6) + (h >> 2)));
                    h = tmp02;
                    // TotalCount serves as its own hash, so a total of 5 adds 5 before the shifted
                    // copies of h are added.
                    var tmp10 = this.TotalCount;
                    var tmp11 = -1640531527;
                    var tmp12 = tmp11 + (tmp10 + ((h << 6) + (h >> 2)));
                    h = tmp12;
                    return h;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Parameterless override used by hash-based collections. It passes FSharp.Core's
            /// GenericEqualityComparer to the comparer-taking overload, so both entry points share
            /// one algorithm.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// IStructuralEquatable form: an obj of another type, or null, gives false. TotalCount
            /// is checked first as the cheap int test, and only then are the lists compared using
            /// comp.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if ((this != null))
                {
                    var that = obj as Campaigns;
                    if ((that != null))
                    {
                        var arg00 = this.TotalCount;
                        var arg10 = that.TotalCount;
                        if ((arg00 == arg10))
                        {
                            // The lists are compared by FSharp.Core generic equality with the
                            // caller's comparer, so list equality is structural rather than by
                            // reference.
                            return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCList<CampaignsDataItem>>(comp, this.DataItems, that.DataItems);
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
                    return (obj == null);
                }
            }
            /// <summary>
            /// Typed equality in the same order as the comparer form, but the lists are compared
            /// with F# equivalence-relation equality instead of a caller-supplied comparer.
            /// </summary>
            public bool Equals(Campaigns obj)
            {
                if ((this != null))
                {
                    if ((obj != null))
                    {
                        var arg00 = this.TotalCount;
                        var arg10 = obj.TotalCount;
                        if ((arg00 == arg10))
                        {
                            return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCList<CampaignsDataItem>>(this.DataItems, obj.DataItems);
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
                    return (obj == null);
                }
            }
            /// <summary>
            /// Object.Equals entry: non-matching types and null fail the as cast and give false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var that = obj as Campaigns;
                if ((that != null))
                {
                    return this.Equals(that);
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// A short campaign entry with id, campaign type, title, subject and send time. Unlike
        /// Campaigns it implements the generic, non-generic and structural comparison interfaces,
        /// so a list of these entries can be sorted with the default comparer.
        /// </summary>
        [Serializable, DataContract(Namespace = ""), CompilationMapping(SourceConstructFlags.ObjectType)]
        public sealed class CampaignsForEmailItem : IEquatable<CampaignsForEmailItem>, IStructuralEquatable, IComparable<CampaignsForEmailItem>, IComparable, IStructuralComparable
        {
            /// <summary>
            /// The fields map to the data-contract keys id, type, title, subject and send_time.
            /// They are internal, so outside the assembly only the serializer and the constructor
            /// set them.
            /// </summary>
            [DataMember(Name = "id"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string CampaignId;
            /// <summary>
            /// CampaignType holds a Campaign.Type. The hash casts it to int, so its numeric value,
            /// not its name, feeds the hash.
            /// </summary>
            [DataMember(Name = "type"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal Campaign.Type CampaignType;
            [DataMember(Name = "title"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string CampaignTitle;
            [DataMember(Name = "subject"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string SubjectLine;
            /// <summary>
            /// ScheduledSendTime is the only field here that is compared and hashed through
            /// MCDateTime's own comparer-aware methods rather than through string or int
            /// operations.
            /// </summary>
            [DataMember(Name = "send_time"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal MCDateTime ScheduledSendTime;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string ID
            {
                get
                {
                    return this.CampaignId;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public Campaign.Type Type
            {
                get
                {
                    return this.CampaignType;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string Title
            {
                get
                {
                    return this.CampaignTitle;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Subject
            {
                get
                {
                    return this.SubjectLine;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 4)]
            public MCDateTime SendTime
            {
                get
                {
                    return this.ScheduledSendTime;
                }
            }
            /// <summary>
            /// Assigns the fields in parameter order and keeps all five values as given, including
            /// null strings.
            /// </summary>
            public CampaignsForEmailItem(string iD, Campaign.Type type, string title, string subject, MCDateTime sendTime)
            {
                this.CampaignId = iD;
                this.CampaignType = type;
                this.CampaignTitle = title;
                this.SubjectLine = subject;
                this.ScheduledSendTime = sendTime;
            }
            /// <summary>
            /// Ordering starts with an ordinal comparison of the ids, and a negative result is
            /// returned at once. For a zero or positive result the answer comes from Campaign.pb,
            /// which is given both items and that first result. A null argument makes this item the
            /// greater one (1). A null receiver equals a null argument (0) and is smaller than a
            /// non-null one (-1).
            /// </summary>
            public int CompareTo(CampaignsForEmailItem obj)
            {
                if ((this != null))
                {
                    if ((obj != null))
                    {
                        // string.CompareOrdinal compares UTF-16 code units and can return any
                        // negative or positive value, not only -1 or 1, so only the sign is
                        // meaningful. A null id sorts before any non-null id.
                        var tmp00 = string.CompareOrdinal(this.CampaignId, obj.CampaignId);
                        if ((tmp00 < 0))
                        {
                            return tmp00;
                        }
                        else
                        {
                            // Zero and positive ordinal results both go on to Campaign.pb, so the
                            // sign seen in tmp00 is not necessarily the sign returned.
                            return Campaign.pb(this, obj, tmp00, null);
                        }
                    }
                    else
                    {
                        // A null argument makes this item the greater one, so nulls collect at the
                        // front of an ascending sort.
                        return 1;
                    }
                }
                else
                {
                    if ((obj == null))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Non-generic IComparable entry. The direct cast throws InvalidCastException for a
            /// non-null argument of another type; null passes through the cast and compares as
            /// smaller, giving 1.
            /// </summary>
            public int CompareTo(object obj)
            {
                var that = (CampaignsForEmailItem)obj;
                return this.CompareTo(that);
            }
            /// <summary>
            /// IStructuralComparable entry. After the same cast, the result for a non-null argument
            /// comes from Campaign.pd, called with the caller's comparer and both items; null
            /// arguments follow the same 1, 0 or -1 rule as the typed overload.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var that = (CampaignsForEmailItem)obj;
                if ((this != null))
                {
                    if (((CampaignsForEmailItem)obj != null))
                    {
                        return Campaign.pd(comp, this, that, null);
                    }
                    else
                    {
                        return 1;
                    }
                }
                else
                {
                    if (((CampaignsForEmailItem)obj == null))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Hashes the five fields in reverse declaration order (send time, subject, title,
            /// type, id) with the same shift-and-add step used throughout this file. A null string
            /// adds 0 instead of calling GetHashCode, so two items whose subjects are both null
            /// still hash alike, matching Equals, where string.Equals treats two nulls as equal.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if ((this != null))
                {
                    int h = 0;
                    // The send time is hashed with the caller's comparer, so any structural
                    // hashing inside MCDateTime follows comp.
                    var tmp00 = this.ScheduledSendTime;
                    var tmp01 = tmp00.GetHashCode(comp);
                    var tmp02 = -1640531527;
                    var tmp03 = tmp02 + (tmp01 + ((h << 6) + (h >> 2)));
                    h = tmp03;
                    var tmp10 = this.SubjectLine;
                    int tmp11;
                    // The null guard keeps GetHashCode from being called on a null subject. On
                    // runtimes that randomize string hashing, these string hashes are only
                    // comparable within one process.
                    if (((tmp10) != null))
                    {
                        tmp11 = tmp10.GetHashCode();
                    }
                    else
                    {
                        tmp11 = 0;
                    }
                    var tmp12 = -1640531527;
                    var tmp13 = tmp12 + (tmp11 + ((h << 6) + (h >> 2)));
                    h = tmp13;
                    var tmp20 = this.CampaignTitle;
                    int tmp21;
                    if (((tmp20) != null))
                    {
                        tmp21 = tmp20.GetHashCode();
                    }
                    else
                    {
                        tmp21 = 0;
                    }
                    var tmp22 = -1640531527;
                    var tmp23 = tmp22 + (tmp21 + ((h << 6) + (h >> 2)));
                    h = tmp23;
                    var tmp30 = this.CampaignType;
                    // The type is hashed by its int value; for example, a value whose underlying
                    // number is 2 adds 2 at this step.
                    var tmp31 = (int)tmp30;
                    var tmp32 = -1640531527;
                    var tmp33 = tmp32 + (tmp31 + ((h << 6) + (h >> 2)));
                    h = tmp33;
                    var tmp40 = this.CampaignId;
                    int tmp41;
                    if (((tmp40) != null))
                    {
                        tmp41 = tmp40.GetHashCode();
                    }
                    else
                    {
                        tmp41 = 0;
                    }
                    var tmp42 = -1640531527;
                    var tmp43 = tmp42 + (tmp41 + ((h << 6) + (h >> 2)));
                    h = tmp43;
                    return h;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Parameterless override that runs the comparer-taking overload with FSharp.Core's
            /// GenericEqualityComparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Comparer-aware equality. The id, type, title and subject are tested directly in
            /// declaration order; only the send time uses comp, through MCDateTime.Equals(object,
            /// IEqualityComparer).
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if ((this != null))
                {
                    var that = obj as CampaignsForEmailItem;
                    if ((that != null))
                    {
                        if (string.Equals(this.CampaignId, that.CampaignId))
                        {
                            var arg10 = this.CampaignType;
                            var arg11 = that.CampaignType;
                            if ((arg10 == arg11))
                            {
                                if (string.Equals(this.CampaignTitle, that.CampaignTitle))
                                {
                                    if (string.Equals(this.SubjectLine, that.SubjectLine))
                                    {
                                        var arg20 = this.ScheduledSendTime;
                                        var arg21 = that.ScheduledSendTime;
                                        // Reached only when the first four fields match, so the
                                        // send-time comparison alone decides the result.
                                        return arg20.Equals((object)arg21, comp);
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
                        return false;
                    }
                }
                else
                {
                    return (obj == null);
                }
            }
            /// <summary>
            /// Typed equality in the same field order. The last step compares the send times with
            /// F# equivalence-relation equality instead of a supplied comparer.
            /// </summary>
            public bool Equals(CampaignsForEmailItem obj)
            {
                if ((this != null))
                {
                    if ((obj != null))
                    {
                        if (string.Equals(this.CampaignId, obj.CampaignId))
                        {
                            var arg10 = this.CampaignType;
                            var arg11 = obj.CampaignType;
                            if ((arg10 == arg11))
                            {
                                if (string.Equals(this.CampaignTitle, obj.CampaignTitle))
                                {
                                    if (string.Equals(this.SubjectLine, obj.SubjectLine))
                                    {
                                        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<MCDateTime>(this.ScheduledSendTime, obj.ScheduledSendTime);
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
                        return false;
                    }
                }
                else
                {
                    return (obj == null);
                }
            }
            /// <summary>
            /// Object.Equals entry: a null argument or a non-matching type gives false before the
            /// typed overload is reached.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var that = obj as CampaignsForEmailItem;
                if ((that != null))
                {
                    return this.Equals(that);
                }
                else
                {
                    return false;
                }
            }
        }
        /// <summary>
        /// Mutable request options for sharing a report. Every field starts at its type default
        /// (null for the strings, default Opt&lt;int&gt; for the theme) and is set by the caller
        /// before conversion. The DataMember names give the keys to_email, company, theme_id and
        /// css_url.
        /// </summary>
        [Serializable, DataContract(Namespace = ""), CompilationMapping(SourceConstructFlags.RecordType)]
        public class ShareReportOptions : IInput
        {
            [DefaultValue, DataMember(Name = "to_email")]
            public string ToEmail = default(string);
            [DefaultValue, DataMember(Name = "company")]
            public string Company = default(string);
            /// <summary>
            /// ThemeID is the only non-string option and uses Opt&lt;int&gt;; it starts as
            /// default(Opt&lt;int&gt;) when the caller leaves it unset.
            /// </summary>
            [DefaultValue, DataMember(Name = "theme_id")]
            public Opt<int> ThemeID = default(Opt<int>);
            [DefaultValue, DataMember(Name = "css_url")]
            public string CssUrl = default(string);
            /// <summary>
            /// Explicit IInput implementation, reachable only through an IInput reference. It
            /// passes this whole object to InputHelper.build and returns the Input that call
            /// produces, so the field values at the time of the call are what count.
            /// </summary>
            Input IInput.ToInput()
            {
                return InputHelper.build(this);
            }
        }
        /// <summary>
        /// Result of sharing a report: title, URL, secure URL and password, all strings. Equality,
        /// hashing and ordering all work on the four strings by exact content, so two reports are
        /// equal only when every string matches, including case.
        /// </summary>
        [Serializable, DataContract(Namespace = ""), CompilationMapping(SourceConstructFlags.ObjectType)]
        public sealed class ShareReport : IEquatable<ShareReport>, IStructuralEquatable, IComparable<ShareReport>, IComparable, IStructuralComparable
        {
            [DataMember(Name = "title"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string ShareTitle;
            [DataMember(Name = "url"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string ShareUrl;
            [DataMember(Name = "secure_url"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string SecureShareUrl;
            /// <summary>
            /// SharePassword takes part in equality, hashing and ordering like the other fields, so
            /// reports that differ only in password are distinct and are ordered by it last.
            /// </summary>
            [DataMember(Name = "password"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
            internal string SharePassword;
            [CompilationMapping(SourceConstructFlags.Field, 0)]
            public string Title
            {
                get
                {
                    return this.ShareTitle;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 1)]
            public string Url
            {
                get
                {
                    return this.ShareUrl;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 2)]
            public string SecureUrl
            {
                get
                {
                    return this.SecureShareUrl;
                }
            }
            [CompilationMapping(SourceConstructFlags.Field, 3)]
            public string Password
            {
                get
                {
                    return this.SharePassword;
                }
            }
            /// <summary>
            /// Stores the four strings as given. A null in any of them is handled by the ordinal
            /// comparisons and the null-guarded hashing below.
            /// </summary>
            public ShareReport(string title, string url, string secureUrl, string password)
            {
                this.ShareTitle = title;
                this.ShareUrl = url;
                this.SecureShareUrl = secureUrl;
                this.SharePassword = password;
            }
            /// <summary>
            /// Lexicographic ordering: title, then URL, then secure URL, then password, each with
            /// string.CompareOrdinal. The first non-zero result is returned unchanged, so only its
            /// sign matters. A null argument makes this report the greater one (1); a null receiver
            /// gives 0 against a null argument and -1 otherwise.
            /// </summary>
            public int CompareTo(ShareReport obj)
            {
                if ((this != null))
                {
                    if ((obj != null))
                    {
                        // The title decides first. A tie (0) falls through to the URL, and only a
                        // full tie on the first three fields reaches the password comparison.
                        var tmp00 = string.CompareOrdinal(this.ShareTitle, obj.ShareTitle);
                        if ((tmp00 < 0))
                        {
                            return tmp00;
                        }
                        else
                        {
                            if ((tmp00 > 0))
                            {
                                return tmp00;
                            }
                            else
                            {
                                var tmp10 = string.CompareOrdinal(this.ShareUrl, obj.ShareUrl);
                                if ((tmp10 < 0))
                                {
                                    return tmp10;
                                }
                                else
                                {
                                    if ((tmp10 > 0))
                                    {
                                        return tmp10;
                                    }
                                    else
                                    {
                                        var tmp20 = string.CompareOrdinal(this.SecureShareUrl, obj.SecureShareUrl);
                                        if ((tmp20 < 0))
                                        {
                                            return tmp20;
                                        }
                                        else
                                        {
                                            if ((tmp20 > 0))
                                            {
                                                return tmp20;
                                            }
                                            else
                                            {
                                                // The password result is returned directly,
                                                // including 0 when all four fields match, which
                                                // agrees with Equals.
                                                return string.CompareOrdinal(this.SharePassword, obj.SharePassword);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A null argument sorts before any report.
                        return 1;
                    }
                }
                else
                {
                    if ((obj == null))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Non-generic entry: the cast throws InvalidCastException for a non-null object of
            /// another type, and null compares as smaller (1).
            /// </summary>
            public int CompareTo(object obj)
            {
                var that = (ShareReport)obj;
                return this.CompareTo(that);
            }
            /// <summary>
            /// The comparer form repeats the typed ordering field for field with ordinal string
            /// comparison, so it gives the same order as CompareTo(ShareReport) whatever comp is
            /// passed.
            /// </summary>
            public int CompareTo(object obj, IComparer comp)
            {
                var that = (ShareReport)obj;
                if ((this != null))
                {
                    if (((ShareReport)obj != null))
                    {
                        var tmp00 = string.CompareOrdinal(this.ShareTitle, that.ShareTitle);
                        if ((tmp00 < 0))
                        {
                            return tmp00;
                        }
                        else
                        {
                            if ((tmp00 > 0))
                            {
                                return tmp00;
                            }
                            else
                            {
                                var tmp10 = string.CompareOrdinal(this.ShareUrl, that.ShareUrl);
                                if ((tmp10 < 0))
                                {
                                    return tmp10;
                                }
                                else
                                {
                                    if ((tmp10 > 0))
                                    {
                                        return tmp10;
                                    }
                                    else
                                    {
                                        var tmp20 = string.CompareOrdinal(this.SecureShareUrl, that.SecureShareUrl);
                                        if ((tmp20 < 0))
                                        {
                                            return tmp20;
                                        }
                                        else
                                        {
                                            if ((tmp20 > 0))
                                            {
                                                return tmp20;
                                            }
                                            else
                                            {
                                                return string.CompareOrdinal(this.SharePassword, that.SharePassword);
                                            }
                                        }
                                    }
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
                    if (((ShareReport)obj == null))
                    {
                        return 0;
                    }
                    else
                    {
                        return -1;
                    }
                }
            }
            /// <summary>
            /// Hashes the password, secure URL, URL and then title (the reverse of declaration
            /// order) with the shared shift-and-add step, counting each null string as 0. Reports
            /// that are equal under Equals therefore hash alike, since both depend only on exact
            /// string content.
            /// </summary>
            public int GetHashCode(IEqualityComparer comp)
            {
                if ((this != null))
                {
                    int h = 0;
                    var tmp00 = this.SharePassword;
                    int tmp01;
                    if (((tmp00) != null))
                    {
                        tmp01 = tmp00.GetHashCode();
                    }
                    else
                    {
                        tmp01 = 0;
                    }
                    var tmp02 = -1640531527;
                    var tmp03 = tmp02 + (tmp01 + ((h << 6) + (h >> 2)));
                    h = tmp03;
                    var tmp10 = this.SecureShareUrl;
                    int tmp11;
                    if (((tmp10) != null))
                    {
                        tmp11 = tmp10.GetHashCode();
                    }
                    else
                    {
                        tmp11 = 0;
                    }
                    var tmp12 = -1640531527;
                    var tmp13 = tmp12 + (tmp11 + ((h << 6) + (h >> 2)));
                    h = tmp13;
                    var tmp20 = this.ShareUrl;
                    int tmp21;
                    if (((tmp20) != null))
                    {
                        tmp21 = tmp20.GetHashCode();
                    }
                    else
                    {
                        tmp21 = 0;
                    }
                    var tmp22 = -1640531527;
                    var tmp23 = tmp22 + (tmp21 + ((h << 6) + (h >> 2)));
                    h = tmp23;
                    var tmp30 = this.ShareTitle;
                    int tmp31;
                    if (((tmp30) != null))
                    {
                        tmp31 = tmp30.GetHashCode();
                    }
                    else
                    {
                        tmp31 = 0;
                    }
                    var tmp32 = -1640531527;
                    var tmp33 = tmp32 + (tmp31 + ((h << 6) + (h >> 2)));
                    h = tmp33;
                    return h;
                }
                else
                {
                    return 0;
                }
            }
            /// <summary>
            /// Parameterless override that runs the comparer-taking overload with FSharp.Core's
            /// GenericEqualityComparer.
            /// </summary>
            public sealed override int GetHashCode()
            {
                return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
            }
            /// <summary>
            /// Comparer form of equality. All four fields are strings, so the test is ordinal
            /// string.Equals in declaration order, and a non-ShareReport argument gives false.
            /// </summary>
            public bool Equals(object obj, IEqualityComparer comp)
            {
                if ((this != null))
                {
                    var that = obj as ShareReport;
                    if ((that != null))
                    {
                        if (string.Equals(this.ShareTitle, that.ShareTitle))
                        {
                            if (string.Equals(this.ShareUrl, that.ShareUrl))
                            {
                                if (string.Equals(this.SecureShareUrl, that.SecureShareUrl))
                                {
                                    return string.Equals(this.SharePassword, that.SharePassword);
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
                    return (obj == null);
                }
            }
            /// <summary>
            /// Typed equality with the same four ordinal checks as the comparer form. A null
            /// argument gives false, and the first differing field ends the test.
            /// </summary>
            public bool Equals(ShareReport obj)
            {
                if ((this != null))
                {
                    if ((obj != null))
                    {
                        if (string.Equals(this.ShareTitle, obj.ShareTitle))
                        {
                            if (string.Equals(this.ShareUrl, obj.ShareUrl))
                            {
                                if (string.Equals(this.SecureShareUrl, obj.SecureShareUrl))
                                {
                                    return string.Equals(this.SharePassword, obj.SharePassword);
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
                    return (obj == null);
                }
            }
            /// <summary>
            /// Object.Equals entry: null or another type fails the as cast and gives false.
            /// </summary>
            public sealed override bool Equals(object obj)
            {
                var that = obj as ShareReport;
                if ((that != null))
                {
                    return this.Equals(that);
                }
                else
                {
                    return false;
                }
            }
        }
        public static partial class ReportData
        {
            internal static int CompareEmailAction(Campaign.ReportData.EmailAction @this, Campaign.ReportData.EmailAction obj, Unit unitVar0)
            {
                if ((obj != null))
                {
                    var arg00 = @this.actionType;
                    var arg01 = obj.actionType;
                    int tmp00;
                    // Action types are compared by their int values and mapped to exactly -1, 0 or
                    // 1; for example, types 3 and 1 give 1.
                    if (((int)arg00 < (int)arg01))
                    {
                        tmp00 = -1;
                    }
                    else
                    {
                        if (((int)arg00 > (int)arg01))
                        {
                            tmp00 = 1;
                        }
                        else
                        {
                            tmp00 = 0;
                        }
                    }
                    var tmp01 = tmp00;
                    if ((tmp01 < 0))
                    {
                        return tmp01;
                    }
                    else
                    {
                        if ((tmp01 > 0))
                        {
                            return tmp01;
                        }
                        else
                        {
                            // Event times are compared with FSharp.Core's GenericComparer through
                            // MCDateTime.CompareTo(object, IComparer), so the time type's own
                            // ordering applies.
                            var comp10 = LanguagePrimitives.GenericComparer;
                            var tmp02 = @this.eventTime;
                            var tmp03 = tmp02.CompareTo((object)(obj.eventTime), comp10);
                            if ((tmp03 < 0))
                            {
                                return tmp03;
                            }
                            else
                            {
                                if ((tmp03 > 0))
                                {
                                    return tmp03;
                                }
                                else
                                {
                                    // Link URLs are compared ordinally, and a null URL sorts
                                    // before any non-null one.
                                    var tmp04 = string.CompareOrdinal(@this.linkUrl, obj.linkUrl);
                                    if ((tmp04 < 0))
                                    {
                                        return tmp04;
                                    }
                                    else
                                    {
                                        if ((tmp04 > 0))
                                        {
                                            return tmp04;
                                        }
                                        else
                                        {
                                            return string.CompareOrdinal(@this.ipAddress, obj.ipAddress);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // A null obj sorts before @this.
                    return 1;
                }
            }
            /// <summary>
            /// Per-recipient click count: an email address with the number of clicks. Equality,
            /// hashing and ordering all use both fields, with the email first.
            /// </summary>
            [Serializable, DataContract(Namespace = ""), CompilationMapping(SourceConstructFlags.ObjectType)]
            public sealed class ClickDetail : IEquatable<ClickDetail>, IStructuralEquatable, IComparable<ClickDetail>, IComparable, IStructuralComparable
            {
                /// <summary>
                /// The keys "email" and "clicks" fill these two fields during deserialization.
                /// </summary>
                [DataMember(Name = "email"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
                internal string EmailAddress;
                [DataMember(Name = "clicks"), DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
                internal int ClickCount;
                [CompilationMapping(SourceConstructFlags.Field, 0)]
                public string Email
                {
                    get
                    {
                        return this.EmailAddress;
                    }
                }
                [CompilationMapping(SourceConstructFlags.Field, 1)]
                public int Clicks
                {
                    get
                    {
                        return this.ClickCount;
                    }
                }
                /// <summary>
                /// Stores the email and count as given. Negative or zero counts are accepted, and
                /// the email may be null.
                /// </summary>
                public ClickDetail(string email, int clicks)
                {
                    this.EmailAddress = email;
                    this.ClickCount = clicks;
                }
                /// <summary>
                /// Orders by email (ordinal) and, for the same email, by click count ascending; for
                /// example, ("a", 5) against ("a", 7) gives -1. Unlike the string step, the count
                /// step returns exactly -1, 0 or 1. Null handling follows the rule used by the
                /// other types: a null argument sorts first.
                /// </summary>
                public int CompareTo(ClickDetail obj)
                {
                    if ((this != null))
                    {
                        if ((obj != null))
                        {
                            var tmp00 = string.CompareOrdinal(this.EmailAddress, obj.EmailAddress);
                            if ((tmp00 < 0))
                            {
                                return tmp00;
                            }
                            else
                            {
                                if ((tmp00 > 0))
                                {
                                    return tmp00;
                                }
                                else
                                {
                                    // Counts are compared with < and > rather than by subtraction,
                                    // so extreme values such as int.MinValue against int.MaxValue
                                    // still order correctly instead of overflowing.
                                    var arg00_ = this.ClickCount;
                                    var arg10_ = obj.ClickCount;
                                    if ((arg00_ < arg10_))
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        if ((arg00_ > arg10_))
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 0;
                                        }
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
                        if ((obj == null))
                        {
                            return 0;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
                /// <summary>
                /// Non-generic entry: the direct cast throws for a non-null argument of another
                /// type, and null compares as smaller (1).
                /// </summary>
                public int CompareTo(object obj)
                {
                    var that = (ClickDetail)obj;
                    return this.CompareTo(that);
                }
                /// <summary>
                /// The comparer form repeats the typed ordering, email then count, so it gives the
                /// same order as CompareTo(ClickDetail) for any comp passed in.
                /// </summary>
                public int CompareTo(object obj, IComparer comp)
                {
                    var that = (ClickDetail)obj;
                    if ((this != null))
                    {
                        if (((ClickDetail)obj != null))
                        {
                            var tmp00 = string.CompareOrdinal(this.EmailAddress, that.EmailAddress);
                            if ((tmp00 < 0))
                            {
                                return tmp00;
                            }
                            else
                            {
                                if ((tmp00 > 0))
                                {
                                    return tmp00;
                                }
                                else
                                {
                                    var arg00_ = this.ClickCount;
                                    var arg10_ = that.ClickCount;
                                    if ((arg00_ < arg10_))
                                    {
                                        return -1;
                                    }
                                    else
                                    {
                                        if ((arg00_ > arg10_))
                                        {
                                            return 1;
                                        }
                                        else
                                        {
                                            return 0;
                                        }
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
                        if (((ClickDetail)obj == null))
                        {
                            return 0;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                }
                /// <summary>
                /// Hashes ClickCount first and then the email, with a null email counted as 0.
                /// Worked example for a null email and 1 click: h = -1640531527 + 1 = -1640531526.
                /// The next step adds 0 plus (h &lt;&lt; 6) = -1914802560 plus (h &gt;&gt; 2) =
                /// -410132882, which wraps to 1970031854, and adding the constant again gives
                /// 329500327.
                /// </summary>
                public int GetHashCode(IEqualityComparer comp)
                {
                    if ((this != null))
                    {
                        int h = 0;
                        var tmp00 = this.ClickCount;
                        var tmp01 = -1640531527;
                        var tmp02 = tmp01 + (tmp00 + ((h << 6) + (h >> 2)));
                        h = tmp02;
                        var tmp10 = this.EmailAddress;
                        int tmp11;
                        if (((tmp10) != null))
                        {
                            tmp11 = tmp10.GetHashCode();
                        }
                        else
                        {
                            tmp11 = 0;
                        }
                        var tmp12 = -1640531527;
                        var tmp13 = tmp12 + (tmp11 + ((h << 6) + (h >> 2)));
                        h = tmp13;
                        return h;
                    }
                    else
                    {
                        return 0;
                    }
                }
                /// <summary>
                /// Parameterless override that runs the comparer-taking overload with FSharp.Core's
                /// GenericEqualityComparer.
                /// </summary>
                public sealed override int GetHashCode()
                {
                    return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
                }
                /// <summary>
                /// Comparer form of equality: another type or null gives false; otherwise the
                /// ordinal email match is checked first, and the click counts decide only when the
                /// emails are equal.
                /// </summary>
                public bool Equals(object obj, IEqualityComparer comp)
                {
                    if ((this != null))
                    {
                        var that = obj as ClickDetail;
                        if ((that != null))
                        {
                            if (string.Equals(this.EmailAddress, that.EmailAddress))
                            {
                                var arg10 = this.ClickCount;
                                var arg11 = that.ClickCount;
                                return (arg10 == arg11);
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
                        return (obj == null);
                    }
                }
                /// <summary>
                /// Typed equality: the same email is required first, then an identical click count;
                /// a null argument gives false.
                /// </summary>
                public bool Equals(ClickDetail obj)
                {
                    if ((this != null))
                    {
                        if ((obj != null))
                        {
                            if (string.Equals(this.EmailAddress, obj.EmailAddress))
                            {
                                return (this.ClickCount == obj.ClickCount);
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
                        return (obj == null);
                    }
                }
                /// <summary>
                /// Object.Equals entry: a null or differently typed argument fails the as cast and
                /// gives false.
                /// </summary>
                public sealed override bool Equals(object obj)
                {
                    var that = obj as ClickDetail;
                    if ((that != null))
                    {
                        return this.Equals(that);
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
    }
}
