/*
 * Coordinates file access between threads of this process and waits for files that other processes
 * may still hold. Copy, ReadAllBytes, LockFile, GetUniqueName and SyncAccessByFileName each take a
 * reference-counted monitor from a shared table keyed by lower-cased path, or by tag plus file
 * name, and release it in finally. The first three then poll until the file opens exclusively with
 * content before acting. It also offers best-effort directory clearing and filename sanitizing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;

namespace ValsaVik.Common.Helpers
{
    public static class FileHelper
    {
        /// <summary>
        /// Every deletion error is swallowed, so locked entries stay behind. Subfolders are emptied
        /// recursively before their own delete. The path itself is removed only when delete is true
        /// and it ended up empty.
        /// </summary>
        public static void ClearDirectory(string path, bool delete = false)
        {
            if (Directory.Exists(path))
            {
                foreach (string file in Directory.GetFiles(path))
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch
                    {
                    }
                }
                foreach (string dir in Directory.GetDirectories(path))
                {
                    try
                    {
                        ClearDirectory(dir, false);
                    }
                    catch
                    {
                    }
                    try
                    {
                        Directory.Delete(dir, true);
                    }
                    catch
                    {
                    }
                }
                if (delete)
                try
                {
                    Directory.Delete(path);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Checks at least once, then stops after a success or after the timeout. Each failed check
        /// sleeps about 1.1 seconds, so the real wait can overrun the timeout by that much.
        /// </summary>
        public static bool IsFileReady(string filename, TimeSpan timeout)
        {
            bool result = false;
            DateTime start = DateTime.Now;
            do
            {
                result = IsFileReady(filename);
                if (DateTime.Now - start > timeout)
                    break;
            } while (!result);
            return result;
        }

        /// <summary>
        /// Ready means the file opens for reading with no sharing, so no other handle is open, and
        /// is non-empty. An empty file returns false without the extra one-second pause that a
        /// failed open adds.
        /// </summary>
        public static bool IsFileReady(string filename)
        {
            Thread.Sleep(100);
            try
            {
                using (FileStream inputStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    if (inputStream.Length > 0)
                        return true;
                    return false;
                }
            }
            catch (Exception)
            {
                Thread.Sleep(1000);
                return false;
            }
        }

        public static void WaitOnFile(string file)
        {
            WaitOnFile(file, () => { return false; }, TimeSpan.FromSeconds(30));
        }

        public static void WaitOnFile(string file, TimeSpan timeout)
        {
            WaitOnFile(file, () => { return false; }, timeout);
        }

        /// <summary>
        /// The elapsed time can never exceed TimeSpan.MaxValue, so only readiness or the stop
        /// condition ends this wait.
        /// </summary>
        public static void WaitOnFile(string file, Func<bool> stopCondition)
        {
            WaitOnFile(file, stopCondition, TimeSpan.MaxValue);
        }

        /// <summary>
        /// The stop condition is checked only after a failed check and returns silently, while the
        /// deadline throws WaitOnFileException.
        /// </summary>
        public static void WaitOnFile(string file, Func<bool> stopCondition, TimeSpan timeout)
        {
            DateTime start = DateTime.Now;
            while (!IsFileReady(file))
            {
                if (stopCondition())
                    return;
                if (DateTime.Now - start > timeout)
                    throw new WaitOnFileException("Waiting on file has timed out.");
            }
        }

        public static string FixFilename(string filename)
        {
            // Trims, then turns each space and each listed punctuation character into an
            // underscore. For example, " my file#1.txt " becomes "my_file_1.txt"; dots are kept.
            return Regex.Replace(filename.Trim(), @"[&$+,\/:;=?@<>\[\]\{\}\|\\\^~%# ]", "_");
        }

        /// <summary>
        /// Pairs a monitor with the number of callers holding or waiting on it, so the table entry
        /// can be dropped once the count reaches zero.
        /// </summary>
        private class LockInfo
        {
            public LockInfo()
            {
                Lock = new object();
                Refs = 0;
            }

            public object Lock { get; private set; }

            public uint Refs { get; set; }
        }

        private static Dictionary<string, LockInfo> locks = new Dictionary<string, LockInfo>();

        private static object syncRoot = new object();

        /// <summary>
        /// Runs under syncRoot so lookup, insert and increment happen together. The count rises
        /// before the caller waits on the monitor, so ReleaseLock cannot drop an entry that someone
        /// is still waiting on.
        /// </summary>
        private static object GetLock(string filePath)
        {
            lock (syncRoot)
            {
                filePath = filePath.ToLower();
                LockInfo lockInfo = null;
                if (!locks.TryGetValue(filePath, out lockInfo))
                {
                    lockInfo = new LockInfo();
                    locks.Add(filePath, lockInfo);
                }
                lockInfo.Refs++;
                return lockInfo.Lock;
            }
        }

        /// <summary>
        /// Ignores unknown keys. At zero the entry is removed, and the next GetLock for that key
        /// creates a fresh monitor.
        /// </summary>
        private static void ReleaseLock(string filePath)
        {
            lock (syncRoot)
            {
                filePath = filePath.ToLower();
                LockInfo lockInfo = null;
                if (locks.TryGetValue(filePath, out lockInfo))
                {
                    lockInfo.Refs--;
                    if (lockInfo.Refs == 0)
                        locks.Remove(filePath);
                }
            }
        }

        public static void Copy(string sourceFileName, string destFileName, bool overwrite = false)
        {
            try
            {
                // Only the source path is locked. WaitOnFile then covers other processes, and its
                // 30-second limit throws WaitOnFileException.
                lock (GetLock(sourceFileName))
                {
                    WaitOnFile(sourceFileName);
                    File.Copy(sourceFileName, destFileName, overwrite);
                }
            }
            finally
            {
                ReleaseLock(sourceFileName);
            }
        }

        public static byte[] ReadAllBytes(string path)
        {
            try
            {
                lock (GetLock(path))
                {
                    WaitOnFile(path);
                    return File.ReadAllBytes(path);
                }
            }
            finally
            {
                ReleaseLock(path);
            }
        }

        public static void LockFile(string path, Action action)
        {
            try
            {
                lock (GetLock(path))
                {
                    WaitOnFile(path);
                    action();
                }
            }
            finally
            {
                ReleaseLock(path);
            }
        }

        public static void SyncAccessByFileName(string path, string tag, Action action)
        {
            try
            {
                // Same-named files in different folders share one lock under a given tag. No file
                // is opened or waited on.
                path = tag + "_" + Path.GetFileName(path);
                lock (GetLock(path))
                {
                    action();
                }
            }
            finally
            {
                ReleaseLock(path);
            }
        }

        public static MemoryStream GetMemoryStream(string path)
        {
            // Reading goes through ReadAllBytes, so the same lock and wait apply.
            MemoryStream memoryStream = new MemoryStream(ReadAllBytes(path));
            memoryStream.Seek(0, SeekOrigin.Begin);
            return memoryStream;
        }

        /// <summary>
        /// Probes name_(1).ext, name_(2).ext and so on until a name is free. For example, if
        /// report.pdf and report_(1).pdf exist, the result is report_(2).pdf. Nothing is created,
        /// so the name is not reserved.
        /// </summary>
        public static string GetUniqueName(string path)
        {
            string new_path = path;
            try
            {
                lock (GetLock(path))
                {
                    if (File.Exists(path))
                    {
                        uint i = 0;
                        var extension = Path.GetExtension(path);
                        var filename = Path.GetFileNameWithoutExtension(path);
                        var folder = Path.GetDirectoryName(path);
                        do
                        {
                            i++;
                            new_path = Path.Combine(folder, String.Format("{0}_({1}){2}", filename, i, extension));
                        } while (File.Exists(new_path));
                    }
                }
            }
            finally
            {
                ReleaseLock(path);
            }
            return new_path;
        }
    }
}
