using System;
using System.IO;
using System.Linq;
using System.Threading;
using ValsaVik.Common.Logging;
using ValsaVik.SocialNetworking;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Follows the command file that another program appends lines to. Every new line naming a
    /// photo file hands that photo to ImageProcessor; CurrentLine
    /// counts the lines handled and is kept in the registry, so a restart goes on where it
    /// stopped.
    /// </summary>
    public class CommandFileWatcher
    {
        private const string CurrentLineKey = "CommandFileLine";

        private static CommandFileWatcher instance;
        private readonly object syncRoot = new object();
        private Timer timer;
        private int currentLine;
        private string file;

        private CommandFileWatcher()
        {
            currentLine = RegistryHelper.GetFromRegistryInt(CurrentLineKey, 0);
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static CommandFileWatcher Instance
        {
            get
            {
                if (instance == null)
                    instance = new CommandFileWatcher();

                return instance;
            }
        }

        public event EventHandler<int> CurrentLineChanged;

        public int CurrentLine
        {
            get { return currentLine; }
            set
            {
                currentLine = value;
                RegistryHelper.SaveToRegistry(CurrentLineKey, value);
                CurrentLineChanged?.Invoke(this, value);
            }
        }

        /// <summary>
        /// Checks commandFile for new lines every second. Another file than before is read from
        /// its first line.
        /// </summary>
        public void Start(string commandFile)
        {
            lock (syncRoot)
            {
                if (file != null && !string.Equals(file, commandFile, StringComparison.OrdinalIgnoreCase))
                    CurrentLine = 0;
                file = commandFile;
                if (timer == null)
                    timer = new Timer(p => CheckFile(), null, 0, 1000);
            }
        }

        public void Stop()
        {
            lock (syncRoot)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
            }
        }

        private void CheckFile()
        {
            // A check still running makes the next tick return at once.
            if (!Monitor.TryEnter(syncRoot)) return;
            try
            {
                if (string.IsNullOrEmpty(file) || !File.Exists(file)) return;

                string[] lines;
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                using (var reader = new StreamReader(stream))
                    lines = reader.ReadToEnd().Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);

                // The last entry is an unfinished line (or empty after the final newline).
                int complete = lines.Length - 1;
                for (int i = currentLine; i < complete; i++)
                {
                    RunCommand(lines[i].Trim());
                    CurrentLine = i + 1;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "CommandFileWatcher: Reading the command file has failed");
            }
            finally
            {
                Monitor.Exit(syncRoot);
            }
        }

        private static void RunCommand(string line)
        {
            if (line.Length == 0) return;

            if (File.Exists(line) && (ImageHelper.IsImage(line) || ImageHelper.CanConvert(line) || ImageHelper.IsGif(line)))
                ImageProcessor.Instance.AddFile(FileSource.Standard, line);
            else
                Logger.Info("CommandFileWatcher: Unknown command '{0}'", line);
        }
    }
}
