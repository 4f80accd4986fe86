using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace ValsaVik.Shared
{
    /// <summary>
    /// Static helpers for the temporary folder tree, cleanup, waiting for media files to be free,
    /// and per-path locks shared across threads of one process.
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// One shared monitor per lowercased key, with a count of the callers that hold it or wait
        /// on it.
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

        public static string TempPath { get; private set; }

        /// <summary>
        /// TempPath sits on the system drive root, e.g. "C:\CyriVik3\Temp" when the system
        /// directory is "C:\Windows\System32". Mono has no system directory: the root of the
        /// temporary folder's drive stands in.
        /// </summary>
        static FileHelper()
        {
            var systemDirectory = string.IsNullOrEmpty(Environment.SystemDirectory) ? Path.GetTempPath() : Environment.SystemDirectory;
            TempPath = Path.Combine(Path.GetPathRoot(systemDirectory), "CyriVik3", "Temp");
        }

        /// <summary>
        /// Crée un dossier temporaire dans une action.
        /// </summary>
        /// <param name="action">Callback.</param>
        public static void CreateTempDirectory(Action<TempDirectory> action)
        {
            // The folder gets a new Guid name under TempPath, so callers never share it.
            var dir = new TempDirectory(CreateTempDirectory());

            try
            {
                action(dir);
            }
            finally
            {
                // Runs even when the action throws, so the folder and its contents are gone once
                // the call returns; paths must not be used after the callback.
                DeleteDirectory(dir.Path);
            }
        }

        /// <summary>
        /// Crée un dossier temporaire.
        /// </summary>
        /// <returns>Le chemin du dossier temporaire.</returns>
        public static string CreateTempDirectory()
        {
            var path = Path.Combine(TempPath, Guid.NewGuid().ToString());

            Directory.CreateDirectory(path);

            return path;
        }

        /// <summary>
        /// Permet de savoir si le chemin existe.
        /// </summary>
        /// <param name="paty">Chemin</param>
        /// <returns>Si le chemin fourni existe</returns>
        public static bool DirectoryExists(string paty)
        {
            // Any exception from the check is reported as false.
            var result = false;

            try
            {
                result = Directory.Exists(paty);
            }
            catch { }

            return result;
        }

        /// <summary>
        /// Supprime le répertoire et les fichiers.
        /// </summary>
        /// <param name="path">Le chemin</param>
        public static void DeleteDirectory(string path)
        {
            // On supprime les fichiers dans le répertoire 

            ClearDirectory(path);

            // On supprime le répertoire

            try
            {
                // ClearDirectory first removes what it can item by item, so a single locked file
                // does not keep the other files alive; failures here are ignored and the directory
                // may remain.
                Directory.Delete(path, true);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// CHecks if the directory exists, and it not it creates it.
        /// </summary>
        /// <param name="path"></param>
        public static void CheckDirectory(string path)
        {
            if (!Directory.Exists(path)) Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Vide le répertoire.
        /// </summary>
        /// <param name="path">Le chemin.</param>
        public static void ClearDirectory(string path)
        {
            // The given directory itself is kept; each file or subdirectory that fails to delete
            // is skipped without error.
            if (Directory.Exists(path))
            {
                // Les fichiers

                foreach (var filePath in Directory.GetFiles(path))
                {
                    try
                    {
                        File.Delete(filePath);
                    }
                    catch (Exception) { }
                }

                // Les sous répertoires

                foreach (var dirPath in Directory.GetDirectories(path))
                {
                    try
                    {
                        ClearDirectory(dirPath);
                    }
                    catch (Exception) { }

                    try
                    {
                        Directory.Delete(dirPath, true);
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// filesToKeep holds full paths, compared as whole strings without regard to case, so they
        /// must be spelled the way Directory.GetFiles returns them. A null filesToKeep throws on
        /// the first file and lands in the outer catch before anything is deleted.
        /// </summary>
        public static void ClearDirectory(string path, IEnumerable<string> filesToKeep, bool deleteEmptyDirectories = false)
        {
            try
            {
                if (!Directory.Exists(path)) return;

                // Files in every subdirectory are included. Each file is checked against the whole
                // keep list.
                var files = Directory.GetFiles(path, "*", SearchOption.AllDirectories).Where(f => !filesToKeep.Any(k => string.Equals(f, k, StringComparison.OrdinalIgnoreCase)));

                foreach (var f in files)
                {
                    try
                    {
                        File.Delete(f);
                    }
                    catch { }
                }

                // A folder that still holds a kept file stays, and so do the folders above it.
                if (deleteEmptyDirectories) DeleteEmptyDirectories(path);
            }
            catch { }
        }

        /// <summary>
        /// Deletes path itself too when nothing is left under it, and returns true only in that
        /// case. Exceptions are not caught here.
        /// </summary>
        public static bool DeleteEmptyDirectories(string path)
        {
            bool result = true;

            foreach (var dir in Directory.GetDirectories(path))
            {
                // Every child is visited even after one fails, so empty siblings are still
                // removed.
                if (!DeleteEmptyDirectories(dir)) result = false;
            }

            if (result && Directory.GetFiles(path).Length == 0)
            {
                Directory.Delete(path);
                return true;
            }
            else return false;
        }


        /// <summary>
        /// Check if a file is ready to be read
        /// </summary>
        /// <param name="filename">The filename</param>
        /// <param name="timeout">The maximum amount of time to wait for.</param>
        /// <returns></returns>
        public static bool IsFileReady(string filename, TimeSpan timeout)
        {
            // Each probe sleeps one second, so there is always at least one probe and the wait can
            // exceed timeout by about a second.
            var start = DateTime.Now;
            var result = false;

            do
            {
                result = IsFileReady(filename);

                if (DateTime.Now - start > timeout)
                {
                    break;
                }
            }
            while (!result);

            return result;
        }

        /// <summary>
        /// Check if a file is ready to be read. Note, it will also return FALSE if the file does not exist!
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static bool IsFileReady(string filename)
        {
            // If the file can be opened for exclusive access it means that the file
            // is no longer locked by another process.
            Thread.Sleep(1000);

            try
            {
                // FileShare.None makes the open fail while any other handle to the file is open.
                using (FileStream inputStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // An empty file counts as not ready, as does a missing one, through the catch.
                    if (inputStream.Length > 0)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }

                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static void WaitOnFile(string file, CancellationToken token)
        {
            // Gives up after 30 seconds by throwing.
            WaitOnFile(file, () => false, TimeSpan.FromSeconds(30), token);
        }

        public static void WaitOnFile(string file, TimeSpan timeout, CancellationToken token)
        {
            WaitOnFile(file, () => false, timeout, token);
        }

        public static void WaitOnFile(string file, Func<bool> stopCondition, CancellationToken token)
        {
            // Elapsed time can never exceed TimeSpan.MaxValue, so only readiness, stopCondition or
            // the token end this wait.
            WaitOnFile(file, stopCondition, TimeSpan.MaxValue, token);
        }

        public static void WaitOnFile(string file, Func<bool> stopCondition, TimeSpan timeout, CancellationToken token)
        {
            // Each pass takes at least about 1.1 s: one second inside IsFileReady plus the 100 ms
            // sleep.
            var start = DateTime.Now;

            while (!IsFileReady(file))
            {
                // Cancellation is checked before stopCondition, so a cancelled token throws even
                // if the stop condition is already met.
                token.ThrowIfCancellationRequested();

                if (stopCondition()) return;
                // A file that never appears keeps failing IsFileReady, so the wait ends here or
                // through the token.
                if (DateTime.Now - start > timeout) throw new Exception("Waiting on file has timed out.");

                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Fixes a filename.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public static string FixFilename(string filename)
        {
            // Each listed character, space included, becomes "_"; dots and hyphens stay. E.g. " my
            // photo#1.jpg " gives "my_photo_1.jpg". A null filename throws on Trim.
            var regex = @"[&$+,\/:;=?@<>\[\]\{\}\|\\\^~%# ]";
            return Regex.Replace(filename.Trim(), regex, "_");
        }

        #region Access

        /// <summary>
        /// Keys live only while Refs is above zero, so the map holds just paths in use.
        /// </summary>
        private static Dictionary<string, LockInfo> locks = new Dictionary<string, LockInfo>();
        private static object syncRoot = new object();

        private static object GetLock(string filePath)
        {
            lock (syncRoot)
            {
                // Only strings that match after lowercasing share a lock; a relative and an
                // absolute spelling of one file get different locks.
                filePath = filePath.ToLower();

                LockInfo l = null;
                if (!locks.TryGetValue(filePath, out l))
                {
                    l = new LockInfo();
                    locks.Add(filePath, l);
                }

                // Counted before the caller enters the monitor, so a thread still waiting keeps
                // the entry and its object alive.
                l.Refs++;

                return l.Lock;
            }
        }

        private static void ReleaseLock(string filePath)
        {
            lock (syncRoot)
            {
                filePath = filePath.ToLower();

                LockInfo l = null;
                if (locks.TryGetValue(filePath, out l))
                {
                    l.Refs--;
                    // A waiter still holds a reference, so the object it locks on is never dropped
                    // from the map while in use.
                    if (l.Refs == 0) locks.Remove(filePath);
                }
            }
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Copie un fichier vers une destination.
        /// On vérifie qu'il n'y a pas d'autres accès en cours sur le fichier.
        /// </summary>
        /// <param name="sourceFileName"></param>
        /// <param name="destFileName"></param>
        /// <param name="overwrite"></param>
        public static void Copy(string sourceFileName, string destFileName, bool overwrite = false)
        {
            try
            {
                // Only the source path is locked; the destination is not guarded.
                lock (GetLock(sourceFileName))
                {
                    // Throws after 30 seconds if the source stays busy or missing, and the ref is
                    // still released by the finally.
                    FileHelper.WaitOnFile(sourceFileName, CancellationToken.None);

                    File.Copy(sourceFileName, destFileName, overwrite);
                }
            }
            finally
            {
                ReleaseLock(sourceFileName);
            }
        }

        /// <summary>
        /// Effectue une synchro pour lire les données d'un fichier.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static byte[] ReadAllBytes(string path)
        {
            try
            {
                lock (GetLock(path))
                {
                    FileHelper.WaitOnFile(path, CancellationToken.None);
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
                    FileHelper.WaitOnFile(path, CancellationToken.None);
                    action();
                }
            }
            finally
            {
                ReleaseLock(path);
            }
        }

        /// <summary>
        /// The lock key is tag + "_" + file name, so files with the same name in different folders
        /// share a lock for a given tag. Unlike LockFile, there is no wait on the file.
        /// </summary>
        public static void SyncAccessByFileName(string path, string tag, Action action)
        {
            try
            {
                // Ajout du nom du fichier

                path = tag + "_" + Path.GetFileName(path);

                // Synchro.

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

        /// <summary>
        /// Returns the data as a stream, with safety locks.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The MemoryStream.</returns>
        public static MemoryStream GetMemoryStream(string path)
        {
            var data = ReadAllBytes(path);
            // The stream wraps the array directly, so it cannot grow past the file length. The
            // caller disposes it.
            var stream = new MemoryStream(data);

            stream.Seek(0, SeekOrigin.Begin);

            return stream;
        }

        /// <summary>
        /// Retourne un prochain nom possible de fichier dans un répertoire.
        /// </summary>
        /// <param name="path">Le répertoire.</param>
        /// <param name="fileName">Le nom du fichier.</param>
        /// <returns>Le prochain nom possible de fichier.</returns>
        public static string GetUniqueName(string path, string fileName)
        {
            return GetUniqueName(Path.Combine(path, fileName));
        }

        /// <summary>
        /// Sépare le nom et l'extension d'un fichier.
        /// </summary>
        /// <param name="path">Le chemin.</param>
        /// <param name="name">Le nom sans extension.</param>
        /// <param name="extension">L'extension de média, en minuscules.</param>
        public static void SplitFileName(string path, out string name, out string extension)
        {
            name = GetName(path);
            // The media extension name, lowercased: "clip.MOV" gives "mov", and a name outside
            // MediaExtensions, such as "a.jpeg", gives "unknown".
            extension = GetExtension(path).ToString().ToLower();
        }

        /// <summary>
        /// Retourne le nom du fichier sans extension.
        /// </summary>
        /// <param name="path">Le chemin.</param>
        /// <returns>Le nom du fichier.</returns>
        public static string GetName(string path)
        {
            return Path.GetFileNameWithoutExtension(path);
        }

        /// <summary>
        /// Retourne l'extension de média du fichier.
        /// </summary>
        /// <param name="path">Le chemin.</param>
        /// <returns>L'extension, ou Unknown si elle n'est pas reconnue.</returns>
        public static MediaExtensions GetExtension(string path)
        {
            MediaExtensions extension;
            // Matching ignores case, and a path without an extension gives Unknown.
            return Enum.TryParse(Path.GetExtension(path).TrimStart('.'), true, out extension) ? extension : MediaExtensions.Unknown;
        }

        /// <summary>
        /// Retourne un prochain nom possible de fichier.
        /// </summary>
        /// <param name="path">Path url'ien.</param>
        /// <returns>Le prochain nom possible de fichier.</returns>
        public static string GetUniqueName(string path)
        {
            var result = path;

            try
            {
                // Only callers passing the same path string are serialised. Nothing is created
                // here, so the name is free only at the moment of the check.
                lock (GetLock(path))
                {
                    if (File.Exists(path))
                    {
                        var count = 0;
                        var extension = Path.GetExtension(path);
                        var fileName = Path.GetFileNameWithoutExtension(path);
                        var dirPath = Path.GetDirectoryName(path);

                        do
                        {
                            count++;
                            // E.g. with "photo.jpg" present, this tries "photo_1.jpg", then
                            // "photo_2.jpg", and so on until a name is not taken.
                            result = Path.Combine(dirPath, string.Format("{0}_{1}{2}", fileName, count, extension));
                        }
                        while (File.Exists(result));
                    }
                }
            }
            finally
            {
                ReleaseLock(path);
            }

            return result;
        }

        #endregion
    }
}
