/*
 * Checks the sharing queue's job planning, saving and retry rules, each on a new queue with its
 * working folder under a per-test temp folder. NewQueue sets Crypto's salt and secret and the
 * event fields before use. Jobs reads the queue's saved XML and picks jobs by element name. The
 * retry test replaces the UI invoker with InlineInvoke and points the online check at
 * OnlineCheckServer, so the queue runs without a window or outside network.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ValsaVik.Common.Helpers;
using ValsaVik.SocialNetworking.SharingQueue;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The sharing queue's own rules, each on a fresh queue as a new start of the program makes
    /// it, with its working folder in a temporary folder and no outside network.
    /// </summary>
    public class SharingQueueTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "ValsaVik.Tests", Guid.NewGuid().ToString());
        private readonly EmailInfo[] guests = { new EmailInfo() { Email = "guest@example.com", FullName = "A Guest" } };

        public SharingQueueTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch { }
        }

        private SharingQueue NewQueue()
        {
            // Set on every new queue because Crypto keeps them in static fields shared by all
            // tests.
            Crypto.Salt = Encoding.ASCII.GetBytes("YOUR_CRYPTO_SALT");
            Crypto.Secret = "YOUR_CRYPTO_SECRET";
            // Passing true lets Activator use a non-public constructor, so each test gets its own
            // queue rather than the shared Instance.
            var queue = (SharingQueue)Activator.CreateInstance(typeof(SharingQueue), true);
            queue.WorkingFolder = Path.Combine(folder, "SharingQueue");
            queue.EventID = "42";
            queue.EventName = "Party";
            queue.EventStart = queue.EventDate = new DateTime(2024, 5, 1, 18, 0, 0);
            queue.EmailService = EmailServices.Sendgrid;
            queue.EmailConvertGifToMp4 = true;
            // Two loops is what the Convert job's CommandParam is expected to read.
            queue.EmailGifToMp4Loops = 2;
            return queue;
        }

        private string NewFile(string name, string content = "data")
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        private static XmlElement[] Jobs(SharingQueue queue, string name)
        {
            return queue.GetSettings().DocumentElement.ChildNodes.Cast<XmlElement>().Where(j => j.Name == name).ToArray();
        }

        [Fact]
        public void EmailWithGifWaitsForOneConversionToMp4()
        {
            var queue = NewQueue();
            var gif = NewFile("clip.gif");

            queue.AddEmailJob(new[] { gif, NewFile("photo.jpg") }, guests.ToList(), "body", "", false);
            // The same GIF in two e-mails must yield a single Convert job that both e-mails depend
            // on.
            queue.AddEmailJob(new[] { gif }, guests.ToList(), "body", "", false);

            var convert = Assert.Single(Jobs(queue, "Convert"));
            Assert.Equal("ConvertGifToMp4", convert["Command"].InnerText);
            Assert.Equal("2", convert["CommandParam"].InnerText);
            Assert.EndsWith("clip.gif", convert["File"].InnerText);

            var emails = Jobs(queue, "SendgridEmailShare");
            Assert.Equal(2, emails.Length);
            foreach (var email in emails)
            {
                Assert.Equal(convert["ID"].InnerText, email["DependsOn"].InnerText);
                // Each e-mail's last File element is the GIF's path with .mp4 in place of .gif.
                Assert.Equal(Path.ChangeExtension(convert["File"].InnerText, ".mp4"), email.GetElementsByTagName("File").Cast<XmlNode>().Last().InnerText);
            }
        }

        [Fact]
        public void SavedQueueLoadsBackWithItsJobs()
        {
            var saved = NewQueue();
            saved.AddEmailJob(new[] { NewFile("clip.gif") }, guests.ToList(), "body", "meta", true);

            var loaded = NewQueue();
            // LoadSettings reads what the first queue saved in the same working folder, so the new
            // queue gets both the Convert and the e-mail job.
            loaded.LoadSettings();

            Assert.Equal(2, loaded.GetSettings().DocumentElement.ChildNodes.Count);
            Assert.Equal(saved.GetSettings().OuterXml, loaded.GetSettings().OuterXml);
        }

        [Fact]
        public void FailedJobIsRetriedAMinuteApartThreeTimesAndKept()
        {
            using (var online = new OnlineCheckServer())
            {
                var queue = NewQueue();
                queue.SyncObject = new InlineInvoke();
                // Content that is not a GIF makes the conversion fail on every attempt.
                queue.AddEmailJob(new[] { NewFile("broken.gif", "not a gif") }, guests.ToList(), "body", "", false);
                var convert = queue.UploadQueue.Single(j => j.Type == "Convert");
                var email = queue.UploadQueue.Single(j => j.Type == "Email");

                queue.Start();
                try
                {
                    // The first attempt may be slow, hence 90 s; after it the job's Status reads
                    // Error.
                    Assert.True(WaitFor(() => convert.JobStatus.ProcessingFailedCount == 1, 90));
                    Assert.Equal("Error", convert.Status);
                    // Not tried again within the runner's minute.
                    Assert.False(WaitFor(() => convert.JobStatus.ProcessingFailedCount > 1, 4));

                    for (int count = 2; count <= 3; count++)
                    {
                        // Backdating the last attempt by two minutes lets the runner retry without
                        // waiting out its minute.
                        convert.JobStatus.LastProcessing = DateTime.UtcNow.AddMinutes(-2);
                        Assert.True(WaitFor(() => convert.JobStatus.ProcessingFailedCount == count, 30));
                    }

                    // After three tries the job stays in the queue and is not tried again.
                    convert.JobStatus.LastProcessing = DateTime.UtcNow.AddMinutes(-2);
                    Assert.False(WaitFor(() => convert.JobStatus.ProcessingFailedCount > 3, 5));
                    // The saved XML still holds the Convert job, marked ProcessingFailed.
                    Assert.Equal("True", Assert.Single(Jobs(queue, "Convert"))["JobStatus"]["ProcessingFailed"].InnerText);
                    // The e-mail waits on the failed conversion and is never sent.
                    Assert.Equal(0, email.JobStatus.ProcessingFailedCount);
                    Assert.Equal("Pending", email.Status);
                }
                finally
                {
                    queue.Stop();
                }
            }
        }

        /// <summary>
        /// Polls every 100 ms until the condition holds or time runs out, then checks once more so
        /// a change at the last moment still counts.
        /// </summary>
        private static bool WaitFor(Func<bool> condition, int seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (DateTime.UtcNow < end)
            {
                if (condition())
                    return true;
                Thread.Sleep(100);
            }
            return condition();
        }

        /// <summary>
        /// Runs the queue's UI updates on the calling thread.
        /// </summary>
        private class InlineInvoke : ISynchronizeInvoke
        {
            public bool InvokeRequired => false;

            /// <summary>
            /// Runs the delegate at once on the calling thread; BeginInvoke wraps the result in a
            /// finished task, which EndInvoke unwraps.
            /// </summary>
            public object Invoke(Delegate method, object[] args) => method.DynamicInvoke(args);

            public IAsyncResult BeginInvoke(Delegate method, object[] args) => Task.FromResult(Invoke(method, args));

            public object EndInvoke(IAsyncResult result) => ((Task<object>)result).Result;
        }

        /// <summary>
        /// Answers 200 on 127.0.0.1 and points ValsaVik.Common's online check at it, so the queue
        /// counts as online.
        /// </summary>
        private class OnlineCheckServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system pick a free port, which is read back after Start to build the
            /// check address.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Reflection reaches the common library's Properties.Settings.Default so its
            /// OnlineCheckUrl can be changed.
            /// </summary>
            private readonly SettingsBase settings = (SettingsBase)typeof(Utils).Assembly
                .GetType("ValsaVik.Common.Properties.Settings").GetProperty("Default").GetValue(null);
            private readonly object previous;

            public OnlineCheckServer()
            {
                listener.Start();
                new Thread(() =>
                {
                    try
                    {
                        // Serves one connection at a time: it reads up to 4 KB of request, ignores
                        // the content, and answers an empty 200.
                        while (true)
                        {
                            using (var client = listener.AcceptTcpClient())
                            using (var stream = client.GetStream())
                            {
                                var request = new byte[4096];
                                stream.ReadTimeout = 5000;
                                stream.Read(request, 0, request.Length);
                                var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
                                stream.Write(answer, 0, answer.Length);
                            }
                        }
                    }
                    catch (Exception)
                    {
                        // The listener has stopped.
                    }
                }) { IsBackground = true }.Start();

                // The old value is kept so Dispose can restore it before stopping the listener.
                previous = settings["OnlineCheckUrl"];
                settings["OnlineCheckUrl"] = string.Format("http://127.0.0.1:{0}/", ((IPEndPoint)listener.LocalEndpoint).Port);
            }

            public void Dispose()
            {
                settings["OnlineCheckUrl"] = previous;
                listener.Stop();
            }
        }
    }
}
