/*
 * Keeps the file list of one event behind a single lock. AddFile builds an entry from a path and
 * reads its size and time from the cache or event folder. It then appends the entry, or places a
 * file with linked files just after them once all of them are listed; until then it waits in a
 * pending list. MicrositeBaseUrl fills missing gallery URLs, and GetFiles returns a new list from
 * a given ID onward, showing a GIF in place of its paired file when asked.
 */
using ValsaVik.Common.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ValsaVik.Classes
{
    public class EventStatus
    {
        /// <summary>
        /// The one lock guards both lists and the URL updates on their entries; every member that
        /// reads or changes the lists takes it.
        /// </summary>
        private object _syncRoot = new object();
        private bool _isStarted = false;
        private List<EventFileInfo> _files = new List<EventFileInfo>();
        /// <summary>
        /// Holds files whose linked names are not all in _files yet; these are not counted, found
        /// or returned.
        /// </summary>
        private List<EventFileInfo> _pendingFiles = new List<EventFileInfo>();

        private string _micrositeBaseUrl = string.Empty;

        public EventStatus()
        {
            ID = Guid.Empty;
            // _isStarted already starts false, so this leaves LastStatusChange at MinValue.
            IsStarted = false;
            LastStatusChange = DateTime.MinValue;
            StartTime = DateTime.MinValue;
            LastStatusChange = DateTime.MinValue;
            LastSettingsChange = DateTime.MinValue;
        }

        public Guid ID { get; set; }

        public DateTime StartTime { get; set; }

        public bool IsStarted
        {
            get { return _isStarted; }
            set
            {
                // Only a real change moves the time stamp; setting the same value again keeps the
                // old one.
                if (value != _isStarted)
                    LastStatusChange = DateTime.UtcNow;

                _isStarted = value;
            }
        }

        public DateTime LastStatusChange { get; private set; }

        public DateTime LastSettingsChange { get; set; }

        public string MicrositeBaseUrl
        {
            get { return _micrositeBaseUrl; }
            set
            {
                _micrositeBaseUrl = value;

                // A null or empty value is stored, but no URLs are filled from it.
                if (!string.IsNullOrEmpty(_micrositeBaseUrl))
                {
                    if (_micrositeBaseUrl.StartsWith("http://events.valsavik.example"))
                        _micrositeBaseUrl = _micrositeBaseUrl.Replace("http:", "https:");

                    lock (_syncRoot)
                    {
                        // Only listed gallery files without a URL get one, so URLs set before
                        // stay. Example: base B and file clip.mp4 give B + "/clip_thumb.jpg".
                        foreach (var file in this._files)
                        {
                            if (file.UploadedToGallery && string.IsNullOrEmpty(file.MicrositeUrl))
                            {
                                file.MicrositeUrl = _micrositeBaseUrl + "/" + file.MicrositeName;
                            }
                        }
                    }
                }
            }
        }

        public int FileCount
        {
            get
            {
                int count = 0;
                lock (_syncRoot)
                {
                    // Counts listed files only; pending files are left out.
                    count = _files.Count;
                }
                return count;
            }
        }

        public EventFileInfo GetFile(string id)
        {
            EventFileInfo file = null;
            lock (_syncRoot)
            {
                // Returns the first listed file whose ID matches ignoring case, or null; pending
                // files are never found.
                file = _files.FirstOrDefault(f => string.Equals(f.ID, id, StringComparison.OrdinalIgnoreCase));
            }
            return file;
        }

        public EventFileInfo GetFileByName(string name)
        {
            EventFileInfo file = null;
            lock (_syncRoot)
            {
                file = _files.FirstOrDefault(f => string.Equals(f.Name, name, StringComparison.OrdinalIgnoreCase));
            }
            return file;
        }

        /// <summary>
        /// With an empty fromFile every listed file is taken. Otherwise files are taken only after
        /// the entry whose shown ID equals fromFile, that entry itself excluded; if none matches,
        /// the list is empty.
        /// </summary>
        public IEnumerable<EventFileInfo> GetFiles(string fromFile = "", bool prefferGif = true)
        {
            lock (_syncRoot)
            {
                var files = new List<EventFileInfo>();
                bool addFiles = false;
                if (string.IsNullOrEmpty(fromFile))
                    addFiles = true;

                foreach (var file in _files)
                {
                    if (addFiles)
                    {
                        // A file paired with a GIF is shown as that GIF, and a paired GIF is
                        // skipped, so each pair appears once. Example: video v paired with GIF g
                        // gives g once.
                        if (prefferGif)
                        {
                            if (file.AlternativeFile?.Type == EventFileType.Gif)
                                files.Add(file.AlternativeFile);
                            else if (file.Type != EventFileType.Gif || file.AlternativeFile == null)
                                files.Add(file);
                        }
                        else
                        {
                            // Without the GIF preference every GIF is dropped and all other files
                            // kept.
                            if (file.Type != EventFileType.Gif)
                                files.Add(file);
                        }
                    }
                    else
                    {
                        if (prefferGif)
                        {
                            // The match uses the ID that would be shown, so for a pair fromFile
                            // must be the GIF's ID here.
                            if (file.AlternativeFile?.Type == EventFileType.Gif)
                                addFiles = string.Equals(file.AlternativeFile.ID, fromFile, StringComparison.OrdinalIgnoreCase);
                            else if (file.Type != EventFileType.Gif || file.AlternativeFile == null)
                                addFiles = string.Equals(file.ID, fromFile, StringComparison.OrdinalIgnoreCase);
                        }
                        else
                        {
                            if (file.Type != EventFileType.Gif)
                                addFiles = string.Equals(file.ID, fromFile, StringComparison.OrdinalIgnoreCase);
                        }
                    }

                }
                // The list is built new under the lock, but it holds the same entry objects as
                // _files.
                return files;
            }
        }

        public EventFileInfo AddFile(string path, bool uploadedToGallery, bool is360 = false, string micrositeUrl = null, string[] linkedFiles = null, EventFileInfo alternativeFile = null)
        {
            // The ID is the name run through FixFilename, and a given alternativeFile is linked
            // back to this entry both ways.
            EventFileInfo file = new EventFileInfo();
            lock (_syncRoot)
            {
                file.ID = FileHelper.FixFilename(Path.GetFileName(path));
                file.Is360 = is360;
                file.Name = Path.GetFileName(path);
                file.UploadedToGallery = uploadedToGallery;
                file.LinkedFiles = linkedFiles;
                file.AlternativeFile = alternativeFile;
                if (alternativeFile != null)
                    alternativeFile.AlternativeFile = file;

                // The base URL gives a default microsite URL; a micrositeUrl argument then
                // overrides it.
                if (uploadedToGallery && !string.IsNullOrEmpty(MicrositeBaseUrl))
                    file.MicrositeUrl = MicrositeBaseUrl + "/" + file.MicrositeName;

                if (!string.IsNullOrEmpty(micrositeUrl))
                    file.MicrositeUrl = micrositeUrl;

                // Size and time come from the IPadCache copy if present, else from EventPath; the
                // file must exist there, as FileInfo.Length throws FileNotFoundException for a
                // missing file.
                FileInfo fileInfo = new FileInfo(Path.Combine(ImageHelper.IPadCache, file.Name));

                if (fileInfo.Exists)
                {
                    file.Length = fileInfo.Length;
                    file.LastWriteTime = fileInfo.LastWriteTime;
                }
                else
                {
                    fileInfo = new FileInfo(Path.Combine(ImageHelper.EventPath, file.Name));
                    file.Length = fileInfo.Length;
                    file.LastWriteTime = fileInfo.LastWriteTime;
                }

                // Names that IsImage rejects never count as available without overlay.
                if (ImageHelper.IsImage(file.Name))
                    file.AvailableWithoutOverlay = File.Exists(Path.Combine(ImageHelper.NoOverlayPath, file.Name));
                else
                    file.AvailableWithoutOverlay = false;

                // GIF is tested before video, so a name that passes both becomes Gif.
                if (ImageHelper.IsGif(path))
                    file.Type = EventFileType.Gif;
                else if (ImageHelper.IsVideo(path))
                    file.Type = EventFileType.Video;
                else
                    file.Type = EventFileType.Image;

                if (linkedFiles != null && linkedFiles.Any())
                {
                    // When every linked name is listed, the file goes right after the last listed
                    // file that names one of them. Example: [a, b, c] with links {a, b} scans c,
                    // then b at 1, inserts at 2 giving [a, b, file, c], time b plus 100 ms.
                    if (linkedFiles.All(f => _files.Any(x => string.Equals(x.Name, f, StringComparison.OrdinalIgnoreCase))))
                    {
                        for (int i = _files.Count - 1; i >= 0; i--)
                        {
                            if (linkedFiles.Any(l => string.Equals(l, _files[i].Name, StringComparison.CurrentCultureIgnoreCase)))
                            {
                                file.LastWriteTime = _files[i].LastWriteTime.AddMilliseconds(100);
                                _files.Insert(i + 1, file);
                                break;
                            }
                        }
                    }
                    else
                    {
                        // It waits here until a later AddFile of a file without links lists its
                        // last missing name.
                        _pendingFiles.Add(file);
                    }
                }
                else
                {
                    // Only this branch, for a file with no linked files, looks at _pendingFiles.
                    _files.Add(file);

                    if (_pendingFiles.Any())
                    {
                        // Only pending files that name the new file are checked; every one whose
                        // linked files are now all listed is placed. The query is copied with
                        // ToList, because placing a file removes it from _pendingFiles.
                        foreach (var p in _pendingFiles.Where(f => f.LinkedFiles.Any(x => string.Equals(x, file.Name, StringComparison.OrdinalIgnoreCase))).ToList())
                        {
                            // A pending file that still misses another linked name stays pending.
                            if (p.LinkedFiles.All(f => _files.Any(x => string.Equals(x.Name, f, StringComparison.OrdinalIgnoreCase))))
                            {
                                for (int i = _files.Count - 1; i >= 0; i--)
                                {
                                    if (p.LinkedFiles.Any(l => string.Equals(l, _files[i].Name, StringComparison.CurrentCultureIgnoreCase)))
                                    {
                                        // Same placement as for a new file: right after the last
                                        // listed linked file, 100 ms later.
                                        p.LastWriteTime = _files[i].LastWriteTime.AddMilliseconds(100);
                                        _files.Insert(i + 1, p);
                                        _pendingFiles.Remove(p);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // In EventCloudServer mode a file meant for the gallery goes to the upload queue of the
            // selected event.
            if (uploadedToGallery && ConfigManager.AppMode == AppModes.EventCloudServer)
                EventCloudUploadHelper.Instance.AddJob(new EventCloudFileUploadJob { Path = path, EventID = ConfigManager.SelectedEvent, EventDate = ConfigManager.EventDate, EventStart = ConfigManager.EventStart });

            // Returned whether listed or pending; a pending entry gets no URL from a later
            // MicrositeBaseUrl change.
            return file;
        }

        public void ClearFiles()
        {
            lock (_syncRoot)
            {
                // Both lists are emptied together; ID, times and the base URL are kept.
                _files.Clear();
                _pendingFiles.Clear();
            }
        }

    }
}
