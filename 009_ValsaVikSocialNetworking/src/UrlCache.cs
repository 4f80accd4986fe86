/*
 * Stores the URL each uploaded file received, keyed by event ID, lower-cased file name, MD5
 * content hash and storage target. A later lookup with the same file content and name returns that
 * URL. One shared instance holds the nested dictionaries. Every change rewrites an AES-encrypted
 * XML file in WorkingFolder, and LoadSettings rebuilds the dictionaries from that file. The lock
 * syncRoot guards both the dictionaries and the shared MD5 object. Monitor locks are re-entrant,
 * so the nested calls from LoadSettings into Add, and from Add into SaveSettings, do not block.
 */
using ValsaVik.Common.Helpers;
using ValsaVik.Common.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;

namespace ValsaVik.SocialNetworking
{
    public class UrlCache
    {
        private static UrlCache instance;
        private static readonly Object instanceLock = new Object();
        /// <summary>
        /// The levels are event ID, then normalized file name, then content hash, then storage,
        /// ending in the URL.
        /// </summary>
        private Dictionary<String, Dictionary<String, Dictionary<String, Dictionary<FileStorage, String>>>> cache = null;
        /// <summary>
        /// A HashAlgorithm instance is not safe for concurrent use, so every ComputeHash call on it
        /// is made under syncRoot.
        /// </summary>
        private MD5 md5 = null;

        private Object syncRoot = new Object();

        /// <summary>
        /// Must be set before the first save or load. A missing folder is created on save. If it is
        /// null, save and load throw inside their try blocks, and only a log entry results.
        /// </summary>
        public String WorkingFolder { get; set; }

        private UrlCache()
        {
            cache = new Dictionary<String, Dictionary<String, Dictionary<String, Dictionary<FileStorage, String>>>>();
            md5 = MD5.Create();
        }

        public static UrlCache Instance
        {
            get
            {
                // The null check runs under instanceLock, so callers that arrive at the same time
                // all receive the same object.
                lock (instanceLock)
                {
                    if (instance == null)
                        instance = new UrlCache();
                    return instance;
                }
            }
        }

        /// <summary>
        /// The key is the file's name plus a hash of its bytes. A renamed file or a file with
        /// changed content misses the earlier entry.
        /// </summary>
        public void Add(String eventId, DateTime eventStart, String filePath, FileStorage storage, String url)
        {
            using (var stream = File.OpenRead(filePath))
            {
                Add(eventId, eventStart, stream, Path.GetFileName(filePath), storage, url);
            }
        }

        public void Add(String eventId, DateTime eventStart, Stream stream, String fileName, FileStorage storage, String url)
        {
            Add(eventId, eventStart, GetHash(stream), fileName, storage, url);
        }

        public void Add(String eventId, DateTime eventStart, String hash, String fileName, FileStorage storage, String url)
        {
            lock (syncRoot)
            {
                Guid proposedGuid = Guid.Empty;
                // Event IDs that parse as a GUID are skipped without any error. Nothing is stored
                // or saved for them, so Get always returns empty for such IDs.
                if (!Guid.TryParse(eventId, out proposedGuid))
                {
                    fileName = FileHelper.FixFilename(fileName).ToLower();

                    if (!cache.ContainsKey(eventId))
                        cache.Add(eventId, new Dictionary<string, Dictionary<string, Dictionary<FileStorage, String>>>());

                    if (!cache[eventId].ContainsKey(fileName))
                        cache[eventId].Add(fileName, new Dictionary<string, Dictionary<FileStorage, String>>());

                    if (!cache[eventId][fileName].ContainsKey(hash))
                        cache[eventId][fileName].Add(hash, new Dictionary<FileStorage, String>());

                    // Adding the same key again replaces the stored URL, so there is at most one
                    // URL per storage target.
                    if (!cache[eventId][fileName][hash].ContainsKey(storage))
                        cache[eventId][fileName][hash].Add(storage, url);
                    else
                        cache[eventId][fileName][hash][storage] = url;

                    // Each add rewrites the entire file.
                    SaveSettings();
                }
            }
        }

        public String Get(String eventId, DateTime eventStart, String filePath, FileStorage storage)
        {
            using (var stream = File.OpenRead(filePath))
            {
                return Get(eventId, eventStart, stream, Path.GetFileName(filePath), storage);
            }
        }

        public String Get(String eventId, DateTime eventStart, Stream stream, String fileName, FileStorage storage)
        {
            return Get(eventId, eventStart, GetHash(stream), fileName, storage);
        }

        public String Get(String eventId, DateTime eventStart, String hash, String fileName, FileStorage storage)
        {
            lock (syncRoot)
            {
                String url = String.Empty;

                // The name is normalized the same way as in Add, so lookups differ only in case or
                // in whatever FixFilename changes still match.
                fileName = FileHelper.FixFilename(fileName).ToLower();

                if (cache.ContainsKey(eventId))
                {
                    if (cache[eventId].ContainsKey(fileName))
                    {
                        if (cache[eventId][fileName].ContainsKey(hash))
                        {
                            if (cache[eventId][fileName][hash].ContainsKey(storage))
                            {
                                url = cache[eventId][fileName][hash][storage];
                            }
                        }
                    }
                }

                // An empty string, never null, is returned when any level of the key is missing.
                return url;
            }
        }

