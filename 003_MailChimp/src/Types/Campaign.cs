/*
 * Holds one campaign record as it arrives from the MailChimp API: DataContract serialization fills
 * the internal fields by their snake_case member names, and get-only properties expose them. The
 * constructor offers a second way in, copying its 33 arguments into the same fields one by one.
 * Equality and hashing are structural, in the F# record style: Equals walks the fields in
 * declaration order and stops at the first difference, and GetHashCode folds every field into one
 * int through CombineHash, in reverse order. A field added to the record must also be added to the
 * constructor, the hash fold and the Equals chain, or equal-looking records may compare or hash
 * differently.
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
    [CompilationMapping(SourceConstructFlags.RecordType)]
    [DataContract(Namespace = "")]
    [global::System.Serializable]
    public sealed partial class CampaignsDataItem : IEquatable<CampaignsDataItem>, IStructuralEquatable
    {
      /// <summary>
      /// Each DataMember name is the wire key the serializer reads into this field, and
      /// DebuggerBrowsable hides the raw field so the debugger shows only the matching property.
      /// </summary>
      [DataMember(Name = "id")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string campaignId;

      /// <summary>
      /// Numeric fields are value types, so a key missing from the input leaves 0 here, not null,
      /// because the DataContract serializer does not run the constructor.
      /// </summary>
      [DataMember(Name = "web_id")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int webId;

      [DataMember(Name = "parent_id")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string parentId;

      [DataMember(Name = "list_id")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string listId;

      [DataMember(Name = "folder_id")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int folderId;

      [DataMember(Name = "template_id")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int templateId;

      /// <summary>
      /// Hashed through its integer value and compared with ==, the same as campaignKind and
      /// campaignStatus.
      /// </summary>
      [DataMember(Name = "content_type")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal ContentType contentKind;

      [DataMember(Name = "title")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string campaignTitle;

      [DataMember(Name = "type")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MailChimp.Types.Campaign.Type campaignKind;

      /// <summary>
      /// MCDateTime fields are compared and hashed through their own comparer-taking Equals and
      /// GetHashCode, so the comparer passed to this record reaches into them.
      /// </summary>
      [DataMember(Name = "create_time")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCDateTime createdAt;

      [DataMember(Name = "send_time")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCDateTime sentAt;

      [DataMember(Name = "status")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal Status campaignStatus;

      [DataMember(Name = "from_name")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string fromSenderName;

      [DataMember(Name = "from_email")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string fromSenderEmail;

      [DataMember(Name = "subject")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string emailSubject;

      [DataMember(Name = "to_name")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string recipientName;

      [DataMember(Name = "archive_url")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string archiveLink;

      [DataMember(Name = "emails_sent")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal int sentCount;

      [DataMember(Name = "inline_css")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool inlineStyles;

      /// <summary>
      /// A separate wire key from inline_css; the two are stored, hashed and compared
      /// independently.
      /// </summary>
      [DataMember(Name = "inline_css2")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool inlineStyles2;

      [DataMember(Name = "analytics")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string analyticsProvider;

      [DataMember(Name = "analytics_tag")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string analyticsTagText;

      [DataMember(Name = "authenticate")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool authenticated;

      [DataMember(Name = "ecomm360")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool ecommTracking;

      [DataMember(Name = "auto_tweet")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool autoTweetEnabled;

      /// <summary>
      /// Held as text, while the neighbouring auto_tweet and auto_footer keys are held as MCBool.
      /// </summary>
      [DataMember(Name = "auto_fb_post")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string autoFbPostText;

      [DataMember(Name = "auto_footer")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool autoFooterEnabled;

      [DataMember(Name = "timewarp")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCBool timewarpEnabled;

      [DataMember(Name = "timewarp_schedule")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCDateTime timewarpAt;

      /// <summary>
      /// Compared and hashed through the F# generic helpers rather than through an instance call on
      /// the field.
      /// </summary>
      [DataMember(Name = "tracking")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MailChimp.Types.Campaign.Tracking trackingOptions;

      [DataMember(Name = "segment_text")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal string segmentText;

      [DataMember(Name = "segment_opts")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal SegmentOptions segmentSettings;

      /// <summary>
      /// A dictionary of string values, hashed and compared through the F# generic helpers with the
      /// supplied comparer.
      /// </summary>
      [DataMember(Name = "type_opts")]
      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      internal MCDict<string> typeSettings;

      /// <summary>
      /// F# reflection orders record fields by this index, and it matches the position of the value
      /// in the constructor's parameter list, from 0 for ID to 32 for TypeOpts.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 0)]
      public string ID
      {
        get
        {
          // The properties are read-only, but the fields behind them are internal, so the
          // serializer and code in the same assembly can still change them after construction.
          return campaignId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 1)]
      public int WebID
      {
        get
        {
          return webId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 2)]
      public string ParentID
      {
        get
        {
          return parentId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 3)]
      public string ListID
      {
        get
        {
          return listId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 4)]
      public int FolderID
      {
        get
        {
          return folderId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 5)]
      public int TemplateID
      {
        get
        {
          return templateId;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 6)]
      public ContentType ContentType
      {
        get
        {
          return contentKind;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 7)]
      public string Title
      {
        get
        {
          return campaignTitle;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 8)]
      public MailChimp.Types.Campaign.Type Type
      {
        get
        {
          return campaignKind;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 9)]
      public MCDateTime CreateTime
      {
        get
        {
          return createdAt;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 10)]
      public MCDateTime SendTime
      {
        get
        {
          return sentAt;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 11)]
      public Status Status
      {
        get
        {
          return campaignStatus;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 12)]
      public string FromName
      {
        get
        {
          return fromSenderName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 13)]
      public string FromEmail
      {
        get
        {
          return fromSenderEmail;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 14)]
      public string Subject
      {
        get
        {
          return emailSubject;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 15)]
      public string ToName
      {
        get
        {
          return recipientName;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 16)]
      public string ArchiveUrl
      {
        get
        {
          return archiveLink;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 17)]
      public int EmailsSent
      {
        get
        {
          return sentCount;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 18)]
      public MCBool InlineCss
      {
        get
        {
          return inlineStyles;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 19)]
      public MCBool InlineCss2
      {
        get
        {
          return inlineStyles2;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 20)]
      public string Analytics
      {
        get
        {
          return analyticsProvider;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 21)]
      public string AnalyticsTag
      {
        get
        {
          return analyticsTagText;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 22)]
      public MCBool Authenticate
      {
        get
        {
          return authenticated;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 23)]
      public MCBool Ecomm360
      {
        get
        {
          return ecommTracking;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 24)]
      public MCBool AutoTweet
      {
        get
        {
          return autoTweetEnabled;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 25)]
      public string AutoFbPost
      {
        get
        {
          return autoFbPostText;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 26)]
      public MCBool AutoFooter
      {
        get
        {
          return autoFooterEnabled;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 27)]
      public MCBool Timewarp
      {
        get
        {
          return timewarpEnabled;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 28)]
      public MCDateTime TimewarpSchedule
      {
        get
        {
          return timewarpAt;
        }
      }

      /// <summary>
      /// The property has the same name as its type. C# resolves Tracking as the type in the
      /// declaration and as the member elsewhere, so no qualification is needed here.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 29)]
      public Tracking Tracking
      {
        get
        {
          return trackingOptions;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 30)]
      public string SegmentText
      {
        get
        {
          return segmentText;
        }
      }

      [CompilationMapping(SourceConstructFlags.Field, 31)]
      public SegmentOptions SegmentOpts
      {
        get
        {
          return segmentSettings;
        }
      }

      /// <summary>
      /// The last record field; it is the first one folded into the hash and the last one compared
      /// in Equals.
      /// </summary>
      [CompilationMapping(SourceConstructFlags.Field, 32)]
      public MCDict<string> TypeOpts
      {
        get
        {
          return typeSettings;
        }
      }

      /// <summary>
      /// Assigns each parameter to its field without checks, so null strings or references are
      /// stored exactly as they are passed.
      /// </summary>
      public CampaignsDataItem(string iD, int webID, string parentID, string listID, int folderID, int templateID, ContentType contentType, string title, MailChimp.Types.Campaign.Type type, MCDateTime createTime, MCDateTime sendTime, Status status, string fromName, string fromEmail, string subject, string toName, string archiveUrl, int emailsSent, MCBool inlineCss, MCBool inlineCss2, string analytics, string analyticsTag, MCBool authenticate, MCBool ecomm360, MCBool autoTweet, string autoFbPost, MCBool autoFooter, MCBool timewarp, MCDateTime timewarpSchedule, MailChimp.Types.Campaign.Tracking tracking, string segmentText, SegmentOptions segmentOpts, MCDict<string> typeOpts)
      {
        campaignId = iD;
        webId = webID;
        parentId = parentID;
        listId = listID;
        folderId = folderID;
        templateId = templateID;
        contentKind = contentType;
        campaignTitle = title;
        campaignKind = type;
        createdAt = createTime;
        sentAt = sendTime;
        campaignStatus = status;
        fromSenderName = fromName;
        fromSenderEmail = fromEmail;
        emailSubject = subject;
        recipientName = toName;
        archiveLink = archiveUrl;
        sentCount = emailsSent;
        inlineStyles = inlineCss;
        inlineStyles2 = inlineCss2;
        analyticsProvider = analytics;
        analyticsTagText = analyticsTag;
        authenticated = authenticate;
        ecommTracking = ecomm360;
        autoTweetEnabled = autoTweet;
        autoFbPostText = autoFbPost;
        autoFooterEnabled = autoFooter;
        timewarpEnabled = timewarp;
        timewarpAt = timewarpSchedule;
        trackingOptions = tracking;
        // The parameter shares the field's name, so the field must be qualified with this; without
        // it, the parameter would be assigned to itself and the field would stay null.
        this.segmentText = segmentText;
        segmentSettings = segmentOpts;
        typeSettings = typeOpts;
      }

      /// <summary>
      /// Mixes value into the running hash: hash shifted left 6 plus hash arithmetically shifted
      /// right 2, plus value, plus a fixed odd constant. Starting from hash 0 with value 5, both
      /// shifts give 0, so the result is 5 + -1640531527 = -1640531522. In C#'s default unchecked
      /// context the sums wrap instead of throwing.
      /// </summary>
      private static int CombineHash(int hash, int value)
      {
        return -1640531527 + (value + ((hash << 6) + (hash >> 2)));
      }

      /// <summary>
      /// Maps a null string to 0 and otherwise uses string.GetHashCode. The comparer given to
      /// GetHashCode(comp) therefore never touches string fields.
      /// </summary>
      private static int StringHash(string value)
      {
        return value != null ? value.GetHashCode() : 0;
      }

      /// <summary>
      /// Starts from 0 and folds every field into the running hash with CombineHash, from
      /// typeSettings back to campaignId. Because each step shifts the earlier result, the order
      /// matters: two records with the same values in swapped fields usually hash differently. This
      /// field order must stay in step with the fields Equals compares.
      /// </summary>
      public int GetHashCode(IEqualityComparer comp)
      {
        int hash = 0;
        // F#'s generic hash with the given comparer is used for the dictionary and the Tracking
        // field, while MCDateTime, MCBool and SegmentOptions supply their own comparer-taking
        // GetHashCode.
        hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MCDict<string>>(comp, typeSettings));
        hash = CombineHash(hash, segmentSettings.GetHashCode(comp));
        hash = CombineHash(hash, StringHash(segmentText));
        hash = CombineHash(hash, LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<MailChimp.Types.Campaign.Tracking>(comp, trackingOptions));
        hash = CombineHash(hash, timewarpAt.GetHashCode(comp));
        hash = CombineHash(hash, timewarpEnabled.GetHashCode(comp));
        hash = CombineHash(hash, autoFooterEnabled.GetHashCode(comp));
        hash = CombineHash(hash, StringHash(autoFbPostText));
        hash = CombineHash(hash, autoTweetEnabled.GetHashCode(comp));
        hash = CombineHash(hash, ecommTracking.GetHashCode(comp));
        hash = CombineHash(hash, authenticated.GetHashCode(comp));
        hash = CombineHash(hash, StringHash(analyticsTagText));
        hash = CombineHash(hash, StringHash(analyticsProvider));
        hash = CombineHash(hash, inlineStyles2.GetHashCode(comp));
        hash = CombineHash(hash, inlineStyles.GetHashCode(comp));
        // Plain int fields are fed into the fold unchanged, so 0 and a missing value hash the same
        // way.
        hash = CombineHash(hash, sentCount);
        hash = CombineHash(hash, StringHash(archiveLink));
        hash = CombineHash(hash, StringHash(recipientName));
        hash = CombineHash(hash, StringHash(emailSubject));
        hash = CombineHash(hash, StringHash(fromSenderEmail));
        hash = CombineHash(hash, StringHash(fromSenderName));
        // Enum values enter the hash as their integer value, which matches the == comparison
        // Equals uses for them.
        hash = CombineHash(hash, (int)campaignStatus);
        hash = CombineHash(hash, sentAt.GetHashCode(comp));
        hash = CombineHash(hash, createdAt.GetHashCode(comp));
        hash = CombineHash(hash, (int)campaignKind);
        hash = CombineHash(hash, StringHash(campaignTitle));
        hash = CombineHash(hash, (int)contentKind);
        hash = CombineHash(hash, templateId);
        hash = CombineHash(hash, folderId);
        hash = CombineHash(hash, StringHash(listId));
        hash = CombineHash(hash, StringHash(parentId));
        hash = CombineHash(hash, webId);
        // campaignId goes in last, so it is shifted least and affects the low bits most directly.
        hash = CombineHash(hash, StringHash(campaignId));
        return hash;
      }

      /// <summary>
      /// Hashes with F#'s generic equality comparer, so the default hash follows the same
      /// structural rules as the comparer-taking overload.
      /// </summary>
      public override int GetHashCode()
      {
        return this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);
      }

      /// <summary>
      /// Returns false when obj is null or is not a CampaignsDataItem, because the as cast yields
      /// null in both cases.
      /// </summary>
      public bool Equals(object obj, IEqualityComparer comp)
      {
        CampaignsDataItem campaignsDataItem = obj as CampaignsDataItem;
        if (campaignsDataItem == null)
          return false;
        // Compares fields in declaration order and stops at the first mismatch. Strings use static
        // string.Equals, which is ordinal and treats two nulls as equal; ints and enums use ==;
        // nested types receive the comparer.
        return string.Equals(campaignId, campaignsDataItem.campaignId)
          && webId == campaignsDataItem.webId
          && string.Equals(parentId, campaignsDataItem.parentId)
          && string.Equals(listId, campaignsDataItem.listId)
          && folderId == campaignsDataItem.folderId
          && templateId == campaignsDataItem.templateId
          && contentKind == campaignsDataItem.contentKind
          && string.Equals(campaignTitle, campaignsDataItem.campaignTitle)
          && campaignKind == campaignsDataItem.campaignKind
          && createdAt.Equals(campaignsDataItem.createdAt, comp)
          && sentAt.Equals(campaignsDataItem.sentAt, comp)
          && campaignStatus == campaignsDataItem.campaignStatus
          && string.Equals(fromSenderName, campaignsDataItem.fromSenderName)
          && string.Equals(fromSenderEmail, campaignsDataItem.fromSenderEmail)
          && string.Equals(emailSubject, campaignsDataItem.emailSubject)
          && string.Equals(recipientName, campaignsDataItem.recipientName)
          && string.Equals(archiveLink, campaignsDataItem.archiveLink)
          && sentCount == campaignsDataItem.sentCount
          && inlineStyles.Equals(campaignsDataItem.inlineStyles, comp)
          && inlineStyles2.Equals(campaignsDataItem.inlineStyles2, comp)
          && string.Equals(analyticsProvider, campaignsDataItem.analyticsProvider)
          && string.Equals(analyticsTagText, campaignsDataItem.analyticsTagText)
          && authenticated.Equals(campaignsDataItem.authenticated, comp)
          && ecommTracking.Equals(campaignsDataItem.ecommTracking, comp)
          && autoTweetEnabled.Equals(campaignsDataItem.autoTweetEnabled, comp)
          && string.Equals(autoFbPostText, campaignsDataItem.autoFbPostText)
          && autoFooterEnabled.Equals(campaignsDataItem.autoFooterEnabled, comp)
          && timewarpEnabled.Equals(campaignsDataItem.timewarpEnabled, comp)
          && timewarpAt.Equals(campaignsDataItem.timewarpAt, comp)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MailChimp.Types.Campaign.Tracking>(comp, trackingOptions, campaignsDataItem.trackingOptions)
          && string.Equals(segmentText, campaignsDataItem.segmentText)
          && segmentSettings.Equals(campaignsDataItem.segmentSettings, comp)
          && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<MCDict<string>>(comp, typeSettings, campaignsDataItem.typeSettings);
      }
    }
  }
}
