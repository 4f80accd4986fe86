/*
 * Checks two ValsaVik.Shared helpers: the media extension string GetExtension gives for a file
 * name, and how long the directory from FileHelper.CreateTempDirectory lives around its callback.
 */
using System.IO;
using ValsaVik.Shared;
using Xunit;

namespace ValsaVik.Tests
{
    public class PathExtensionsTests
    {
        /// <summary>
        /// ApiClient builds its upload MIME types from this: image/jpg, video/mp4.
        /// </summary>
        [Fact]
        public void ExtensionIsTheLowercasedMediaName()
        {
            Assert.Equal("jpg", "photo.JPG".GetExtension());
            Assert.Equal("mp4", "clip.mp4".GetExtension());
            // Not every image extension is recognised: a .jpeg name gives "unknown".
            Assert.Equal("unknown", "photo.jpeg".GetExtension());
        }

        [Fact]
        public void TempDirectoryIsCreatedAndRemoved()
        {
            string path = null;
            FileHelper.CreateTempDirectory(dir => { path = dir.Path; Assert.True(Directory.Exists(path)); });

            // These run after the callback returns: the directory lay under TempPath and has been
            // removed.
            Assert.StartsWith(FileHelper.TempPath, path);
            Assert.False(Directory.Exists(path));
        }
    }
}
