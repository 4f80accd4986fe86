using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ValsaVik.Common.Logging;

namespace ValsaVik.SocialNetworking.FFMPEG
{
    /// <summary>
    /// Converts, resizes, merges and overlays GIFs and videos by running ffmpeg, found through
    /// PATH. Frames and video details come from ValsaVik.Client.FFMPEGHelper, so that logic has one
    /// copy. Every method throws when ffmpeg fails, with ffmpeg's error text.
    /// </summary>
    public static class FFMPEGHelper
    {
        /// <summary>
        /// Even width and height, which H.264 in yuv420p needs.
        /// </summary>
        private const string EVEN_SIZE = "scale=trunc(iw/2)*2:trunc(ih/2)*2";

        /// <summary>
        /// One palette per GIF, built from its own frames, so colours stay close to the source.
        /// </summary>
        private const string GIF_PALETTE = "split[pa][pb];[pa]palettegen[pal];[pb][pal]paletteuse";

        private const string MP4_OUTPUT = "-c:v libx264 -pix_fmt yuv420p -movflags +faststart";

        #region Working folders

        /// <summary>
        /// Creates a new, empty folder for intermediate files; DeleteWorkingFolder removes it.
        /// </summary>
        public static string GetWorkingFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "ValsaVik.FFMPEG", Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// Removes the folder with its files. Callers run it in finally blocks, so a failure is
        /// logged and not thrown.
        /// </summary>
        public static void DeleteWorkingFolder(string folder)
        {
            try
            {
                if (Directory.Exists(folder))
                    Directory.Delete(folder, true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "FFMPEGHelper: Deleting working folder {0} has failed", folder);
            }
        }

        #endregion

        #region Frames and details

        /// <summary>
        /// The frame at half the duration, fitted into a maxSize square when given.
        /// </summary>
        public static byte[] GetVideoImage(string sourcePath, int? maxSize = null)
        {
            return ValsaVik.Client.FFMPEGHelper.GetVideoImage(sourcePath, maxSize);
        }

        /// <summary>
        /// The frame at the given second, fitted into a maxSize square when given.
        /// </summary>
        public static byte[] GetVideoImage(string sourcePath, double time, int? maxSize = null)
        {
            return ValsaVik.Client.FFMPEGHelper.GetVideoImage(sourcePath, time, maxSize);
        }

        /// <summary>
        /// Duration, size, formats and bit rate as ValsaVik.Client reads them, and the frame rate
        /// from the same ffmpeg output (0 when it shows none).
        /// </summary>
        public static VideoInfo GetVideoInfo(string path)
        {
            var info = ValsaVik.Client.FFMPEGHelper.GetVideoInfo(path);
            var fps = Regex.Match(info.RawInfo ?? string.Empty, @"(\d+(?:\.\d+)?) fps");

            return new VideoInfo()
            {
                Path = info.Path,
                RawInfo = info.RawInfo,
                Duration = info.Duration,
                BitRate = info.BitRate,
                AudioFormat = info.AudioFormat,
                VideoFormat = info.VideoFormat,
                Width = info.Width,
                Height = info.Height,
                Fps = fps.Success ? double.Parse(fps.Groups[1].Value, CultureInfo.InvariantCulture) : 0
            };
        }

        #endregion

        #region Conversions

        /// <summary>
        /// Plays the GIF loops times (at least once) into an MP4. A frame rate, when given, is the
        /// MP4's; otherwise the GIF's own timing is kept.
        /// </summary>
        public static void GifToMp4(string sourcePath, string targetPath, int? frameRate, int loops)
        {
            Run("-stream_loop {0} -i {1} {2}-vf {3} {4} {5}",
                Math.Max(loops, 1) - 1, Quote(sourcePath), frameRate.HasValue ? "-r " + frameRate.Value + " " : "", EVEN_SIZE, MP4_OUTPUT, Quote(targetPath));
        }

        public static void Mp4ToGif(string sourcePath, string targetPath)
        {
            Run("-i {0} -filter_complex \"[0:v]{1}\" {2}", Quote(sourcePath), GIF_PALETTE, Quote(targetPath));
        }

        public static void MovToMp4(string sourcePath, string targetPath)
        {
            ToMp4(sourcePath, targetPath);
        }

        public static void WmvToMp4(string sourcePath, string targetPath)
        {
            ToMp4(sourcePath, targetPath);
        }

