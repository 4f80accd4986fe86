/*
 * Asks the queue to rework media files before another job sends them: either resize a GIF or turn
 * it into an MP4. GetSettings writes the common attributes plus the command name and the cached
 * file list to a "Convert" element. ApplySettings reads the same attributes back, appends the File
 * entries and then lets the base class restore PerformTracking. The email and MMS jobs that need
 * the converted file list this job's ID in DependsOn, so they wait until it has left the queue.
 */
using System;
using System.Linq;
using System.Xml;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    public class ConvertSharingQueueJob : AbstractSharingQueueJob
    {
        /// <summary>
        /// In Preprocessing, ResizeGif shrinks each GIF in place and ConvertGifToMp4 writes an MP4
        /// beside each GIF; None matches neither branch, so the job runs without touching its
        /// files.
        /// </summary>
        public enum Commands
        {
            None,
            ResizeGif,
            ConvertGifToMp4
        }

        /// <summary>
        /// Plain fields, not notifying properties. CommandParam holds the loop count as text, for
        /// example "3". GetSettings does not write it, so a reloaded job has it null and
        /// Preprocessing then uses 5 loops.
        /// </summary>
        public Commands Command;
        public string CommandParam;
        public ConvertSharingQueueJob()
        {
            Type = "Convert";
        }

        /// <summary>
        /// The returned element belongs to a fresh XmlDocument, so code that gathers several jobs
        /// into one document has to import it.
        /// </summary>
        public override XmlElement GetSettings()
        {
            XmlDocument doc = new XmlDocument();
            XmlElement node = doc.CreateElement("Convert");

            node.Attributes.Append(doc.CreateAttribute("id")).Value = ID.ToString();
            node.Attributes.Append(doc.CreateAttribute("mode")).Value = Mode.ToString();
            node.Attributes.Append(doc.CreateAttribute("prepared")).Value = Prepared.ToString();
            node.Attributes.Append(doc.CreateAttribute("status")).Value = Status;
            node.Attributes.Append(doc.CreateAttribute("disclaimer")).Value = DisclaimerEnabled.ToString();
            node.Attributes.Append(doc.CreateAttribute("microsite")).Value = MicrositeUpload.ToString();
            node.Attributes.Append(doc.CreateAttribute("micrositeToken")).Value = MicrositeToken;
            node.Attributes.Append(doc.CreateAttribute("wifi")).Value = LocalDataCapture.ToString();

            node.Attributes.Append(doc.CreateAttribute("event")).Value = EventName;
            // Dates are written in the current culture's short date format and read back with
            // DateTime.Parse, so saving and loading must run under the same culture.
            node.Attributes.Append(doc.CreateAttribute("start")).Value = EventStart.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("date")).Value = EventDate.ToShortDateString();
            node.Attributes.Append(doc.CreateAttribute("eventid")).Value = EventID;
            node.Attributes.Append(doc.CreateAttribute("published")).Value = EventPublished.ToString();

            // Written as the enum name, such as "ConvertGifToMp4", which ApplySettings parses back
            // with Enum.Parse.
            node.Attributes.Append(doc.CreateAttribute("command")).Value = Command.ToString();

            if (Files != null)
            {
                // The test is a plain Contains("SharingQueue") on the whole path: a file cached
                // under ...\SharingQueue\<event folder>\b.gif is kept, while one under
                // ...\Pictures\b.gif is left out of the saved job.
                foreach (string item in Files)
                {
                    // Only cached files are going to be saved
                    if (item.Contains("SharingQueue"))
                    {
                        node.AppendChild(GetFileNodeFromFile(doc, item));
                    }
                }
            }

            return node;
        }

        /// <summary>
        /// Every attribute read here is required. A missing one gives a null node and a
        /// NullReferenceException, and an unparsable GUID, boolean, date or enum name throws. Files
        /// are appended to the list that already exists, so this expects a newly constructed job,
        /// which is what ResolveJob passes.
        /// </summary>
        public override void ApplySettings(XmlElement element)
        {
            XmlNode ndId = element.SelectSingleNode("@id");
            XmlNode ndMode = element.SelectSingleNode("@mode");
            XmlNode ndPrepared = element.SelectSingleNode("@prepared");
            XmlNode ndStatus = element.SelectSingleNode("@status");
            XmlNode ndDisclaimer = element.SelectSingleNode("@disclaimer");
            XmlNode ndMicrosite = element.SelectSingleNode("@microsite");
            XmlNode ndMicrositeToken = element.SelectSingleNode("@micrositeToken");
            XmlNode ndLocalCapture = element.SelectSingleNode("@wifi");
            XmlNode ndEvent = element.SelectSingleNode("@event");
            XmlNode ndStart = element.SelectSingleNode("@start");
            XmlNode ndDate = element.SelectSingleNode("@date");
            XmlNode ndEventID = element.SelectSingleNode("@eventid");
            XmlNode ndPublished = element.SelectSingleNode("@published");
            XmlNode ndCommand = element.SelectSingleNode("@command");

            ID = Guid.Parse(ndId.InnerText);
            Mode = (Modes)Enum.Parse(typeof(Modes), ndMode.InnerText);
            Prepared = bool.Parse(ndPrepared.InnerText);
            // Don't load a new status if the value is an empty string
            if (!string.IsNullOrEmpty(ndStatus.InnerText))
            {
                Status = ndStatus.InnerText;
            }
            DisclaimerEnabled = bool.Parse(ndDisclaimer.InnerText);
            MicrositeUpload = bool.Parse(ndMicrosite.InnerText);
            MicrositeToken = ndMicrositeToken.InnerText;
            LocalDataCapture = bool.Parse(ndLocalCapture.InnerText);
            EventName = ndEvent.InnerText;
            EventStart = DateTime.Parse(ndStart.InnerText);
            EventDate = DateTime.Parse(ndDate.InnerText);
            EventID = ndEventID.InnerText;
            EventPublished = bool.Parse(ndPublished.InnerText);
            // Enum.Parse with no ignore-case flag is case-sensitive: "ResizeGif" loads, while
            // "resizegif" throws ArgumentException.
            Command = (Commands)Enum.Parse(typeof(Commands), ndCommand.InnerText);
            foreach (XmlElement fileNode in element.SelectNodes("File"))
            {
                Files.Add(GetFileFromFileNode(fileNode));
            }
            // Called last, after Files is filled, so the base only layers PerformTracking on top
            // of a job that is already loaded.
            base.ApplySettings(element);
        }

    }
}
