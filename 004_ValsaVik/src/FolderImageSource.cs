namespace ValsaVik
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using ValsaVik.Classes;
    using ValsaVik.Common.Logging;
    using ValsaVik.SocialNetworking;

    /// <summary>
    /// Watches a folder (and, when set, its subfolders) and hands every new photo or video that
    /// matches the filter to its processor, after the processing delay lets the camera finish
    /// writing it.
    /// </summary>
    public class FolderImageSource : IImageSource
    {
        private readonly FolderImageSourceSettings settings;
        private readonly ImagePostProcessingHandler postProcessing;
        private readonly object syncRoot = new object();
        private readonly HashSet<string> seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private FileSystemWatcher watcher;

        public event EventHandler Stopped;

        /// <param name="postProcessing">called with each processed photo's path; may be null</param>
        public FolderImageSource(FolderImageSourceSettings settings, ImagePostProcessingHandler postProcessing = null)
        {
            this.settings = settings;
            this.postProcessing = postProcessing;
            IsStopped = true;
        }

        public string Name
        {
            get { return "Folder Image Source"; }
        }

        public bool IsEnabled
        {
            get { return settings.Enabled; }
        }

        public bool IsStopped { get; private set; }

        /// <summary>
        /// The folder must exist.
        /// </summary>
        public bool ValidateConfig()
        {
            if (string.IsNullOrEmpty(settings.Path) || !Directory.Exists(settings.Path))
            {
                Logger.Error(string.Format("FolderImageSource: Folder '{0}' does not exist", settings.Path));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Photos already in the folder are uploaded as initial images only when UploadInitImages
        /// is set; otherwise only photos that arrive from now on are taken.
        /// </summary>
        public void Start()
        {
            Stop();

            lock (syncRoot)
            {
                seen.Clear();
                var existing = Filters().SelectMany(f => Directory.GetFiles(settings.Path, f, SearchOption)).ToList();
                foreach (var file in existing)
                    seen.Add(file);

                watcher = new FileSystemWatcher(settings.Path);
                watcher.IncludeSubdirectories = settings.WatchSubfolders;
                watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.LastWrite | NotifyFilters.Size;
                watcher.Created += (s, e) => OnFile(e.FullPath);
                watcher.Renamed += (s, e) => OnFile(e.FullPath);
                watcher.Error += (s, e) =>
                {
                    Logger.Error(e.GetException(), "FolderImageSource: Watching '{0}' has failed", settings.Path);
                    Stop();
                };
                watcher.EnableRaisingEvents = true;
                IsStopped = false;

                if (settings.UploadInitImages)
                {
                    foreach (var file in existing)
                        Add(file, true);
                }
            }
        }

        public void Stop()
        {
            bool wasRunning;
            lock (syncRoot)
            {
                wasRunning = !IsStopped;
                if (watcher != null)
                {
                    watcher.EnableRaisingEvents = false;
                    watcher.Dispose();
                    watcher = null;
                }
                IsStopped = true;
            }

            if (wasRunning && Stopped != null)
                Stopped(this, EventArgs.Empty);
        }

        private SearchOption SearchOption
        {
            get { return settings.WatchSubfolders ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly; }
        }

        /// <summary>
        /// The filter may list several patterns separated by ';', ',' or '|'; empty means all
        /// files (the processors then take only pictures and videos).
        /// </summary>
        private IEnumerable<string> Filters()
        {
            var filters = (settings.Filter ?? string.Empty).Split(new[] { ';', ',', '|' }, StringSplitOptions.RemoveEmptyEntries).Select(f => f.Trim()).Where(f => f.Length > 0).ToList();
            return filters.Count == 0 ? new List<string> { "*.*" } : filters;
        }

        private bool Matches(string path)
        {
            string name = Path.GetFileName(path);
            return Filters().Any(f => System.Text.RegularExpressions.Regex.IsMatch(name, "^" + System.Text.RegularExpressions.Regex.Escape(f).Replace(@"\*", ".*").Replace(@"\?", ".") + "$", System.Text.RegularExpressions.RegexOptions.IgnoreCase));
        }

        private void OnFile(string path)
        {
            if (!Matches(path))
                return;

            lock (syncRoot)
            {
                if (IsStopped || !seen.Add(path))
                    return;
            }

            ThreadPool.QueueUserWorkItem(p =>
            {
                if (settings.ProcessingDelay > 0)
                    Thread.Sleep(TimeSpan.FromSeconds(settings.ProcessingDelay));
                if (!IsStopped)
                    Add(path, false);
            });
        }

        /// <summary>
        /// Videos go to VideoProcessor, everything else to ImageProcessor.
        /// </summary>
        private void Add(string path, bool isInitImage)
        {
            if (ImageHelper.IsVideo(path) || ImageHelper.CanConvertVideo(path))
                VideoProcessor.Instance.AddFile(path, isInitImage);
            else
                ImageProcessor.Instance.AddFile(FileSource.Folder, path, isInitImage, settings.ApplyOverlay, true, false, postProcessing, settings.ImageRotation, settings.Create2x6);
        }
    }
}
