/*
 * Runs the program's Event Cloud code against EventCloudStandIn.Server, which serves a temp copy
 * of the example data and writes what it receives into that copy. The constructor finds the
 * example folder above the test assembly, copies it, dates the first event today and points
 * EventCloudHelper's private client and online fields at the server. The tests then sign in, load
 * the event and its files, upload a photo, send a kiosk's survey and e-mail share through
 * RestApiServer, and check the results by reading the files the server wrote. Dispose stops every
 * worker, puts the helper's fields back to their defaults and deletes the data and the registry
 * key.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using ValsaVik.Classes;
using ValsaVik.Common.Helpers;
using ValsaVik.EventCloud;
using ValsaVik.RestApi;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Surveys;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// Event Cloud mode against the stand-in of stubs/EventCloud (its example data) on a free
    /// 127.0.0.1 port, through the program's own classes: sign-in, the events with their settings and
    /// artwork, a photo through the gallery upload queue, a kiosk's own survey and an e-mail share posted
    /// to the REST server. EventCloudHelper's client and online state are pointed at the stand-in.
    /// </summary>
    [Collection("ConfigManager")]
    public class EventCloudStandInTests : IDisposable
    {
        readonly string rootKey = @"Software\ValsaVik.Tests\" + Guid.NewGuid().ToString("N");
        readonly string previousRootKey = RegistryHelper.RootKey;
        /// <summary>
        /// Private copy of the example data; the server reads from it and writes uploads, responses
        /// and tracks into it.
        /// </summary>
        readonly string data = Path.Combine(Path.GetTempPath(), "vv_eventcloud_" + Guid.NewGuid().ToString("N"));
        readonly EventCloudStandIn.Server cloud;

        public EventCloudStandInTests()
        {
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            RegistryHelper.RootKey = rootKey;
            ConfigManager.AppMode = AppModes.EventCloudServer;
            ConfigManager.LoadFromRegistry();

            string example = Path.GetDirectoryName(typeof(EventCloudStandInTests).Assembly.Location);
            // Climbs from the assembly's folder until one of its ancestors contains the example
            // data.
            while (!Directory.Exists(Path.Combine(example, "stubs", "EventCloud", "example")))
                example = Path.GetDirectoryName(example.TrimEnd(Path.DirectorySeparatorChar));
            example = Path.Combine(example, "stubs", "EventCloud", "example");
            foreach (string file in Directory.GetFiles(example, "*", SearchOption.AllDirectories))
            {
                // The +1 skips the separator after the example folder, so only the relative path
                // is appended to the copy's root.
                string target = Path.Combine(data, file.Substring(example.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target);
            }
            // The example event is held today, so the program lists it.
            var events = JArray.Parse(File.ReadAllText(Path.Combine(data, "events.json")));
            events[0]["date"] = DateTime.Today.ToString("o");
            File.WriteAllText(Path.Combine(data, "events.json"), events.ToString());

            // A free port, so several runs do not clash over one address.
            cloud = new EventCloudStandIn.Server(data, "http://127.0.0.1:" + RestApiServerTests.FreePort() + "/");
            cloud.Start();
            // The private client is replaced with one aimed at the server, and the helper is
            // marked online with a last check at DateTime.MaxValue. Dispose restores CLOUD_URL,
            // offline and DateTime.MinValue.
            SetHelper("_apiClient", new ApiClient(cloud.Url));
            SetHelper("online", true);
            SetHelper("lastOnlineCheck", DateTime.MaxValue);
        }

        public void Dispose()
        {
            RestApiServer.Instance.Stop();
            SurveyManager.Instance.StopAndWait();
            SurveyManager.Instance.Surveys.Clear();
            SurveyManager.Instance.ActiveSurvey = -1;
            EventCloudUploadHelper.Instance.StopAndWait();
            EventCloudUploadHelper.Instance.Clear();
            ConfigManager.EventStatus.ClearFiles();
            SetHelper("_apiClient", new ApiClient(EventCloudHelper.CLOUD_URL));
            SetHelper("online", false);
            SetHelper("lastOnlineCheck", DateTime.MinValue);
            // Logged-in state is reset by reflection, so the next test's sign-in starts from
            // logged out.
            typeof(EventCloudHelper).GetProperty("IsLoggedIn").SetValue(null, false);
            cloud.Dispose();
            Directory.Delete(data, true);
            Registry.CurrentUser.DeleteSubKeyTree(rootKey, false);
            RegistryHelper.RootKey = previousRootKey;
            ConfigManager.AppMode = AppModes.DeviceServer;
            ConfigManager.LoadFromRegistry();
        }

        static void SetHelper(string field, object value)
        {
            typeof(EventCloudHelper).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
        }

        /// <summary>
        /// Checks up to 300 times, 100 ms apart, for about 30 s, then waits another 200 ms so a
        /// file that has just appeared is fully written. If the file never appears, ReadAllText
        /// throws FileNotFoundException.
        /// </summary>
        static string WaitForFile(string path)
        {
            for (int i = 0; i < 300 && !File.Exists(path); i++)
                Thread.Sleep(100);
            Thread.Sleep(200);
            return File.ReadAllText(path);
        }

        [Fact]
        public void TheProgramSignsInTakesTheEventUploadsAndSendsAKiosksSurveyToEventCloud()
        {
            // A wrong password must be refused before the right one is accepted.
            Assert.False(EventCloudHelper.SignIn("host@example.com", "wrong"));
            Assert.True(EventCloudHelper.SignIn("host@example.com", "booth"));
            Assert.True(EventCloudHelper.ReloadEvents());
            var evnt = Assert.Single(EventCloudHelper.Events);
            // The event's files are fetched before its settings are applied; afterwards the land
            // overlay path names an existing file.
            EventCloudHelper.LoadEventsFiles(evnt.Id.ToString());
            ConfigManager.ApplyEventSettings(evnt);
            Assert.True(File.Exists(ConfigManager.LandOverlayPath));
            // The sender address and key come from the example event's settings.
            Assert.Equal("booth@example.com", ConfigManager.emailManager.SendgridFromEmail);
            Assert.Equal("SG.example-key", ConfigManager.emailManager.SendgridApiKey);

            string name = "ec_standin_" + Guid.NewGuid().ToString("N") + ".jpg";
            string photo = Path.Combine(ImageHelper.EventPath, name);
            Directory.CreateDirectory(ImageHelper.EventPath);
            // The overlay's bytes are copied under a .jpg name; both sides are compared as text.
            File.Copy(Path.Combine(data, "files", "overlay.png"), photo);
            EventCloudUploadHelper.Instance.Start();
            ConfigManager.EventStatus.AddFile(photo, false);
            ConfigManager.EventStatus.AddFile(photo, true);
            // The uploaded copy must appear in the server's uploads folder for event 42 with the
            // same contents.
            Assert.Equal(File.ReadAllText(photo), WaitForFile(Path.Combine(data, "uploads", "42", "1", name)));

            SurveyManager.Instance.LoadSurvey(evnt);
            SurveyManager.Instance.Start();
            int port = RestApiServerTests.FreePort();
            // The REST server takes a second free port, separate from the one used by
            // EventCloudStandIn.Server.
            RestApiServer.Instance.Start(port);
            using (var kiosk = new WebClient())
            {
                kiosk.Headers[HttpRequestHeader.ContentType] = "application/json";
                string api = "http://127.0.0.1:" + port + "/cyrivik/api/v1/";
                // The kiosk gets a token by posting the program's password, then sends it as a
                // query parameter on each call.
                string token = (string)JObject.Parse(kiosk.UploadString(api + "tokens", new JObject(new JProperty("password", ConfigManager.password)).ToString()))["token"];
                kiosk.Headers[HttpRequestHeader.ContentType] = "application/json";
                kiosk.UploadString(api + "event/survey?token=" + token, "{\"id\":5,\"answers\":[{\"id\":1,\"value\":\"11\"},{\"id\":2,\"value\":\"Lovely\"}],\"started\":\"2024-05-01T18:00:00Z\",\"time_spent\":42}");

                // An e-mail share's body is the event's template, with its text in place of %user_text%.
                typeof(MainInterface).GetMethod("SyncSharingQueueSettings", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(FormatterServices.GetUninitializedObject(typeof(MainInterface)), null);
                // The working folder is kept inside the data folder, so Dispose removes it.
                SharingQueue.Instance.WorkingFolder = Path.Combine(data, "SharingQueue");
                AbstractSharingQueueJob email = null;
                var added = new ManualResetEventSlim();
                // Only the first Email job is recorded, and the signal lets the test stop waiting.
                AbstractJobRunner<AbstractSharingQueueJob>.JobProcessedHandler handler = job => { if (job.Type == "Email") { email = job; added.Set(); } };
                SharingQueue.Instance.JobAddedForProcessing += handler;
                kiosk.Headers[HttpRequestHeader.ContentType] = "application/json";
                kiosk.UploadString(api + "event/share?token=" + token, "{\"type\":\"email\",\"files\":[\"" + name + "\"],\"emails\":[{\"email\":\"guest@example.com\"}]}");
                // Waits up to 10 s for the share to reach the queue.
                Assert.True(added.Wait(10000));
                SharingQueue.Instance.JobAddedForProcessing -= handler;
                // The captured job is taken off the queue so it is not processed further.
                SharingQueue.Instance.Clear();
                // Properties are read by reflection because they belong to the concrete job type,
                // not to AbstractSharingQueueJob.
                Func<string, string> value = property => (string)email.GetType().GetProperty(property).GetValue(email);
                Assert.Equal("<html><body><p>Thanks for coming!</p></body></html>", value("Body").Replace("%user_text%", value("EmailText")));
            }
            File.Delete(photo);

            // The server stored the survey-5 response that the program forwarded after the kiosk's
            // post.
            var response = JObject.Parse(WaitForFile(Path.Combine(data, "responses", "5", "1.json")))["response"];
            Assert.Equal(42, (int)response["time_spent"]);
            // The first answer, sent by the kiosk as "11", is stored as "Yes"; the text answer
            // passes through unchanged.
            Assert.Equal(new[] { "Yes", "Lovely" }, response["answers_attributes"].Select(a => (string)a["value"]).ToArray());
        }

        [Fact]
        public void InPrivacyModeTheGuestsAddressIsNotSentWithTheDataCapture()
        {
            Assert.True(EventCloudHelper.SignIn("host@example.com", "booth"));

            // The third argument, true, is the privacy case named in the test; the guest's address
            // appears both in the capture data and in the recipient list.
            EventCloudHelper.SendDataCapture("42", CaptureType.Email, true,
                new Dictionary<CaptureData, string> { { CaptureData.Email, "guest@example.com" }, { CaptureData.FullName, "Guest" } },
                new[] { "photo.jpg" }, new[] { "guest@example.com" });

            // The track the server recorded for event 42.
            string track = WaitForFile(Path.Combine(data, "tracks", "42", "1.json"));
            Assert.DoesNotContain("guest@example.com", track);
            // A fixed anonymous address takes the place of the guest's own address.
            Assert.Contains("anon@anon.com", track);
        }
    }
}