        /// <summary>
        /// Encodes any video again as an H.264/AAC MP4.
        /// </summary>
        public static void Reencode(string sourcePath, string targetPath)
        {
            ToMp4(sourcePath, targetPath);
        }

        /// <summary>
        /// Shows the image for the given number of seconds as an MP4.
        /// </summary>
        public static void GenerateVideoFromImage(string imagePath, string targetPath, int seconds)
        {
            Run("-loop 1 -i {0} -t {1} -r 30 -vf {2} {3} {4}", Quote(imagePath), seconds, EVEN_SIZE, MP4_OUTPUT, Quote(targetPath));
        }

        /// <summary>
        /// Writes a pre- or post-roll as H.264/AAC in MPEG-TS, ready for MergeVideos.
        /// </summary>
        public static void GenerateIntermediateVideo(string sourcePath, string targetPath)
        {
            Run("-i {0} -vf {1} -c:v libx264 -pix_fmt yuv420p -c:a aac -f mpegts {2}", Quote(sourcePath), EVEN_SIZE, Quote(targetPath));
        }

        /// <summary>
        /// Joins the pre-roll, the video and the post-roll, in that order, at the video's size and
        /// 30 frames per second. An empty or missing roll is left out; a part without sound gets
        /// silence for its length.
        /// </summary>
        public static void MergeVideos(string targetPath, string preRollPath, string postRollPath, string videoPath)
        {
            var parts = new[] { preRollPath, videoPath, postRollPath }
                .Where(p => !string.IsNullOrEmpty(p) && File.Exists(p)).ToList();
            var main = GetVideoInfo(videoPath);
            int width = main.Width / 2 * 2;
            int height = main.Height / 2 * 2;

            var inputs = new StringBuilder();
            var filter = new StringBuilder();
            var concat = new StringBuilder();
            for (int i = 0; i < parts.Count; i++)
            {
                var info = GetVideoInfo(parts[i]);
                inputs.AppendFormat("-i {0} ", Quote(parts[i]));
                filter.AppendFormat("[{0}:v]scale={1}:{2}:force_original_aspect_ratio=decrease,pad={1}:{2}:(ow-iw)/2:(oh-ih)/2,setsar=1,fps=30,format=yuv420p[v{0}];", i, width, height);
                if (string.IsNullOrEmpty(info.AudioFormat))
                    filter.AppendFormat(CultureInfo.InvariantCulture, "anullsrc=r=44100:cl=stereo,atrim=duration={1:0.000}[a{0}];", i, info.Duration.TotalSeconds);
                else
                    filter.AppendFormat("[{0}:a]aresample=44100,aformat=channel_layouts=stereo[a{0}];", i);
                concat.AppendFormat("[v{0}][a{0}]", i);
            }
            filter.Append(concat).AppendFormat("concat=n={0}:v=1:a=1[v][a]", parts.Count);

            Run("{0}-filter_complex \"{1}\" -map [v] -map [a] {2} -c:a aac {3}", inputs, filter, MP4_OUTPUT, Quote(targetPath));
        }

        private static void ToMp4(string sourcePath, string targetPath)
        {
            Run("-i {0} -vf {1} {2} -c:a aac {3}", Quote(sourcePath), EVEN_SIZE, MP4_OUTPUT, Quote(targetPath));
        }

        #endregion

        #region Sizes

        /// <summary>
        /// A GIF fitted into a maxSize square (never enlarged), in memory.
        /// </summary>
        public static MemoryStream ResizeGif(string sourcePath, int maxSize)
        {
            var folder = GetWorkingFolder();
            try
            {
                var target = Path.Combine(folder, "resized.gif");
                Run("-i {0} -filter_complex \"[0:v]{1},{2}\" {3}", Quote(sourcePath), FitInto(maxSize), GIF_PALETTE, Quote(target));
                return new MemoryStream(File.ReadAllBytes(target));
            }
            finally
            {
                DeleteWorkingFolder(folder);
            }
        }

        /// <summary>
        /// Writes the GIF to targetPath, scaled down step by step until it holds at most maxBytes;
        /// a GIF already small enough is copied as it is. Source and target may be the same file.
        /// </summary>
        public static void EnsureGifIsSmallerThan(string sourcePath, string targetPath, long maxBytes)
        {
            ShrinkUntilSmallerThan(sourcePath, targetPath, maxBytes, ".gif", (source, target, ratio) =>
            {
                var info = GetVideoInfo(source);
                Run("-i {0} -filter_complex \"[0:v]scale={1}:-1,{2}\" {3}", Quote(source), Math.Max(2, (int)(info.Width * ratio)), GIF_PALETTE, Quote(target));
            });
        }

