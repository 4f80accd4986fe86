using System;
using System.Net;
using System.Text;

namespace ValsaVik.Classes
{
    /// <summary>
    /// A message pushed to the event sockets: one type byte, the data length as a big-endian
    /// int and the UTF-8 data, framed as ClientSocket frames its responses.
    /// </summary>
    public class PhotoEvent
    {
        public enum PhotoEventType : byte
        {
            NewFilePathChanged = 1
        }

        public PhotoEventType Type { get; private set; }

        public string Data { get; private set; }

        private PhotoEvent(PhotoEventType type, string data)
        {
            Type = type;
            Data = data ?? string.Empty;
        }

        /// <summary>
        /// Tells the clients that the watched photo folder is now path.
        /// </summary>
        public static PhotoEvent NewFilePathChangedEvent(string path)
        {
            return new PhotoEvent(PhotoEventType.NewFilePathChanged, path);
        }

        public byte[] ToBytes()
        {
            byte[] data = Encoding.UTF8.GetBytes(Data);
            byte[] length = BitConverter.GetBytes(IPAddress.HostToNetworkOrder(data.Length));
            byte[] result = new byte[1 + length.Length + data.Length];
            result[0] = (byte)Type;
            Buffer.BlockCopy(length, 0, result, 1, length.Length);
            Buffer.BlockCopy(data, 0, result, 1 + length.Length, data.Length);
            return result;
        }
    }
}
