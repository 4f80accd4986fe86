/*
 * Data-transfer types that Newtonsoft.Json maps to and from the event server's JSON: event
 * settings, file lists, survey definitions and answers, login tokens, event status, discovery
 * replies, and the share requests sent back. Each JsonProperty attribute sets the key on the wire,
 * so a C# name and its JSON key can differ. Newtonsoft leaves a property's initializer in place
 * when its key is absent from the JSON, so most nested settings sections fall back to a fresh
 * default object instead of null. Share requests share a base class whose read-only Type property
 * tells the server which kind of share each body is.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ValsaVik.Client.Data {
	public class Permissions {
		[JsonProperty(PropertyName = "kioskmode")]
		public Guid KiosMmode { get; set; }
	}

	/// <summary>
	/// One entry of a file listing; the two flags are nullable so a key missing from the JSON stays
	/// null rather than reading as false, and LastWriteTime is kept as the raw string without date
	/// parsing.
	/// </summary>
	public class EventFile {
		[JsonProperty(PropertyName = "id")]
		public string ID { get; set; }
		[JsonProperty(PropertyName = "is_360")]
		public bool? Is360 { get; set; }
		[JsonProperty(PropertyName = "available_without_overlay")]
		public bool? AvailableWithoutOverlay { get; set; }
		[JsonProperty(PropertyName = "micrositeUrl")]
		public String MicrositeUrl { get; set; }
		[JsonProperty(PropertyName = "lastWriteTime")]
		public String LastWriteTime { get; set; }
	}

	/// <summary>
	/// Wrapper matching the object-with-"files" body of the event/files listing;
	/// RestApiClient.GetEventFiles returns only its Files array.
	/// </summary>
	public class EventFiles {
		[JsonProperty(PropertyName = "files")]
		public EventFile[] Files { get; set; }
	}

	/// <summary>
	/// Unknown comes first so it is the zero default; EventStatus reads this enum through
	/// StringEnumConverter, which matches the server's status string to a member name.
	/// </summary>
	public enum Status {
		Unknown,
		Started,
		Stopped
	}

	/// <summary>
	/// The members parallel the Customization flags (Background, IdleScreen, ThankYouScreen,
	/// SharingScreen) plus the disclaimer and survey screens.
	/// </summary>
	public enum EventFileType {
		Background,
		IdleScreen,
		ThankYouScreen,
		SharingScreenBackground,
		Disclaimer,
		SurveyWelcomeScreen,
		SurveyScreen
	}

	/// <summary>
	/// Body of GET event/settings; every section except Overlay starts as a new instance, so a
	/// reply without, say, "print" still yields a PrintSettings with all flags false.
	/// </summary>
	public class Settings {
		[JsonProperty("name")]
		public string EventName { set; get; }

		[JsonProperty("disclaimer")]
		public DisclaimerSettings Disclaimer { set; get; } = new DisclaimerSettings();

		[JsonProperty("app_mode")]
		public string AppMode { set; get; }

		[JsonProperty("language_selection")]
		public bool LanguageSelection { set; get; } = false;

		[JsonProperty("customization")]
		public Customization Customization { set; get; } = new Customization();

		[JsonProperty("survey_enabled")]
		public bool SurveyEnabled { set; get; } = false;

		[JsonProperty("facebook_sharing")]
		public FacebookSharingSettings FacebookSharing { set; get; } = new FacebookSharingSettings();

		[JsonProperty("twitter_sharing")]
		public TwitterSharingSettings TwitterSharing { set; get; } = new TwitterSharingSettings();

		[JsonProperty("print")]
		public PrintSettings Print { set; get; } = new PrintSettings();

		[JsonProperty("email_sharing")]
		public EmailSharingSettings EmailSharing { set; get; } = new EmailSharingSettings();

		[JsonProperty("mms_sharing")]
		public MmsSharingSettings MmsSharing { set; get; } = new MmsSharingSettings();

		[JsonProperty("instagram_sharing")]
		public InstagramSharingSettings InstagramSharing { set; get; } = new InstagramSharingSettings();

		/// <summary>
		/// Unlike the other sections this stays null when the key is absent, so code reading
		/// Overlay must check for null first.
		/// </summary>
		[JsonProperty("overlay")]
		public OverlaySettings Overlay { set; get; } = null;
	}

	/// <summary>
	/// Colors arrive as plain strings and are not parsed here; the bool flags default to false when
	/// the server omits them.
	/// </summary>
	public class Customization {
		[JsonProperty("custom_app_title")]
		public string CustomAppTitle { set; get; }

		[JsonProperty("primary_color")]
		public string PrimaryColor{ set; get; }

		[JsonProperty("secondary_color")]
		public string SecondaryColor { set; get; }

		[JsonProperty("tertiary_color")]
		public string TertiaryColor { set; get; }

		[JsonProperty("text_color")]
		public string TextColor { set; get; }

		[JsonProperty("thank_you_screen")]
		public bool ThankYouScreen { get; set; } = false;

		[JsonProperty("idle_screen")]
		public bool IdleScreen { get; set; } = false;

		[JsonProperty("background")]
		public bool Background { get; set; } = false;

		[JsonProperty("sharing_screen")]
		public bool SharingScreen { get; set; } = false;
	}

	/// <summary>
	/// All fields except Enabled and UserMustAgree are texts shown to the user and stay null when
	/// absent.
	/// </summary>
	public class DisclaimerSettings {
		[JsonProperty("enabled")]
		public bool Enabled { set; get; } = false;

		[JsonProperty("title")]
		public string Title { set; get; }

		[JsonProperty("text")]
		public string Text { set; get; }

		[JsonProperty("user_must_agree")]
		public bool UserMustAgree { set; get; }

		[JsonProperty("agree_button_text")]
		public string AgreeButtonText { set; get; }

		[JsonProperty("disagree_button_text")]
		public string DisagreeButtonText { set; get; }

		[JsonProperty("disagree_error")]
		public string DisagreeError { set; get; }
	}

	public class EmailSharingSettings {
		[JsonProperty("enabled")]
		public bool Enabled { set; get; } = false;

		[JsonProperty("ask_name")]
		public bool AskName { set; get; } = false;
	}

	public class FacebookSharingSettings {
		[JsonProperty("enabled")]
		public bool Enabled { set; get; } = false;

		[JsonProperty("app_id")]
		public string AppId { set; get; }
	}

	public class InstagramSharingSettings {
		[JsonProperty("enabled")]
		public bool Enabled { set; get; } = false;

		[JsonProperty("message_editable")]
		public bool MessageEditable { set; get; } = false;

		[JsonProperty("message")]
		public string Message { set; get; } = null;
	}

	public class MmsSharingSettings {
		[JsonProperty("enabled")]
		public bool Enabled { set; get; } = false;

		[JsonProperty("country_default")]
		public string CountryDefault { set; get; } = null;
	}

	/// <summary>
	/// MaxPrints reads as 0 when the key is missing, the same as an explicit 0 from the server.
	/// </summary>
	public class PrintSettings {
		[JsonProperty("enabled")]
		public bool Enabled { set; get; } = false;

		[JsonProperty("data_capture_enabled")]
		public bool DataCaptureEnabled { set; get; } = false;

		[JsonProperty("data_capture_mode")]
		public string DataCaptureMode { set; get; } = null;

		[JsonProperty("max_prints")]
		public int MaxPrints { set; get; } = 0;
	}

	public class TwitterSharingSettings {
		[JsonProperty("enabled")]
		public bool Enabled { set; get; } = false;

		[JsonProperty("app_key")]
		public string AppKey { set; get; }

		[JsonProperty("app_secret")]
		public string AppSecret { set; get; }

		[JsonProperty("message")]
		public string Message { set; get; }

		[JsonProperty("message_editable")]
		public bool MessageEditable { set; get; } = false;

		[JsonProperty("redirect_url")]
		public string RedirectUrl { set; get; }
	}

	public class OverlaySettings {
		[JsonProperty("width")]
		public int Width { set; get; }

		[JsonProperty("height")]
		public int Height { set; get; }

		[JsonProperty("image")]
		public OverlayImageSettings Image { set; get; }
	}

	public class OverlayImageSettings {
		[JsonProperty("left")]
		public int Left { set; get; }

		[JsonProperty("top")]
		public int Top { set; get; }

		[JsonProperty("width")]
		public int Width { set; get; }

		[JsonProperty("height")]
		public int Height { set; get; }

		[JsonProperty("rotation")]
		public int Rotation { set; get; }

		[JsonProperty("border_width")]
		public double BorderWidth { set; get; }
	}

	/// <summary>
	/// Common shape of every body posted to event/share; the Type key is filled from the read-only
	/// override in each subclass, which Newtonsoft serializes like any other public property, and
	/// Metadata travels under the "Opt_in" key.
	/// </summary>
	public abstract class ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public abstract string Type { get; }

		[JsonProperty(PropertyName = "Files")]
		public string[] Files { get; set; }

		[JsonProperty(PropertyName = "Opt_in")]
		public string Metadata { get; set; }

		/// <summary>
		/// Optional survey answers attached to a share; null is serialized as null unless the
		/// serializer is configured otherwise.
		/// </summary>
		[JsonProperty(PropertyName = "survey_answers")]
		public SurveyResponse SurveyAnswers { get; set; }
	}

	public class FacebookShareRequest: ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public override string Type { get { return "Facebook"; } }

		[JsonProperty(PropertyName = "Message")]
		public string Message { set; get; }

		[JsonProperty(PropertyName = "Access_Token")]
		public string AccessToken { set; get; }

		[JsonProperty(PropertyName = "Like")]
		public bool Like { set; get; }
	}

	public class TwitterShareRequest : ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public override string Type { get { return "Twitter"; } }

		[JsonProperty(PropertyName = "Message")]
		public string Message { set; get; }

		[JsonProperty(PropertyName = "Access_Token")]
		public string AccessToken { set; get; }

		[JsonProperty(PropertyName = "Token_Secret")]
		public string TokenSecret { set; get; }

		[JsonProperty(PropertyName = "Username")]
		public string Username { set; get; }
	}

	public class LinkedInShareRequest : ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public override string Type { get { return "LinkedIn"; } }

		[JsonProperty(PropertyName = "Message")]
		public string Message { set; get; }

		[JsonProperty(PropertyName = "Access_Token")]
		public string AccessToken { set; get; }

		[JsonProperty(PropertyName = "Username")]
		public string Username { set; get; }
	}

	public class InstagramShareRequest : ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public override string Type { get { return "Instagram"; } }

		[JsonProperty(PropertyName = "Message")]
		public string Message { set; get; }

		[JsonProperty(PropertyName = "Username")]
		public string Username { set; get; }

		[JsonProperty(PropertyName = "Password")]
		public string Password { set; get; }
	}

	/// <summary>
	/// Emails pairs each address with a full name through EmailInfo.
	/// </summary>
	public class EmailShareRequest : ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public override string Type { get { return "Email"; } }

		[JsonProperty(PropertyName = "Emails")]
		public EmailInfo[] Emails { set; get; }
	}

	public class MMSShareRequest : ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public override string Type { get { return "MMS"; } }

		[JsonProperty(PropertyName = "Numbers")]
		public string[] Numbers { set; get; }
	}

	/// <summary>
	/// Sent through the same share endpoint as the social requests, with Type "Print"; Count is the
	/// number of copies asked for.
	/// </summary>
	public class PrintRequest : ShareRequest {
		[JsonProperty(PropertyName = "Type")]
		public override string Type { get { return "Print"; } }

		[JsonProperty(PropertyName = "Count")]
		public int Count { set; get; }

		[JsonProperty(PropertyName = "Emails")]
		public EmailInfo[] Emails { set; get; }
	}

	public class EmailInfo {
		[JsonProperty(PropertyName = "Email")]
		public string Email { set; get; }

		[JsonProperty(PropertyName = "Full_Name")]
		public string Full_Name { set; get; }
	}

	/// <summary>
	/// Survey definition returned by event/survey; ShowOn falls back to "before_sharing" and
	/// Questions to an empty list when the server leaves those keys out.
	/// </summary>
	public class Survey {
		[JsonProperty(PropertyName = "id")]
		public int ID { set; get; }

		[JsonProperty(PropertyName = "title")]
		public string Title { set; get; }

		[JsonProperty(PropertyName = "description")]
		public string Description { set; get; }

		[JsonProperty(PropertyName = "mandatory")]
		public bool Mandatory { set; get; }

		[JsonProperty(PropertyName = "show_on")]
		public string ShowOn { set; get; } = "before_sharing";

		[JsonProperty(PropertyName = "welcome_screen")]
		public bool WelcomeScreen { set; get; }

		/// <summary>
		/// JsonIgnore keeps this out of both reading and writing, so it is only ever set locally.
		/// </summary>
		[JsonIgnore]
		public string WelcomeScreenPath { set; get; }

		[JsonProperty(PropertyName = "questions")]
		public List<SurveyQuestion> Questions { set; get; } = new List<SurveyQuestion>();
	}

	/// <summary>
	/// Each EnumMember value is the lowercase string the server uses for that kind of question.
	/// </summary>
	public enum SurveyQuestonType { 
		[EnumMember(Value = "string")] String,
		[EnumMember(Value = "text")] Text,
		[EnumMember(Value = "radio")] Radio,
		[EnumMember(Value = "multiselect")] Multiselect
	}

	public class SurveyQuestion {
		[JsonProperty(PropertyName = "id")]
		public int ID { set; get; }

		[JsonProperty(PropertyName = "description")]
		public string Description { set; get; }

		[JsonProperty(PropertyName = "kind")]
		public SurveyQuestonType Kind { set; get; } = SurveyQuestonType.String;

		[JsonProperty(PropertyName = "question_screen")]
		public bool QuestionScreen { set; get; }

		/// <summary>
		/// Local-only like WelcomeScreenPath: JsonIgnore means the server never supplies or
		/// receives it.
		/// </summary>
		[JsonIgnore]
		public string QuestionScreenPath { set; get; }

		[JsonProperty(PropertyName = "options")]
		public List<SurveyOption> Options { set; get; } = new List<SurveyOption>();
	}

	public class SurveyOption {
		[JsonProperty(PropertyName = "id")]
		public int ID { set; get; }

		[JsonProperty(PropertyName = "text")]
		public string Text { set; get; }
	}

	/// <summary>
	/// Answers to one survey, carried inside a ShareRequest as SurveyAnswers; each
	/// SurveyQuestionAnswer pairs a question id with its value as a string.
	/// </summary>
	public class SurveyResponse {
		[JsonProperty(PropertyName = "id")]
		public int ID { set; get; }

		[JsonProperty(PropertyName = "answers")]
		public List<SurveyQuestionAnswer> Answers { set; get; }

		[JsonProperty(PropertyName = "type")]
		public string Type { set; get; }

		[JsonProperty(PropertyName = "started")]
		public DateTime Started { set; get; }

		[JsonProperty(PropertyName = "time_spent")]
		public int TimeSpent { set; get; }
	}

	public class SurveyQuestionAnswer {
		[JsonProperty(PropertyName = "id")]
		public int ID { set; get; }

		[JsonProperty(PropertyName = "value")]
		public string Value { set; get; }
	}

	/// <summary>
	/// Reply to POST tokens; RestApiClient.Login copies ApiToken into the client, which then sends
	/// it with later requests.
	/// </summary>
	public class Token {
		[JsonProperty(PropertyName = "token")]
		public string ApiToken { set; get; }

		[JsonProperty(PropertyName = "expiration")]
		public DateTime Expiration { set; get; }
	}

	/// <summary>
	/// Reply to GET event/status, the one event call besides the token request that is made without
	/// a token.
	/// </summary>
	public class EventStatus {
		[JsonProperty(PropertyName = "server_id")]
		public Guid ServerID { set; get; }

		[JsonProperty(PropertyName = "id")]
		public string ID { set; get; }

		[JsonProperty(PropertyName = "name")]
		public string Name { set; get; }

		[JsonProperty(PropertyName = "status"), JsonConverter(typeof(StringEnumConverter))]
		public Status Status { set; get; }

		[JsonProperty(PropertyName = "last_status_change"), JsonConverter(typeof(DateTime?))]
		public DateTime? LastStatusChange { set; get; }

		[JsonProperty(PropertyName = "last_settings_change"), JsonConverter(typeof(DateTime?))]
		public DateTime? LastSettingsChange { set; get; }

		[JsonProperty(PropertyName = "file_count")]
		public int FileCount { set; get; }

		/// <summary>
		/// Computed from Status and read-only, so it is not filled from the JSON; Unknown and
		/// Stopped both give false.
		/// </summary>
		public bool IsStarted {
			get { return Status == Status.Started; }
		}
	}

	/// <summary>
	/// Discovery reply decoded by RestApiClient.Search; whatever "ip" the JSON holds is replaced
	/// there by the address the UDP reply came from.
	/// </summary>
	public class SearchServerResult {
		[JsonProperty(PropertyName = "server_name")]
		public String ServerName { set; get; }

		[JsonProperty(PropertyName = "port")]
		public int Port { set; get; }

		[JsonProperty(PropertyName = "server_id")]
		public Guid ServerID { set; get; }

		[JsonProperty(PropertyName = "ip")]
		public String Ip { set; get; }

		[JsonProperty(PropertyName = "kiosk_mode")]
		public bool KioskMode { set; get; }
	}
}
