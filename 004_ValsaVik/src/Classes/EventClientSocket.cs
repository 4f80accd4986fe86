using System;
using System.Collections.Generic;
using System.Net.Sockets;
using ValsaVik.Common.Logging;

namespace ValsaVik.Classes
{
    /// <summary>
    /// A client connection that only receives pushed PhotoEvents. A socket that fails a send is
    /// closed and dropped.
    /// </summary>
    public class EventClientSocket
    {
        private static readonly List<EventClientSocket> eventSockets = new List<EventClientSocket>();

        private readonly Socket socket;

        private EventClientSocket(Socket aSocket)
        {
            socket = aSocket;
        }

        public static void AddNewSocket(Socket aSocket)
        {
            lock (eventSockets)
            {
                eventSockets.Add(new EventClientSocket(aSocket));
            }
        }

        public static void AddNewEventToAllSockets(PhotoEvent photoEvent)
        {
            byte[] data = photoEvent.ToBytes();
            lock (eventSockets)
            {
                for (int i = eventSockets.Count - 1; i >= 0; --i)
                {
                    if (!eventSockets[i].Send(data))
                    {
                        eventSockets[i].socket.Close();
                        eventSockets.RemoveAt(i);
                    }
                }
            }
        }

        private bool Send(byte[] data)
        {
            try
            {
                int sent = 0;
                while (sent < data.Length)
                    sent += socket.Send(data, sent, data.Length - sent, SocketFlags.None);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "EventClientSocket: Sending an event has failed");
                return false;
            }
        }
    }
}
