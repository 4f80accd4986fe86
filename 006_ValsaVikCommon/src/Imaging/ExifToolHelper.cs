using System;
using System.Diagnostics;

namespace ValsaVik.Common.Imaging
{
    /// <summary>
    /// Runs exiftool to read a file's metadata as XML and to copy metadata between files.
    /// </summary>
    public static class ExifToolHelper
    {
        /// <summary>
        /// The exiftool executable, found on the PATH unless set otherwise.
        /// </summary>
        public static string ExifToolPath { get; set; } = "exiftool";

        public static ImageMetadata GetMetadata(string path)
        {
            return new ImageMetadata(Run("-X", path));
        }

        /// <summary>
        /// Copies all tags of <paramref name="sourceFile"/> into <paramref name="destinationFile"/>; with
        /// <paramref name="resetOrientation"/> the copy's Orientation is set to 1 (upright).
        /// </summary>
        public static void CopyMetadata(string sourceFile, string destinationFile, bool resetOrientation)
        {
            if (resetOrientation)
            {
                Run("-overwrite_original", "-TagsFromFile", sourceFile, "-all:all", "-n", "-Orientation=1", destinationFile);
            }
            else
            {
                Run("-overwrite_original", "-TagsFromFile", sourceFile, "-all:all", destinationFile);
            }
        }

        private static string Run(params string[] args)
        {
            var info = new ProcessStartInfo(ExifToolPath, string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                CreateNoWindow = true
            };

            using (var process = Process.Start(info))
            {
                var errors = process.StandardError.ReadToEndAsync();
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("exiftool failed: " + errors.Result);
                }

                return output;
            }
        }
    }
}
