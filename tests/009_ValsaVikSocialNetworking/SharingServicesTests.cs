/*
 * Runs sharing jobs through SharingQueue end to end against a ServiceStandIn HTTP listener on the
 * loopback address. Before that, it points the online-check setting and each service address
 * setting at the listener, through settings objects found by reflection. The constructor saves the
 * old values in previous and Dispose writes them back, so the process-wide settings end as they
 * began. Each queue test builds a queue with NewQueue, adds a job, waits in Run until the queue's
 * settings document is empty, then inspects the requests the listener recorded. The SMTP test
 * answers on its own TcpListener through AnswerSmtp, and the Bitly test calls BitlyManager
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using ValsaVik.Common.Helpers;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.Bitly;
using ValsaVik.SocialNetworking.Facebook;
using ValsaVik.SocialNetworking.Fish;
using ValsaVik.SocialNetworking.SharingQueue;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// Each sharing job run by the queue from start to end, against a stand-in for its service on
    /// 127.0.0.1 that the service address settings point at.
    /// </summary>
    public class SharingServicesTests : IDisposable
    {
        /// <summary>
        /// Each named setting is rewritten to a path under the listener named after the setting
        /// itself, so requests to different services are told apart by path: TwilioApiUrl becomes
        /// Url + "TwilioApiUrl/".
        /// </summary>
        private static readonly string[] Addresses = { "SendGridApiUrl", "TwilioApiUrl", "S3ServiceUrl", "FacebookGraphUrl", "TwitterApiUrl", "TwitterUploadUrl", "BitlyApiUrl" };
        /// <summary>
        /// The Settings class is looked up by name and read through its static Default property,
        /// then used through the SettingsBase indexer; the tests rely on the queue reading these
        /// values in the same process.
        /// </summary>
        private readonly SettingsBase settings = (SettingsBase)typeof(SharingQueue).Assembly
            .GetType("ValsaVik.SocialNetworking.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// The Common assembly's settings, which hold OnlineCheckUrl.
        /// </summary>
        private readonly SettingsBase commonSettings = (SettingsBase)typeof(Utils).Assembly
            .GetType("ValsaVik.Common.Properties.Settings").GetProperty("Default").GetValue(null);
        /// <summary>
        /// Values from before the constructor changed them, keyed by setting name; Dispose writes
        /// each one back.
        /// </summary>
        private readonly Dictionary<string, object> previous = new Dictionary<string, object>();
        /// <summary>
        /// A fresh folder per test instance, so files and queue working folders of different tests
        /// never meet; Dispose deletes it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ValsaVik.Tests", Guid.NewGuid().ToString());
        /// <summary>
        /// Field initializers run before the constructor body, so the listener is already started
        /// and its Url known when the settings are rewritten.
        /// </summary>
        private readonly ServiceStandIn service = new ServiceStandIn();

        public SharingServicesTests()
        {
            Directory.CreateDirectory(folder);
            previous["OnlineCheckUrl"] = commonSettings["OnlineCheckUrl"];
            // Online checks go to /online, which the listener answers with {} and 200; its
            // Requests property leaves these out so they don't upset Single() assertions.
            commonSettings["OnlineCheckUrl"] = service.Url + "online";
            // Forget an offline answer that an earlier test left in the 30 s cache.
            typeof(Utils).GetField("lastCheck", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.MinValue);
            foreach (var name in Addresses)
            {
                previous[name] = settings[name];
                // S3ServiceUrl gets the bare listener address with no trailing slash, the others a
                // per-setting path ending in a slash; the Twilio test finds the upload by its path
                // ending, not by a setting prefix.
                settings[name] = name == "S3ServiceUrl" ? service.Url.TrimEnd('/') : service.Url + name + "/";
            }
        }

        /// <summary>
        /// Restores every setting changed by the constructor, stops the listener and removes the
        /// test folder.
        /// </summary>
        public void Dispose()
        {
            commonSettings["OnlineCheckUrl"] = previous["OnlineCheckUrl"];
            foreach (var name in Addresses)
                settings[name] = previous[name];
            // Stops the listener; its pending AcceptTcpClient then throws and the accept thread
            // ends.
            service.Dispose();
            // Any exception from the delete is swallowed, so cleanup never fails the test.
            try { Directory.Delete(folder, true); } catch { }
        }

        /// <summary>
        /// Builds a queue through the non-public constructor, so the test gets its own instance
        /// rather than SharingQueue.Instance, with a working folder inside the test folder and
        /// fixed event data.
        /// </summary>
        private SharingQueue NewQueue()
        {
            // Crypto is set through its type name, so these keys are static and hold for every
            // queue in the process, including the shared instance the fish test uses.
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            // Passing true lets Activator call a non-public parameterless constructor.
            var queue = (SharingQueue)Activator.CreateInstance(typeof(SharingQueue), true);
            queue.WorkingFolder = Path.Combine(folder, "SharingQueue");
            queue.EventID = "42";
            queue.EventName = "Party";
            // EventDate's year and month with EventID give the storage path 2024/5/42 that the
            // Twilio test expects.
            queue.EventStart = queue.EventDate = new DateTime(2024, 5, 1, 18, 0, 0);
            return queue;
        }

        /// <summary>
        /// Writes a new GUID as the file's text, so each file's content is unique and a request
        /// body can be matched back to the file it came from, as the album test does.
        /// </summary>
        private string NewFile(string name)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, Guid.NewGuid().ToString());
            return path;
        }

        /// <summary>
        /// Runs the queue until its jobs are done and fails the test with the note of a job that
        /// failed.
        /// </summary>
        private static void Run(SharingQueue queue)
        {
            // Stop in the finally block runs even when an assertion throws, so a failed test never
            // leaves the queue running.
            queue.Start();
            try
            {
                // pendingFailedJobs is declared on the generic base AbstractJobRunner, so the
                // field is looked up on that type and read from the queue instance.
                var failedJobs = (List<AbstractSharingQueueJob>)typeof(AbstractJobRunner<AbstractSharingQueueJob>)
                    .GetField("pendingFailedJobs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(queue);
                // The wait is bounded to 60 seconds from the start.
                var end = DateTime.UtcNow.AddSeconds(60);
                // The loop ends once the queue's settings document has no child nodes, which these
                // tests take to mean every job has been handled.
                while (queue.GetSettings().DocumentElement.HasChildNodes)
                {
                    var failed = failedJobs.FirstOrDefault();
                    // The first failed job ends the test at once with its Notes as the message;
                    // the empty-address test catches this TrueException and reads the reason from
                    // it.
                    Assert.True(failed == null, failed?.Notes);
                    Assert.True(DateTime.UtcNow < end, "The jobs were not processed.");
                    Thread.Sleep(100);
                }
            }
            finally
            {
                queue.Stop();
            }
        }

        [Fact]
        public void EmailJobPostsRecipientAndAttachmentToSendGrid()
        {
            var queue = NewQueue();
            queue.EmailService = EmailServices.Sendgrid;
            queue.SendgridApiKey = "SG.key";
            var photo = NewFile("photo.jpg");

            // The %eventname% token in the body is expected to become the queue's EventName, so
            // the sent content reads <p>Party</p>.
            queue.AddEmailJob(new[] { photo }, new List<EmailInfo> { new EmailInfo() { Email = "guest@example.com" } }, "<p>%eventname%</p>", "", false);
            Run(queue);

            // The path is the setting's name prefix followed by the SendGrid API path.
            var request = service.Requests.Single(r => r.Path == "/SendGridApiUrl/v3/mail/send");
            Assert.Equal("Bearer SG.key", request.Headers["authorization"]);
            var mail = JObject.Parse(request.Body);
            Assert.Equal("guest@example.com", (string)mail["personalizations"][0]["to"][0]["email"]);
            Assert.Equal("photo.jpg", (string)mail["attachments"][0]["filename"]);
            // The attachment content must be the base64 of the file's bytes, read back from disk
            // for comparison.
            Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(photo)), (string)mail["attachments"][0]["content"]);
            Assert.Equal("<p>Party</p>", (string)mail["content"][0]["value"]);
        }

        [Fact]
        public void EmailJobSendsRecipientAndAttachmentThroughSmtp()
        {
            // Port 0 lets the system choose a free port, read back from LocalEndpoint for
            // SMTPPort.
            var smtp = new TcpListener(IPAddress.Loopback, 0);
            smtp.Start();
            var conversation = new StringBuilder();
            new Thread(() => AnswerSmtp(smtp, conversation)) { IsBackground = true }.Start();
            var queue = NewQueue();
            queue.EmailService = EmailServices.SMTP;
            queue.SMTPServer = "127.0.0.1";
            queue.SMTPPort = ((IPEndPoint)smtp.LocalEndpoint).Port;
            queue.SMTPFromEmail = "booth@example.com";
            queue.SMTPSubject = "Your photo";
            var photo = NewFile("photo.jpg");
            try
            {
                queue.AddEmailJob(new[] { photo }, new List<EmailInfo> { new EmailInfo() { Email = "guest@example.com" } }, "<p>%eventname%</p>", "", false);
                Run(queue);
            }
            finally
            {
                // Stopping the listener in finally runs even when Run throws.
                smtp.Stop();
            }

            string mail = conversation.ToString();
            Assert.Contains("MAIL FROM:<booth@example.com>", mail);
            Assert.Contains("RCPT TO:<guest@example.com>", mail);
            Assert.Contains("Subject: Your photo", mail);
            // Quotes are removed so the check holds whether the MIME header writes the attachment
            // name quoted or not.
            Assert.Contains("name=photo.jpg", mail.Replace("\"", ""));
            Assert.Contains(Convert.ToBase64String(File.ReadAllBytes(photo)), mail);
        }

        /// <summary>
        /// An empty address is refused: the job fails with the reason and nothing is sent.
        /// </summary>
        [Fact]
        public void EmailJobToAnEmptyAddressFailsWithoutSending()
        {
            var queue = NewQueue();
            queue.EmailService = EmailServices.SMTP;
            queue.SMTPServer = "127.0.0.1";
            // The test expects the failure to name the empty string, not a connection error on
            // this port.
            queue.SMTPPort = 9;

            queue.AddEmailJob(new[] { NewFile("photo.jpg") }, new List<EmailInfo> { new EmailInfo() { Email = "" } }, "<p></p>", "", false);

            // Run's Assert.True throws TrueException, whose message carries the failed job's
            // Notes.
            var error = Assert.Throws<Xunit.Sdk.TrueException>(() => Run(queue));
            Assert.Contains("empty string", error.Message);
        }

        /// <summary>
        /// An SMTP server on 127.0.0.1 that accepts one message and records the conversation.
        /// </summary>
        private static void AnswerSmtp(TcpListener listener, StringBuilder conversation)
        {
            // Handles a single connection: after QUIT or the end of the stream it returns, and no
            // further client is accepted.
            using (var client = listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                // An SMTP client waits for the 220 greeting before it sends its first command.
                writer.WriteLine("220 ready");
                string line;
                bool data = false;
                while ((line = reader.ReadLine()) != null)
                {
                    // Every line, message content included, is recorded, so the test can search
                    // for headers and the base64 attachment.
                    lock (conversation) conversation.AppendLine(line);
                    // In DATA mode lines are message content and get no reply until the lone dot
                    // that ends the message, answered with 250.
                    if (data)
                    {
                        if (line == ".") { data = false; writer.WriteLine("250 queued"); }
                    }
                    else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                    else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                    else writer.WriteLine("250 ok");
                }
            }
        }

        [Fact]
        public void TextJobSendsThePhotoFromEventStorageThroughTwilio()
        {
            var queue = NewQueue();
            queue.TwilioCustomAccount = true;
            queue.TwilioAccountSid = "AC42";
            queue.TwilioToken = "secret";
            queue.TwilioFromNumber = "+15550001";
            queue.TwilioMessage = "Your photo";

            queue.AddMMSJob(new[] { NewFile("photo.jpg") }, new[] { "+1 555 0100" }, "");
            Run(queue);

            // The photo is uploaded with PUT under year/month/event ID before the message is sent;
            // exactly one such upload is expected.
            Assert.Single(service.Requests, r => r.Method == "PUT" && r.Path.EndsWith("/2024/5/42/photo.jpg"));
            var message = service.Requests.Single(r => r.Path == "/TwilioApiUrl/2010-04-01/Accounts/AC42/Messages.json").Form;
            // The spaces in the given number are expected to be stripped: "+1 555 0100" becomes
            // "+15550100".
            Assert.Equal("+15550100", message["To"]);
            Assert.Equal("+15550001", message["From"]);
            Assert.Equal("Your photo", message["Body"]);
            // MediaUrl is expected on a fixed host with the same storage path, not on
            // S3ServiceUrl.
            Assert.Equal("https://myphotobooth.s3.amazonaws.com/2024/5/42/photo.jpg", message["MediaUrl"]);
        }

        [Fact]
        public void TwitterJobUploadsThePhotoAndPostsItWithTheMessage()
        {
            var queue = NewQueue();
            queue.TwitterConsumerKey = "consumer";
            queue.TwitterConsumerSecret = "consumer-secret";
            // The upload answer supplies media_id_string 77, which the status post must then send
            // as media_ids, tying the two requests together.
            service.Answers["/TwitterUploadUrl/media/upload.json"] = "{\"media_id_string\":\"77\"}";

            queue.AddTwitterJob(new[] { NewFile("photo.jpg") }, "token", "token-secret", "At the party", "guest", "", false);
            Run(queue);

            var upload = service.Requests.Single(r => r.Path == "/TwitterUploadUrl/media/upload.json");
            Assert.Contains("filename=\"photo.jpg\"", upload.Body);
            var status = service.Requests.Single(r => r.Path == "/TwitterApiUrl/statuses/update.json");
            // The consumer key travels in the OAuth Authorization header, not in the form.
            Assert.Contains("oauth_consumer_key=\"consumer\"", status.Headers["authorization"]);
            Assert.Equal("At the party", status.Form["status"]);
            Assert.Equal("77", status.Form["media_ids"]);
        }

        [Fact]
        public void FacebookJobReadsTheGuestWithTheirToken()
        {
            var queue = NewQueue();
            queue.EnableDataCapture = true;
            service.Answers["/FacebookGraphUrl/me"] = "{\"email\":\"guest@example.com\",\"first_name\":\"A\",\"last_name\":\"Guest\"}";
            // SocialReach is expected to come from summary.total_count here, 12.
            service.Answers["/FacebookGraphUrl/me/friends"] = "{\"data\":[],\"summary\":{\"total_count\":12}}";
            UserData captured = null;
            using (var done = new ManualResetEventSlim())
            {
                // Waiting on this event, for up to 10 seconds, takes the place of Run in this
                // test.
                queue.CapturedUserData += (user, mode, privacy, noCloud, local) => { captured = user; done.Set(); };

                queue.AddFacebookJob(new[] { NewFile("photo.jpg") }, "fb-token", "At the party", false, "opt-in");

                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            var guest = Assert.IsType<FacebookUserData>(captured);
            Assert.Equal("guest@example.com", guest.Email);
            Assert.Equal(12, guest.SocialReach);
            Assert.Equal("opt-in", guest.Metadata);
            // Every recorded request, online checks aside, must carry the guest's token in its
            // query string.
            Assert.All(service.Requests, r => Assert.Contains("access_token=fb-token", r.Query));
        }

        /// <summary>
        /// A refused photo leaves the job in the queue, and the retry posts only what was not posted.
        /// </summary>
        [Fact]
        public void FacebookJobPostsEachPhotoToTheAlbumOnceAndLikesThePage()
        {
            var queue = NewQueue();
            queue.FacebookAlbum = "Party";
            queue.FacebookLikeWebpage = "https://example.com/page";
            // Two albums are listed and the one named like FacebookAlbum has id 7, so photos must
            // go to /7/photos.
            service.Answers["/FacebookGraphUrl/me/albums"] = "{\"data\":[{\"id\":\"5\",\"name\":\"Other\"},{\"id\":\"7\",\"name\":\"Party\"}]}";
            var files = new[] { NewFile("first.jpg"), NewFile("second.jpg") };
            var photos = files.Select(File.ReadAllText).ToArray();
            int refused = 0;
            // Refuses only the first request whose body holds the second file's text: refused++ ==
            // 0 is true once, then refused is 1 and the retry passes.
            service.Refuse = r => r.Body.Contains(photos[1]) && refused++ == 0;

            queue.AddFacebookJob(files, "fb-token", "At the party", true, "");
            // Both files go into a single job, so the settings document holds one node.
            Assert.Equal(1, queue.GetSettings().DocumentElement.ChildNodes.Count);
            Run(queue);

            var posts = service.Requests.Where(r => r.Method == "POST" && r.Path == "/FacebookGraphUrl/7/photos").ToList();
            // Expected order: first photo, second photo refused, second photo again; three posts,
            // with the first not repeated on the retry.
            Assert.Equal(new[] { photos[0], photos[1], photos[1] }, posts.Select(p => photos.Single(p.Body.Contains)));
            Assert.All(posts, p => Assert.Contains("At the party", p.Body));
            // The page is liked exactly once, even though the job ran twice.
            Assert.Single(service.Requests, r => r.Method == "POST" && r.Path == "/FacebookGraphUrl/me/og.likes");
        }

        [Fact]
        public void BitlyReturnsTheShortLink()
        {
            service.Answers["/BitlyApiUrl/shorten"] = "{\"link\":\"https://bit.ly/p42\"}";

            // Called without a queue; the manager's address comes from BitlyApiUrl, which the
            // constructor redirected.
            Assert.Equal("https://bit.ly/p42", new BitlyManager("bitly-key").Shorten("https://example.com/p?id=42"));

            // Single() with no filter: the shorten call must be the only request besides online
            // checks.
            var request = service.Requests.Single();
            Assert.Equal("Bearer bitly-key", request.Headers["authorization"]);
            Assert.Equal("https://example.com/p?id=42", (string)JObject.Parse(request.Body)["long_url"]);
        }

        [Fact]
        public void FishJobReportsThePhotoAndGuestsAtTheAddressOfTheProgramsSettings()
        {
            // Uses the program's own settings and the shared SharingQueue.Instance, so the Fish
            // settings and the queue's working folder are saved here and restored in finally.
            var program = ValsaVik.Properties.Settings.Default;
            var names = new[] { "FishApiUrl", "FishAuthID", "FishClientID" };
            var before = names.Select(n => program[n]).ToList();
            program["FishApiUrl"] = service.Url + "fish/";
            program["FishAuthID"] = "auth-1";
            program["FishClientID"] = "client-7";
            var queue = SharingQueue.Instance;
            var workingFolder = queue.WorkingFolder;
            try
            {
                // The main window hands its settings to the queue.
                using (var window = new MainInterface())
                    typeof(MainInterface).GetMethod("SyncSharingQueueSettings", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, null);
                NewQueue(); // for its encryption keys, with which the queue saves its jobs
                queue.WorkingFolder = Path.Combine(folder, "SharingQueue");
                queue.Clear(); // jobs other tests left in the program's queue
                var photo = Path.Combine(folder, "photo.jpg");
                // Writes a 40 by 30 pixel JPEG instead of NewFile's text file.
                using (var bitmap = new Bitmap(40, 30))
                    bitmap.Save(photo, ImageFormat.Jpeg);

                queue.AddFishUploadDataJob(new List<string> { photo }, new List<Guest> { new Guest { IdType = GuestIdType.BadgeId, Id = "12345" } });
                Run(queue);
            }
            finally
            {
                for (int i = 0; i < names.Length; i++)
                    program[names[i]] = before[i];
                queue.WorkingFolder = workingFolder;
            }

            // The report must arrive at the FishApiUrl set above, at path /fish/.
            var report = JObject.Parse(service.Requests.Single(r => r.Path == "/fish/").Body);
            Assert.Equal("auth-1", (string)report["auth_id"]);
            Assert.Equal("client-7", (string)report["media_list"][0]["client_id"]);
            Assert.Equal("12345", (string)report["media_list"][0]["guests"][0]["guest_id_value"]);
            // Only the end of media_url is checked.
            Assert.EndsWith("/photo.jpg", (string)report["media_list"][0]["media_url"]);
        }

        /// <summary>
        /// One request as the stand-in read it.
        /// </summary>
        internal class Request
        {
            public string Method;
            public string Path;
            public string Query;
            public Dictionary<string, string> Headers = new Dictionary<string, string>();
            public string Body;

            /// <summary>
            /// Parses the body as URL-encoded form: pairs split on &amp; and =, then unescaped,
            /// with + turned into a space in values before unescaping, so "status=At+the+party"
            /// gives "At the party"; a pair without = or a repeated name throws.
            /// </summary>
            public Dictionary<string, string> Form => Body.Split('&').Select(p => p.Split('='))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => Uri.UnescapeDataString(p[1].Replace('+', ' ')));
        }

        /// <summary>
        /// Answers HTTP on 127.0.0.1 from a plain TCP listener (Mono's HttpListener stalls in the
        /// full run): each request is recorded and answered with the JSON set for its path, or {}.
        /// </summary>
        internal class ServiceStandIn : IDisposable
        {
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Connection threads add to it concurrently, so every access goes through its own
            /// lock.
            /// </summary>
            private readonly List<Request> requests = new List<Request>();

            /// <summary>
            /// Keyed by path without the query; connection threads read it without a lock, so tests
            /// fill it before any job runs.
            /// </summary>
            public Dictionary<string, string> Answers = new Dictionary<string, string>();

            /// <summary>
            /// A request it matches is answered with an error.
            /// </summary>
            public Func<Request, bool> Refuse = r => false;

            /// <summary>
            /// Ends with a slash, which the constructor's address settings rely on.
            /// </summary>
            public string Url { get; }

            /// <summary>
            /// The requests so far, without the online checks.
            /// </summary>
            public List<Request> Requests
            {
                // Returns a copy taken under the lock, so callers can enumerate it while
                // connections keep adding.
                get { lock (requests) return requests.Where(r => r.Path != "/online").ToList(); }
            }

            public ServiceStandIn()
            {
                listener.Start();
                Url = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)listener.LocalEndpoint).Port);
                new Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var client = listener.AcceptTcpClient();
                            // Each connection gets its own background thread, so one slow client
                            // does not hold up others.
                            new Thread(() => Answer(client)) { IsBackground = true }.Start();
                        }
                    }
                    catch (Exception)
                    {
                        // The listener has stopped.
                    }
                }) { IsBackground = true }.Start();
            }

            /// <summary>
            /// Serves one request per connection: reads the request line, headers and body, records
            /// the request, then writes the response; disposing the client closes the connection.
            /// </summary>
            private void Answer(TcpClient client)
            {
                using (client)
                using (var stream = client.GetStream())
                {
                    // Bounds each read to 10 seconds.
                    stream.ReadTimeout = 10000;
                    var request = new Request();
                    // A request line such as "POST /BitlyApiUrl/shorten HTTP/1.1" splits into
                    // method, target and version.
                    var head = ReadLine(stream).Split(' ');
                    request.Method = head[0];
                    // Splits at the first ? only, so a query may itself contain ?.
                    var target = head[1].Split(new[] { '?' }, 2);
                    request.Path = target[0];
                    request.Query = target.Length > 1 ? target[1] : string.Empty;
                    // Headers run until the blank line that ends the head.
                    for (var line = ReadLine(stream); line.Length > 0; line = ReadLine(stream))
                    {
                        var header = line.Split(new[] { ':' }, 2);
                        // Names are lowercased so lookups like "authorization" match any casing; a
                        // repeated header keeps its last value.
                        request.Headers[header[0].Trim().ToLowerInvariant()] = header[1].Trim();
                    }

                    // Clients that send Expect: 100-continue wait for this interim reply before
                    // sending the body.
                    if (request.Headers.TryGetValue("expect", out var expect) && expect.Contains("100"))
                        Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                    var body = new MemoryStream();
                    if (request.Headers.TryGetValue("transfer-encoding", out var encoding) && encoding.Contains("chunked"))
                    {
                        // Each chunk starts with its size in hex, possibly followed by
                        // ;extensions, so "1a" means 26 bytes; the CRLF after each chunk is read
                        // away, and size 0 ends the loop.
                        for (var size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16); size > 0; size = Convert.ToInt32(ReadLine(stream).Split(';')[0], 16))
                        {
                            Copy(stream, body, size);
                            ReadLine(stream);
                        }
                        // Consumes the blank line after the zero-size chunk.
                        ReadLine(stream);
                    }
                    else if (request.Headers.TryGetValue("content-length", out var length))
                        Copy(stream, body, int.Parse(length));
                    request.Body = Encoding.UTF8.GetString(body.ToArray());
                    lock (requests)
                        requests.Add(request);

                    string answer;
                    // The request is recorded before this check, so refused requests still appear
                    // in Requests, which the album test counts.
                    bool refuse = Refuse(request);
                    if (refuse)
                        answer = "{\"error\":{\"message\":\"refused\"}}";
                    else if (!Answers.TryGetValue(request.Path, out answer))
                        answer = "{}";
                    var bytes = Encoding.UTF8.GetBytes(answer);
                    // A refused request gets status 500; Content-Length with Connection: close
                    // tells the client where the response ends.
                    Write(stream, string.Format("HTTP/1.1 {0}\r\nContent-Type: application/json\r\nContent-Length: {1}\r\nConnection: close\r\n\r\n", refuse ? "500 Internal Server Error" : "200 OK", bytes.Length));
                    stream.Write(bytes, 0, bytes.Length);
                }
            }

            /// <summary>
            /// Reads byte by byte up to \n, so nothing past the line is taken from the stream and
            /// the body is left for Copy; each byte becomes one char, and at the end of the stream
            /// what was read is returned.
            /// </summary>
            private static string ReadLine(Stream stream)
            {
                var line = new StringBuilder();
                for (int b = stream.ReadByte(); b >= 0 && b != '\n'; b = stream.ReadByte())
                    line.Append((char)b);
                return line.ToString().TrimEnd('\r');
            }

            private static void Copy(Stream from, Stream to, int count)
            {
                var buffer = new byte[8192];
                // Stops after count bytes or at the end of the stream, whichever comes first.
                for (int read; count > 0 && (read = from.Read(buffer, 0, Math.Min(count, buffer.Length))) > 0; count -= read)
                    to.Write(buffer, 0, read);
            }

            private static void Write(Stream stream, string text)
            {
                // Used only for the status line and headers; the JSON body is written as UTF-8
                // bytes.
                var bytes = Encoding.ASCII.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }

            public void Dispose()
            {
                // Stopping makes the pending AcceptTcpClient throw, which ends the accept thread.
                listener.Stop();
            }
        }
    }
}
