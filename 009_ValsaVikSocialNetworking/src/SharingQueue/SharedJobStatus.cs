/*
 * Per-job retry record: the failure count, the failed flag and the time of the last processing
 * attempt, each raising PropertyChanged only on a real change. Every notification also raises
 * WorkStatusChanged with this instance, even when no PropertyChanged handler is attached, so one
 * listener can learn that some job's status has moved without subscribing to each property.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public partial class SharedJobStatus : INotifyPropertyChanged
    {
        #region Private methods

        /// <summary>
        /// Does nothing when no one has subscribed to WorkStatusChanged.
        /// </summary>
        void notifyWorkChanged()
        {
            if (WorkStatusChanged != null)
            {
                WorkStatusChanged(this);
            }
        }

        #endregion

        #region Public methods

        private int processingFailedCount;
        /// <summary>
        /// JobProcessingError compares this with RepeatFailedJobCount to decide when a failure is
        /// tracked, and ProcessJob shows it in Notes as "Retry n".
        /// </summary>
        public int ProcessingFailedCount
        {
            get
            {
                return this.processingFailedCount;
            }
            set
            {
                if (value != this.processingFailedCount)
                {
                    this.processingFailedCount = value;
                    this.OnPropertyChanged();
                }
            }
        }

        private bool processingFailed;
        /// <summary>
        /// When true, ProcessJob starts the next attempt by writing the retry note.
        /// </summary>
        public bool ProcessingFailed
        {
            get
            {
                return this.processingFailed;
            }
            set
            {
                if (value != this.processingFailed)
                {
                    this.processingFailed = value;
                    this.OnPropertyChanged();
                }
            }
        }        
        

        private DateTime lastProcessing;
        /// <summary>
        /// GetNextJob picks the pending job with the earliest value; an unset one is
        /// DateTime.MinValue and so comes before any job that has been processed.
        /// </summary>
        public DateTime LastProcessing
        {
            get
            {
                return this.lastProcessing;
            }
            set
            {
                if (value != this.lastProcessing)
                {
                    this.lastProcessing = value;
                    this.OnPropertyChanged();
                }
            }
        }
        #endregion

        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// WorkStatusChanged fires whether or not PropertyChanged has a handler.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

            // Notify the queue that there is at least one job that had been changed
            notifyWorkChanged();
        }

        #endregion
    }
}
