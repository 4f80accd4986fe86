/*
 * Checks ImagingTools against JPEGs built in a per-test temp folder. It covers extension checks,
 * upright loading by EXIF orientation, 360-degree detection from metadata and metadata copying.
 * AssertUpright loads a file through ImagingTools, then checks its width and whether the top-left
 * pixel is red.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using ValsaVik.Common.Imaging;
using Xunit;

namespace ValsaVik.Tests
{
    public class ImagingToolsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "vv-img-" + Guid.NewGuid().ToString("N"));

        public ImagingToolsTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>A 40x20 JPEG, red on the left and blue on the right, tagged by exiftool with the given assignments.</summary>
        private string MakeJpeg(string name, params string[] tags)
        {
            var path = Path.Combine(folder, name);
            using (var bitmap = new Bitmap(40, 20))
            using (var g = Graphics.FromImage(bitmap))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 20, 20);
                g.FillRectangle(Brushes.Blue, 20, 0, 20, 20);
                bitmap.Save(path, ImageFormat.Jpeg);
            }

            if (tags.Length > 0)
            {
                // Each argument is quoted so values with spaces stay whole; -overwrite_original
                // keeps exiftool from leaving a backup copy.
                var args = string.Join(" ", tags.Concat(new[] { "-overwrite_original", path }).Select(a => "\"" + a + "\""));
                using (var exiftool = Process.Start(new ProcessStartInfo("exiftool", args) { UseShellExecute = false }))
                {
                    exiftool.WaitForExit();
                    Assert.Equal(0, exiftool.ExitCode);
                }
            }

            return path;
        }

        private static void AssertUpright(string path, int width, bool redTopLeft)
        {
            using (var image = (Bitmap)ImagingTools.LoadImage(path))
            {
                Assert.Equal(width, image.Width);
                var corner = image.GetPixel(1, 1);
                // Red outweighs blue at (1,1) exactly when the red half ends up top-left after
                // loading.
                Assert.Equal(redTopLeft, corner.R > corner.B);
            }
        }

        [Fact]
        public void FileKindsGoByExtensionIgnoringCase()
        {
            Assert.True(ImagingTools.IsImage(@"C:\e\a.JPG") && ImagingTools.IsImage("a.jpeg") && ImagingTools.IsImage("a.Png"));
            Assert.False(ImagingTools.IsImage("a.gif") || ImagingTools.IsImage("a.jpg.txt"));
            Assert.True(ImagingTools.IsGif("a.GIF") && ImagingTools.IsVideo("a.MOV") && ImagingTools.IsVideo("a.mp4"));
            Assert.False(ImagingTools.IsVideo("a.avi") || ImagingTools.IsGif("a.png"));
        }

        [Theory]
        [InlineData(1, 40, true)]
        [InlineData(3, 40, false)]
        [InlineData(6, 20, true)]
        [InlineData(8, 20, false)]
        public void LoadImageTurnsThePictureUprightByItsExifOrientation(int orientation, int width, bool redTopLeft)
        {
            // Orientation 1 stays 40 wide with red on the left, and 3 turns it half round so blue
            // is top-left. Orientations 6 and 8 are quarter turns that make it 20 wide, with red
            // top-left for 6 and blue for 8.
            AssertUpright(MakeJpeg("o.jpg", "-Orientation#=" + orientation), width, redTopLeft);
        }

        [Theory]
        [InlineData(true, "-XMP-GPano:ProjectionType=equirectangular")]
        [InlineData(true, "-Make=Ricoh", "-Model=Ricoh Theta S")]
        [InlineData(false, "-Make=Ricoh", "-Model=Ricoh GR")]
        public void Is360ImageReadsExiftoolMetadata(bool expected, params string[] tags)
        {
            // Either a GPano equirectangular projection tag or the listed camera make with the
            // matching model counts as 360; the same make with another model does not.
            Assert.Equal(expected, ImagingTools.Is360Image(MakeJpeg(Guid.NewGuid() + ".jpg", tags)));
        }

        [Fact]
        public void CopyMetadataCarriesTheTagsAndResetsOrientationWhenAsked()
        {
            var source = MakeJpeg("source.jpg", "-Orientation#=6", "-Make=Ricoh");
            var kept = MakeJpeg("kept.jpg");
            var reset = MakeJpeg("reset.jpg");

            // Without resetOrientation the copied orientation 6 makes kept.jpg load 20 wide; with
            // it, reset.jpg keeps the other tags but loads 40 wide, as drawn.
            ImagingTools.CopyMetadata(source, kept);
            ImagingTools.CopyMetadata(source, reset, resetOrientation: true);

            Assert.Equal("Ricoh", ExifToolHelper.GetMetadata(reset).CameraManufacturer);
            AssertUpright(kept, 20, true);
            AssertUpright(reset, 40, true);
        }
    }
}
