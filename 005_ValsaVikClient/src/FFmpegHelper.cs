/*
 * Reads metadata and still frames from video files by running ffmpeg. GetVideoInfo runs ffmpeg
 * with only an input, then parses the text it prints with regular expressions. GetVideoImage
 * without a time uses that parsed duration to take the middle frame. The timed overload writes one
 * JPEG to a scratch file in WorkingFolder, reads it back and deletes it. RunCommand collects both
 * output streams with a three-minute limit and runs the command once more when nothing came back.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;
using System.IO;

namespace ValsaVik.Client
{
    /// <summary>
    /// Runs ffmpeg as a child process, found through the working directory or PATH (Windows adds
    /// the .exe), and parses its text output.
    /// </summary>
    public static class FFMPEGHelper
    {        
        static private void RunFFmpegCommand(string parameters, out string output, out string error, string workingDirectory = "")
        {
            RunCommand("ffmpeg", parameters, out output, out error, workingDirectory);
        }

        /// <summary>
        /// Both streams are collected asynchronously, so a full pipe cannot stall the process. If
        /// neither stream produced text, the command runs a second time with synchronous reads, and
        /// the method throws if that run is also silent.
        /// </summary>
        static private void RunCommand(string exeFile, string parameters, out string output, out string error, string workingDirectory = "")
        {            
            CheckWorkingDirectory();

            output = string.Empty;
            error = string.Empty;

            ProcessStartInfo info = new ProcessStartInfo(exeFile, parameters)
            {
                UseShellExecute = false,
                CreateNoWindow = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,                
            };

            if (!string.IsNullOrEmpty(workingDirectory))
            {
                info.WorkingDirectory = workingDirectory;
            }
                   
            StringBuilder outputStringBuilder = new StringBuilder();
            StringBuilder errorStringBuilder = new StringBuilder();

            using (Process p1 = new Process())
            {
                p1.StartInfo = info;
                p1.EnableRaisingEvents = true;

                p1.OutputDataReceived += (s, args) =>
                {
                    outputStringBuilder.AppendLine(args.Data);
                };

                p1.ErrorDataReceived += (s, args) =>
                {
                    errorStringBuilder.AppendLine(args.Data);
                };

                p1.Start();

                p1.BeginOutputReadLine();
                p1.BeginErrorReadLine();

                // If the process exits within 180000 ms (three minutes), the call without a
                // timeout also waits for the asynchronous readers to drain. Otherwise the process
                // is killed below.
                if (p1.WaitForExit(180000))
                    p1.WaitForExit();

                try
                {
                    if (!p1.HasExited)
                        p1.Kill();
                }
                catch { }

                error = errorStringBuilder.ToString().Trim();
                output = outputStringBuilder.ToString().Trim();
            }

            // The second run reuses the same start info and reads each stream to its end, with the
            // same three-minute limit before the kill.
            if (string.IsNullOrEmpty(error) && string.IsNullOrEmpty(output))
            {
                using (Process p2 = new Process())
                {                    
                    p2.StartInfo = info;
                    p2.Start();

                    var errorTask = p2.StandardError.ReadToEndAsync();
                    var outputTask = p2.StandardOutput.ReadToEndAsync();

                    p2.WaitForExit(180000);

                    try
                    {
                        if (!p2.HasExited)
                            p2.Kill();
                    }
                    catch { }

                    error = errorTask.Result;
                    output = outputTask.Result;
                }

                if (string.IsNullOrEmpty(error) && string.IsNullOrEmpty(output))
                {
                    throw new Exception("No response from FFMPEG");
                }
            }                                              
        }        

        /// <summary>
        /// Takes the frame at half the parsed duration. If no duration was parsed, it is zero and
        /// the first frame is taken.
        /// </summary>
        public static byte[] GetVideoImage(string sourcePath, int? maxSize = null)
        {                        
            var info = GetVideoInfo(sourcePath);
            return GetVideoImage(sourcePath, info.Duration.TotalSeconds / 2d, maxSize);
        }

        public static VideoInfo GetVideoInfo(string path)
        {
            string output = string.Empty;
            string error = string.Empty;

            var result = new VideoInfo();

            result.Path = path;
            // Given only an input, ffmpeg describes the file on standard error, so the error text
            // becomes RawInfo.
            RunFFmpegCommand(string.Format("-i \"{0}\"", QuoteSafe(path)), out output, out error, "");

            result.RawInfo = error;

            Regex r = new Regex(@"[D|d]uration:.((\d|:|\.)*)");
            Match m = r.Match(result.RawInfo);
            if (m.Success)
            {
                string duration = m.Groups[1].Value;
                string[] timepieces = duration.Split(new char[] { ':', '.' });
                // Example: "00:01:23.45" splits into four pieces and gives 1 minute 23 seconds and
                // 450 ms, since the hundredths are multiplied by 10. Any other piece count leaves
                // Duration at zero.
                if (timepieces.Length == 4)
                {
                    result.Duration = new TimeSpan(0, System.Convert.ToInt16(timepieces[0]),
                        System.Convert.ToInt16(timepieces[1]),
                        System.Convert.ToInt16(timepieces[2]),
                        System.Convert.ToInt16(timepieces[3]) * 10);
                }
            }

            // Example: "bitrate: 1205 kb/s" gives 1205. The bit rate stays 0 if it is absent or
            // fails to parse.
            r = new Regex(@"[B|b]itrate:.((\d|:)*)");
            m = r.Match(result.RawInfo);
            double bitrate = 0;
            if (m.Success)
            {
                double.TryParse(m.Groups[1].Value, out bitrate);
            }

            result.BitRate = bitrate;

            // Keeps the rest of the first line that contains "Audio:", and likewise for "Video:"
            // below.
            r = new Regex(@"[A|a]udio:.*");
            m = r.Match(result.RawInfo);
            if (m.Success)
            {
                result.AudioFormat = m.Value;
            }

            r = new Regex(@"[V|v]ideo:.*");
            m = r.Match(result.RawInfo);
            if (m.Success)
            {
                result.VideoFormat = m.Value;
            }

            // Takes the first pair of two to four digits joined by 'x' found anywhere in the text,
            // for example 1920x1080.
            r = new Regex(@"(\d{2,4})x(\d{2,4})");
            m = r.Match(result.RawInfo);
            if (m.Success)
            {
                int width = 0;
                int height = 0;
                int.TryParse(m.Groups[1].Value, out width);
                int.TryParse(m.Groups[2].Value, out height);

                result.Width = width;
                result.Height = height;
            }

            return result;
        }

        public static byte[] GetVideoImage(string sourcePath, double time, int? maxSize = null)
        {                                    
            CheckWorkingDirectory();
            // A GUID file name keeps concurrent calls from writing to the same scratch file.
            string output = Path.Combine(WorkingFolder, Guid.NewGuid().ToString() + ".jpg");

            try
            {
                string outputStr = string.Empty;
                string error = string.Empty;
                // The arguments are the quoted source, the output path, the seek time and an
                // optional scale filter. With maxSize 320, a 1920x1080 frame is scaled to 320x180
                // to fit a 320 square.
                RunFFmpegCommand(string.Format("-i \"{0}\" -vcodec mjpeg -ss {2} -vframes 1 {3} -y \"{1}\"", QuoteSafe(sourcePath), output, FormatNumber(time),
                    maxSize.HasValue ? string.Format("-vf scale=w={0}:h={0}:force_original_aspect_ratio=decrease", maxSize.Value) : ""), out outputStr, out error);

                // Throws with ffmpeg's error text when the JPEG is missing or empty.
                CheckResult(error, output);

                return File.ReadAllBytes(output);
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Getting image from video {0} has failed", sourcePath), ex);
            }
            finally
            {
                try
                {
                    // The scratch file is removed whether the call succeeded or failed.
                    File.Delete(output);
                }
                catch { }
            }
        }

        private static void CheckWorkingDirectory()
        {
            if (!Directory.Exists(WorkingFolder)) Directory.CreateDirectory(WorkingFolder);
        }

        private static void CheckResult(string error, string path)
        {
            var fileInfo = new FileInfo(path);
            if (!fileInfo.Exists || fileInfo.Length == 0)
                throw new Exception(error);
        }

        private static string FormatNumber(double number)
        {
            // Invariant culture with three decimals: 12.5 becomes "12.500", never "12,500".
            return string.Format(CultureInfo.InvariantCulture, "{0:0.000}", number);
        }

        private static string QuoteSafe(string value)
        {
            // Strips double quotes so the path cannot close its quoted argument early. Null stays
            // null.
            return value?.Replace("\"", string.Empty);
        }

        // Full, so that ffmpeg does not take the "C:" of a relative path (where there are no drives) for a protocol.
        private static string WorkingFolder = Path.GetFullPath(@"C:\cyrivik social\Cache");

        
    }

    /// <summary>
    /// Fields that GetVideoInfo cannot find keep their defaults: zero duration, 0 for numbers, null
    /// for strings.
    /// </summary>
    public class VideoInfo
    {
        public TimeSpan Duration { get; set; }

        public double BitRate { get; set; }

        public string AudioFormat { get; set; }

        public string VideoFormat { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public string RawInfo { get; set; }
        
        public string Path { get; set; }        
    }    
}
