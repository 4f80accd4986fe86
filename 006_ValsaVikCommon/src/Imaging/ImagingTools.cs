/*
 * Static helpers that classify files by extension and load images turned upright from their EXIF
 * orientation. They turn images into JPEG thumbnails or upload copies, returned as MemoryStreams
 * rewound to the start. PrepareImageForUpload runs LoadImage, resizes, encodes with the cached
 * JpegEncoder, then calls the ref CopyMetadata to put the source metadata back. Is360Image waits
 * through WaitOnFile, which polls IsFileReady, before asking ExifToolHelper, and keeps each answer
 * in a per-path cache until Clear360Cache. Streams handed back belong to the caller to dispose.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.Generic;
using ValsaVik.Common.Logging;
using ValsaVik.Common.Helpers;
using System.Threading;
using System.Drawing;
using System.Drawing.Imaging;
using ExifLib;

namespace ValsaVik.Common.Imaging
{
    /// <summary>
    /// General tools for image processing, manipulating etc.
    /// </summary>
    public static class ImagingTools
    {
        public const string PREFIX_360 = "_360____";

        /// <summary>
        /// IsImage accepts these suffixes, compared case-insensitively against the end of the path.
        /// GIF is absent here and is checked by IsGif instead.
        /// </summary>
        private static string[] extensions = new[]
        {
            ".BMP", ".DIB", ".RLE",
            ".JPG", ".JPEG", ".JPE", ".JFIF",
            ".TIF", ".TIFF",
            ".PNG"
        };

        /// <summary>
        /// Gets whether file is an image.
        /// </summary>
        public static bool IsImage(string path)
        {
            // Only the suffix counts: "a.JPG" is an image, "a.jpg.bak" is not, and a null path
            // throws.
            return extensions.Any(e => path.EndsWith(e, StringComparison.InvariantCultureIgnoreCase));
        }

        private static string[] videoExtensions = new[]
        {
            ".MOV",".MP4"
        };

        /// <summary>
        /// Gets whether file is a video.
        /// </summary>
        public static bool IsVideo(string path)
        {
            return videoExtensions.Any(e => path.EndsWith(e, StringComparison.InvariantCultureIgnoreCase));
        }

        public static bool IsGif(string path)
        {
            return path.EndsWith(".GIF", StringComparison.InvariantCultureIgnoreCase);
        }

        public static System.Drawing.Image LoadImage(string path)
        {
            // Image.FromFile keeps the file open until the image is disposed, so the caller must
            // dispose the result.
            var img = System.Drawing.Image.FromFile(path);

            // Stays 1 (no change) if the EXIF reader throws. Any value outside 1 to 8 matches no
            // case below, so the image is then returned as loaded.
            ushort orientation = 1;

            try
            {
                using (var exif = new ExifReader(path))
                {
                    exif.GetTagValue(ExifLib.ExifTags.Orientation, out orientation);

                }
            }
            catch
            {
                
            }

            // Maps the standard EXIF orientation codes to the RotateFlip that undoes them, so the
            // pixels come out upright. For example, 6 is turned 90 degrees clockwise, which swaps
            // width and height.
            switch (orientation)
            {
                case 1: // No rotation required.
                    break;
                case 2:
                    img.RotateFlip(RotateFlipType.RotateNoneFlipX);
                    break;
                case 3:
                    img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    break;
                case 4:
                    img.RotateFlip(RotateFlipType.Rotate180FlipX);
                    break;
                case 5:
                    img.RotateFlip(RotateFlipType.Rotate90FlipX);
                    break;
                case 6:
                    img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    break;
                case 7:
                    img.RotateFlip(RotateFlipType.Rotate270FlipX);
                    break;
                case 8:
                    img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    break;
            }

            return img;
        }

        /// <summary>
        /// Gets thumbnails for panoramic image
        /// </summary>
        public static MemoryStream GetPanoramaThumbnail(string file)
        {
            // Takes a centred square whose side is 40% of the shorter edge and scales it to
            // 400x400. For 4000x2000: minSize is 800, x is (4000-800)/2 = 1600 and y is
            // (2000-800)/2 = 600. The file is read with new Bitmap, so EXIF orientation is not
            // applied here.
            using (Bitmap source = new Bitmap(file))
            {
                int minSize = source.Height > source.Width ? source.Width : source.Height;
                minSize = (int)(minSize * 0.4);
                double x = 0;
                double y = 0;
                x = (source.Width - minSize) / 2;
                y = (source.Height - minSize) / 2;

                using (Bitmap cropped = new Bitmap(minSize, minSize))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(cropped))
                    {
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

                        // Copies the source square at its pixel size into the top-left corner of
                        // the cropped bitmap.
                        g.DrawImage(source, 0, 0, new Rectangle((int)x, (int)y, minSize, minSize), GraphicsUnit.Pixel);
                    }
                    using (Bitmap resized = new Bitmap(cropped, 400, 400))
                    {
                        // Not disposed here: the caller owns the returned stream, which is rewound
                        // so it can be read from the start.
                        MemoryStream mem = new MemoryStream();
                        resized.Save(mem, ImageFormat.Jpeg);
                        mem.Seek(0, SeekOrigin.Begin);
                        return mem;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the thumbnail to be used in the UI where the size of the thumbnail can be restricted
        /// </summary>
        /// <param name="file">Original image file path</param>
        /// <param name="size">Maximum width or height in pixels</param>

        public static MemoryStream GetImageThumbnail(string file, int size)
        {
            // Orientation is applied by LoadImage, so width and height are those of the upright
            // image.
            var result = new MemoryStream();
            using (var original = LoadImage(file))
            {
                int width = original.Width;
                int height = original.Height;

                long quality = 84;

                // Only larger images shrink, keeping aspect ratio by dividing by the longer side:
                // 3000x2000 with size 300 gives 300x200. A 200x150 image keeps its size but is
                // still re-encoded at quality 84.
                if (width > size || height > size)
                {
                    double ratio = width < height ? height : width;

                    width = (int)((width / ratio) * size);
                    height = (int)((height / ratio) * size);
                }

                Bitmap resized = new Bitmap(original, width, height);
                var encoderParameters = new EncoderParameters(1);
                encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, quality);
                resized.Save(result, JpegEncoder, encoderParameters);
                result.Seek(0, SeekOrigin.Begin);
                resized.Dispose();
            }

            return result;
        }

        /// <summary>
        /// Resizes image to a maximum size of quality percent and saves it as jpg with jpg quality of quality
        /// </summary>
        /// <param name="quality">Number from 0-100 where the given number is a percent quality used to scale the image and a jpg quality</param>
        public static MemoryStream PrepareImageForUpload(string file, int quality)
        {
            var result = new MemoryStream();
            using (var original = LoadImage(file))
            {
                int width = original.Width;
                int height = original.Height;

                // Maps quality 0 to 100 linearly onto JPEG quality 75 to 85 and a longest side of
                // 900 to 1800 pixels. For 50: JPEG quality is 80 and maxSize is 1350, so a
                // 4000x3000 photo becomes 1350x1012.
                long jpgQuality = (long)((((double)quality / 100) * 10) + 75);
                int maxSize = (int)((((double)quality / 100) * 900) + 900);

                if (width > maxSize || height > maxSize)
                {
                    double ratio = width < height ? height : width;

                    width = (int)((width / ratio) * maxSize);
                    height = (int)((height / ratio) * maxSize);
                }

                Bitmap resized = new Bitmap(original, width, height);
                var encoderParameters = new EncoderParameters(1);
                encoderParameters.Param[0] = new EncoderParameter(Encoder.Quality, jpgQuality);
                resized.Save(result, JpegEncoder, encoderParameters);
                result.Flush();
                result.Seek(0, SeekOrigin.Begin);
                resized.Dispose();
            }

            // The System.Drawing re-encode drops the original metadata, so it is copied back here,
            // with the orientation reset because LoadImage has already turned the pixels upright;
            // this call may replace result with a new stream.
            ImagingTools.CopyMetadata(file, ref result, true);
            // Rewinds again because CopyMetadata may have read the stream without replacing it.
            result.Seek(0, SeekOrigin.Begin);


            return result;
        }

        /// <summary>
        /// Re-encodes the JPEG held in destinationStream with the first frame's metadata from
        /// sourceFile. On success the old stream is disposed and the reference points to a new one
        /// rewound to the start; if either frame has no metadata, the stream is left as it was. With
        /// resetOrientation, a copied orientation tag is set to 1 (upright).
        /// </summary>
        public static void CopyMetadata(string sourceFile, ref MemoryStream destinationStream, bool resetOrientation = false)
        {
            using (var fi = File.Open(sourceFile, FileMode.Open, FileAccess.Read))
            {
                var decoderSource = BitmapDecoder.Create(
                    fi,
                    BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.IgnoreColorProfile,
                    BitmapCacheOption.None);

                if (decoderSource.Frames[0] != null && decoderSource.Frames[0].Metadata != null)
                {
                    // Decoded metadata is frozen, so a clone is taken so that the orientation can
                    // be changed.
                    var metadata = decoderSource.Frames[0].Metadata.Clone() as BitmapMetadata;
                    // This query path is EXIF tag 274, Orientation, in the JPEG APP1 block; the
                    // tag is rewritten only when it is already present.
                    if (resetOrientation && metadata != null && metadata.ContainsQuery("/app1/ifd/{ushort=274}"))
                        metadata.SetQuery("/app1/ifd/{ushort=274}", (ushort)1);

                    // With BitmapCacheOption.None the frame reads destinationStream lazily, so
                    // that stream must stay open until encoder.Save below. It is closed only
                    // afterwards.
                    var decoderDestination = BitmapDecoder.Create(
                        destinationStream,
                    BitmapCreateOptions.PreservePixelFormat | BitmapCreateOptions.IgnoreColorProfile,
                    BitmapCacheOption.None);

                    if (decoderDestination.Frames[0] != null && decoderDestination.Frames[0].Metadata != null)
                    {
                        // Keeps the destination pixels, thumbnail and colour contexts and swaps in
                        // the source metadata; the JPEG encoder then compresses those pixels once
                        // more.
                        var bf = BitmapFrame.Create(decoderDestination.Frames[0], decoderDestination.Frames[0].Thumbnail, metadata,
                            decoderDestination.Frames[0].ColorContexts);

                        var ms = new MemoryStream();
                        var encoder = new JpegBitmapEncoder();
                        encoder.Frames.Add(bf);
                        encoder.Save(ms);
                        ms.Flush();

                        // Any other reference to the old stream now points to a disposed object;
                        // only the ref variable points to the new one.
                        destinationStream.Close();
                        destinationStream.Dispose();
                        destinationStream = ms;
                        destinationStream.Seek(0, SeekOrigin.Begin);
                    }
                }
            }
        }

        public static void Clear360Cache()
        {
            is360ImageCache.Clear();
        }

        private static Dictionary<string, bool> is360ImageCache = new Dictionary<string, bool>();

        /// <summary>
        /// Results are cached by the exact path string, including the false from a non-image or a
        /// failed lookup, so a changed file needs Clear360Cache first. A path that does not exist
        /// returns false without being cached.
        /// </summary>
        public static bool Is360Image(string path)
        {
            bool is360 = false;
          
                try
                {
                    if (IsImage(path))
                    {
                        if (is360ImageCache.ContainsKey(path))
                            return is360ImageCache[path];

                    if (!File.Exists(path))
                            return false;

                    // Blocks for up to 30 seconds until the file can be opened exclusively. The
                    // timeout exception lands in the catch below, and false is then cached.
                    WaitOnFile(path);





                    is360 = ExifToolHelper.GetMetadata(path).Is360;

                }
                }
                catch (Exception ex)
                {
                    Logger.Warning(ex, "ImagingTools: Loading metadata from file '{0}' has failed.", path);
                }

            if(!is360ImageCache.ContainsKey(path))
                is360ImageCache.Add(path, is360);

            return is360;
        }

        /// <summary>
        /// Does nothing unless both paths have image suffixes and both files exist. ExifToolHelper
        /// runs inside FileHelper.LockFile for the destination, and any exception is logged rather
        /// than thrown.
        /// </summary>
        public static void CopyMetadata(string sourceFile, string destinationFile, bool resetOrientation = false)
        {
            try
            {
                if (IsImage(sourceFile) && IsImage(destinationFile) && File.Exists(sourceFile) && File.Exists(destinationFile))
                {
                    FileHelper.LockFile(destinationFile, () =>
                    {
                        ExifToolHelper.CopyMetadata(sourceFile, destinationFile, resetOrientation);
                    });
                }
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "imagingTools: Copying metadata from '{0}' to '{1}' has failed.", sourceFile, destinationFile);
            }
        }

        private static ImageCodecInfo jpegEncoder = null;

        /// <summary>
        /// Found once by matching the JPEG format GUID among the installed codecs and kept in
        /// jpegEncoder. It stays null if nothing matches, and then the search repeats on the next
        /// call.
        /// </summary>
        private static ImageCodecInfo JpegEncoder
        {
            get
            {
                if (jpegEncoder == null)
                {
                    foreach (var enc in System.Drawing.Imaging.ImageCodecInfo.GetImageDecoders())
                    {
                        if (enc.FormatID == ImageFormat.Jpeg.Guid)
                        {
                            jpegEncoder = enc;
                            break;
                        }

                    }
                }
                return jpegEncoder;
            }
        }

        /// <summary>
        /// Each call sleeps 100 ms first, which sets the polling rate of WaitOnFile. Opening with
        /// FileShare.None fails while any other handle is open, and a missing, locked or empty file
        /// all return false.
        /// </summary>
        public static bool IsFileReady(string filename)
        {
            Thread.Sleep(100);
            // If the file can be opened for exclusive access it means that the file
            // is no longer locked by another process.
            try
            {
                using (FileStream inputStream = File.Open(filename, FileMode.Open, FileAccess.Read, FileShare.None))
                {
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

        public static void WaitOnFile(string file)
        {
            // Waits at most 30 seconds, with no early stop.
            WaitOnFile(file, () => false, TimeSpan.FromSeconds(30));
        }

        public static void WaitOnFile(string file,TimeSpan timeout)
        {
            WaitOnFile(file, () => false, timeout);
        }

        public static void WaitOnFile(string file, Func<bool> stopCondition)
        {
            // Elapsed time can never exceed TimeSpan.MaxValue, so only readiness or stopCondition
            // ends this wait.
            WaitOnFile(file, stopCondition, TimeSpan.MaxValue);
        }

        /// <summary>
        /// The timeout is measured from when the wait starts. stopCondition is checked before the
        /// timeout on each pass; the overloads without one pass () =&gt; false and wait until the
        /// file is ready or the timeout passes.
        /// </summary>
        public static void WaitOnFile(string file, Func<bool> stopCondition,TimeSpan timeout)
        {
            // Set once before the loop, so the timeout counts from the start. A file that never
            // becomes ready, such as a missing one, throws after the timeout. If stopCondition
            // returns true the method returns silently, and the caller cannot tell that apart from
            // success.
            var lastSuccessfulAttempt = System.DateTime.Now;

            while (!IsFileReady(file))
            {
                if (stopCondition.Invoke())
                    return;

                if ((System.DateTime.Now - lastSuccessfulAttempt) > timeout)
                    throw new Exception("Waiting on file has timed out.");
            }
        }

        public static BitmapImage GetBimapImage(string path)
        {
            // Returns null for a null, empty or missing path.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
                return null;
            else
                return GetBimapImage(File.ReadAllBytes(path));
        }

        public static BitmapImage GetBimapImage(byte[] data)
        {
            BitmapImage bi = null;

            if (data != null)
            {
                // The image keeps this MemoryStream as its source instead of the file, so the file
                // is not left open.
                var mem = new MemoryStream(data);

                bi = new BitmapImage();
                bi.BeginInit();
                bi.CacheOption = BitmapCacheOption.None;
                bi.StreamSource = mem;
                bi.EndInit();
                // Frozen so the image can be used from threads other than the one that built it.
                bi.Freeze();
            }

            return bi;
        }
    }
}
