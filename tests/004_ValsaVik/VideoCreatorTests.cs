/*
 * Feeds two small generated JPEGs into the started VideoCreator, with the animation set to two
 * photos of half a second each at size 64. It then polls the event's file list for up to two
 * minutes until a.mp4 appears. It checks that the video is listed with a.gif as its alternative,
 * that only the GIF is listed after the photos, and that the MP4 in the iPad cache lasts about a
 * second. Dispose stops the creator, removes the event's files and folder, and restores the saved
 * event name and animation settings.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using ValsaVik.Classes;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The animation: processed event photos handed to VideoCreator, as the main window does for
    /// each photo of the animation source, become an MP4 and a GIF through ffmpeg.
    /// </summary>
    [Collection("ConfigManager")]
    public class VideoCreatorTests : IDisposable
    {
        readonly string eventName = ConfigManager.EventName;
        readonly int numPhotos = ConfigManager.AnimationNumPhotos;
        readonly double imageLength = ConfigManager.AnimationImageLength;
        readonly int size = ConfigManager.AnimationSize;

        public VideoCreatorTests()
        {
            ConfigManager.EventName = "vv animation test " + Guid.NewGuid().ToString("N");
        }

        public void Dispose()
        {
            VideoCreator.Instance.StopAndWait();
            ConfigManager.EventStatus.ClearFiles();
            Directory.Delete(ImageHelper.EventPath, true);
            ConfigManager.EventName = eventName;
            ConfigManager.AnimationNumPhotos = numPhotos;
            ConfigManager.AnimationImageLength = imageLength;
            ConfigManager.AnimationSize = size;
        }

        [Fact]
        public void SetOfPhotosBecomesAnMp4AndGifListedAfterThem()
        {
            // Two photos of 0.5 s each give an expected length of 1 s; the duration check below
            // accepts anything from 0.95 s up.
            ConfigManager.AnimationNumPhotos = 2;
            ConfigManager.AnimationImageLength = 0.5;
            ConfigManager.AnimationSize = 64;
            VideoCreator.Instance.Start();

            foreach (var name in new[] { "a.jpg", "b.jpg" })
            {
                string path = Path.Combine(ImageHelper.EventPath, name);
                using (var photo = new Bitmap(80, 60))
                    photo.Save(path, ImageFormat.Jpeg);
                ConfigManager.EventStatus.AddFile(path, false);
                VideoCreator.Instance.AddImage(path, false, true);
            }

            var watch = Stopwatch.StartNew();
            EventFileInfo video;
            // Polls every 200 ms; the output names follow the first photo, a.jpg.
            while ((video = ConfigManager.EventStatus.GetFileByName("a.mp4")) == null && watch.Elapsed < TimeSpan.FromMinutes(2))
                Thread.Sleep(200);

            Assert.NotNull(video);
            Assert.Equal(EventFileType.Video, video.Type);
            Assert.Equal("a.gif", video.AlternativeFile.Name);
            Assert.Equal(new[] { "a.jpg", "b.jpg", "a.gif" }, ConfigManager.EventStatus.GetFiles().Select(f => f.Name).ToArray());
            var info = SocialNetworking.FFMPEG.FFMPEGHelper.GetVideoInfo(Path.Combine(ImageHelper.IPadCache, "a.mp4"));
            // Each photo is shown for its image length, the last one too.
            Assert.True(info.Duration >= TimeSpan.FromSeconds(0.95), info.Duration.ToString());
        }
    }
}
