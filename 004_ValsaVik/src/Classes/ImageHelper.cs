using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ValsaVik.Common.Imaging;

namespace ValsaVik.Classes
{
    /// <summary>
    /// The program's folders under "c:\cyrivik social" and the file kinds it handles. The event
    /// folder is named after ConfigManager.EventName.
    /// </summary>
    public static class ImageHelper
    {
        private const string RootPath = @"c:\cyrivik social";

        /// <summary>
        /// The event name without the characters a folder name cannot hold; "Default" when empty.
        /// </summary>
        public static string SafeEventName
        {
            get
            {
                string name = ConfigManager.EventName ?? string.Empty;
                foreach (char c in Path.GetInvalidFileNameChars().Concat(new[] { '\\', '/', ':' }))
                    name = name.Replace(c, '_');
                name = name.Trim();
                return string.IsNullOrEmpty(name) ? "Default" : name;
            }
        }

        public static string EventFolder
        {
            get { return SafeEventName; }
        }

        /// <summary>
        /// The processed full-size files of the event; created when missing.
        /// </summary>
        public static string EventPath
        {
            get { return ConstructPath(RootPath, EventFolder); }
        }

        /// <summary>
        /// The copies sized for the clients, inside the event folder.
        /// </summary>
        public static string IPadCache
        {
            get { return Path.Combine(EventPath, "iPadCache"); }
        }

        public static bool IPadCacheAvailable
        {
            get { return Directory.Exists(IPadCache); }
        }

        public static string Thumbnails
        {
            get { return Path.Combine(IPadCache, "Thumbnails"); }
        }

        /// <summary>
        /// The event's files before an overlay was applied.
        /// </summary>
        public static string NoOverlayPath
        {
            get { return Path.Combine(EventPath, "NoOverlay"); }
        }

        /// <summary>
        /// Working files; created when missing.
        /// </summary>
        public static string CacheFolder
        {
            get { return ConstructPath(RootPath, "Cache"); }
        }

        /// <summary>
        /// One subfolder per album in album mode; created when missing.
        /// </summary>
        public static string AlbumsPath
        {
            get { return ConstructPath(RootPath, "Albums"); }
        }

        /// <summary>
        /// Combines the two and creates the folder when missing. The path is full, so that ffmpeg
        /// does not take the "c:" of a relative path (as it is where there are no drives) for a
        /// protocol.
        /// </summary>
        public static string ConstructPath(string basePath, string folder)
        {
            string path = Path.GetFullPath(Path.Combine(basePath, folder));
            CheckDirectory(path);
            return path;
        }

        public static void CheckDirectory(string path)
        {
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        /// <summary>
        /// Deletes every file under path except filesToKeep (full paths), then every folder left
        /// empty, path itself included. Files that cannot be deleted stay.
        /// </summary>
        public static void ClearDirectory(string path, IEnumerable<string> filesToKeep = null)
        {
            if (!Directory.Exists(path))
                return;

            var keep = new HashSet<string>(filesToKeep ?? new string[0], StringComparer.OrdinalIgnoreCase);
            foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories).Where(f => !keep.Contains(f)))
            {
                try
                {
                    File.Delete(file);
                }
                catch
                {
                }
            }

            DeleteEmptyDirectories(path);
        }

        private static void DeleteEmptyDirectories(string path)
        {
            foreach (string directory in Directory.GetDirectories(path))
                DeleteEmptyDirectories(directory);

            try
            {
                if (!Directory.EnumerateFileSystemEntries(path).Any())
                    Directory.Delete(path);
            }
            catch
            {
            }
        }

        private static bool HasExtension(string path, params string[] extensions)
        {
            string extension = Path.GetExtension(path ?? string.Empty);
            return extensions.Any(e => string.Equals(extension, e, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// JPEG photos, the form every processed image is saved in.
        /// </summary>
        public static bool IsImage(string path)
        {
            return HasExtension(path, ".jpg", ".jpeg");
        }

        /// <summary>
        /// Other still images, which are converted to JPEG.
        /// </summary>
        public static bool CanConvert(string path)
        {
            return HasExtension(path, ".png", ".bmp", ".tif", ".tiff");
        }

        public static bool IsGif(string path)
        {
            return HasExtension(path, ".gif");
        }

        /// <summary>
        /// MP4 videos, the form every processed video is saved in.
        /// </summary>
        public static bool IsVideo(string path)
        {
            return HasExtension(path, ".mp4");
        }

        /// <summary>
        /// Other videos, which are converted to MP4.
        /// </summary>
        public static bool CanConvertVideo(string path)
        {
            return IsMov(path) || IsWmv(path);
        }

        public static bool IsMov(string path)
        {
            return HasExtension(path, ".mov");
        }

        public static bool IsWmv(string path)
        {
            return HasExtension(path, ".wmv");
        }

        /// <summary>
        /// Loads the image turned upright by its EXIF orientation.
        /// </summary>
        public static Image LoadImage(string path)
        {
            return ImagingTools.LoadImage(path);
        }

        /// <summary>
        /// Saves as JPEG with the given quality (0-100), creating the folder when missing.
        /// </summary>
        public static void SaveImage(Image image, string path, long quality)
        {
            CheckDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            ImageCodecInfo jpegEncoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
            using (var parameters = new EncoderParameters(1))
            {
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                image.Save(path, jpegEncoder, parameters);
            }
        }
    }
}
