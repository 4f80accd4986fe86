using System;
using System.IO;

namespace ValsaVik.Common.Logging
{
    /// <summary>
    /// Appends every entry of the <see cref="Logger"/> to a file a day (yyyy-MM-dd.log) in the given folder.
    /// </summary>
    public class FileLog : IDisposable
    {
        private readonly object sync = new object();

        public FileLog(string folder)
        {
            Folder = folder;
            Directory.CreateDirectory(folder);
            Logger.LogEntryAdded += Write;
        }

        public string Folder { get; private set; }

        private void Write(LogEntry logEntry)
        {
            var path = Path.Combine(Folder, logEntry.Time.ToString("yyyy-MM-dd") + ".log");
            lock (sync)
            {
                try
                {
                    File.AppendAllText(path, logEntry + Environment.NewLine);
                }
                catch (IOException)
                {
                    // The log must never take the program down; the entry still went to the trace listeners.
                }
            }
        }

        public void Dispose()
        {
            Logger.LogEntryAdded -= Write;
        }
    }
}
