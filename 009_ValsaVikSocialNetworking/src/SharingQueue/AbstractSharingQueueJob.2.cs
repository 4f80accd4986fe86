/*
 * Holds the state that every sharing-queue job has in common: identity, event details, flags
 * copied from the queue settings, the list of media files, and change notifications for a bound
 * grid. Each subclass writes itself to an XML element in GetSettings and reads it back in
 * ApplySettings. It calls this base ApplySettings last, so PerformTracking is restored only while
 * a load is running. The File helpers give every subclass the same <File name="..."/> shape, and
 * JobStatus carries the per-job retry state that the queue reads when it chooses and retries work.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Timers;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public abstract partial class AbstractSharingQueueJob : INotifyPropertyChanged
    {
        #region Instance fields

        private bool performTracking;

        #endregion

        #region Private methods

        #region Xml Helpers
        
        /// <summary>
        /// The new File element is owned by doc, so the caller must append it to an element of that
        /// same XmlDocument; nodes cannot move between documents without an import.
        /// </summary>
        protected XmlElement GetFileNodeFromFile(XmlDocument doc, string filePath)
        {
            var node = doc.CreateElement("File");
            node.Attributes.Append(doc.CreateAttribute("name")).Value = filePath;

            return node;
        }

        /// <summary>
        /// Reads back the path that GetFileNodeFromFile wrote; a File element without a name
        /// attribute yields an empty string.
        /// </summary>
        protected string GetFileFromFileNode(XmlElement node)
        {
            return node.GetAttribute("name");
        }

        #endregion

        #endregion

        #region Internal methods

        public abstract XmlElement GetSettings();
        public virtual void ApplySettings(XmlElement element)
        {
            // Currently this is only used to load settings, therefore don't change performTracking if xmlLoading == false. 
            // If required in the future, consider defining explicit properties for tracking status loading where required
            if (xmlLoading)
            {
                // The child is optional, and when it is absent PerformTracking keeps its current
                // value. bool.Parse accepts "True" or "false" in any letter case and throws
                // FormatException on other text, which aborts the load of this job.
                XmlNode trackingNode = element.SelectSingleNode("PerformTracking");
                if (trackingNode != null)
                {
                    PerformTracking = bool.Parse(trackingNode.InnerText);
                }
            }
        }

        #endregion

        #region Instance properties
        
        /// <summary>
        /// Starts as a new Guid in the constructor and is replaced by the saved value on load.
        /// Other jobs point to this job through their DependsOn lists, so it must stay the same for
        /// the life of the job.
        /// </summary>
        public Guid ID { get; set; }
        public string Type { get; set; }

        /// <summary>
        /// The queue clears this after it tracks a success or a final failure, so a job is reported
        /// at most once; setting the same value again raises no event.
        /// </summary>
        public bool PerformTracking
        {
            get
            {
                return performTracking;
            }
            set
            {
                if (performTracking != value)
                {
                    performTracking = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// volatile, so any thread reading the field sees the latest write without taking a lock;
        /// the property raises PropertyChanged only when the value really changes.
        /// </summary>
        public volatile Modes mode;
        public Modes Mode
        {
            get
            {
                return mode;
            }
            set
            {
                if (mode != value)
                {
                    mode = value;
                    OnPropertyChanged();
                }
            }
        }

        public bool Prepared { get; set; }
        [Obsolete]
        public bool PerformDataCapture { get; set; }
        public bool ForceUserPrivacy { get; set; }
        public bool NoCloudStorage { get; set; }
        public bool LocalDataCapture { get; set; }
        public string MicrositeToken { get; set; }
        [Obsolete]
        public string Survey { get; set; }
        [Obsolete]
        public string SurveyAnswers { get; set; }
        [Obsolete]
        public bool ProcessSurveyAnswers { get; set; }
        public bool DisclaimerEnabled { get; set; }
        /// <summary>
        /// IDs of jobs that must leave the queue before this one may run; CanProcessJob checks
        /// them. No job type shown writes DependsOn to its XML, so a reloaded job starts with an
        /// empty list.
        /// </summary>
        public List<Guid> DependsOn { get; set; }

        private string status = string.Empty;
        /// <summary>
        /// Compared by string value, so assigning equal text raises nothing; a saved job gets its
        /// stored Status back only when that text is non-empty.
        /// </summary>
        public virtual string Status
        {
            get
            {
                return this.status;
            }
            set
            {
                if (value != this.status)
                {
                    this.status = value;
                    OnPropertyChanged();
                }
            }
        }
        
        private string notes = string.Empty;
        public virtual string Notes
        {
            get
            {
                return this.notes;
            }
            set
            {
                if (value != this.notes)
                {
                    this.notes = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Joins Notes and Exception with a newline: Notes "Retry 2" and an empty Exception give
        /// "Retry 2\n". It raises no change event of its own.
        /// </summary>
        public virtual string NotesTrace
        {
            get
            {
                return Notes + "\n" + Exception;
            }
        }
        private string exception = string.Empty;
        public virtual string Exception
        {
            get
            {
                return exception;
            }
            set
            {
                if (value != exception)
                {
                    exception = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// One path per line; string.Join throws when Files is null. Processors raise "FileNames"
        /// by hand after removing a file, because changing the list's contents never calls the
        /// Files setter.
        /// </summary>
        public virtual string FileNames
        {
            get
            {
                return string.Join("\n", Files);
            }
        }

        public string SavePath { get; set; }
        public string EventID { get; set; }

        public string EventName { get; set; }

        public DateTime EventStart { get; set; }

        public DateTime EventDate { get; set; }

        public bool EventPublished { get; set; }

        private List<string> files;
        /// <summary>
        /// The setter compares references: assigning a different list notifies, while Add or Remove
        /// on the current list does not.
        /// </summary>
        public List<string> Files
        {
            get
            {
                return this.files;
            }
            set
            {
                if (value != this.files)
                {
                    this.files = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Cleared by ProcessJob at the start of each attempt, filled by the service managers it is
        /// passed to, then handed to tracking.
        /// </summary>
        public Dictionary<string, object> AditionalTrackedData { get; set; }

        /// <summary>
        /// Retry bookkeeping read by GetNextJob, ProcessJob and JobProcessingError. It is not part
        /// of any job's XML, so a reloaded job starts with a fresh status.
        /// </summary>
        public SharedJobStatus JobStatus { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Creates non-null collections, so a subclass's ApplySettings can append to Files straight
        /// away and the queue can add to DependsOn; ApplySettings later overwrites ID with the
        /// saved one.
        /// </summary>
        public AbstractSharingQueueJob()
        {
            ID = Guid.NewGuid();
            DependsOn = new List<Guid>();
            JobStatus = new SharedJobStatus();
            Files = new List<string>();
            AditionalTrackedData = new Dictionary<string, object>();
        }

        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
            
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so setters call this with no
        /// argument; other code passes a name such as "FileNames" explicitly.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName="")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
