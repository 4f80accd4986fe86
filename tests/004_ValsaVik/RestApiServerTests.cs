/*
 * These tests check the kiosk side of the device server, against the RestApiServer singleton that
 * the Server fixture starts once for the whole class. The fixture sets device-server mode, stores
 * the MD5 of the kiosk password, registers one 8x8 photo in the event, then starts listening. Some
 * tests go through DeviceServerProxy: set its address, connect, wait for it to start, log in.
 * Others call the client's methods by name through NewClient, LoggedInClient and Call. The event
 * status, SharingQueue and SurveyManager are shared singletons, so the tests that change them put
 * them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using ValsaVik.Classes;
using ValsaVik.Client;
using ValsaVik.Client.Data;
using ValsaVik.Common.Helpers;
using ValsaVik.RestApi;
using ValsaVik.SocialNetworking.SharingQueue;
using EmailInfo = ValsaVik.Client.Data.EmailInfo;
using Token = ValsaVik.RestApi.Token;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// Drives 005's kiosk client (DeviceServerProxy and its RestApiClient) against the real
    /// RestApiServer on a free 127.0.0.1 port, with a Classic event holding one photo.
    /// </summary>
    [Collection("ConfigManager")]
    public class RestApiServerTests : IClassFixture<RestApiServerTests.Server>
    {
        /// <summary>
        /// This is the plain password. The server stores its MD5, DeviceServerProxy.Login is given
        /// this text, and the direct client logins send EncodeToMD5 of it.
        /// </summary>
        const string Password = "kiosk-pass";

        readonly Server server;

        public RestApiServerTests(Server server)
        {
            this.server = server;
        }

        /// <summary>
        /// xUnit builds this fixture once before the class's first test and disposes it after the
        /// last, so every test shares the same port and photo.
        /// </summary>
        public class Server : IDisposable
        {
            /// <summary>
            /// The port is picked once, when the fixture is constructed.
            /// </summary>
            public int Port { get; } = FreePort();
            public string PhotoPath { get; }
            public string PhotoID { get; }

            public Server()
            {
                // Crypto is configured before the server starts.
                // ShareRequestWithoutValidTokenIsRefused also builds its own token with Crypto, so
                // that token is encrypted the same way the server's tokens are.
                Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
                Crypto.Secret = "YOUR_CRYPTO_SECRET";
                ConfigManager.AppMode = AppModes.DeviceServer;
                // The configured password is stored as the MD5 text, the same form the direct
                // client logins send.
                ConfigManager.password = ConfigManager.EncodeToMD5(Password);
                ConfigManager.EventName = "Rest test event";

                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(ImageHelper.EventPath);
                PhotoPath = Path.Combine(ImageHelper.EventPath, "rest_test_photo.jpg");
                using (var bitmap = new Bitmap(8, 8))
                    bitmap.Save(PhotoPath, ImageFormat.Jpeg);
                // The ID returned here is the one clients use to list, download and share the
                // photo.
                PhotoID = ConfigManager.EventStatus.AddFile(PhotoPath, false).ID;

                // The server starts last, once the event already holds the photo.
                RestApiServer.Instance.Start(Port);
            }

            public void Dispose()
            {
                RestApiServer.Instance.Stop();
                ConfigManager.EventStatus.ClearFiles();
                File.Delete(PhotoPath);
            }
        }

        [Fact]
        public void KioskLogsInThroughDeviceServerProxy()
        {
            var proxy = new DeviceServerProxy(Path.Combine(Path.GetTempPath(), "vv_kiosk_" + Guid.NewGuid()), false);
            // Setting ServerAddress by reflection gives the proxy the local server directly.
            typeof(DeviceServerProxy).GetProperty("ServerAddress").SetValue(proxy, new SearchServerResult { Ip = "127.0.0.1", Port = server.Port });
            try
            {
                proxy.ConnectToServer();
                // This waits up to 150 × 100 ms = 15 seconds for the connection.
                for (int i = 0; i < 150 && !proxy.ConnectedToServer; i++) Thread.Sleep(100);
                Assert.True(proxy.ConnectedToServer);

                proxy.Login(Password);

                Assert.True(proxy.LoggedIn);
                Assert.Equal("Rest test event", proxy.Settings.EventName);
            }
            finally
            {
                proxy.DisconnectFromServer();
            }
        }

        /// <summary>
        /// A logged-in kiosk is told of settings changed in the window (surveys switched on) and
        /// reads the disclaimer's error text by its own name.
        /// </summary>
        [Fact]
        public void LoggedInKioskGetsTheChangedSettings()
        {
            // The event is marked started for this test and reset in finally. The original
            // disclaimer error text is kept so it can be restored.
            ConfigManager.EventStatus.IsStarted = true;
            string error = ConfigManager.DisclaimerUserMustAgreeError;
            ConfigManager.DisclaimerUserMustAgreeError = "Please agree first.";
            var proxy = new DeviceServerProxy(Path.Combine(Path.GetTempPath(), "vv_kiosk_" + Guid.NewGuid()), true);
            typeof(DeviceServerProxy).GetProperty("ServerAddress").SetValue(proxy, new SearchServerResult { Ip = "127.0.0.1", Port = server.Port });
            var started = new ManualResetEventSlim();
            var changed = new ManualResetEventSlim();
            proxy.Started += (s, e) => started.Set();
            proxy.NewSettings += (s, e) => changed.Set();
            // Creating the window is what wires up the survey check box, so setting Checked below
            // goes through the window's own handler.
            using (var window = new MainInterface())
            {
                var surveys = (System.Windows.Forms.CheckBox)window.Controls.Find("chkEnableSurveys", true).Single();
                // The manager's current state is kept and written back through the check box in
                // finally.
                bool enabled = Surveys.SurveyManager.Instance.Enabled;
                try
                {
                    proxy.ConnectToServer();
                    Assert.True(started.Wait(15000));
                    proxy.Login(Password);
                    Assert.Equal("Please agree first.", proxy.Settings.Disclaimer.DisagreeError);
                    // Surveys must still be off here; otherwise ticking the box would not be a
                    // change and would raise no CheckedChanged.
                    Assert.False(proxy.Settings.SurveyEnabled);

                    // WinForms raises CheckedChanged only when the value actually changes.
                    surveys.Checked = true;

                    // The proxy's NewSettings event has to fire within 15 seconds, and the
                    // settings it then holds must show surveys on.
                    Assert.True(changed.Wait(15000));
                    Assert.True(proxy.Settings.SurveyEnabled);
                }
                finally
                {
                    proxy.DisconnectFromServer();
                    surveys.Checked = enabled;
                    ConfigManager.DisclaimerUserMustAgreeError = error;
                    ConfigManager.EventStatus.IsStarted = false;
                }
            }
        }

        [Fact]
        public void LoginWithWrongPasswordIsRefused()
        {
            var client = NewClient();

            // Call rethrows the client's own exception instead of a TargetInvocationException, and
            // ThrowsAny accepts any exception type.
            Assert.ThrowsAny<Exception>(() => Call(client, "RequestToken", ConfigManager.EncodeToMD5("wrong")));
        }

        [Fact]
        public void KioskListsAndDownloadsTheEventsPhotos()
        {
            var client = LoggedInClient();

            // The null is wrapped in an array because a bare null passed to params object[]
            // becomes a null args array. Invoke would then throw for a method that takes one
            // parameter.
            var files = (EventFile[])Call(client, "GetEventFiles", new object[] { null });
            var bytes = (byte[])Call(client, "GetEventFile", server.PhotoID);

            Assert.Contains(files, f => f.ID == server.PhotoID);
            // The download must match the file on disk byte for byte.
            Assert.Equal(File.ReadAllBytes(server.PhotoPath), bytes);
        }

        /// <summary>
        /// The server can't read the photo while it is held open, so the kiosk's first transfer
        /// fails; the photo still arrives once it is released.
        /// </summary>
        [Fact]
        public void KioskDownloadsAPhotoWhoseFirstTransferFailed()
        {
            ConfigManager.EventStatus.IsStarted = true;
            var proxy = new DeviceServerProxy(Path.Combine(Path.GetTempPath(), "vv_kiosk_" + Guid.NewGuid()), false);
            typeof(DeviceServerProxy).GetProperty("ServerAddress").SetValue(proxy, new SearchServerResult { Ip = "127.0.0.1", Port = server.Port });
            var started = new ManualResetEventSlim();
            var failed = new ManualResetEventSlim();
            var downloaded = new ManualResetEventSlim();
            proxy.Started += (s, e) => started.Set();
            proxy.NewImage += (path, image, url) => downloaded.Set();
            // Any log entry whose message contains this text together with the photo's ID sets
            // failed.
            ValsaVik.Common.Logging.LogEntryAddedHandler logged = entry => { if (entry.Message.Contains("Downloading event file '" + server.PhotoID)) failed.Set(); };
            ValsaVik.Common.Logging.Logger.LogEntryAdded += logged;
            try
            {
                // FileShare.None makes other opens of the photo fail until this stream is disposed
                // at the end of the using block.
                using (new FileStream(server.PhotoPath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    proxy.ConnectToServer();
                    Assert.True(started.Wait(15000));
                    proxy.Login(Password);
                    proxy.StartDownload();
                    // This wait runs while the file is still held, so the logged attempt happened
                    // during the lock.
                    Assert.True(failed.Wait(15000));
                }

                // This wait comes after the stream is closed, so the download can only succeed on
                // a later attempt.
                Assert.True(downloaded.Wait(15000));
            }
            finally
            {
                // Logger.LogEntryAdded is static, so the handler is removed before later tests
                // could trigger it.
                ValsaVik.Common.Logging.Logger.LogEntryAdded -= logged;
                proxy.DisconnectFromServer();
                ConfigManager.EventStatus.IsStarted = false;
            }
        }

        [Fact]
        public void KioskShareRequestQueuesAnEmailJob()
        {
            // Each test gets a fresh SharingQueue working folder under the temp path.
            SharingQueue.Instance.WorkingFolder = Path.Combine(Path.GetTempPath(), "vv_rest_" + Guid.NewGuid(), "SharingQueue");
            SharingQueue.Instance.EventName = ConfigManager.EventName;
            SharingQueue.Instance.EmailService = EmailServices.Sendgrid;
            var added = new ManualResetEventSlim();
            // A job counts only if one of its files has the fixture photo's name, which shows the
            // photo ID was resolved to the file.
            AbstractJobRunner<AbstractSharingQueueJob>.JobProcessedHandler handler = job => { if (job.Files.Any(f => Path.GetFileName(f) == "rest_test_photo.jpg")) added.Set(); };
            SharingQueue.Instance.JobAddedForProcessing += handler;
            try
            {
                var client = LoggedInClient();

                // No token is set up by hand; LoggedInClient has already logged in before
                // ShareRequest is sent.
                Call(client, "ShareRequest", new EmailShareRequest
                {
                    Files = new[] { server.PhotoID },
                    Emails = new[] { new EmailInfo { Email = "guest@example.com", Full_Name = "Guest" } }
                });

                Assert.True(added.Wait(10000));
            }
            finally
            {
                // The handler is removed in finally, because SharingQueue.Instance outlives this
                // test.
                SharingQueue.Instance.JobAddedForProcessing -= handler;
            }
        }

        /// <summary>
        /// The kiosk's Instagram password, encrypted with the key text both sides hold, is read
        /// back and the share is queued.
        /// </summary>
        [Fact]
        public void KioskInstagramShareIsQueued()
        {
            SharingQueue.Instance.WorkingFolder = Path.Combine(Path.GetTempPath(), "vv_rest_" + Guid.NewGuid(), "SharingQueue");
            SharingQueue.Instance.EventName = ConfigManager.EventName;
            AbstractSharingQueueJob queued = null;
            var added = new ManualResetEventSlim();
            // The job is matched by its type name string.
            AbstractJobRunner<AbstractSharingQueueJob>.JobProcessedHandler handler = job => { if (job.GetType().Name == "InstagramSharingQueueJob") { queued = job; added.Set(); } };
            SharingQueue.Instance.JobAddedForProcessing += handler;
            try
            {
                Call(LoggedInClient(), "ShareRequest", new InstagramShareRequest
                {
                    Files = new[] { server.PhotoID },
                    Username = "guest",
                    Password = Crypto2.Encrypt("guest pass", "PASSWORD_DECRYPTION_KEY_PLACEHOLDER")
                });

                Assert.True(added.Wait(10000));
                // Password is read by reflection because the job is held only as
                // AbstractSharingQueueJob.
                Assert.Equal("guest pass", queued.GetType().GetProperty("Password").GetValue(queued));
            }
            finally
            {
                SharingQueue.Instance.JobAddedForProcessing -= handler;
            }
        }

        /// <summary>
        /// The kiosk reads the active survey's kinds and show_on by its own names.
        /// </summary>
        [Fact]
        public void KioskReadsTheActiveSurvey()
        {
            var manager = Surveys.SurveyManager.Instance;
            // The survey uses the server's own names: Checkbox questions, AfterSharing, and an
            // option Value. The assertions expect the kiosk names Multiselect, "after_sharing" and
            // Text.
            manager.Surveys.Add(new EventCloud.Survey
            {
                ID = 4711,
                ShowOn = EventCloud.SuveyShowOn.AfterSharing,
                Questions = new List<EventCloud.SurveyQuestion>
                {
                    new EventCloud.SurveyQuestion { ID = 1, Kind = EventCloud.SurveyQuestonType.Radio, Options = { new EventCloud.SurveyQuestionOption { ID = 7, Value = "Yes" } } },
                    new EventCloud.SurveyQuestion { ID = 2, Kind = EventCloud.SurveyQuestonType.Checkbox },
                    new EventCloud.SurveyQuestion { ID = 3, Kind = EventCloud.SurveyQuestonType.Text },
                }
            });
            // The survey is made active by its ID.
            manager.ActiveSurvey = 4711;
            try
            {
                var survey = (Survey)Call(LoggedInClient(), "GetSurvey");

                Assert.Equal("after_sharing", survey.ShowOn);
                Assert.Equal(new[] { SurveyQuestonType.Radio, SurveyQuestonType.Multiselect, SurveyQuestonType.Text }, survey.Questions.Select(q => q.Kind).ToArray());
                Assert.Equal("Yes", survey.Questions[0].Options.Single().Text);
            }
            finally
            {
                // The survey is removed and ActiveSurvey set to -1 in finally, so the last call
                // below runs with no active survey.
                manager.Surveys.RemoveAll(s => s.ID == 4711);
                manager.ActiveSurvey = -1;
            }

            // With no active survey there is none for the kiosk to show.
            Assert.Null(Call(LoggedInClient(), "GetSurvey"));
        }

        /// <summary>
        /// Sharing needs a token; a missing one, and one issued for another machine, are refused.
        /// </summary>
        [Fact]
        public void ShareRequestWithoutValidTokenIsRefused()
        {
            var request = new EmailShareRequest { Files = new[] { server.PhotoID }, Emails = new[] { new EmailInfo { Email = "guest@example.com" } } };
            // This client never logs in, so its first ShareRequest goes out without a token.
            var client = NewClient();
            Assert.ThrowsAny<Exception>(() => Call(client, "ShareRequest", request));

            // The token is valid for a day and has FullTrust privileges, so it is refused for a
            // reason other than expiry or privileges.
            var foreign = new Token { ExpiresAt = DateTime.UtcNow.AddDays(1), MachineID = "another machine", Privileges = Privileges.FullTrust };
            // The Base64 text is rewritten into the URL-safe alphabet without padding: '=' is
            // stripped, '+' becomes '-' and '/' becomes '_'.
            var foreignToken = Crypto.EncryptStringAES(JsonConvert.SerializeObject(foreign)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            // The token is placed in the client's private _token field, in place of one a login
            // would have set.
            client.GetType().GetField("_token", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(client, foreignToken);
            Assert.ThrowsAny<Exception>(() => Call(client, "ShareRequest", request));
        }

        [Fact]
        public void BroadcastSearchIsAnsweredWithTheRestPort()
        {
            // This is a separate port for the UDP broadcast listener. The answer is expected to
            // carry the REST port, not this one.
            int udpPort = FreePort();
            ReceiveBroadcast.Start(IPAddress.Loopback, udpPort);
            try
            {
                // The client binds to any free loopback port. With the five-second ReceiveTimeout,
                // Receive throws instead of blocking if no answer comes.
                using (var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
                {
                    udp.Client.ReceiveTimeout = 5000;
                    var query = Encoding.UTF8.GetBytes("qya2342tzt1yl");
                    udp.Send(query, query.Length, new IPEndPoint(IPAddress.Loopback, udpPort));
                    var endpoint = new IPEndPoint(IPAddress.Any, 0);
                    // The reply is read as ASCII JSON. Its Port must be the fixture's REST port,
                    // and its ServerID must match ReceiveBroadcast.ServerID.
                    var answer = JsonConvert.DeserializeObject<SearchServerResult>(Encoding.ASCII.GetString(udp.Receive(ref endpoint)));

                    Assert.Equal(server.Port, answer.Port);
                    Assert.Equal(ReceiveBroadcast.ServerID, answer.ServerID);
                }
            }
            finally
            {
                // The static StopRunning flag is set in finally, so the listener is told to stop
                // even when an assertion fails.
                ReceiveBroadcast.StopRunning = true;
            }
        }

        /// <summary>
        /// LoggedInClient logs in with the MD5 of the kiosk password, the form the fixture stored.
        /// </summary>
        object LoggedInClient()
        {
            var client = NewClient();
            Call(client, "Login", ConfigManager.EncodeToMD5(Password));
            return client;
        }

        /// <summary>
        /// 005's RestApiClient is internal to the client assembly, so it is reached by reflection.
        /// </summary>
        object NewClient()
        {
            // The type is looked up by its full name in the client's assembly and built with its
            // (host, port) constructor.
            var type = typeof(DeviceServerProxy).Assembly.GetType("ValsaVik.Client.RestApiClient");
            return Activator.CreateInstance(type, "127.0.0.1", server.Port);
        }

        /// <summary>
        /// Call looks up the method by name alone, so an overloaded name would make GetMethod throw
        /// AmbiguousMatchException. ExceptionDispatchInfo rethrows the inner exception with its
        /// original stack trace. The following throw is never reached; it is there because a catch
        /// block must end in a jump.
        /// </summary>
        static object Call(object client, string method, params object[] args)
        {
            try
            {
                return client.GetType().GetMethod(method).Invoke(client, args);
            }
            catch (TargetInvocationException ex)
            {
                ExceptionDispatchInfo.Capture(ex.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Binding to port 0 lets the operating system choose a free loopback port. The number is
        /// read and the listener stopped, so the caller can bind to that port itself.
        /// </summary>
        internal static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
