/*
 * Starts a real WebhooksListener on a loopback port that was free at construction and sends HTTP
 * requests to it. Each test checks the status code it gets back and which of the Received or Error
 * events fired. xUnit builds the class anew for each test, so every test has its own listener and
 * reset event, and Dispose stops the listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MailChimp;
using MailChimp.Types.Webhooks;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// Drives a WebhooksListener on a free 127.0.0.1 port with real HTTP requests.
    /// </summary>
    public class WebhooksListenerTests : IDisposable
    {
        const string Key = "s3cret";
        /// <summary>
        /// A form-encoded subscribe event. Its bracketed keys arrive percent-encoded and are
        /// expected back decoded, with the outer data[...] wrapper removed, as in "email" and
        /// "merges[FNAME]".
        /// </summary>
        const string SubscribeBody = "type=subscribe&fired_at=2009-03-26+21%3A35%3A57&data%5Bid%5D=8a25ff1d98"
            + "&data%5Bemail%5D=api%40mailchimp.com&data%5Bmerges%5D%5BFNAME%5D=MailChimp";

        readonly string prefix;
        readonly WebhooksListener listener;
        WebhooksEventArgs received;
        string error;
        readonly ManualResetEventSlim fired = new ManualResetEventSlim();

        public WebhooksListenerTests()
        {
            // Port 0 lets the OS pick a free port. The probe is stopped so the listener can take
            // that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            prefix = "http://127.0.0.1:" + port + "/";
            listener = new WebhooksListener(prefix, Key);
            // Both handlers set the same event, so a test waits once for whichever fires and then
            // checks which field was filled.
            listener.Received += (s, e) => { received = e; fired.Set(); };
            listener.Error += (s, e) => { error = e; fired.Set(); };
            listener.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        int Send(string method, string key, string body, string userAgent = "test")
        {
            var req = (HttpWebRequest)WebRequest.Create(prefix + "?key=" + key);
            req.Method = method;
            req.UserAgent = userAgent;
            req.Timeout = 10000;
            if (body != null)
            {
                byte[] bytes = Encoding.UTF8.GetBytes(body);
                req.ContentType = "application/x-www-form-urlencoded";
                using (Stream s = req.GetRequestStream())
                    s.Write(bytes, 0, bytes.Length);
            }
            try
            {
                using (var resp = (HttpWebResponse)req.GetResponse())
                    return (int)resp.StatusCode;
            }
            catch (WebException ex) when (ex.Response != null)
            {
                using (var resp = (HttpWebResponse)ex.Response)
                    return (int)resp.StatusCode;
            }
        }

        [Fact]
        public void SubscribePostWithKeyRaisesReceivedWithItsData()
        {
            Assert.Equal(200, Send("POST", Key, SubscribeBody));

            Assert.True(fired.Wait(5000));
            Assert.Null(error);
            Assert.Equal(WebhookType.Subscribe, received.Type);
            Assert.Equal(new DateTime(2009, 3, 26, 21, 35, 57, DateTimeKind.Utc), received.FiredAt);
            Assert.Equal("api@mailchimp.com", received.Data["email"]);
            Assert.Equal("MailChimp", received.Data["merges[FNAME]"]);
        }

        [Theory]
        [InlineData("POST", "wrong", SubscribeBody, "Invalid secret key.")]
        [InlineData("GET", Key, null, "Invalid request method.")]
        [InlineData("POST", Key, "type=nosuchtype&fired_at=2009-03-26+21%3A35%3A57", "Invalid data type.")]
        public void RefusedRequestGets500AndRaisesError(string method, string key, string body, string message)
        {
            Assert.Equal(500, Send(method, key, body));

            Assert.True(fired.Wait(5000));
            // A null received shows that only Error fired for the refused request.
            Assert.Null(received);
            Assert.Equal(message, error);
        }

        [Fact]
        public void ValidatorGets200AndRaisesNothing()
        {
            // A GET with the validator's user agent is accepted and raises neither event. The 500
            // ms wait timing out is what passes.
            Assert.Equal(200, Send("GET", Key, null, "MailChimp.com WebHook Validator"));

            Assert.False(fired.Wait(500));
        }
    }
}
