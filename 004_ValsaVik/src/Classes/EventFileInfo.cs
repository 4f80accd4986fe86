/*
 * Holds the details of one event file. A video or GIF takes a thumbnail name as its microsite
 * name, and AlternativeFile links it to a paired file.
 */
using System;

namespace ValsaVik.Classes
{
    public class EventFileInfo
    {
        public string ID { get; set; }

        /// <summary>
        /// For a Name that IsVideo or IsGif accepts, such as dir/clip.ext, this gives
        /// clip_thumb.jpg; any other Name gives its file name without folders.
        /// </summary>
        public string MicrositeName => ImageHelper.IsVideo(Name) || ImageHelper.IsGif(Name) ? $"{System.IO.Path.GetFileNameWithoutExtension(Name)}_thumb.jpg" : System.IO.Path.GetFileName(Name);

        public string Name { get; set; }

        public bool UploadedToGallery { get; set; }

        public bool Is360 { get; set; }

        public long Length { get; set; }

        public bool AvailableWithoutOverlay { get; set; }

        public DateTime LastWriteTime { get; set; }

        public string MicrositeUrl { get; set; }

        public EventFileType Type { get; set; }

        public string[] LinkedFiles { get; set; }

        public EventFileInfo AlternativeFile { get; set; }
    }
}
