/*
 * Drives the command-file watcher end to end: a PNG and an empty command file are made in a
 * private temp folder, ImageProcessor and the watcher are started, and two lines are appended
 * while the test polls the event's file list. Field initialisers capture the global registry root
 * and event name before the constructor replaces them with unique values. Dispose stops both
 * workers before deleting the folders and the registry key and restoring those globals. The shared
 * "ConfigManager" collection stops xUnit from running this class in parallel with the others that
 * change the same static state.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using ValsaVik.Classes;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// Lines another program appends to the command file hand their photos to ImageProcessor; the
    /// line reached is kept in the registry (a key of the test's own).
    /// </summary>
    [Collection("ConfigManager")]
    public class CommandFileWatcherTests : IDisposable
    {
        readonly string rootKey = @"Software\ValsaVik.Tests\" + Guid.NewGuid().ToString("N");
        /// <summary>
        /// Field initialisers run before the constructor body, so this holds the root that was in
        /// use before this test.
        /// </summary>
        readonly string previousRootKey = RegistryHelper.RootKey;
        readonly string eventName = ConfigManager.EventName;
        readonly string folder = Path.Combine(Path.GetTempPath(), "vv_commands_" + Guid.NewGuid().ToString("N"));

        public CommandFileWatcherTests()
        {
            RegistryHelper.RootKey = rootKey;
            ConfigManager.EventName = "vv command test " + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            CommandFileWatcher.Instance.Stop();
            ImageProcessor.Instance.StopAndWait();
            ConfigManager.EventStatus.ClearFiles();
            // Removes the event folder that ImageProcessor wrote the converted JPEG into.
            Directory.Delete(ImageHelper.EventPath, true);
            Directory.Delete(folder, true);
            Registry.CurrentUser.DeleteSubKeyTree(rootKey, false);
            RegistryHelper.RootKey = previousRootKey;
            ConfigManager.EventName = eventName;
        }

        [Fact]
        public void PhotoNamedInTheCommandFileIsProcessedIntoTheEvent()
        {
            // A PNG, which ImageProcessor converts to the event's JPEG.
            string photo = Path.Combine(folder, "shot.png");
            using (var bitmap = new Bitmap(40, 30))
                bitmap.Save(photo, ImageFormat.Png);
            string commands = Path.Combine(folder, "commands.txt");
            File.WriteAllText(commands, "");

            // Started before any line is appended, so it is already running when the watcher hands
            // over the photo.
            ImageProcessor.Instance.Start();
            // Resetting the position to 0 before Start makes the watcher read both appended lines.
            CommandFileWatcher.Instance.CurrentLine = 0;
            CommandFileWatcher.Instance.Start(commands);
            // The unrecognised first line comes before the photo line, so it must not stop the
            // line after it from being handled.
            File.AppendAllText(commands, "unknown command\n" + photo + "\n");

            // Polls every 100 ms for up to 30 s; on timeout the loop simply ends and the asserts
            // below fail.
            var watch = Stopwatch.StartNew();
            while (ConfigManager.EventStatus.GetFileByName("shot.jpg") == null && watch.Elapsed < TimeSpan.FromSeconds(30))
                Thread.Sleep(100);

            Assert.True(File.Exists(Path.Combine(ImageHelper.EventPath, "shot.jpg")));
            Assert.NotNull(ConfigManager.EventStatus.GetFileByName("shot.jpg"));
            // The value 2 means the watcher counted both lines, the unknown command included, and
            // stored that position in the registry.
            Assert.Equal(2, RegistryHelper.GetFromRegistryInt("CommandFileLine", 0));
        }
    }
}