        public String GetFileHash(String path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return GetHash(stream);
            }
        }

        public String GetHash(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return GetHash(stream);
            }
        }

        public String GetHash(Stream stream)
        {
            // The stream must be seekable. It is rewound before hashing and again afterwards, so
            // the caller can read it from the start. For example, bytes AB 01 give "AB-01", which
            // becomes "ab01"; an MD5 hash always yields 32 hex characters.
            stream.Seek(0, SeekOrigin.Begin);
            String hashString;
            lock (syncRoot)
                hashString = BitConverter.ToString(md5.ComputeHash(stream)).Replace("-", "").ToLower();
            stream.Seek(0, SeekOrigin.Begin);

            return hashString;
        }

        public String GetHash(String text)
        {
            // The text is hashed as UTF-8 bytes, in the same lower-case hex form as the stream
            // overload.
            lock (syncRoot)
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text))).Replace("-", "").ToLower();
        }

        private void SaveSettings()
        {
            try
            {
                lock (syncRoot)
                {
                    if (!Directory.Exists(WorkingFolder))
                        Directory.CreateDirectory(WorkingFolder);

                    // Writes one Url element per stored URL, for example <Url EventId="e1"
                    // File="a.jpg" Hash="ab01…" Storage="EC">url</Url>, under a single UrlCache
                    // root element.
                    XmlDocument xDoc = new XmlDocument();
                    XmlElement xUrlsEl = xDoc.CreateElement("UrlCache");

                    xDoc.AppendChild(xUrlsEl);

                    foreach (var element in cache)
                    {
                        foreach (var element2 in element.Value)
                        {
                            foreach (var element3 in element2.Value)
                            {
                                foreach (var element4 in element3.Value)
                                {
                                    XmlElement xUrlEl = xDoc.CreateElement("Url");
                                    xUrlsEl.AppendChild(xUrlEl);
                                    xUrlEl.SetAttribute("EventId", element.Key);
                                    xUrlEl.SetAttribute("File", element2.Key);
                                    xUrlEl.SetAttribute("Hash", element3.Key);
                                    xUrlEl.SetAttribute("Storage", element4.Key.ToString());
                                    xUrlEl.InnerText = element4.Value;
                                }
                            }
                        }
                    }

                    // The whole file is replaced with the encrypted XML text.
                    File.WriteAllText(Path.Combine(WorkingFolder, $"UrlCache.bin"), Crypto.EncryptStringAES(xDoc.OuterXml));
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "UrlCache: Saving cache has failed");
            }
        }

        public void LoadSettings()
        {
            try
            {
                lock (syncRoot)
                {
                    // When the file is missing, the current contents of memory are kept. A decrypt
                    // or parse error before Clear also leaves memory untouched.
                    String filePath = Path.Combine(WorkingFolder, $"UrlCache.bin");

                    if (File.Exists(filePath))
                    {
                        XmlDocument xDoc = new XmlDocument();
                        xDoc.LoadXml(Crypto.DecryptStringAES(File.ReadAllText(filePath)));

                        cache.Clear();

                        foreach (XmlElement xUrlEl in xDoc.DocumentElement.SelectNodes("Url"))
                        {
                            // Entries whose Storage attribute does not parse as a FileStorage
                            // value are skipped.
                            FileStorage storage = FileStorage.EC;
                            if (Enum.TryParse(xUrlEl.GetAttribute("Storage"), out storage))
                            {
                                // Loading goes through Add, so file-name normalization and the
                                // GUID filter apply again, and each entry also triggers a save.
                                Add(xUrlEl.GetAttribute("EventId"), DateTime.MinValue, xUrlEl.GetAttribute("Hash"), xUrlEl.GetAttribute("File"), storage, xUrlEl.InnerText);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("UrlCache: Loading cache has failed");
            }
        }

        /// <summary>
        /// Drops every event whose ID is not in usedEvents. The match uses exact string equality.
        /// The save happens after the lock is released, and SaveSettings takes the lock again
        /// itself.
        /// </summary>
        public void RemoveUnusedEvents(List<String> usedEvents)
        {
            lock (syncRoot)
            {
                foreach (var key in cache.Keys.ToList()) //iterate on a copy since we're removing stuff from cache
                {
                    if (!usedEvents.Contains(key))
                    {
                        cache.Remove(key);
                    }
                }
            }

            SaveSettings();
        }

        /// <summary>
        /// Removes this storage's URL for every cached file of the event whose stored name is not
        /// in existingEventFiles. The names passed in are only lower-cased, not run through
        /// FixFilename, so they match only if they are already in stored form. The emptied file and
        /// hash dictionaries stay in the cache.
        /// </summary>
        public void Cleanup(String eventId, IEnumerable<String> existingEventFiles, FileStorage storage)
        {
            List<String> existingFiles = new List<string>();
            foreach (String file in existingEventFiles)
                existingFiles.Add(file.ToLower());

            lock (syncRoot)
            {
                if (cache.ContainsKey(eventId))
                {
                    foreach (var element in cache[eventId])
                    {
                        if (!existingFiles.Contains(element.Key))
                        {
                            foreach (var element2 in element.Value)
                            {
                                if (element2.Value.ContainsKey(storage))
                                {
                                    element2.Value.Remove(storage);
                                }
                            }
                        }
                    }
                }
            }

            SaveSettings();
        }
    }
}
