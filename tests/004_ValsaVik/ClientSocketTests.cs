/*
 * Drives ClientSocket's login, listing, download and print requests by writing raw bytes to a
 * TcpClient and reading replies tagged by kind. The constructor swaps ConfigManager's event name
 * and password for throwaway values and Dispose restores them. Dispose also stops listening,
 * closes the client sockets, clears the cache and deletes the event folder. The ConfigManager
 * collection keeps other tests that share this static state from running alongside.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ValsaVik.Classes;
using Xunit;

namespace ValsaVik.Tests
{
    /// <summary>
    /// The legacy TCP protocol of the iPad clients, through ListenSocket on 127.0.0.1 as the
    /// program starts it: lengths the client sends are little-endian, those it gets big-endian.
    /// </summary>
    [Collection("ConfigManager")]
    public class ClientSocketTests : IDisposable
    {
        readonly string eventName = ConfigManager.EventName;
        readonly string password = ConfigManager.password;

        public ClientSocketTests()
        {
            // A GUID suffix keeps each test's event name distinct.
            ConfigManager.EventName = "vv socket test " + Guid.NewGuid().ToString("N");
            // The login is compared with this MD5 form, which is also what the test client sends.
            ConfigManager.password = ConfigManager.EncodeToMD5("ipad-pass");
        }

        public void Dispose()
        {
            // Stops the accept loop before the open connections are closed and the cached data
            // cleared.
            ListenSocket.StopRunning = true;
            ClientSocket.CloseAllSockets();
            ClientSocket.ClearCache();
            ConfigManager.EventStatus.ClearFiles();
            Directory.Delete(ImageHelper.EventPath, true);
            ConfigManager.EventName = eventName;
            ConfigManager.password = password;
        }

        /// <summary>
        /// The login arrives in two pieces, as TCP may deliver it; then the client lists the event's
        /// photos and downloads one.
        /// </summary>
        [Fact]
        public void ClientLogsInListsAndDownloadsThePhotos()
        {
            string photo = AddPhoto(ImageHelper.IPadCache);
            using (var client = Connect())
            {
                var stream = client.GetStream();
                byte[] login = Encoding.UTF8.GetBytes(ConfigManager.EncodeToMD5("ipad-pass"));
                // Kind 0 is a login: a length and the password hash, then a length and the device
                // name "iPad".
                stream.WriteByte(0);
                Write(stream, BitConverter.GetBytes(login.Length), Slice(login, 0, 10));
                // The pause makes the server see only the first ten bytes, so its read has to wait
                // for the rest of the hash.
                Thread.Sleep(300);
                Write(stream, Slice(login, 10, login.Length - 10), BitConverter.GetBytes(4), Encoding.UTF8.GetBytes("iPad"));
                // The login reply is kind 1, a four-byte big-endian length of 1, and '1' for
                // accepted.
                Assert.Equal(new byte[] { 1, 0, 0, 0, 1, (byte)'1' }, Read(stream, 6));

                stream.WriteByte(2);
                // Kind 2 asks for the list. Reply kind 3 holds space-separated fields: the Base64
                // file name first and the size in bytes third.
                var list = Encoding.UTF8.GetString(ReadMessage(stream, 3)).Split(' ');
                Assert.Equal("photo.jpg", Encoding.UTF8.GetString(Convert.FromBase64String(list[0])));
                Assert.Equal(new FileInfo(photo).Length.ToString(), list[2]);

                byte[] name = Encoding.UTF8.GetBytes("photo.jpg");
                // Kind 4 requests a file by its length-prefixed UTF-8 name, and reply kind 5
                // carries the file's raw bytes.
                stream.WriteByte(4);
                Write(stream, BitConverter.GetBytes(name.Length), name);
                Assert.Equal(File.ReadAllBytes(photo), ReadMessage(stream, 5));
            }
        }

        /// <summary>
        /// When the client closes its end, the server's thread for it ends and closes the socket.
        /// </summary>
        [Fact]
        public void ServerClosesTheSocketWhenTheClientDisconnects()
        {
            using (var client = Connect())
            {
                var stream = LogIn(client);

                // Half-closing the send side makes the server's read return zero, which it takes
                // as a disconnect.
                client.Client.Shutdown(SocketShutdown.Send);

                // A zero-byte read means the server closed its side. If the server stayed silent
                // instead, the 10-second ReceiveTimeout would fail the test.
                Assert.Equal(0, stream.Read(new byte[1], 0, 1));
            }
        }

        /// <summary>
        /// Start right after Stop (the two buttons stand in one place) listens on the same port again.
        /// </summary>
        [Fact]
        public void ListeningResumesRightAfterAStop()
        {
            int port;
            // The remote port of the first connection is the listening port Connect chose.
            using (var first = Connect())
                port = ((IPEndPoint)first.Client.RemoteEndPoint).Port;

            // Stop and Start run back to back on the same port, and connecting afterwards shows
            // the port was bound again.
            ListenSocket.StopRunning = true;
            ListenSocket.Start(port, IPAddress.Loopback);

            using (var client = new TcpClient())
            {
                client.Connect(IPAddress.Loopback, port);
                Assert.True(client.Connected);
            }
        }

        /// <summary>
        /// Each print request of an iPad goes to PrintHelper with its copies, on the enabled
        /// printers in turn (none is attached here, so nothing comes out).
        /// </summary>
        [Fact]
        public void PrintRequestsAreQueuedOnTheEnabledPrintersInTurn()
        {
            var printers = ConfigManager.printManager.Printers;
            var saved = printers.ToList();
            printers.Clear();
            // Two enabled printers and one disabled, so the jobs should land on A and B only.
            printers.AddRange(new[] { "vv A", "vv B", "vv off" }.Select(n => new PrinterSettings { Printer = n, Enabled = n != "vv off" }));
            var jobs = new BlockingCollection<PrintJob>();
            // PrintJobAdded is static, so the finally block removes the handler, stops PrintHelper
            // and restores the printer list.
            PrintHelper.PrintJobAddedHandler added = jobs.Add;
            PrintHelper.PrintJobAdded += added;
            try
            {
                string photo = AddPhoto(ImageHelper.EventPath);
                using (var client = Connect())
                {
                    var stream = LogIn(client);

                    byte[] name = Encoding.UTF8.GetBytes("photo.jpg");
                    for (int i = 0; i < 2; i++)
                    {
                        // Kind 16 is a print request: one byte for the copies (2 here), then the
                        // length-prefixed file name.
                        stream.WriteByte(16);
                        stream.WriteByte(2);
                        Write(stream, BitConverter.GetBytes(name.Length), name);
                    }

                    PrintJob first, second;
                    Assert.True(jobs.TryTake(out first, 10000));
                    Assert.True(jobs.TryTake(out second, 10000));
                    Assert.Equal(new[] { photo, photo }, new[] { Path.GetFullPath(first.Path), Path.GetFullPath(second.Path) });
                    Assert.Equal(new short[] { 2, 2 }, new[] { first.Copies, second.Copies });
                    // The names are sorted because which job reached which printer first is not
                    // fixed. One job each shows the printers were used in turn.
                    Assert.Equal(new[] { "vv A", "vv B" }, new[] { first.Printer.Printer, second.Printer.Printer }.OrderBy(n => n));
                }
            }
            finally
            {
                PrintHelper.PrintJobAdded -= added;
                PrintHelper.Stop();
                printers.Clear();
                printers.AddRange(saved);
            }
        }

        [Fact]
        public void ClientsListingAtOnceEachGetEveryPhoto()
        {
            // Three hundred photos make each list reply long while four clients ask for it at the
            // same moment.
            for (int i = 0; i < 300; i++)
                AddPhoto(ImageHelper.IPadCache, "photo" + i + ".jpg");
            var clients = new[] { Connect() }.ToList();
            int port = ((IPEndPoint)clients[0].Client.RemoteEndPoint).Port;
            for (int i = 0; i < 3; i++)
                clients.Add(new TcpClient("127.0.0.1", port) { ReceiveTimeout = 10000 });
            try
            {
                var streams = clients.Select(LogIn).ToList();
                // Every list request is sent before any reply is read, so the requests overlap on
                // the server.
                streams.ForEach(s => s.WriteByte(2));

                foreach (var stream in streams)
                    Assert.Equal(300, Encoding.UTF8.GetString(ReadMessage(stream, 3)).Split('\n').Count(line => line.Length > 0));
            }
            finally
            {
                clients.ForEach(c => c.Close());
            }
        }

        static string AddPhoto(string folder, string fileName = "photo.jpg")
        {
            Directory.CreateDirectory(folder);
            string photo = Path.Combine(folder, fileName);
            using (var bitmap = new Bitmap(8, 8))
                bitmap.Save(photo, ImageFormat.Jpeg);
            // Registers the file with the event status as well as writing it to the folder.
            ConfigManager.EventStatus.AddFile(photo, false);
            return photo;
        }

        /// <summary>
        /// Starts the listener as the program does, on a free port of 127.0.0.1, and connects.
        /// </summary>
        static TcpClient Connect()
        {
            // Port 0 asks the OS for a free port. The probe stops at once so ListenSocket can bind
            // that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ListenSocket.Start(port, IPAddress.Loopback);

            var client = new TcpClient();
            client.Connect(IPAddress.Loopback, port);
            // The receive timeout makes a missing reply fail the test instead of hanging it.
            client.ReceiveTimeout = 10000;
            return client;
        }

        /// <summary>
        /// Logs in as an iPad with the clients' password, in one piece.
        /// </summary>
        static NetworkStream LogIn(TcpClient client)
        {
            var stream = client.GetStream();
            byte[] login = Encoding.UTF8.GetBytes(ConfigManager.EncodeToMD5("ipad-pass"));
            stream.WriteByte(0);
            Write(stream, BitConverter.GetBytes(login.Length), login, BitConverter.GetBytes(4), Encoding.UTF8.GetBytes("iPad"));
            // Byte 5 is the reply's single payload byte, and '1' means the login was accepted.
            Assert.Equal((byte)'1', Read(stream, 6)[5]);
            return stream;
        }

        static byte[] Slice(byte[] data, int offset, int count)
        {
            var slice = new byte[count];
            Buffer.BlockCopy(data, offset, slice, 0, count);
            return slice;
        }

        static void Write(Stream stream, params byte[][] parts)
        {
            foreach (var part in parts)
                stream.Write(part, 0, part.Length);
            stream.Flush();
        }

        /// <summary>
        /// A reply: its kind, its length (big-endian) and that many bytes.
        /// </summary>
        static byte[] ReadMessage(Stream stream, byte kind)
        {
            var head = Read(stream, 5);
            Assert.Equal(kind, head[0]);
            // For example, header bytes 3, 0, 0, 1, 0 give kind 3 and a length of 256.
            return Read(stream, head[1] << 24 | head[2] << 16 | head[3] << 8 | head[4]);
        }

        static byte[] Read(Stream stream, int length)
        {
            var data = new byte[length];
            // Stream.Read may return fewer bytes than asked for, so the loop reads until the full
            // length arrives. A zero return means the peer closed.
            for (int read = 0; read < length;)
            {
                int n = stream.Read(data, read, length - read);
                Assert.True(n > 0, "connection closed");
                read += n;
            }
            return data;
        }
    }
}
