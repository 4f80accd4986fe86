/*
 * Gives each job a JobStatus, created in the constructor, and forwards XML settings read and write
 * to it. Subclasses can extend these virtual methods, and Reset does nothing unless overridden.
 */
using System.Xml;

namespace ValsaVik.Common.Helpers
{
    public abstract class AbstractJob : IJob
    {
        #region Constructor

        public AbstractJob()
        {
            JobStatus = new JobStatus();
        }

        #endregion Constructor

        public virtual XmlElement GetSettings()
        {
            return JobStatus.GetSettings();
        }

        public virtual void ApplySettings(XmlElement xmlElement)
        {
            JobStatus.ApplySettings(xmlElement);
        }

        public virtual void Reset(bool isRunning)
        {
            
        }

        public JobStatus JobStatus { get; internal set; }
    }
}
