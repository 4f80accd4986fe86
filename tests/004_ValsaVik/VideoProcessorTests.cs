/*
 * Checks that VideoProcessor adds videos to the event as Video files and places them in the iPad
 * cache. The first test makes ffmpeg clips in a side folder and moves them into a folder watched
 * by FolderImageSource; the .mov comes out as other.mp4. The second test adds two clips, both
 * named clip.mp4, straight to the processor and expects the second one stored as clip_(1).mp4.
 * Each test runs under a fresh event name, and Dispose stops the processor, clears the event's
 * files and folder and restores the name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ValsaVik.Classes;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// Videos dropped in a watched folder go, as the main window joins them, through
    /// FolderImageSource to VideoProcessor and into the event the kiosks list; a .mov becomes an MP4.
    /// </summary>
    [Collection("ConfigManager")]
    public class VideoProcessorTests : IDisposable
    {
        readonly string folder = Path.Combine(Path.GetTempPath(), "vv_videos_" + Guid.NewGuid().ToString("N"));
        readonly string eventName = ConfigManager.EventName;

        public VideoProcessorTests()
        {
            Directory.CreateDirectory(folder);
            ConfigManager.EventName = "vv video test " + Guid.NewGuid().ToString("N");
        }

        public void Dispose()
        {
            VideoProcessor.Instance.StopAndWait();
            ConfigManager.EventStatus.ClearFiles();
            if (Directory.Exists(ImageHelper.EventPath))
                Directory.Delete(ImageHelper.EventPath, true);
            Directory.Delete(folder, true);
            ConfigManager.EventName = eventName;
        }

        static void Clip(string path)
        {
            // Writes a one-second, 160x120, 10 fps ffmpeg test pattern to the path; the extension
            // picks the container, and -y overwrites an existing file.
            using (var ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-loglevel error -y -f lavfi -i testsrc=size=160x120:rate=10 -t 1 -pix_fmt yuv420p \"" + path + "\"") { UseShellExecute = false }))
                ffmpeg.WaitForExit();
        }

        [Fact]
        public void Mp4AndMovFromWatchedFolderAreProcessedIntoTheEvent()
        {
            // The clips are made outside the watched folder and only moved in once complete.
            string made = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(made);
            Clip(Path.Combine(made, "clip.mp4"));
            Clip(Path.Combine(made, "other.mov"));

            var source = new FolderImageSource(new FolderImageSourceSettings { Path = folder, ProcessingDelay = 1 });
            VideoProcessor.Instance.Start();
            source.Start();
            try
            {
                foreach (var file in Directory.GetFiles(made))
                    File.Move(file, Path.Combine(folder, Path.GetFileName(file)));
                var watch = Stopwatch.StartNew();
                // Polls until both names are listed or 60 s pass; the asserts after the loop show
                // which one is missing.
                while ((ConfigManager.EventStatus.GetFileByName("clip.mp4") == null || ConfigManager.EventStatus.GetFileByName("other.mp4") == null) && watch.Elapsed < TimeSpan.FromSeconds(60))
                    Thread.Sleep(200);
            }
            finally
            {
                source.Stop();
                Directory.Delete(made, true);
            }

            Assert.Equal(EventFileType.Video, ConfigManager.EventStatus.GetFileByName("clip.mp4")?.Type);
            Assert.Equal(EventFileType.Video, ConfigManager.EventStatus.GetFileByName("other.mp4")?.Type);
            Assert.True(File.Exists(Path.Combine(ImageHelper.IPadCache, "other.mp4")));
        }

        [Fact]
        public void ASecondVideoOfTheSameNameIsKeptBesideTheFirst()
        {
            VideoProcessor.Instance.Start();
            foreach (string name in new[] { "first", "second" })
            {
                // Separate subfolders let both source files carry the same name, clip.mp4.
                string clip = Path.Combine(folder, name, "clip.mp4");
                Directory.CreateDirectory(Path.GetDirectoryName(clip));
                Clip(clip);
                VideoProcessor.Instance.AddFile(clip, false);
            }

            var watch = Stopwatch.StartNew();
            while ((ConfigManager.EventStatus.GetFileByName("clip.mp4") == null || ConfigManager.EventStatus.GetFileByName("clip_(1).mp4") == null) && watch.Elapsed < TimeSpan.FromSeconds(60))
                Thread.Sleep(200);

            Assert.True(File.Exists(Path.Combine(ImageHelper.IPadCache, "clip.mp4")));
            Assert.True(File.Exists(Path.Combine(ImageHelper.IPadCache, "clip_(1).mp4")));
        }
    }
}