        /// <summary>
        /// Writes the MP4 to targetPath, encoded at a bit rate that fits its length into maxBytes,
        /// lower at each further pass; an MP4 already small enough is copied as it is.
        /// </summary>
        public static void EnsureMp4IsSmallerThan(string sourcePath, string targetPath, long maxBytes)
        {
            ShrinkUntilSmallerThan(sourcePath, targetPath, maxBytes, ".mp4", (source, target, ratio) =>
            {
                var seconds = Math.Max(GetVideoInfo(sourcePath).Duration.TotalSeconds, 1);
                // 128 kbit/s of the budget is kept for the sound.
                var videoBitRate = Math.Max(maxBytes * 8 * ratio / seconds - 128000, 50000);
                Run("-i {0} -vf {1} {2} -b:v {3} -maxrate {3} -bufsize {4} -c:a aac -b:a 128k {5}",
                    Quote(sourcePath), EVEN_SIZE, MP4_OUTPUT, (long)videoBitRate, (long)videoBitRate * 2, Quote(target));
            });
        }

        /// <summary>
        /// At most five passes, each with a smaller ratio of the size that would fit; the last
        /// result that fits replaces the target.
        /// </summary>
        private static void ShrinkUntilSmallerThan(string sourcePath, string targetPath, long maxBytes, string extension, Action<string, string, double> shrink)
        {
            if (new FileInfo(sourcePath).Length <= maxBytes)
            {
                if (!string.Equals(Path.GetFullPath(sourcePath), Path.GetFullPath(targetPath), StringComparison.OrdinalIgnoreCase))
                    File.Copy(sourcePath, targetPath, true);
                return;
            }

            var folder = GetWorkingFolder();
            try
            {
                var source = sourcePath;
                for (int pass = 1; pass <= 5; pass++)
                {
                    var target = Path.Combine(folder, pass + extension);
                    var ratio = Math.Sqrt((double)maxBytes / new FileInfo(source).Length) * 0.9;
                    shrink(source, target, extension == ".gif" ? ratio : Math.Pow(0.9, pass));

                    if (new FileInfo(target).Length <= maxBytes)
                    {
                        File.Copy(target, targetPath, true);
                        return;
                    }
                    source = target;
                }
                throw new Exception(string.Format("{0} could not be made smaller than {1} bytes", sourcePath, maxBytes));
            }
            finally
            {
                DeleteWorkingFolder(folder);
            }
        }

        #endregion

        #region Overlays and animations

        /// <summary>
        /// Puts each overlay image, stretched to the video's size, over the whole video, in the
        /// given order; the sound is kept.
        /// </summary>
        public static void ApplyOverlayOnMp4(string sourcePath, string[] overlays, string targetPath)
        {
            Run("-i {0} {1}-filter_complex \"[0:v]{2}{3}[out]\" -map [out] -map 0:a? {4} -c:a aac {5}",
                Quote(sourcePath), Inputs(overlays), EVEN_SIZE, OverlayChain(overlays, 1), MP4_OUTPUT, Quote(targetPath));
        }

        /// <summary>
        /// Like ApplyOverlayOnMp4, for a GIF.
        /// </summary>
        public static void ApplyOverlayOnGif(string sourcePath, string[] overlays, string targetPath)
        {
            Run("-i {0} {1}-filter_complex \"[0:v]null{2},{3}\" {4}",
                Quote(sourcePath), Inputs(overlays), OverlayChain(overlays, 1), GIF_PALETTE, Quote(targetPath));
        }

        /// <summary>
        /// Makes an MP4 of the frames 1.jpg, 2.jpg, … in framesFolder, each shown imageLength
        /// seconds, the sequence played loops times, fitted into a size square (0 keeps the
        /// frames' size). An animation, when given, plays over the start for
        /// animationOverlayLength seconds; the overlay images go over everything.
        /// </summary>
        public static void GenerateVideoFromJpgImages2(string framesFolder, string targetPath, double imageLength, int size, int loops, string animationOverlayPath, double animationOverlayLength, string[] overlays)
        {
            int frames = Directory.GetFiles(framesFolder, "*.jpg").Length;
            var loop = string.Format("loop=loop={0}:size={1}:start=0,setpts=N/({2}*TB),fps=30,", Math.Max(loops, 1) - 1, frames, FormatNumber(1 / imageLength));
            Run("{0} -filter_complex \"{1}[out]\" -map [out] -r 30 {2} {3}",
                FramesInputs(framesFolder, imageLength, animationOverlayPath, overlays), FramesFilter(size, loop, animationOverlayPath, animationOverlayLength, overlays), MP4_OUTPUT, Quote(targetPath));
        }

