/*
 * A job that saves and applies its settings as XML, reports its status and can be reset.
 */
using System.Xml;
using System.Windows;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace ValsaVik.Common.Helpers
{
    public interface IJob
    {
        XmlElement GetSettings();
        void ApplySettings(XmlElement xmlElement);
        JobStatus JobStatus { get; }
        void Reset(bool isRunning);
    }
}
