/*
 * Checks FileHelper against a fresh temp folder that ClearDirectory removes after each test.
 * WaitOnFile must block while another handle holds the file exclusively, and throw
 * WaitOnFileException when an empty file never fills in time. It must return at once when its stop
 * condition holds. GetUniqueName keeps a free name and appends _(n) past taken ones.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using ValsaVik.Common.Helpers;
using Xunit;

namespace ValsaVik.Tests
{
    public class FileHelperTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "vv-fh-" + Guid.NewGuid().ToString("N"));

        public FileHelperTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            FileHelper.ClearDirectory(folder, true);
        }

        [Fact]
        public void WaitOnFileReturnsOnceTheWriterLetsGo()
        {
            var path = Path.Combine(folder, "photo.jpg");
            var writer = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None);
            writer.WriteByte(1);
            // The exclusive handle is closed after 600 ms on another thread, so the wait must last
            // at least about 500 ms.
            var release = Task.Delay(600).ContinueWith(t => writer.Dispose());
            var watch = Stopwatch.StartNew();

            FileHelper.WaitOnFile(path, TimeSpan.FromSeconds(20));

            Assert.True(release.IsCompleted);
            Assert.InRange(watch.ElapsedMilliseconds, 500, 15000);
            Assert.Equal(new byte[] { 1 }, FileHelper.ReadAllBytes(path));
        }

        [Fact]
        public void WaitOnFileTimesOutOnAnEmptyFileUnlessTheStopConditionHolds()
        {
            var path = Path.Combine(folder, "empty.jpg");
            File.WriteAllBytes(path, new byte[0]);

            Assert.Throws<WaitOnFileException>(() => FileHelper.WaitOnFile(path, TimeSpan.FromMilliseconds(300)));
            FileHelper.WaitOnFile(path, () => true);
        }

        [Fact]
        public void GetUniqueNameNumbersTakenNamesAndKeepsFreeOnes()
        {
            var path = Path.Combine(folder, "a b.jpg");
            Assert.Equal(path, FileHelper.GetUniqueName(path));

            File.WriteAllText(path, "x");
            File.WriteAllText(Path.Combine(folder, "a b_(1).jpg"), "x");

            // With a b.jpg and a b_(1).jpg both taken, the next free name is a b_(2).jpg, and the
            // space is kept.
            Assert.Equal(Path.Combine(folder, "a b_(2).jpg"), FileHelper.GetUniqueName(path));
        }
    }
}
