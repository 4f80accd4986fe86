using System;
using System.Linq;

namespace ValsaVik.SocialNetworking.FFMPEG
{
    /// <summary>
    /// Video information retrieved from ffmpeg.exe
    /// </summary>
    public class VideoInfo
    {
        /// <summary>
        /// Duration
        /// </summary>
        public TimeSpan Duration { get; set; }

        /// <summary>
        /// Bit rate
        /// </summary>
        public double BitRate { get; set; }

        /// <summary>
        /// Audio format
        /// </summary>
        public string AudioFormat { get; set; }

        /// <summary>
        /// Video format
        /// </summary>
        public string VideoFormat { get; set; }

        /// <summary>
        /// Height
        /// </summary>
        public int Height { get; set; }

        /// <summary>
        /// Width
        /// </summary>
        public int Width { get; set; }

        /// <summary>
        /// Raw info
        /// </summary>
        public string RawInfo { get; set; }

        /// <summary>
        /// Path to the video file
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// Frames per second
        /// </summary>
        public double Fps { get;  set; }
    }
}
