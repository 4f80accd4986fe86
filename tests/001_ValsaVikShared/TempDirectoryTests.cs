/*
 * Checks how TempDirectory builds paths: a given name keeps its base but takes the requested
 * extension, and a random name is a 36-character GUID form plus the extension.
 */
using System.IO;
using ValsaVik.Shared;
using Xunit;

namespace ValsaVik.Tests
{
    public class TempDirectoryTests
    {
        [Fact]
        public void FilesAreNamedWithTheLowercasedMediaExtension()
        {
            var dir = new TempDirectory(Path.GetTempPath());

            Assert.Equal(Path.Combine(Path.GetTempPath(), "photo.png"), dir.GetPath("photo.jpeg", MediaExtensions.Png));
            Assert.EndsWith(".mov", dir.GetRandomPath(MediaExtensions.Mov));
            // The extension is accepted with or without its leading dot.
            Assert.Matches(@"[0-9a-f-]{36}\.mp4$", dir.GetRandomPath(".mp4"));
            Assert.Matches(@"[0-9a-f-]{36}\.mp4$", dir.GetRandomPath("mp4"));
        }
    }
}
