/*
 * Checks three things about an Event Cloud event, all in EventCloudServer mode against a fresh
 * registry key. First, how ApplyEventSettings copies a selected event's JSON into ConfigManager's
 * properties. Second, that reloading the cached events raises EventPublished only on the change
 * from unpublished to published. Third, that EventStatus.AddFile puts a single job on
 * EventCloudUploadHelper's queue. Dispose empties that queue and the microsite URL, which live on
 * shared singletons, before removing the key and going back to DeviceServer with a reload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using Newtonsoft.Json;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using ValsaVik.EventCloud;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The Event Cloud mode's event: its settings taken into ConfigManager, its publication seen
    /// on reloading the cached events and its files handed to the gallery upload queue. The
    /// registry is a key of its own, removed afterwards.
    /// </summary>
    [Collection("ConfigManager")]
    public class EventCloudEventTests : IDisposable
    {
        readonly string rootKey = @"Software\ValsaVik.Tests\" + Guid.NewGuid().ToString("N");
        readonly string previousRootKey = RegistryHelper.RootKey;

        public EventCloudEventTests()
        {
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            RegistryHelper.RootKey = rootKey;
            ConfigManager.AppMode = AppModes.EventCloudServer;
            ConfigManager.LoadFromRegistry();
        }

        public void Dispose()
        {
            // The queue and EventStatus are not part of the registry, so a registry reset alone
            // would leave them filled for the next test.
            EventCloudUploadHelper.Instance.Clear();
            ConfigManager.EventStatus.MicrositeBaseUrl = string.Empty;
            Registry.CurrentUser.DeleteSubKeyTree(rootKey, false);
            RegistryHelper.RootKey = previousRootKey;
            ConfigManager.AppMode = AppModes.DeviceServer;
            ConfigManager.LoadFromRegistry();
        }

        [Fact]
        public void ASelectedEventsSettingsBecomeTheValuesTheKioskServersRead()
        {
            // The event JSON has no e-mail section, which is why e-mail sharing is expected to be
            // off below.
            var evnt = JsonConvert.DeserializeObject<EventSettings>(@"{ ""id"": 42, ""name"": ""Gala"", ""published"": true,
                ""microsite"": { ""microsite_url"": ""https://events.example/gala"" },
                ""sharing_station"": { ""title"": ""Gala booth"", ""color_primary"": ""#112233"",
                    ""disclaimer_addon"": { ""enabled"": true, ""title"": ""Terms"", ""text"": ""Be nice"", ""required"": true },
                    ""idle_screen"": true, ""idle_screen_bg_url"": ""https://cdn.example/idle.jpg"", ""thank_you_screen_bg_url"": """",
                    ""twitter_sharing"": { ""enabled"": true },
                    ""hashtag_printing_addon"": { ""twitter_enabled"": true, ""twitter_hashtag"": ""#gala"", ""initial_count"": 3 } } }");

            ConfigManager.ApplyEventSettings(evnt);

            // The numeric id 42 becomes the string "42".
            Assert.Equal("42", ConfigManager.SelectedEvent);
            Assert.True(ConfigManager.EventPublished);
            Assert.True(ConfigManager.DisclaimerEnabled && ConfigManager.DisclaimerUserMustAgree);
            Assert.Equal("Be nice", ConfigManager.Disclaimer);
            Assert.Equal("Gala booth", ConfigManager.CustomAppTitle);
            Assert.Equal("#112233", ConfigManager.CustomColorPrimary);
            // The idle-screen URL is mapped to a local file named IdleScreen.jpg in a
            // Customization folder named after the event id, 42.
            Assert.Equal(Path.Combine(@"c:\cyrivik social", "Customization", "42", "IdleScreen.jpg"), ConfigManager.CustomIdleScreen);
            // An empty thank-you URL gives an empty path rather than a file name.
            Assert.Equal(string.Empty, ConfigManager.CustomThankYouScreen);
            Assert.True(ConfigManager.twitterManager.postsEnabled);
            Assert.False(ConfigManager.emailManager.emailEnabled);
            var twitter = ConfigManager.ImageSourceSettings.OfType<TwitterImageSourceSettings>().Single();
            Assert.True(twitter.Enabled);
            // The hashtag is stored without its leading '#'.
            Assert.Equal("gala", twitter.Hashtag);
            Assert.Equal("https://events.example/gala", ConfigManager.EventStatus.MicrositeBaseUrl);
            Assert.True(ConfigManager.SettingsLoaded);
        }

        [Fact]
        public void ReloadingTheCachedEventsRaisesEventPublishedOnceForAListedEventThatBecamePublished()
        {
            var evnt = new EventSettings { Id = 7, Name = "Gala", Date = DateTime.Today.AddDays(3) };
            // The cache holds a list of ids under "Events" and each event's JSON under its own id,
            // both under "Cache".
            RegistryHelper.SaveToRegistry("Cache", "Events", "[7]");
            RegistryHelper.SaveToRegistry("Cache", "7", JsonConvert.SerializeObject(evnt));
            // This reload runs before the handler is attached and records event 7 as unpublished.
            Assert.True(EventCloudHelper.ReloadEvents(false));

            var published = new List<string>();
            EventCloudHelper.EventPublishedHandler handler = id => published.Add(id);
            EventCloudHelper.EventPublished += handler;
            try
            {
                // The event is still unpublished here, so nothing may be raised.
                EventCloudHelper.ReloadEvents(false);
                evnt.Published = true;
                RegistryHelper.SaveToRegistry("Cache", "7", JsonConvert.SerializeObject(evnt));
                // The first reload after publishing raises the event; the second one must not
                // raise it again.
                EventCloudHelper.ReloadEvents(false);
                EventCloudHelper.ReloadEvents(false);
            }
            finally
            {
                EventCloudHelper.EventPublished -= handler;
            }

            Assert.Equal(new[] { "7" }, published);
        }

        [Fact]
        public void AnEventFileMeantForTheGalleryIsQueuedForUploadToTheSelectedEvent()
        {
            // Upload jobs carry the selected event's id.
            ConfigManager.SelectedEvent = "42";
            Directory.CreateDirectory(ImageHelper.EventPath);
            string path = Path.Combine(ImageHelper.EventPath, "ec_gallery_test.jpg");
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(path, ImageFormat.Jpeg);

            // The file is added twice, first with false and then with true, but only one upload
            // job may result.
            ConfigManager.EventStatus.AddFile(path, false);
            ConfigManager.EventStatus.AddFile(path, true);

            // The uploader is not started, so the job stays in UploadQueue. Single() throws if the
            // queue holds no job or more than one.
            var job = EventCloudUploadHelper.Instance.UploadQueue.Single();
            // Clean-up runs before the assertions, so a failed Equal leaves no file behind.
            ConfigManager.EventStatus.ClearFiles();
            File.Delete(path);
            Assert.Equal(path, job.Path);
            Assert.Equal("42", job.EventID);
        }
    }
}
