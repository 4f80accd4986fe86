using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;
using ValsaVik.Common.Logging;
using ValsaVik.RestApi;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Answers the kiosks' UDP search: a client sends the search phrase to port 19890 and gets back
    /// the server's name, REST port, ID and kiosk mode as JSON.
    /// </summary>
    public static class ReceiveBroadcast
    {
        public const int BroadcastPort = 19890;
        public const string SearchPhrase = "qya2342tzt1yl";

        /// <summary>
        /// Identifies this server run; clients pin it and log in again when another ID answers.
        /// </summary>
        public static Guid ServerID { get; } = Guid.NewGuid();

        /// <summary>
        /// Setting it ends the listening loop within half a second.
        /// </summary>
        public static bool StopRunning { get; set; }

        /// <summary>
        /// Starts the answering loop on a background thread. Receiving broadcasts needs
        /// IPAddress.Any; the default keeps the listener on the loopback address.
        /// </summary>
        public static void Start(IPAddress bindAddress = null, int port = BroadcastPort)
        {
            // After a stop, the stopped loop closes its port before this one opens it.
            if (StopRunning && running != null)
                running.Join();
            StopRunning = false;
            var client = new UdpClient(new IPEndPoint(bindAddress ?? IPAddress.Loopback, port));
            client.Client.ReceiveTimeout = 500;
            var thread = new Thread(() => Run(client));
            thread.IsBackground = true;
            thread.Name = "ReceiveBroadcast";
            thread.Start();
            running = thread;
        }

        private static Thread running;

        private static void Run(UdpClient client)
        {
            try
            {
                while (!StopRunning)
                {
                    try
                    {
                        var endpoint = new IPEndPoint(IPAddress.Any, 0);
                        var data = client.Receive(ref endpoint);
                        if (!string.Equals(Encoding.UTF8.GetString(data), SearchPhrase))
                            continue;

                        var answer = Encoding.UTF8.GetBytes(GetAnswer().ToString(Newtonsoft.Json.Formatting.None));
                        client.Send(answer, answer.Length, endpoint);
                    }
                    catch (SocketException ex)
                    {
                        if (ex.SocketErrorCode != SocketError.TimedOut && ex.SocketErrorCode != SocketError.WouldBlock)
                            Logger.Error(ex, "ReceiveBroadcast: Answering a search has failed");
                    }
                }
            }
            finally
            {
                client.Close();
            }
        }

        private static JObject GetAnswer()
        {
            return new JObject(
                new JProperty("server_name", ConfigManager.servername),
                new JProperty("port", RestApiServer.Instance.Port),
                new JProperty("server_id", ServerID),
                new JProperty("kiosk_mode", ConfigManager.ModeManager.KioskMode));
        }
    }
}
