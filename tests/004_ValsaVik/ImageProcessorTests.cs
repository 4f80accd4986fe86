/*
 * These tests run the image pipeline end to end and check the files it produces in the event
 * folder, the iPad cache and the thumbnails, and the entry it adds to the event status. Two tests
 * go through a FolderImageSource that watches a temporary folder, and one hands files straight to
 * ImageProcessor.AddFile. Every test starts the shared ImageProcessor.Instance, and Dispose stops
 * it before deleting the folders it wrote to. The constructor gives each test its own folder and
 * event name, and Dispose restores the four ConfigManager values read when the instance was
 * created. The "ConfigManager" collection keeps xUnit from running these tests in parallel with
 * other classes in that collection, since they change the same static settings.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using ValsaVik.Classes;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// A photo dropped in a watched folder goes, as the main window joins them, through
    /// FolderImageSource to ImageProcessor and into the event.
    /// </summary>
    [Collection("ConfigManager")]
    public class ImageProcessorTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own watched folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "vv_folder_" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// These initializers run before the constructor body, so they capture the values from
        /// before any test changed them, and Dispose puts them back.
        /// </summary>
        readonly string eventName = ConfigManager.EventName;
        readonly string portOverlay = ConfigManager.PortOverlayPath;
        readonly bool enableOverlay = ConfigManager.EnableOverlay;
        readonly int iPadQuality = ConfigManager.IPadImageQuality;

        public ImageProcessorTests()
        {
            Directory.CreateDirectory(folder);
            // The event name is replaced for each test and restored in Dispose.
            ConfigManager.EventName = "vv image test " + Guid.NewGuid().ToString("N");
        }

        public void Dispose()
        {
            // This has to happen before the deletes below, because the processor's output lives in
            // those folders.
            ImageProcessor.Instance.StopAndWait();
            ConfigManager.EventStatus.ClearFiles();
            // This is a recursive delete of the event folder, which also removes the processed
            // copies the tests asserted on.
            Directory.Delete(ImageHelper.EventPath, true);
            Directory.Delete(folder, true);
            ConfigManager.EventName = eventName;
            ConfigManager.PortOverlayPath = portOverlay;
            ConfigManager.EnableOverlay = enableOverlay;
            ConfigManager.IPadImageQuality = iPadQuality;
        }

        /// <summary>
        /// Rotated upright, overlaid with the portrait overlay, sized for the iPads, and taken only
        /// after the source's processing delay (seconds, as its editor shows it).
        /// </summary>
        [Fact]
        public void PhotoFromWatchedFolderIsProcessedIntoTheEvent()
        {
            // Portrait overlay: an opaque red top-left corner, transparent elsewhere.
            ConfigManager.PortOverlayPath = Path.Combine(folder, "overlay.png");
            // The overlay is 2:3, like the 200x300 rotated photo. The red check at (20,20) lies
            // outside the 10x10 corner at the overlay's own size, so it passes only if the overlay
            // is stretched, which makes the corner 100x100.
            using (var overlay = new Bitmap(20, 30))
            {
                using (var g = Graphics.FromImage(overlay)) g.FillRectangle(Brushes.Red, 0, 0, 10, 10);
                overlay.Save(ConfigManager.PortOverlayPath);
            }
            // Overlay and iPad quality are restored in Dispose. With 100 here, the iPad copy is
            // expected to be 100 pixels high, just as the strip test's 300 expects a 300-high
            // copy.
            ConfigManager.EnableOverlay = true;
            ConfigManager.IPadImageQuality = 100;

            string processed = null;
            // The callback stores the path before calling Set, so the path is ready to read once
            // Wait returns.
            var done = new ManualResetEventSlim();
            // The *.jpg filter keeps overlay.png, which sits in the same watched folder, from
            // being picked up. Rotating Right turns the 300x200 photo into the expected 200x300,
            // and a delay of 2 matches the two-second lower bound checked below.
            var settings = new FolderImageSourceSettings { Path = folder, Filter = "*.jpg", ImageRotation = ImageRotation.Right, ProcessingDelay = 2 };
            var source = new FolderImageSource(settings, p => { processed = p; done.Set(); });
            // The processor is started before the source begins watching, so any file the source
            // finds can be handed on at once.
            ImageProcessor.Instance.Start();
            source.Start();
            try
            {
                // Landscape photo: left half green, right half blue.
                var watch = Stopwatch.StartNew();
                // The stopwatch runs from before the file exists, so Elapsed is an upper bound on
                // the time since creation, and the two-second check cannot pass early.
                using (var photo = new Bitmap(300, 200))
                {
                    // Lime is pure green, which the G > 200 check looks for, and the blue right
                    // half is tested with B > 200.
                    using (var g = Graphics.FromImage(photo)) { g.Clear(Color.Blue); g.FillRectangle(Brushes.Lime, 0, 0, 150, 200); }
                    photo.Save(Path.Combine(folder, "photo.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                }

                // Wait returns false after 60 seconds, so a file that never gets processed fails
                // the test instead of hanging it.
                Assert.True(done.Wait(60000));
                Assert.True(watch.Elapsed >= TimeSpan.FromSeconds(2));
            }
            finally
            {
                // The source is stopped in finally, so a failed wait still ends the watching
                // before Dispose deletes the folder.
                source.Stop();
            }

            Assert.Equal(Path.Combine(ImageHelper.EventPath, "photo.jpg"), processed);
            using (var result = new Bitmap(processed))
            {
                Assert.Equal(new Size(200, 300), result.Size);
                Assert.True(result.GetPixel(20, 20).R > 200, "overlay");
                // Turning clockwise maps an original column x to the new row y. The point (150,60)
                // therefore comes from x = 60 (the green half), and (100,250) comes from x = 250
                // (the blue half).
                Assert.True(result.GetPixel(150, 60).G > 200, "left side turned to the top");
                Assert.True(result.GetPixel(100, 250).B > 200, "right side turned to the bottom");
            }
            using (var iPad = new Bitmap(Path.Combine(ImageHelper.IPadCache, "photo.jpg")))
                Assert.Equal(100, iPad.Height);
            Assert.Equal(EventFileType.Image, ConfigManager.EventStatus.GetFileByName("photo.jpg").Type);
        }

        /// <summary>
        /// A 2x6 source keeps the left strip of a two-strip print; the iPad copy and the thumbnail
        /// keep the strip's 1:3 proportions.
        /// </summary>
        [Fact]
        public void StripFromA2x6SourceKeepsItsProportionsInTheIPadCopyAndThumbnail()
        {
            // At 300 the iPad copy of a 300x900 strip should come out at 100x300, the same 1:3
            // ratio.
            ConfigManager.IPadImageQuality = 300;
            var done = new ManualResetEventSlim();
            // The path passed to the callback is ignored; the test only needs to know that
            // processing finished.
            var source = new FolderImageSource(new FolderImageSourceSettings { Path = folder, Filter = "*.jpg", Create2x6 = true }, p => done.Set());
            ImageProcessor.Instance.Start();
            source.Start();
            try
            {
                // The print is left blank because only the sizes of the outputs are checked.
                using (var print = new Bitmap(600, 900))
                    print.Save(Path.Combine(folder, "strip.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                Assert.True(done.Wait(60000));
            }
            finally
            {
                source.Stop();
            }

            // The strip is the left half: 600 / 2 = 300 wide and the full 900 high.
            using (var strip = new Bitmap(Path.Combine(ImageHelper.EventPath, "strip.jpg")))
                Assert.Equal(new Size(300, 900), strip.Size);
            using (var iPad = new Bitmap(Path.Combine(ImageHelper.IPadCache, "strip.jpg")))
                Assert.Equal(new Size(100, 300), iPad.Size);
            // The thumbnail is 200x600, still 1:3.
            using (var thumbnail = new Bitmap(Path.Combine(ImageHelper.Thumbnails, "strip.jpg")))
                Assert.Equal(new Size(200, 600), thumbnail.Size);
        }

        /// <summary>
        /// Two GIFs named a.gif are added one after the other, red first, then blue. The second
        /// must be stored as a_(1).gif instead of overwriting the first.
        /// </summary>
        [Fact]
        public void ASecondGifOfTheSameNameIsKeptBesideTheFirst()
        {
            ImageProcessor.Instance.Start();
            foreach (var color in new[] { Color.Red, Color.Blue })
            {
                // The color name gives each GIF its own subfolder, so both files can share the
                // name a.gif.
                string gif = Path.Combine(folder, color.Name, "a.gif");
                Directory.CreateDirectory(Path.GetDirectoryName(gif));
                using (var bitmap = new Bitmap(40, 30))
                {
                    using (var g = Graphics.FromImage(bitmap)) g.Clear(color);
                    bitmap.Save(gif, System.Drawing.Imaging.ImageFormat.Gif);
                }
                ImageProcessor.Instance.AddFile(SocialNetworking.FileSource.Folder, gif);
            }

            string second = Path.Combine(ImageHelper.IPadCache, "a_(1).gif");
            var watch = Stopwatch.StartNew();
            // This polls every 200 ms for up to 30 seconds. It does not assert on timeout; if the
            // file never appears, the Bitmap constructor below throws and fails the test.
            while (!File.Exists(second) && watch.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(200);

            // The first file keeps its red, so the second GIF did not replace it.
            using (var first = new Bitmap(Path.Combine(ImageHelper.IPadCache, "a.gif")))
                Assert.True(first.GetPixel(1, 1).R > 200);
            using (var kept = new Bitmap(second))
                Assert.True(kept.GetPixel(1, 1).B > 200);
        }
    }
}
