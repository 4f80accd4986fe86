using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using ValsaVik.Common.Logging;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Accepts the legacy TCP clients: connections on the request port go to
    /// ClientSocket.AddNewSocket, connections on the event port to EventClientSocket.AddNewSocket.
    /// </summary>
    public static class ListenSocket
    {
        /// <summary>
        /// Setting it ends every accepting loop within half a second.
        /// </summary>
        public static bool StopRunning { get; set; }

        public static void Start(int port, IPAddress bindAddress = null)
        {
            StartListener(port, bindAddress, ClientSocket.AddNewSocket);
        }

        public static void StartEvents(int port, IPAddress bindAddress = null)
        {
            StartListener(port, bindAddress, EventClientSocket.AddNewSocket);
        }

        private static readonly List<Thread> running = new List<Thread>();

        /// <summary>
        /// After a stop, waits for the stopped loops to close their ports before listening again.
        /// </summary>
        private static void StartListener(int port, IPAddress bindAddress, Action<Socket> accepted)
        {
            lock (running)
            {
                if (StopRunning)
                {
                    running.ForEach(t => t.Join());
                    running.Clear();
                }
                StopRunning = false;
                var listener = new TcpListener(bindAddress ?? IPAddress.Loopback, port);
                listener.Start();
                var thread = new Thread(() => Run(listener, accepted));
                thread.IsBackground = true;
                thread.Name = "ListenSocket:" + port;
                thread.Start();
                running.Add(thread);
            }
        }

        private static void Run(TcpListener listener, Action<Socket> accepted)
        {
            try
            {
                while (!StopRunning)
                {
                    if (!listener.Pending())
                    {
                        Thread.Sleep(500);
                        continue;
                    }

                    try
                    {
                        accepted(listener.AcceptSocket());
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex, "ListenSocket: Accepting a client has failed");
                    }
                }
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