        /// <summary>
        /// Like GenerateVideoFromJpgImages2, as a GIF that repeats forever.
        /// </summary>
        public static void GenerateGifFromJpgImages2(string framesFolder, string targetPath, double imageLength, int size, string animationOverlayPath, double animationOverlayLength, string[] overlays)
        {
            Run("{0} -filter_complex \"{1},fps=15,{2}\" -loop 0 {3}",
                FramesInputs(framesFolder, imageLength, animationOverlayPath, overlays), FramesFilter(size, "", animationOverlayPath, animationOverlayLength, overlays), GIF_PALETTE, Quote(targetPath));
        }

        /// <summary>
        /// Input 0 is the frames, input 1 the animation when there is one, then the overlays.
        /// </summary>
        private static string FramesInputs(string framesFolder, double imageLength, string animationOverlayPath, string[] overlays)
        {
            return string.Format("-framerate {0} -start_number 1 -i {1} {2}{3}",
                FormatNumber(1 / imageLength), Quote(Path.Combine(framesFolder, "%d.jpg")),
                string.IsNullOrEmpty(animationOverlayPath) ? "" : "-i " + Quote(animationOverlayPath) + " ", Inputs(overlays));
        }

        private static string FramesFilter(int size, string loop, string animationOverlayPath, double animationOverlayLength, string[] overlays)
        {
            var filter = string.Format("[0:v]{0},{1}{2}", size > 0 ? FitInto(size) : "null", loop, EVEN_SIZE);
            int firstOverlay = 1;
            if (!string.IsNullOrEmpty(animationOverlayPath))
            {
                filter += string.Format(CultureInfo.InvariantCulture,
                    "[base];[1:v][base]scale2ref[anim][main];[main][anim]overlay=0:0:eof_action=pass:enable='lte(t,{0:0.000})'", animationOverlayLength);
                firstOverlay = 2;
            }
            return filter + OverlayChain(overlays, firstOverlay);
        }

        /// <summary>
        /// Continues a filter chain with one overlay per image, each scaled to the picture under it.
        /// </summary>
        private static string OverlayChain(string[] overlays, int firstInput)
        {
            var chain = new StringBuilder();
            for (int i = 0; i < (overlays?.Length ?? 0); i++)
                chain.AppendFormat("[b{0}];[{1}:v][b{0}]scale2ref[o{0}][m{0}];[m{0}][o{0}]overlay=0:0", i, firstInput + i);
            return chain.ToString();
        }

        private static string Inputs(string[] paths)
        {
            return string.Concat((paths ?? new string[0]).Select(p => "-i " + Quote(p) + " "));
        }

        private static string FitInto(int maxSize)
        {
            return string.Format("scale='min(iw,{0})':'min(ih,{0})':force_original_aspect_ratio=decrease", maxSize);
        }

        #endregion

        #region Running ffmpeg

        /// <summary>
        /// Runs ffmpeg with the formatted arguments, overwriting the output. A non-zero exit, or a
        /// run longer than 10 minutes, throws with ffmpeg's error text.
        /// </summary>
        private static void Run(string format, params object[] args)
        {
            var arguments = "-y -hide_banner -loglevel error " + string.Format(CultureInfo.InvariantCulture, format, args);
            var info = new ProcessStartInfo("ffmpeg", arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
            };

            var error = new StringBuilder();
            using (var process = new Process() { StartInfo = info })
            {
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (error) error.AppendLine(e.Data); };
                process.OutputDataReceived += (s, e) => { };
                process.Start();
                process.BeginErrorReadLine();
                process.BeginOutputReadLine();

                if (!process.WaitForExit(600000))
                {
                    try { process.Kill(); } catch { }
                    throw new Exception("FFMPEG has not finished in 10 minutes: ffmpeg " + arguments);
                }
                process.WaitForExit();

                if (process.ExitCode != 0)
                    throw new Exception(string.Format("FFMPEG has failed ({0}): {1}", process.ExitCode, error.ToString().Trim()));
            }
        }

        private static string Quote(string path)
        {
            return "\"" + path.Replace("\"", string.Empty) + "\"";
        }

        private static string FormatNumber(double number)
        {
            return number.ToString("0.######", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
