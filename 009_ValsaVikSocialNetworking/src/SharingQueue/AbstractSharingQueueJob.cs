/*
 * Holds the settings shared by every queued sharing job and converts them to and from XML. Each
 * concrete job builds its own root element with its own fields. It then calls
 * GetSettings(XmlElement), which appends the shared fields, the file list and a nested copy of the
 * AbstractJob settings. ApplySettings reads them back, base class first. Notes and Status raise
 * PropertyChanged so a bound view can refresh, and Reset puts Status back to Pending when the job
 * is not running. The lists start empty in the constructors and loading appends to them, so
 * loading expects a freshly constructed job.
 */
using ValsaVik.Common.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
	public abstract class AbstractSharingQueueJob : AbstractJob, INotifyPropertyChanged
	{
		/// <summary>
		/// Backing fields for the two properties that raise change notifications; status starts as
		/// Pending to match the constructors.
		/// </summary>
		private string notes = "";
		private string status = "Pending";

		/// <summary>
		/// Extra per-job data kept only in memory: neither GetSettings nor ApplySettings reads or
		/// writes it.
		/// </summary>
		public Dictionary<string, object> AditionalTrackedData { get; private set; } = new Dictionary<string, object>();

		/// <summary>
		/// Leaves Mode, the event fields and the other flags at their defaults; the new Guid gives
		/// the job its own ID until ApplySettings overwrites it.
		/// </summary>
		public AbstractSharingQueueJob(string type)
		{
			this.ID = Guid.NewGuid();
			this.DependsOn = new List<Guid>();
			this.PerformDataCapture = false;
			this.Type = type;
			this.Files = new List<string>();
			this.MicrositeUpload = false;
			this.Status = "Pending";
			this.PerformTracking = true;
		}

		/// <summary>
		/// Same defaults as the other constructor, plus a copy of paths into Files; a null paths
		/// array makes AddRange throw ArgumentNullException.
		/// </summary>
		public AbstractSharingQueueJob(string type, string[] paths)
		{
			this.ID = Guid.NewGuid();
			this.DependsOn = new List<Guid>();
			this.PerformDataCapture = false;
			this.Type = type;
			this.Files = new List<string>();
			this.Files.AddRange(paths);
			this.MicrositeUpload = false;
			this.Status = "Pending";
			this.PerformTracking = true;
		}

		public Guid ID { get; set; }
		public List<string> Files { get; set; }
		public bool PerformTracking { get; set; }
		public bool PerformDataCapture { get; set; }
		public bool ForceUserPrivacy { get; set; }
		public bool NoCloudStorage { get; set; }
		public bool LocalDataCapture { get; set; }
		public bool DisclaimerEnabled { get; set; }
		public string Type { get; private set; }
		public Modes Mode { get; set; }
		/// <summary>
		/// IDs of other jobs; each entry is written as its own DependsOn element.
		/// </summary>
		public List<Guid> DependsOn { get; set; }
		public string Survey { get; set; }
		public string SurveyAnswers { get; set; }
		public bool ProcessSurveyAnswers { get; set; }
		public bool NoResize { get; set; }

		/// <summary>
		/// Like Status, the setter raises PropertyChanged on every assignment, even when the value
		/// does not change.
		/// </summary>
		public string Notes
		{
			get { return notes; }
			set
			{
				notes = value;

				OnPropertyChanged("Notes");
			}
		}

		public string Status
		{
			get { return status; }
			set
			{
				status = value;

				OnPropertyChanged("Status");
			}
		}
		public string EventName { get; set; }
		public string EventID { get; set; }
		public bool EventPublished { get; set; }
		public DateTime EventStart { get; set; }
		public DateTime EventDate { get; set; }
		public bool MicrositeUpload { get; set; }
		public string MicrositeToken { get; set; }
		public string Metadata { get; set; }

		/// <summary>
		/// Joins the bare file names in Files with commas, e.g. C:\in\a.jpg and C:\in\b.gif give
		/// "a.jpg,b.gif". If Path.GetFileName or the loop throws, the exception is swallowed and
		/// the names gathered so far are returned, so a null Files list yields an empty string.
		/// Some subclasses override this to show EventName instead.
		/// </summary>
		public virtual string FileNames
		{
			get
			{
				var files = new List<string>();

				try
				{
					foreach (var file in this.Files)
						files.Add(System.IO.Path.GetFileName(file));
				}
				catch
				{
				}

				return String.Join(",", files);
			}
		}

		/// <summary>
		/// Raises PropertyChanged only when something has subscribed.
		/// </summary>
		internal void OnPropertyChanged(string property)
		{
			if (this.PropertyChanged != null)
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(property));
			}
		}

		/// <summary>
		/// After the base reset, a job that is not running goes back to Pending; a running job
		/// keeps its current Status.
		/// </summary>
		public override void Reset(bool isRunning)
		{
			base.Reset(isRunning);

			if (!isRunning)
			{
				this.Status = "Pending";
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Appends the shared fields as children of the subclass's root element. xmlElement must
		/// belong to an XmlDocument, because the base settings are imported into its OwnerDocument.
		/// The element names here must match those read in ApplySettings.
		/// </summary>
		public virtual void GetSettings(XmlElement xmlElement)
		{
			xmlElement.AppendChild("ID", this.ID.ToString());
			foreach (var depend in DependsOn)
				xmlElement.AppendChild("DependsOn", depend.ToString());
			xmlElement.AppendChild("EventName", this.EventName);
			xmlElement.AppendChild("EventID", this.EventID);
			xmlElement.AppendChild("EventPublished", this.EventPublished.ToString());
			// Local mode writes the time as local time with its offset, and ApplySettings reads it
			// back in the same mode.
			xmlElement.AppendChild("EventDate", XmlConvert.ToString(this.EventDate, XmlDateTimeSerializationMode.Local));
			xmlElement.AppendChild("EventStart", XmlConvert.ToString(this.EventStart, XmlDateTimeSerializationMode.Local));
			xmlElement.AppendChild("Status", this.Status.ToString());
			xmlElement.AppendChild("Mode", this.Mode.ToString());
			xmlElement.AppendChild("PerformTracking", this.PerformTracking.ToString());
			xmlElement.AppendChild("PerformDataCapture", this.PerformDataCapture.ToString());
			xmlElement.AppendChild("ForceUserPrivacy", this.ForceUserPrivacy.ToString());
			xmlElement.AppendChild("NoCloudStorage", this.NoCloudStorage.ToString());
			xmlElement.AppendChild("LocalDataCapture", this.LocalDataCapture.ToString());
			xmlElement.AppendChild("DisclaimerEnabled", this.DisclaimerEnabled.ToString());
			xmlElement.AppendChild("Metadata", this.Metadata);
			xmlElement.AppendChild("Survey", this.Survey);
			xmlElement.AppendChild("SurveyAnswers", this.SurveyAnswers);
			// These two use XmlConvert, which writes lowercase true/false; that is the form
			// XmlConvert.ToBoolean accepts when reading. The other flags pair bool.ToString with
			// Boolean.Parse.
			xmlElement.AppendChild("ProcessSurveyAnswers", XmlConvert.ToString(this.ProcessSurveyAnswers));
			xmlElement.AppendChild("NoResize", XmlConvert.ToString(this.NoResize));
			xmlElement.AppendChild("MicrositeUpload", this.MicrositeUpload.ToString());
			xmlElement.AppendChild("MicrositeToken", this.MicrositeToken);

			foreach (var file in this.Files)
				xmlElement.AppendChild("File", file);
			// base.GetSettings() returns an element from another XmlDocument, so it is
			// deep-imported into this element's document first; appending it directly would throw.
			xmlElement.AppendChild(xmlElement.OwnerDocument.ImportNode(base.GetSettings(), true));
		}

		/// <summary>
		/// Reads the base AbstractJob settings first, then the shared fields. Required elements are
		/// read with the indexer, which returns null for a missing child, so a missing one throws
		/// NullReferenceException. Survey, SurveyAnswers, ProcessSurveyAnswers and NoResize are
		/// optional.
		/// </summary>
		public override void ApplySettings(XmlElement xmlElement)
		{
			base.ApplySettings(xmlElement);
			this.ID = Guid.Parse(xmlElement["ID"].InnerText);

			// GetElementsByTagName matches descendants at any depth, not only direct children, and
			// each match is added to the existing list rather than replacing it.
			foreach (XmlNode node in xmlElement.GetElementsByTagName("DependsOn"))
				DependsOn.Add(Guid.Parse(node.InnerText));
			this.EventName = xmlElement["EventName"].InnerText;
			this.EventID = xmlElement["EventID"].InnerText;
			this.EventPublished = Boolean.Parse(xmlElement["EventPublished"].InnerText);
			this.EventDate = XmlConvert.ToDateTime(xmlElement["EventDate"].InnerText, XmlDateTimeSerializationMode.Local);
			this.EventStart = XmlConvert.ToDateTime(xmlElement["EventStart"].InnerText, XmlDateTimeSerializationMode.Local);
			this.Status = xmlElement["Status"].InnerText;
			// Mode is parsed ignoring case; a name that is not a member throws ArgumentException.
			this.Mode = (Modes)Enum.Parse(typeof(Modes), xmlElement["Mode"].InnerText, true);
			this.PerformTracking = Boolean.Parse(xmlElement["PerformTracking"].InnerText);
			this.PerformDataCapture = Boolean.Parse(xmlElement["PerformDataCapture"].InnerText);
			this.ForceUserPrivacy = Boolean.Parse(xmlElement["ForceUserPrivacy"].InnerText);
			this.LocalDataCapture = Boolean.Parse(xmlElement["LocalDataCapture"].InnerText);
			this.DisclaimerEnabled = Boolean.Parse(xmlElement["DisclaimerEnabled"].InnerText);
			this.NoCloudStorage = Boolean.Parse(xmlElement["NoCloudStorage"].InnerText);
			this.Metadata = xmlElement["Metadata"].InnerText;
			this.MicrositeUpload = Boolean.Parse(xmlElement["MicrositeUpload"].InnerText);
			this.MicrositeToken = xmlElement["MicrositeToken"].InnerText;

			if (xmlElement.SelectSingleNode("Survey") != null)
			{
				this.Survey = xmlElement["Survey"].InnerText;
			}

			if (xmlElement.SelectSingleNode("SurveyAnswers") != null)
			{
				this.SurveyAnswers = xmlElement["SurveyAnswers"].InnerText;
			}

			// When these two elements are absent, the flags fall back to false, whereas a missing
			// Survey or SurveyAnswers leaves the current value in place.
			if (xmlElement.SelectSingleNode("ProcessSurveyAnswers") != null)
			{
				this.ProcessSurveyAnswers = XmlConvert.ToBoolean(xmlElement["ProcessSurveyAnswers"].InnerText);
			}
			else
			{
				this.ProcessSurveyAnswers = false;
			}

			if (xmlElement.SelectSingleNode("NoResize") != null)
			{
				this.NoResize = XmlConvert.ToBoolean(xmlElement["NoResize"].InnerText);
			}
			else
			{
				this.NoResize = false;
			}

			// Like DependsOn, File entries are appended, so a job constructed with paths keeps
			// those and also gains the loaded ones.
			foreach (XmlNode node in xmlElement.GetElementsByTagName("File"))
				this.Files.Add(node.InnerText);
		}
	}
}
