/*
 * Serves a binary request and reply protocol to remote clients over TCP sockets. Each accepted
 * socket gets its own ClientSocket and its own thread, and must first pass a password login. After
 * that the client sends one-byte command codes, and RunLoop hands each one to a handler. A handler
 * reads any further request fields through Receive. It writes its reply through Send, usually as a
 * one-byte response code, a four-byte length and a payload, and returning false from a handler
 * ends the connection. Two pieces of static state are shared by every connection thread: the list
 * of open connections, and a cache of formatted event listing lines guarded by a lock.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using System.Collections.Generic;
using System.Text;
using ValsaVik.Common.Logging;
using ValsaVik.Common.Imaging;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.SocialNetworking;
using ValsaVik.SocialNetworking.SharingQueue;
using ValsaVik.Surveys;
using ValsaVik.Service;
using System.Windows.Forms;
using ValsaVik.Classes;
using ValsaVik.EventCloud;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using ValsaVik.Surveys.Legacy;

namespace ValsaVik.Classes
{
    /// <summary>
    /// The constructor is private, so instances come only from AddNewSocket. Each instance owns one
    /// accepted Socket and is driven by the single thread started for it. The static members are
    /// shared by every connection.
    /// </summary>
    public class ClientSocket
    {
        /// <summary>
        /// Every live connection. AddNewSocket adds an entry and CloseSocket removes it.
        /// CloseAllSockets walks this list to shut every connection down.
        /// </summary>
        private static ArrayList clientSockets = new ArrayList();
        /// <summary>
        /// Cache of event-mode listing lines. The key is the file's full path in the iPad cache
        /// folder, and the value is the finished line that SendFileList appends to its reply.
        /// Entries stay until ClearCache runs, so a file whose size or time changes keeps its first
        /// line until then. Every access locks this dictionary.
        /// </summary>
        private static Dictionary<string, string> files = new Dictionary<string, string>();

        /// <summary>
        /// The first byte of each message on the wire. RunLoop switches on the request codes. Each
        /// handler starts its reply with the paired response code, except PrintsFile, which gets no
        /// reply at all. Request lengths arrive little-endian and reply lengths are written
        /// big-endian.
        /// </summary>
        private const byte LoginRequest = 0;
        private const byte LoginResponse = 1;
        private const byte ListRequest = 2;
        private const byte ListResponse = 3;
        private const byte FileRequest = 4;
        private const byte FileResponse = 5;
        private const byte PathRequest = 6;
        private const byte PathResponse = 7;
        private const byte FacebookUserRequest = 8;
        private const byte FacebookUserResponse = 9;
        private const byte TwitterRequest = 10;
        private const byte TwitterResponse = 11;
        private const byte EmailRequest = 12;
        private const byte EmailResponse = 13;
        private const byte PrinterRequest = 14;
        private const byte PrinterResponse = 15;
        private const byte PrintsFile = 16;
        private const byte MmsCredentialsRequest = 17;
        private const byte MmsCredentialsResponse = 18;
        private const byte SocialMediaUserInfoPost = 19;
        private const byte SocialMediaUserInfoPostResponse = 20;
        private const byte EmailAddressUserInfoPost = 21;
        private const byte EmailAddressUserInfoPostResponse = 22;
        private const byte DataCaptureSettingsRequest = 23;
        private const byte DataCaptureSettingsResponse = 24;
        private const byte MmsUserInfoPost = 25;
        private const byte MmsUserInfoPostResponse = 26;
        private const byte CustomAppTitleRequest = 27;
        private const byte CustomAppTitleResponse = 28;
        private const byte CustomAppBackgroundRequest = 29;
        private const byte CustomAppBackgroundResponse = 30;
        private const byte ActiveSurveyRequest = 31;
        private const byte ActiveSurveyResponse = 32;
        private const byte ActiveSurveysAnswersPost = 33;
        private const byte ActiveSurveysAnswersPostResponse = 34;
        private const byte PhotoFiltersSettingsRequest = 35;
        private const byte PhotoFiltersSettingsResponse = 36;
        private const byte PhotoModeRequest = 37;
        private const byte PhotoModeResponse = 38;
        private const byte PhotoAlbumListingRequest = 39;
        private const byte PhotoAlbumListingResponse = 40;
        private const byte CustomAppPortraitBackgroundRequest = 41;
        private const byte CustomAppPortraitBackgroundResponse = 42;
        private const byte ImageHostingRequest = 43;
        private const byte ImageHostingResponse = 44;
        private const byte DisclaimerRequest = 45;
        private const byte DisclaimerResponse = 46;
        private const byte InstagramRequest = 47;
        private const byte InstagramResponse = 48;
        private const byte SetttingsRequest = 49;
        private const byte SetttingsResponse = 50;
        private const byte SharingRequest = 51;
        private const byte SharingResponse = 52;
        private const byte CustomIdleScreenRequest = 53;
        private const byte CustomIdleScreenResponse = 54;
        private const byte CustomThankYouRequest = 55;
        private const byte CustomThankYouResponse = 56;
        private const byte CustomFileRequest = 57;
        private const byte CustomFileResponse = 58;
        private const byte FileUrl = 59;
        private const byte FileUrlResponse = 60;
        private const byte FileUrl2 = 61;
        private const byte FileUrl2Response = 62;
        /// <summary>
        /// Ping is answered by SendPong with Pong, a bare header whose length is zero.
        /// </summary>
        private const byte Ping = 99;
        private const byte Pong = 100;

        /// <summary>
        /// These chars are cast to bytes for the login status, so the status byte is ASCII 48 for
        /// '0' or 49 for '1', not the values 0 and 1.
        /// </summary>
        private const char LoginFailed = '0';
        private const char LoginSuccess = '1';

        /// <summary>
        /// Registers the connection in clientSockets before its thread starts, so CloseAllSockets
        /// can reach it even while the client is still logging in. StartCommunication then runs the
        /// whole session on the new thread, and this method returns to its caller at once.
        /// </summary>
        public static void AddNewSocket(Socket aSocket)
        {
            ClientSocket newClientSocket = new ClientSocket(aSocket);

            clientSockets.Add(newClientSocket);

            // One dedicated thread per connection. Everything it reads and writes goes through
            // this instance's socket.
            Thread newThread = new Thread(newClientSocket.StartCommunication);
            newThread.Start();
        }

        /// <summary>
        /// Closes the socket and removes this connection from the shared list. Later Poll, Receive
        /// or Send calls on the closed socket throw ObjectDisposedException. Receive and Send catch
        /// that and return false, so the connection's loop ends.
        /// </summary>
        public void CloseSocket()
        {
            socket.Close();
            clientSockets.Remove(this);
        }

        /// <summary>
        /// Walks the list from the end, because each CloseSocket removes its own entry. Counting
        /// upward would skip the element that slides into a removed slot. With three sockets,
        /// indices 2, 1 and 0 are closed in turn and the list ends empty.
        /// </summary>
        public static void CloseAllSockets()
        {
            for (int i = clientSockets.Count - 1; i >= 0; --i)
            {
                ClientSocket clientSocket = (ClientSocket)clientSockets[i];
                clientSocket.CloseSocket();
            }
        }

        /// <summary>
        /// The accepted connection, set once by the constructor and used by every Receive and Send
        /// of this instance.
        /// </summary>
        private Socket socket;
        /// <summary>
        /// Socket.Poll takes microseconds, so each poll waits at most 60 µs. A poll that times out
        /// is simply followed by another, so the wait for data has no overall limit in Receive or
        /// Send.
        /// </summary>
        private const int PollTimeout = 60;

        /// <summary>
        /// Passed as the first argument of Logger.Info for the per-command log line and the
        /// per-file completion line. It is always true here.
        /// </summary>
        private bool detailedlogging = true;
        /// <summary>
        /// The name the client sent at login. It is stored only after the password matched.
        /// </summary>
        private string sClientName;

        //----------------------------------------------------
        private ClientSocket(Socket aSocket)
        {
            socket = aSocket;
        }

        /// <summary>
        /// Thread entry point. Authenticate(true) consumes the leading LoginRequest byte itself,
        /// because no command byte has been read yet at this point. RunLoop starts reading commands
        /// only after a successful login. However RunLoop returns, the connection is then closed
        /// and removed from the list.
        /// </summary>
        public void StartCommunication()
        {
            if (!Authenticate(true))
            {
                CloseSocket();
                return;
            }
            RunLoop();

            CloseSocket();
        }

        //----------------------------------------------------
        private bool Receive(byte[] buffer, int length)
        {
            int received = 0;
            // The loop ends only when exactly length bytes have arrived. Each read asks for no
            // more than the remainder, so received cannot pass length.
            while (received != length)
            {
                try
                {
                    // Reads only after Poll reports data or a closed connection, so the Receive
                    // call below does not block. When Poll times out, the loop just polls again.
                    if (socket.Poll(PollTimeout, SelectMode.SelectRead))
                    {
                        int count = socket.Receive(buffer, received, (length - received), SocketFlags.None);
                        // Readable with nothing to read: the peer has closed the connection.
                        if (count == 0)
                            return false;
                        // Advances the offset so the next read continues where this one stopped.
                        // For example, asking for 4 bytes and getting 3 and then 1 fills offsets 0
                        // to 2 first, and then offset 3.
                        received += count;
                        // Pauses 10 ms after every chunk, so a message that arrives in many small
                        // pieces costs 10 ms per piece.
                        Thread.Sleep(10);
                    }
                }
                catch (Exception x)
                {
                    Logger.Error(x, "ClientSocket: Receive() has failed");
                    return false;
                }
            }
            return true;
        }

        //----------------------------------------------------
        private bool Send(byte[] buffer, int length)
        {
            int sent = 0;
            while (sent != length)
            {
                try
                {
                    if (socket.Poll(PollTimeout, SelectMode.SelectWrite))
                    {
                        // Resumes from the first byte not yet accepted, so a partial send is
                        // completed on the next pass instead of being repeated.
                        sent += socket.Send(buffer, sent, (length - sent), SocketFlags.None);
                        Thread.Sleep(10);
                    }
                }
                catch (Exception x)
                {
                    Logger.Error(x, "ClientSocket: Send() has failed");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads length bytes starting at index as an unsigned little-endian number: byte i is
        /// shifted left by 8*i and ORed in. For example, 05 01 00 00 gives 5 + 1*256 = 261. A
        /// four-byte value with the top bit set, such as FF FF FF FF, casts to a negative int (-1),
        /// which callers reject with their &lt;= 0 checks. With length 1 it returns the single
        /// byte, 0 to 255.
        /// </summary>
        private int ConvertLittleEndian(byte[] array, int index, int length)
        {
            int ret = 0;
            uint j = 0;
            for (int i = 0; i < length; ++i)
            {
                byte by = array[index + i];
                // The variable ret holds the shift amount: 0, 8, 16 and then 24 for the fourth
                // byte.
                j |= (((uint)by) << ret);
                ret += 8;
            }
            return (int)j;
        }

        /// <summary>
        /// Produces the four bytes of ival most significant first, whatever the host byte order. On
        /// a little-endian host, BitConverter's bytes are reversed by swapping positions 0 and 3,
        /// then 1 and 2. For example, 300 becomes 00 00 01 2C, and 0 becomes four zero bytes. This
        /// is the order in which every reply length in this class is written.
        /// </summary>
        private byte[] ConvertLittleEndianVice(int ival)
        {
            byte[] bytes = BitConverter.GetBytes(ival);
            if (BitConverter.IsLittleEndian)
            {
                byte b = bytes[0];
                bytes[0] = bytes[3];
                bytes[3] = b;
                b = bytes[1];
                bytes[1] = bytes[2];
                bytes[2] = b;
            }
            return bytes;
        }

        //----------------------------------------------------
        private bool Authenticate(bool checkLeadingByte)
        {
            byte[] buffer = new byte[1024];
            // RunLoop passes false, because by then it has already read the LoginRequest byte from
            // the stream.
            if (checkLeadingByte)
            {
                if (!Receive(buffer, 1))
                    return false;
                if (buffer[0] != LoginRequest)
                    return false;
            }

            if (!Receive(buffer, 4))
                return false;
            int textLen = ConvertLittleEndian(buffer, 0, 4);
            // Zero, or a negative value from a length with the top bit set, ends the login without
            // a reply.
            if (textLen <= 0)
                return false;

            // Reads the password into the same buffer. The name fields below overwrite it
            // afterwards, which is fine because the text has already been decoded.
            if (!Receive(buffer, textLen))
                return false;
            string sText = System.Text.Encoding.UTF8.GetString(buffer, 0, textLen);

            if (!Receive(buffer, 4))
                return false;
            // The client name uses the same length-then-UTF-8 layout as the password, with the
            // same bounds.
            int nameLen = ConvertLittleEndian(buffer, 0, 4);
            if (nameLen <= 0)
                return false;

            if (!Receive(buffer, nameLen))
                return false;
            string sName = System.Text.Encoding.UTF8.GetString(buffer, 0, nameLen);

            // Reply layout: byte 0 is LoginResponse, bytes 1 to 4 hold length 1 big-endian, and
            // byte 5 is the status character. A success reply is therefore 01 00 00 00 01 31. Only
            // six of the ten buffer bytes are sent.
            byte[] outbuffer = new byte[10];
            byte[] buf1 = new byte[] { LoginResponse };
            Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
            Buffer.BlockCopy(ConvertLittleEndianVice(1), 0, outbuffer, 1, 4);
            // The password is compared with ConfigManager.password as an exact, case-sensitive
            // string.
            if (sText != ConfigManager.password)
            {
                byte[] buf2 = new byte[] { (byte)LoginFailed };
                Buffer.BlockCopy(buf2, 0, outbuffer, 5, 1);
            }
            else
            {
                byte[] buf2 = new byte[] { (byte)LoginSuccess };
                Buffer.BlockCopy(buf2, 0, outbuffer, 5, 1);
            }

            if (!Send(outbuffer, 6))
                return false;

            // Checked again after the reply, so a failed login both tells the client and lets the
            // caller close the connection.
            if (sText != ConfigManager.password)
                return false;

            sClientName = sName;
            return true;
        }

        /// <summary>
        /// Takes no request fields. It replies with PhotoModeResponse, length 1, and the numeric
        /// value of ConfigManager.Mode as one byte. The same setting decides which branch
        /// SendFileList, SendFile and PrinterImage take.
        /// </summary>
        private bool ProcessPhotoModeRequest()
        {
            byte[] buffer = new byte[1024];

            byte[] outbuffer = new byte[10];
            byte[] buf1 = new byte[] { PhotoModeResponse };
            Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
            Buffer.BlockCopy(ConvertLittleEndianVice(1), 0, outbuffer, 1, 4);
            // The cast keeps only the low byte of the mode value.
            byte[] buf2 = new byte[] { (byte)ConfigManager.Mode };
            Buffer.BlockCopy(buf2, 0, outbuffer, 5, 1);
            return Send(outbuffer, 6);
        }

        /// <summary>
        /// Empties the event listing cache, so the next ListRequest rebuilds every line from
        /// current file information. It locks the same object that SendFileList does.
        /// </summary>
        internal static void ClearCache()
        {
            lock (files)
                files.Clear();
        }

        /// <summary>
        /// Builds one text line per file: five space-separated fields ended by '\n'. The fields are
        /// the base64 name, the base64 album, the size in bytes, and two Unix timestamps. In event
        /// mode it lists the event's files from the iPad cache folder and reads no further request
        /// bytes. In albums mode it first reads a length-prefixed UTF-8 album name. In any other
        /// mode, or when the album read fails, the reply text is empty, but a ListResponse is still
        /// sent and the connection stays open.
        /// </summary>
        private bool SendFileList()
        {
            string reply = "";
            if (ConfigManager.Mode == ConfigManager.PhotoMode.PhotoModeEvent)
            {
                // With no iPad cache available, event mode sends an empty list.
                if (ImageHelper.IPadCacheAvailable)
                {
                    // The local 'files' hides the static cache of the same name, which is why the
                    // cache is written as ClientSocket.files below.
                    IEnumerable<EventFileInfo> files = ConfigManager.EventStatus.GetFiles("", true);
                    foreach (EventFileInfo fileInfo in files)
                    {
                        // This combined path is only the cache key. The listing itself is built
                        // from the EventFileInfo, not read from disk here.
                        string filePath = System.IO.Path.Combine(ImageHelper.IPadCache, fileInfo.Name);

                        try
                        {
                            // Each client lists on its own thread; the cache is shared by all of them.
                            lock (ClientSocket.files)
                            {
                                if (ClientSocket.files.ContainsKey(filePath))
                                {
                                    // A cached line is reused as it is, so its size and times
                                    // describe the file as it was when first listed.
                                    reply += ClientSocket.files[filePath];
                                }
                                else
                                {
                                    bool is360 = fileInfo.Is360;
                                    // Event lines mark 360 files by putting '_360____' in front of
                                    // the name before it is encoded. SendFile, PrinterImage, the
                                    // URL handlers and sharing strip the prefix again with
                                    // RemoveMetadataFromFileName. The album field is the encoding
                                    // of an empty string, and both timestamps come from
                                    // LastWriteTime.
                                    string file = ConfigManager.EncodeTo64((is360 ? "_360____" : string.Empty) + fileInfo.Name) + " "
                                    + ConfigManager.EncodeTo64("") + " "
                                    + fileInfo.Length + " "
                                    + ConvertToUnixTimestamp(fileInfo.LastWriteTime) + " "
                                    + ConvertToUnixTimestamp(fileInfo.LastWriteTime) + "\n";

                                    ClientSocket.files.Add(filePath, file);

                                    // Prints each newly cached path and the cache size to the
                                    // console.
                                    System.Console.WriteLine(filePath + " " + ClientSocket.files.Count);

                                    reply += file;
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            // A failure on one file is logged and leaves only that file out. The
                            // rest of the list is still sent.
                            Logger.Error(x, "ClientSocket.SendFileList() Couldn't read file from disk.");
                        }
                    }
                }
            }
            else if (ConfigManager.Mode == ConfigManager.PhotoMode.PhotoModeAlbums)
            {
                // Albums mode expects one more field after ListRequest: a four-byte little-endian
                // length and the UTF-8 album name.
                byte[] buffer = new byte[4];

                if (Receive(buffer, 4))
                {
                    int albumLen = ConvertLittleEndian(buffer, 0, 4);
                    if (albumLen > 0)
                    {
                        // The buffer is sized to the announced length, so any positive length
                        // fits.
                        buffer = new byte[albumLen];

                        if (Receive(buffer, albumLen))
                        {
                            string sAlbum = System.Text.Encoding.UTF8.GetString(buffer, 0, albumLen);
                            // The client-supplied album name is joined to the albums folder.
                            // IsInsideFolder then refuses names such as '..\other' that resolve
                            // outside that folder, and a refused album lists nothing.
                            string albumPath = ImageHelper.AlbumsPath + System.IO.Path.DirectorySeparatorChar + sAlbum;

                            ArrayList files = IsInsideFolder(ImageHelper.AlbumsPath, albumPath) ? GetFileList(albumPath) : new ArrayList();
                            foreach (String filePath in files)
                            {
                                try
                                {
                                    // A path can disappear between the folder scan and this check.
                                    // Files that no longer exist are left out.
                                    FileInfo fileInfo = new FileInfo(filePath);
                                    if (fileInfo.Exists)
                                    {
                                        // Album lines carry the album name in the second field and
                                        // CreationTime as the first timestamp, unlike event lines.
                                        reply += ConfigManager.EncodeTo64(fileInfo.Name) + " "
                                        + ConfigManager.EncodeTo64(sAlbum) + " "
                                        + fileInfo.Length + " "
                                        + ConvertToUnixTimestamp(fileInfo.CreationTime) + " "
                                        + ConvertToUnixTimestamp(fileInfo.LastWriteTime) + "\n";
                                    }
                                }
                                catch (Exception x)
                                {
                                    Logger.Error(x, "ClientSocket.SendFileList() Couldn't read file from disk.");
                                }
                            }
                        }
                    }
                }
            }

            try
            {
                // Framing shared by most replies: byte 0 is the response code, bytes 1 to 4 the
                // payload length big-endian, then the UTF-8 payload. A 130-byte listing, for
                // example, goes out as 03 00 00 00 82 followed by the 130 bytes. An empty list is
                // five bytes with a zero length.
                byte[] replyData = Encoding.UTF8.GetBytes(reply);
                byte[] outbuffer = new byte[replyData.Length + 5];
                byte[] buf1 = new byte[] { ListResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(replyData.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(replyData, 0, outbuffer, 5, replyData.Length);

                // The header and payload are sent in one buffer, so the client sees a single
                // contiguous message.
                return Send(outbuffer, replyData.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendFileList() has failed");
                return false;
            }
        }

        /// <summary>
        /// Takes no request fields. It sends the text from GetAlbumsInfoRaw as a
        /// PhotoAlbumListingResponse, framed the same way as the file list.
        /// </summary>
        private bool SendAlbumsList()
        {
            string reply = GetAlbumsInfoRaw();

            try
            {
                byte[] replyData = Encoding.UTF8.GetBytes(reply);
                byte[] outbuffer = new byte[replyData.Length + 5];
                byte[] buf1 = new byte[] { PhotoAlbumListingResponse };

                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(replyData.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(replyData, 0, outbuffer, 5, replyData.Length);

                return Send(outbuffer, replyData.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendAlbumsList() has failed");
                return false;
            }
        }

        //----------------------------------------------------
        private ArrayList GetFileList(string path)
        {
            ArrayList ret = new ArrayList();
            List<string> filesArray = new List<string>(Directory.GetFiles(path));
            filesArray.Sort(new FilesSorter());
            foreach (String filePath in filesArray)
            {
                // A file is kept if any one of the three ImageHelper checks accepts it.
                if (ImageHelper.IsImage(filePath) || ImageHelper.IsVideo(filePath) || ImageHelper.IsGif(filePath))
                {
                    ret.Add(filePath);
                }
            }
            return ret;
        }

        /// <summary>
        /// Builds the album listing. For each subfolder of the albums folder it writes a header
        /// line (base64 folder, base64 album name, base64 cover path). Then it writes one line per
        /// media file, in the same format as SendFileList's album lines, and finally a '##########'
        /// separator line. Any failure outside the per-file loop is logged and rethrown to the
        /// caller.
        /// </summary>
        private string GetAlbumsInfoRaw()
        {
            try
            {
                string albumsPath = ImageHelper.AlbumsPath;
                StringBuilder sb = new StringBuilder();
                foreach (string dir in Directory.GetDirectories(albumsPath))
                {
                    // The cover is cover.jpg when that file exists. Otherwise it is the first .jpg
                    // in FilesSorter order.
                    string coverPath = dir + System.IO.Path.DirectorySeparatorChar + "cover.jpg";
                    // Strips the albums folder and one separator, leaving the folder name relative
                    // to it. With the albums folder at C:\A, for example, C:\A\Party becomes
                    // Party.
                    string folder = dir.Substring(albumsPath.Length + 1);
                    if (File.Exists(coverPath))
                    {
                        coverPath = coverPath.Substring(albumsPath.Length + 1);
                    }
                    else
                    {
                        List<string> filesArray = new List<string>(Directory.GetFiles(dir, "*.jpg"));
                        filesArray.Sort(new FilesSorter());
                        // A folder with neither cover.jpg nor any .jpg file is skipped entirely:
                        // no header, no file lines and no separator.
                        if (filesArray.Count == 0)
                        {
                            continue;
                        }
                        coverPath = filesArray[0].Substring(albumsPath.Length + 1);
                    }
                    // The relative cover path is split on backslashes. The header line is written
                    // only when there are exactly two parts, folder and file name: Party\cover.jpg
                    // gives Party and cover.jpg. When the header is not written, the folder's file
                    // lines and separator still follow.
                    string[] chunks = coverPath.Split(new char[] { '\\' });
                    if (chunks.Length == 2)
                    {
                        string albumName = chunks[0];
                        string filePath = chunks[1];

                        // The first two fields both come from the folder name. The third field is
                        // the cover's file name only, without the folder.
                        sb.Append(ConfigManager.EncodeTo64(folder)).Append(" ")
                            .Append(ConfigManager.EncodeTo64(albumName)).Append(" ")
                            .Append(ConfigManager.EncodeTo64(filePath)).Append("\n");
                    }

                    // Lists every media file of the album, the cover included if it is an image.
                    ArrayList files = GetFileList(ImageHelper.AlbumsPath + System.IO.Path.DirectorySeparatorChar + folder);
                    foreach (String filePath in files)
                    {
                        try
                        {
                            FileInfo fileInfo = new FileInfo(filePath);
                            if (fileInfo.Exists)
                            {
                                sb.Append(ConfigManager.EncodeTo64(fileInfo.Name) + " "
                                    + ConfigManager.EncodeTo64(folder) + " "
                                    + fileInfo.Length + " "
                                    + ConvertToUnixTimestamp(fileInfo.CreationTime) + " "
                                    + ConvertToUnixTimestamp(fileInfo.LastWriteTime) + "\n");
                            }
                        }
                        catch (Exception)
                        {
                            // not all filenames and paths are encodable to base64 - so we just do not add them and let the app not know
                        }
                    }
                    // Ends each album's block, so the client can split the text into albums.
                    sb.Append("##########\n");
                }
                return sb.ToString();
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.GetAlbumsInfoRaw() has failed");
                // Rethrows after logging, so the caller sees the original exception.
                throw;
            }
        }

        //----------------------------------------------------
        public static int ConvertToUnixTimestamp(DateTime date)
        {
            DateTime unixStart = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            return (int)Math.Floor((date.ToUniversalTime() - unixStart).TotalSeconds);
        }

        /// <summary>
        /// Resolves both paths with GetFullPath, which collapses '.' and '..'. It accepts path only
        /// if it starts with the base folder plus a trailing separator, ignoring case. With base
        /// C:\Albums, C:\Albums\Party\x.jpg passes. C:\Albums2\x.jpg fails because of the
        /// separator, and C:\Albums\..\secret.txt fails because it resolves to C:\secret.txt. The
        /// base folder itself also fails, since it lacks the trailing separator.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            string root = System.IO.Path.GetFullPath(baseFolder + System.IO.Path.DirectorySeparatorChar);
            // GetFullPath normally keeps the trailing separator that was added above. This check
            // guarantees one is there before the prefix test.
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()))
                root += System.IO.Path.DirectorySeparatorChar;
            string fullPath = System.IO.Path.GetFullPath(path);
            return fullPath.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Reverses the prefix that SendFileList adds for 360 files: '_360____photo.jpg' becomes
        /// 'photo.jpg'. Any other name, and null or empty names, come back unchanged.
        /// </summary>
        private string RemoveMetadataFromFileName(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return fileName;
            else
                return fileName.StartsWith("_360____") ? fileName.Remove(0, "_360____".Length) : fileName;
        }

        /// <summary>
        /// Reads a length-prefixed UTF-8 file name, strips the 360 prefix, and resolves the name
        /// under the iPad cache folder in event mode or the albums folder otherwise. The reply is
        /// FileResponse with the file length, then the raw bytes in chunks of up to 120 KB. A
        /// missing, unreadable or out-of-folder file gets a header with length zero, and the
        /// connection stays open. The method returns false only when the request is malformed or
        /// the socket fails.
        /// </summary>
        private bool SendFile()
        {
            try
            {
                // One 120 KB buffer serves for the name, the header and each file chunk. A name
                // longer than the buffer makes Receive fail and ends the connection.
                byte[] bufferFileData = new byte[120 * 1024];
                //------------------------
                if (!Receive(bufferFileData, 4))
                    return false;
                int fileNameLen = ConvertLittleEndian(bufferFileData, 0, 4);
                if (fileNameLen <= 0)
                    return false;
                if (!Receive(bufferFileData, fileNameLen))
                    return false;

                string file = RemoveMetadataFromFileName(Encoding.UTF8.GetString(bufferFileData, 0, fileNameLen));
                //------------------------
                string path;
                string baseFolder;
                if (ConfigManager.Mode == ConfigManager.PhotoMode.PhotoModeEvent)
                    baseFolder = ImageHelper.IPadCache;
                else
                    baseFolder = ImageHelper.AlbumsPath;
                // Plain concatenation keeps any subfolder the client names. IsInsideFolder below
                // decides whether the result is still inside the base folder.
                path = baseFolder + System.IO.Path.DirectorySeparatorChar + file;

                try
                {
                    Logger.Info("ClientSocket.SendFile: " + file);

                    // Throwing here lands in the catch below, so an out-of-folder name gets the
                    // same zero-length reply as a missing file.
                    if (!IsInsideFolder(baseFolder, path))
                        throw new UnauthorizedAccessException("Requested file is outside of the photo folder");

                    using (System.IO.FileStream fStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        // The header carries the length as an int, taken from the stream before
                        // any bytes are sent.
                        int fileLen = (int)fStream.Length;
                        byte[] buf1 = new byte[] { FileResponse };
                        Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                        Buffer.BlockCopy(ConvertLittleEndianVice(fileLen), 0, bufferFileData, 1, 4);
                        if (!Send(bufferFileData, 5))
                            return false;

                        int cntRd;
                        // Each chunk is sent as it is read. The client knows where the file ends
                        // from the length in the header, not from any end marker.
                        while ((cntRd = fStream.Read(bufferFileData, 0, bufferFileData.Length)) > 0)
                        {
                            if (!Send(bufferFileData, cntRd))
                                return false;
                        }
                    }
                    Logger.Info(detailedlogging, "ClientSocket.SendFile: " + file + " done");
                }
                catch (Exception x)
                {
                    Logger.Error(x, "ClientSocket.SendFile: " + file + " has failed");
                    // Failure reply: the FileResponse code followed by a length of zero.
                    byte[] buf2 = new byte[] { FileResponse };
                    Buffer.BlockCopy(buf2, 0, bufferFileData, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, bufferFileData, 1, 4);
                    if (!Send(bufferFileData, 5))
                        return false;
                }

                return true;

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendFile has failed");
                return false;
            }
        }
        private bool SendPath()
        {
            return false;

        }

        //-------------------------------------------------------
        private bool SendFacebookUser()
        {
            try
            {
                byte[] fbLoginResponse = Encoding.UTF8.GetBytes(ConfigManager.facebookUserManager.StringToSend());
                byte[] outbuffer = new byte[fbLoginResponse.Length + 5];
                byte[] buf1 = new byte[] { FacebookUserResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(fbLoginResponse.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(fbLoginResponse, 0, outbuffer, 5, fbLoginResponse.Length);

                return Send(outbuffer, fbLoginResponse.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendFacebookUser() has failed");
                return false;
            }
        }

        /// <summary>
        /// Same framing as SendFacebookUser, with the Twitter manager's text and TwitterResponse.
        /// </summary>
        private bool SendTwitterUser()
        {
            try
            {
                byte[] userInfo = Encoding.UTF8.GetBytes(ConfigManager.twitterManager.StringToSend());
                byte[] outbuffer = new byte[userInfo.Length + 5];
                byte[] buf1 = new byte[] { TwitterResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(userInfo.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(userInfo, 0, outbuffer, 5, userInfo.Length);

                return Send(outbuffer, userInfo.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendTwitterUser() has failed");
                return false;
            }
        }

        /// <summary>
        /// Same framing, with the email manager's text and EmailResponse.
        /// </summary>
        private bool SendEmailUser()
        {
            try
            {
                byte[] userInfo = Encoding.UTF8.GetBytes(ConfigManager.emailManager.StringToSend());
                byte[] outbuffer = new byte[userInfo.Length + 5];
                byte[] buf1 = new byte[] { EmailResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(userInfo.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(userInfo, 0, outbuffer, 5, userInfo.Length);

                return Send(outbuffer, userInfo.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendEmailUser() has failed");
                return false;
            }
        }

        /// <summary>
        /// Same framing, with the print manager's text and PrinterResponse.
        /// </summary>
        private bool SendPrinterUser()
        {
            try
            {
                byte[] userInfo = Encoding.UTF8.GetBytes(ConfigManager.printManager.StringToSend());
                byte[] outbuffer = new byte[userInfo.Length + 5];
                byte[] buf1 = new byte[] { PrinterResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(userInfo.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(userInfo, 0, outbuffer, 5, userInfo.Length);

                return Send(outbuffer, userInfo.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendPrinterUser() has failed");
                return false;
            }
        }

        /// <summary>
        /// Request layout: one byte for the print count, then a little-endian name length and the
        /// UTF-8 name. The file is resolved under the albums folder in album mode or the event
        /// folder otherwise. Printing is queued on the thread pool, so this method returns before
        /// printing starts. No reply is sent for this command, whether it succeeds or not.
        /// </summary>
        private bool PrinterImage()
        {
            try
            {
                byte[] buffer = new byte[1024];
                if (!Receive(buffer, 1))
                    return false;
                // A single byte gives a count of 0 to 255. Zero ends the connection.
                int print_count = ConvertLittleEndian(buffer, 0, 1);
                if (print_count <= 0)
                    return false;

                if (!Receive(buffer, 4))
                    return false;
                int fileNameLen = ConvertLittleEndian(buffer, 0, 4);
                if (fileNameLen <= 0)
                    return false;

                if (!Receive(buffer, fileNameLen))
                    return false;

                // The 360 prefix is removed so the name matches the file on disk.
                string printImageName = RemoveMetadataFromFileName(System.Text.Encoding.UTF8.GetString(buffer, 0, fileNameLen));

                string path = null;
                if (ConfigManager.Mode == ConfigManager.PhotoMode.PhotoModeAlbums)
                {
                    path = ImageHelper.AlbumsPath;
                }
                else
                {
                    path = ImageHelper.EventPath;
                }
                // An out-of-folder name is logged, and true keeps the connection open. Nothing is
                // printed and nothing is sent back.
                if (!IsInsideFolder(path, path + System.IO.Path.DirectorySeparatorChar + printImageName))
                {
                    Logger.Error(new UnauthorizedAccessException(printImageName), "ClientSocket.PrinterImage(): requested file is outside of the photo folder");
                    return true;
                }
                // The delegate captures path, printImageName and print_count. These are locals of
                // this call, so overlapping print requests do not share them.
                ThreadPool.QueueUserWorkItem(delegate(object p)
                {
                    Track.Sharing(ConfigManager.SelectedEvent, ConfigManager.EventPublished, "Print", false);
                    // The count is converted to Int16. Its 1 to 255 range always fits.
                    PrintHelper.IPadPrint(path + System.IO.Path.DirectorySeparatorChar + printImageName, System.Convert.ToInt16(print_count));
                });

                return true;

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.PrinterImage() has failed");
                return false;
            }
        }

        //----------------------------------------------------
        private bool SendMmsCredentials()
        {
            try
            {
                string output = ConfigManager.TwilioManager.StringToSend();
                byte[] fbLoginResponse = Encoding.UTF8.GetBytes(output);
                byte[] outbuffer = new byte[fbLoginResponse.Length + 5];
                byte[] buf1 = new byte[] { MmsCredentialsResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(fbLoginResponse.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(fbLoginResponse, 0, outbuffer, 5, fbLoginResponse.Length);

                return Send(outbuffer, fbLoginResponse.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendMmsCredentials() has failed");
                return false;
            }
        }

        //----------------------------------------------------
        private bool SendDataCaptureSettings()
        {
            try
            {
                byte[] loginResponse = Encoding.UTF8.GetBytes(ConfigManager.dataCaptureSettingsManager.StringToSend());
                byte[] outbuffer = new byte[loginResponse.Length + 5];
                byte[] buf1 = new byte[] { DataCaptureSettingsResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(loginResponse.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(loginResponse, 0, outbuffer, 5, loginResponse.Length);

                return Send(outbuffer, loginResponse.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendDataCaptureSettings() has failed");
                return false;
            }
        }

        //----------------------------------------------------
        private bool ProcessSocialMediaUserInfoPost()
        {
            try
            {
                // We receive serialized object of ValsaVik.DataStructures.ValsaVikMessage which follows a certain contract. We don't need
                // to know the exact data we receive - which is good for us as we can utilize it for both mobile apps - Facebook and Twitter Photo. 
                // We only need to know its size which is represented by a first four bytes which are in network endian order.
                byte[] buff = new byte[4];
                if (!Receive(buff, 4))
                {
                    return false;
                }
                
                // Array.Reverse turns the big-endian size into host order on a little-endian
                // machine. For example, 00 00 01 00 becomes 256 bytes.
                if (BitConverter.IsLittleEndian) Array.Reverse(buff);
                UInt32 dataSize = BitConverter.ToUInt32(buff, 0);

                // just a safeguarding here
                if (dataSize > 10 * Math.Pow(2, 20)) // 10 MB
                {
                    return true;
                }

                // now we know how many bytes we need to transcieve for our object
                byte[] serializedObject = new byte[(int)dataSize];
                if (serializedObject == null)
                {
                    return false;
                }
                // A size of zero makes Receive return true at once, and the reply still follows.
                if (!Receive(serializedObject, (int)dataSize))
                {
                    return false;
                }

                // We don't actually want to do anything with the data as we currently don't support our object on the backend.
                try
                {
                    // try to deserialize it - normally it works
                    string json = System.Text.Encoding.UTF32.GetString(serializedObject);

                    if (json == null)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    //clearly, we don't support the object, so ignore
                    return true;
                }

                // Set response
                byte[] outbuff = new byte[5];
                byte[] buf1 = new byte[] { SocialMediaUserInfoPostResponse };
                Buffer.BlockCopy(buf1, 0, outbuff, 0, 1);

                return Send(outbuff, 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessSocialMediaUserInfoPost() has failed");
                return false;
            }
        }

        //----------------------------------------------------
        private bool ProcessEmailAddressUserInfoPost()
        {
            try
            {
                // We receive serialized object of ValsaVik.DataStructures.ValsaVikMessage which follows a certain contract. We don't need
                // to know the exact data we receive - which is good for us as we can utilize it for both mobile apps - Facebook and Twitter Photo. 
                // We only need to know its size which is represented by a first four bytes which are in network endian order.
                byte[] buff = new byte[4];
                if (!Receive(buff, 4))
                {
                    return false;
                }

                if (BitConverter.IsLittleEndian) Array.Reverse(buff);
                UInt32 dataSize = BitConverter.ToUInt32(buff, 0);

                // just a safeguarding here
                if (dataSize > 10 * Math.Pow(2, 20)) // 10 MB
                {
                    return true;
                }

                // now we know how many bytes we need to transcieve for our object
                byte[] serializedObject = new byte[(int)dataSize];
                if (serializedObject == null)
                {
                    return false;
                }
                if (!Receive(serializedObject, (int)dataSize))
                {
                    return false;
                }

                // We don't actually want to do anything with the data as we currently don't support our object on the backend.
                try
                {
                    // try to deserialize it - normally it works
                    string json = System.Text.Encoding.UTF32.GetString(serializedObject);

                    if (json == null)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    //clearly, we don't support the object, so ignore
                    return true;
                }

                // Set response
                byte[] outbuff = new byte[5];
                // EmailAddressUserInfoPostResponse followed by four zero bytes, that is, a zero
                // length.
                byte[] buf1 = new byte[] { EmailAddressUserInfoPostResponse };
                Buffer.BlockCopy(buf1, 0, outbuff, 0, 1);

                return Send(outbuff, 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessEmailAddressUserInfoPost() has failed");
                return false;
            }
        }
        //----------------------------------------------------
        private bool ProcessMmsPhoneNumberUserInfoPost()
        {
            try
            {
                // We receive serialized object of ValsaVik.DataStructures.ValsaVikMessage which follows a certain contract. We don't need
                // to know the exact data we receive - which is good for us as we can utilize it for both mobile apps - Facebook and Twitter Photo. 
                // We only need to know its size which is represented by a first four bytes which are in network endian order.
                byte[] buff = new byte[4];
                if (!Receive(buff, 4))
                {
                    return false;
                }

                if (BitConverter.IsLittleEndian) Array.Reverse(buff);
                UInt32 dataSize = BitConverter.ToUInt32(buff, 0);

                // just a safeguarding here
                if (dataSize > 10 * Math.Pow(2, 20)) // 10 MB
                {
                    return true;
                }

                // now we know how many bytes we need to transcieve for our object
                byte[] serializedObject = new byte[(int)dataSize];
                if (serializedObject == null)
                {
                    return false;
                }
                if (!Receive(serializedObject, (int)dataSize))
                {
                    return false;
                }

                // We don't actually want to do anything with the data as we currently don't support our object on the backend.
                try
                {
                    // try to deserialize it - normally it works
                    string json = System.Text.Encoding.UTF32.GetString(serializedObject);

                    if (json == null)
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                    //clearly, we don't support the object, so ignore
                    return true;
                }

                // Set response
                byte[] outbuff = new byte[5];
                // The response code followed by four zero bytes, that is, a zero length.
                byte[] buf1 = new byte[] { MmsUserInfoPostResponse };
                Buffer.BlockCopy(buf1, 0, outbuff, 0, 1);

                return Send(outbuff, 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessMmsPhoneNumberUserInfoPost() has failed");
                return false;
            }
        }

        //----------------------------------------------------
        private bool ProcessCustomAppTitleResponse()
        {
            try
            {
                string title = (ConfigManager.CustomAppTitle == null ? "" : ConfigManager.CustomAppTitle);
                string subTitle = "";
                StringBuilder titles = new StringBuilder(title).Append("|").Append(subTitle);
                byte[] customAppTitle = Encoding.UTF8.GetBytes(titles.ToString());
                byte[] outbuffer = new byte[customAppTitle.Length + 5];
                byte[] buf1 = new byte[] { CustomAppTitleResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(customAppTitle.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(customAppTitle, 0, outbuffer, 5, customAppTitle.Length);

                return Send(outbuffer, customAppTitle.Length + 5);
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessCustomAppTitleResponse() has failed");
                return false;
            }
        }

        /// <summary>
        /// Streams the landscape or portrait background image, as chosen by portrait, with the
        /// matching response code. The header holds the code and the file length, and chunks of up
        /// to 120 KB follow. If the file cannot be opened (missing, null path, access denied) the
        /// reply is the same code with length zero, and the connection stays open. Only socket
        /// failures return false.
        /// </summary>
        private bool ProcessCustomAppBackgroundResponse(bool portrait)
        {
            try
            {
                byte[] bufferFileData = new byte[120 * 1024];
                string file;

                // The path comes from ModeManager, so the request itself names no file.
                if (portrait)
                    file = ConfigManager.ModeManager.IpadBackgroundImagePortrait;
                else
                    file = ConfigManager.ModeManager.IpadBackgroundImage;

                try
                {
                    using (System.IO.FileStream fStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        int fileLen = (int)fStream.Length;
                        byte[] buf1 = new byte[1];
                        if (portrait)
                        {
                            buf1[0] = CustomAppPortraitBackgroundResponse;
                        }
                        else
                        {
                            buf1[0] = CustomAppBackgroundResponse;
                        }
                        Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                        Buffer.BlockCopy(ConvertLittleEndianVice(fileLen), 0, bufferFileData, 1, 4);
                        if (!Send(bufferFileData, 5))
                            return false;

                        int cntRd;
                        // The loop ends when Read returns zero at the end of the file.
                        while ((cntRd = fStream.Read(bufferFileData, 0, bufferFileData.Length)) > 0)
                        {
                            if (!Send(bufferFileData, cntRd))
                                return false;
                        }
                    }
                }
                catch (Exception)
                {
                    // Fallback reply: the same code the success path would have used, with length
                    // zero.
                    byte[] buf1 = new byte[1];
                    if (portrait)
                    {
                        buf1[0] = CustomAppPortraitBackgroundResponse;
                    }
                    else
                    {
                        buf1[0] = CustomAppBackgroundResponse;
                    }
                    Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, bufferFileData, 1, 4);
                    if (!Send(bufferFileData, 5))
                        return false;
                }

                return true;
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessCustomAppBackgroundResponse() has failed");
                return false;
            }
        }

        /// <summary>
        /// Same streaming and zero-length fallback as the background handler, for the file at
        /// ConfigManager.CustomIdleScreen.
        /// </summary>
        private bool ProcessCustomIdleScreen()
        {
            try
            {
                byte[] bufferFileData = new byte[120 * 1024];
                // The code byte is prepared once and reused by both the success and the fallback
                // header.
                byte[] buf1 = new byte[] { CustomIdleScreenResponse };

                try
                {
                    using (System.IO.FileStream fStream = new System.IO.FileStream(ConfigManager.CustomIdleScreen, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        int fileLen = (int)fStream.Length;
                        Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                        Buffer.BlockCopy(ConvertLittleEndianVice(fileLen), 0, bufferFileData, 1, 4);
                        if (!Send(bufferFileData, 5))
                            return false;

                        int cntRd;
                        while ((cntRd = fStream.Read(bufferFileData, 0, bufferFileData.Length)) > 0)
                        {
                            if (!Send(bufferFileData, cntRd))
                                return false;
                        }
                    }
                }
                catch (Exception)
                {
                    Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, bufferFileData, 1, 4);
                    if (!Send(bufferFileData, 5))
                        return false;
                }

                return true;
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessCustomIdleScreen() has failed");
                return false;
            }
        }

        /// <summary>
        /// Same streaming and zero-length fallback as the background handler, for the file at
        /// ConfigManager.CustomThankYouScreen.
        /// </summary>
        private bool ProcessCustomThankYouScreen()
        {
            try
            {
                byte[] bufferFileData = new byte[120 * 1024];
                byte[] buf1 = new byte[] { CustomThankYouResponse };

                try
                {
                    using (System.IO.FileStream fStream = new System.IO.FileStream(ConfigManager.CustomThankYouScreen, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                    {
                        int fileLen = (int)fStream.Length;
                        Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                        Buffer.BlockCopy(ConvertLittleEndianVice(fileLen), 0, bufferFileData, 1, 4);
                        if (!Send(bufferFileData, 5))
                            return false;

                        int cntRd;
                        while ((cntRd = fStream.Read(bufferFileData, 0, bufferFileData.Length)) > 0)
                        {
                            if (!Send(bufferFileData, cntRd))
                                return false;
                        }
                    }
                }
                catch (Exception)
                {
                    Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, bufferFileData, 1, 4);
                    if (!Send(bufferFileData, 5))
                        return false;
                }

                return true;
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessCustomThankYouScreen() has failed");
                return false;
            }
        }

        /// <summary>
        /// The requested name arrives as base64 text inside a length-prefixed UTF-8 field. The
        /// decoded name selects a configured file, which is streamed like the background images.
        /// Every reply, including failures, uses CustomFileResponse. Invalid base64 throws
        /// FormatException in the outer try and ends the connection.
        /// </summary>
        private bool ProcessCustomFile()
        {
            try
            {
                byte[] bufferFileData = new byte[120 * 1024];
                byte[] buf1 = new byte[] { CustomFileResponse };

                if (!Receive(bufferFileData, 4))
                    return false;
                int fileNameLen = ConvertLittleEndian(bufferFileData, 0, 4);
                if (fileNameLen <= 0)
                    return false;
                if (!Receive(bufferFileData, fileNameLen))
                    return false;

                string sFilePathBase64 = Encoding.UTF8.GetString(bufferFileData, 0, fileNameLen);

                // The base64 layer is decoded into bytes, and those bytes are read as UTF-8 to get
                // the name.
                byte[] data = Convert.FromBase64String(sFilePathBase64);
                string fileName = Encoding.UTF8.GetString(data);

                string file = String.Empty;
                // Exact names are compared first. The prefix tests let names starting with
                // 'AdvancedDisclaimer', 'SurveyWelcomeScreen' or 'SurveyScreen' carry suffixes.
                // Each greenscreen name maps to an empty string, and any unmatched name leaves
                // file empty. Both cases fall through to the zero-length reply.
                if (fileName == "ThankYouScreen")
                    file = ConfigManager.CustomThankYouScreen;
                else if (fileName == "IdleScreen") 
                    file = ConfigManager.CustomIdleScreen;
                else if (fileName == "GreenscreenBackground1")
                    file = "";
                else if (fileName == "GreenscreenBackground2") 
                    file = "";
                else if (fileName == "GreenscreenBackground3") 
                    file = "";
                else if (fileName == "GreenscreenBackground4")
                    file = "";
                else if (fileName == "BackgroundLandscape")
                    file = ConfigManager.ModeManager.IpadBackgroundImage;
                else if (fileName == "BackgroundPortrait")
                    file = ConfigManager.ModeManager.IpadBackgroundImagePortrait;
                else if (fileName == "SharingScreenBackground")
                    file = ConfigManager.ModeManager.SharingScreenBackground;
                else if (fileName.StartsWith("AdvancedDisclaimer"))
                    file = "";
                else if (fileName.StartsWith("SurveyWelcomeScreen"))
                    file = ConfigManager.SurveyWelcomeScreen;
                else if (fileName.StartsWith("SurveyScreen"))
                {
                    // 'SurveyScreen_3' gives the key '3'. A key missing from SurveyScreens leaves
                    // file empty.
                    string screenKey = fileName.Replace("SurveyScreen_", "");
                    if (ConfigManager.SurveyScreens.ContainsKey(screenKey))
                        file = ConfigManager.SurveyScreens[screenKey];
                }

                try
                {
                    // Reads as: file is set and the file exists.
                    if (!(string.IsNullOrEmpty(file) || !File.Exists(file)))
                    {
                        using (System.IO.FileStream fStream = new System.IO.FileStream(file, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                        {
                            int fileLen = (int)fStream.Length;
                            Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                            Buffer.BlockCopy(ConvertLittleEndianVice(fileLen), 0, bufferFileData, 1, 4);
                            if (!Send(bufferFileData, 5))
                                return false;

                            int cntRd;
                            while ((cntRd = fStream.Read(bufferFileData, 0, bufferFileData.Length)) > 0)
                            {
                                if (!Send(bufferFileData, cntRd))
                                    return false;
                            }
                        }
                    }
                    else
                    {
                        // AdvancedDisclaimer names have no file. Their reply carries the
                        // ConfigManager.Disclaimer text instead, still under CustomFileResponse.
                        if (fileName.StartsWith("AdvancedDisclaimer"))
                        {
                            byte[] disclaimer = Encoding.UTF8.GetBytes(ConfigManager.Disclaimer);
                            byte[] outbuffer = new byte[disclaimer.Length + 5];

                            Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                            Buffer.BlockCopy(ConvertLittleEndianVice(disclaimer.Length), 0, outbuffer, 1, 4);
                            Buffer.BlockCopy(disclaimer, 0, outbuffer, 5, disclaimer.Length);

                            return Send(outbuffer, disclaimer.Length + 5);
                        }

                        // Zero-length reply for names with no file, or with a file that does not
                        // exist.
                        Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                        Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, bufferFileData, 1, 4);
                        if (!Send(bufferFileData, 5))
                            return false;
                    }

                }
                catch (Exception x)
                {
                    // A failure while opening or reading is logged with the name, then answered
                    // with a zero-length header.
                    Logger.Error(x, "ClientSocket.ProcessCustomFile(): Sending file {0} has failed", fileName);
                    Buffer.BlockCopy(buf1, 0, bufferFileData, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, bufferFileData, 1, 4);
                    if (!Send(bufferFileData, 5))
                        return false;
                }

                return true;
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessCustomFile() has failed");
                return false;
            }
        }
        /// <summary>
        /// The request is a length-prefixed base64 encoding of a UTF-8 file name. The file is
        /// looked for first in the event folder and then in the iPad cache. Only in
        /// EventCloudServer mode, and only when the file is found, is it uploaded through
        /// EventCloudHelper and the returned URL sent. Otherwise, or on any exception, the reply is
        /// a zero-length FileUrlResponse.
        /// </summary>
        private bool GetFileUrl()
        {
            // A name field longer than 1024 bytes makes Receive fail and ends the connection.
            byte[] buffer = new byte[1024];
            byte[] buf1 = new byte[] { FileUrlResponse };

            try
            {
                if (!Receive(buffer, 4))
                    return false;
                int fileNameLen = ConvertLittleEndian(buffer, 0, 4);
                if (fileNameLen <= 0)
                    return false;
                if (!Receive(buffer, fileNameLen))
                    return false;

                string sFilePathBase64 = Encoding.UTF8.GetString(buffer, 0, fileNameLen);

                byte[] data = Convert.FromBase64String(sFilePathBase64);
                string fileName = Encoding.UTF8.GetString(data);

                // Removing every slash and backslash keeps the name inside one folder:
                // 'a/../b.jpg' becomes 'a..b.jpg', which does not exist and gets the zero-length
                // reply. The 360 prefix is stripped after that.
                fileName = RemoveMetadataFromFileName(fileName.ToString().Replace("/", "").Replace("\\", ""));
                string path = Path.Combine(ImageHelper.EventPath, fileName);
                if (!File.Exists(path))
                {
                    path = Path.Combine(ImageHelper.IPadCache, fileName);
                    if (!File.Exists(path))
                    {
                        path = string.Empty;
                    }
                }

                // Outside EventCloudServer mode, or when no file was found, control goes to the
                // zero-length reply below.
                if (ConfigManager.AppMode == AppModes.EventCloudServer && !string.IsNullOrEmpty(path))
                {
                    string url = String.Empty;
                    // Images and GIFs go through AddPhoto with the event start. Videos go through
                    // AddVideo with both the event date and start. A file that is neither keeps
                    // url empty, so the reply has length zero.
                    if (ImageHelper.IsImage(path) || ImageHelper.IsGif(path))
                        url = EventCloudHelper.AddPhoto(ConfigManager.SelectedEvent,
                                 ConfigManager.EventStart,
                                 Path.GetFileName(path),
                                 path);
                    else if (ImageHelper.IsVideo(path))
                        url = EventCloudHelper.AddVideo(ConfigManager.SelectedEvent,
                                 ConfigManager.EventDate,
                                 ConfigManager.EventStart,
                                 path);

                    byte[] urlData = Encoding.UTF8.GetBytes(url);
                    byte[] outbuffer = new byte[urlData.Length + 5];
                    Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(urlData.Length), 0, outbuffer, 1, 4);
                    Buffer.BlockCopy(urlData, 0, outbuffer, 5, urlData.Length);

                    bool ret = Send(outbuffer, urlData.Length + 5);
                    return ret;
                }

                // The 1024-byte request buffer is reused for the five-byte empty reply.
                Buffer.BlockCopy(buf1, 0, buffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, buffer, 1, 4);
                if (!Send(buffer, 5))
                    return false;
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.GetFileUrl() has failed");
                Buffer.BlockCopy(buf1, 0, buffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, buffer, 1, 4);
                if (!Send(buffer, 5))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Like GetFileUrl, but the base64 payload is a JSON object with 'service' and 'fileName'
        /// keys, and the service decides where the file is uploaded. A missing key makes ToString
        /// throw on null, and the catch sends a zero-length FileUrl2Response. An empty URL from
        /// either upload path gets the same zero-length reply.
        /// </summary>
        private bool GetFileUrl2()
        {
            byte[] buffer = new byte[1024];
            byte[] buf1 = new byte[] { FileUrl2Response };

            try
            {
                if (!Receive(buffer, 4))
                    return false;
                int fileNameLen = ConvertLittleEndian(buffer, 0, 4);
                if (fileNameLen <= 0)
                    return false;
                if (!Receive(buffer, fileNameLen))
                    return false;

                string sFilePathBase64 = Encoding.UTF8.GetString(buffer, 0, fileNameLen);

                byte[] data = Convert.FromBase64String(sFilePathBase64);
                string json = Encoding.UTF8.GetString(data);
                JObject obj = JObject.Parse(json);
                string service = ((JValue)obj["service"]).ToString().ToLower();

                // The file name is lowercased before lookup, so the path is built from the
                // lowercase form of the name.
                string fileName = ((JValue)obj["fileName"]).ToString().ToLower();
                fileName = RemoveMetadataFromFileName(fileName.ToString().Replace("/", "").Replace("\\", ""));
                string path = Path.Combine(ImageHelper.EventPath, fileName);
                if (!File.Exists(path))
                {
                    path = Path.Combine(ImageHelper.IPadCache, fileName);
                    if (!File.Exists(path))
                    {
                        path = string.Empty;
                    }
                }

                if (ConfigManager.AppMode == AppModes.EventCloudServer && !string.IsNullOrEmpty(path))
                {
                    string url = String.Empty;
                    // A 'facebook' request with micrositeUpload enabled, and any 'wechat' request,
                    // upload through EventCloudHelper as in GetFileUrl. Every other service, and
                    // Facebook without micrositeUpload, uploads through AWSManager.
                    if ((string.Equals(service, "facebook") && ConfigManager.facebookUserManager.micrositeUpload)
                        || string.Equals(service, "wechat"))
                    {
                        if (ImageHelper.IsImage(path) || ImageHelper.IsGif(path))
                            url = EventCloudHelper.AddPhoto(ConfigManager.SelectedEvent,
                                     ConfigManager.EventStart,
                                     Path.GetFileName(path),
                                     path);
                        else if (ImageHelper.IsVideo(path))
                            url = EventCloudHelper.AddVideo(ConfigManager.SelectedEvent,
                                     ConfigManager.EventDate,
                                     ConfigManager.EventStart,
                                     path);
                    }
                    else
                    {
                        url = AWSManager.UploadEventFile(path, ConfigManager.SelectedEvent, ConfigManager.EventDate, ConfigManager.EventStart);
                    }

                    // Only a non-empty URL is sent. An empty result falls through to the
                    // zero-length header.
                    if (!string.IsNullOrEmpty(url))
                    {
                        byte[] urlData = Encoding.UTF8.GetBytes(url);
                        byte[] outbuffer = new byte[urlData.Length + 5];
                        Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                        Buffer.BlockCopy(ConvertLittleEndianVice(urlData.Length), 0, outbuffer, 1, 4);
                        Buffer.BlockCopy(urlData, 0, outbuffer, 5, urlData.Length);

                        bool ret = Send(outbuffer, urlData.Length + 5);
                        return ret;
                    }
                    Buffer.BlockCopy(buf1, 0, buffer, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, buffer, 1, 4);
                    if (!Send(buffer, 5))
                        return false;
                }
                else
                {
                    // Reached outside EventCloudServer mode or when no file was found.
                    Buffer.BlockCopy(buf1, 0, buffer, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, buffer, 1, 4);
                    if (!Send(buffer, 5))
                        return false;
                }
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.GetFileUrl2() has failed");
                Buffer.BlockCopy(buf1, 0, buffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, buffer, 1, 4);
                if (!Send(buffer, 5))
                    return false;
            }

            return true;
        }

        //----------------------------------------------------
        private bool ProcessActiveSurveySettingsResponse()
        {
            try
            {
                Survey survey = SurveyManager.Instance.GetActiveSurvey();
                string serializedSurvey = "";
                if (survey != null)
                {
                    var output = new SurveyItem() {
                        Version = 1,
                        id = survey.ID.ToString(),
                        IsActive = true,
                        Title = survey.Title
                    };
                    if (survey.Mandatory)
                        output.Type = SurveyItem.SurveyType.Mandatory;
                    else
                        output.Type = SurveyItem.SurveyType.Optional;
                    // Single and multiple choice questions both become MultipleChoice, listing
                    // their option values in order. Every other question kind becomes
                    // TextResponse.
                    foreach (var question in survey.Questions)
                    {
                        var item = new ValsaVik.Surveys.Legacy.SurveyQuestion();
                        item.QuestionText = question.Description;
                        if(question.Kind == SurveyQuestonType.SingleChoice
                            || question.Kind == SurveyQuestonType.MultipleChoice)
                        {
                            item.QuestionType = ValsaVik.Surveys.Legacy.SurveyQuestion.Type.MultipleChoice;
                            item.MultipleChoiceItemCollection = new ValsaVik.Surveys.Legacy.SurveyQuestion.MultipleChoiceItems();
                            item.MultipleChoiceItemCollection.Collection = new List<string>();
                            foreach(var option in question.Options)
                            {
                                item.MultipleChoiceItemCollection.Collection.Add(option.Value);
                            }
                        }
                        else
                        {
                            item.QuestionType = ValsaVik.Surveys.Legacy.SurveyQuestion.Type.TextResponse;
                        }
                        output.QuestionList.Add(item);
                    }
                    // Formatting.None produces compact JSON with no indentation or line breaks.
                    serializedSurvey = JsonConvert.SerializeObject(output, Formatting.None);
                }

                byte[] data = new byte[5];
                try
                {
                    byte[] _data = null;
                    int len = 0;
                    if(serializedSurvey.Length > 0)
                    {
                        // The length field is the UTF-8 byte count, which exceeds the character
                        // count for non-ASCII text: 'é' is one char but two bytes.
                        _data = Encoding.UTF8.GetBytes(serializedSurvey.ToCharArray());
                        len = _data.Length;
                    }
                    
                    byte[] buf1 = new byte[] { ActiveSurveyResponse };
                    Buffer.BlockCopy(buf1, 0, data, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(len), 0, data, 1, 4);
                    if (!Send(data, 5))
                    {
                        return false;
                    }
                    
                    // The body is sent only when a survey was serialized. A zero-length header
                    // stands alone.
                    if(_data != null)
                    {
                        if (!Send(_data, _data.Length))
                        {
                            return false;
                        }
                    }


                }
                catch (Exception)
                {
                    // An exception in this block is answered with a zero-length
                    // ActiveSurveyResponse header.
                    byte[] buf1 = new byte[] { ActiveSurveyResponse };
                    Buffer.BlockCopy(buf1, 0, data, 0, 1);
                    Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, data, 1, 4);
                    if (!Send(data, 5))
                        return false;
                }

                return true;
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessActiveSurveySettingsResponse() has failed");
                return false;
            }
        }
        //----------------------------------------------------
        private bool ProcessActiveSurveysAnswersPostResponse()
        {
            try
            {
                byte[] buff = new byte[4];
                byte[] serializedObject = null;
                UInt32 dataSize = 0;
                if (!Receive(buff, 4))
                {
                    return false;
                }

                if (BitConverter.IsLittleEndian) Array.Reverse(buff);
                dataSize = BitConverter.ToUInt32(buff, 0);

                if (dataSize > 1024)
                {
                    return true;
                }
                serializedObject = new byte[(int)dataSize];
                if (!Receive(serializedObject, (int)dataSize))
                {
                    return false;
                }
                // The survey ID text is decoded as UTF-8.
                string surveyId = Encoding.UTF8.GetString(serializedObject);

                //Survey ID for compatability
                if(!Receive(buff, 4))
                {
                    return false;
                }

                // The count gets its own four-byte array, because buff is reused for the next size
                // field.
                serializedObject = new byte[4];
                if (!Receive(serializedObject, 4))
                {
                    return false;
                }
                if (BitConverter.IsLittleEndian) Array.Reverse(serializedObject);
                int cnt = BitConverter.ToInt32(serializedObject, 0);

                //DateTime
                if (!Receive(buff, 4))
                {
                    return false;
                }

                if (BitConverter.IsLittleEndian) Array.Reverse(buff);
                dataSize = BitConverter.ToUInt32(buff, 0);

                if (dataSize > 10 * Math.Pow(2, 20)) // 10 MB
                {
                    return true;
                }
                serializedObject = new byte[(int)dataSize];
                if (!Receive(serializedObject, (int)dataSize))
                {
                    return false;
                }
                
                try
                {
                    //Attempt to Base64 decode
                    string answersRaw = null;

                    // The payload is base64-decoded when it decodes cleanly. Otherwise the raw
                    // bytes are taken as UTF-8 text.
                    try
                    {
                        string base64String = Encoding.UTF8.GetString(serializedObject);
                        byte[] decoded = System.Convert.FromBase64String(base64String);
                        answersRaw = Encoding.UTF8.GetString(decoded);
                    }
                    catch
                    {
                        answersRaw = Encoding.UTF8.GetString(serializedObject);
                    }

                    if (answersRaw == null)
                    {
                        return true;
                    }
                    
                    try
                    {
                        // With no active survey, nothing is stored, but the acknowledgement is
                        // still sent.
                        var activeSurvey = SurveyManager.Instance.GetActiveSurvey();
                        if(activeSurvey != null)
                        {
                            // The answers JSON maps keys to lists of strings. Within each list,
                            // value i answers question i of the active survey, and the index
                            // restarts at zero for every key. For a SingleChoice question, the
                            // value is an option index that is replaced by that option's ID. For
                            // example, {"r":["1","hi"]}, with question 0 single choice whose
                            // options have IDs 7 and 9 and question 1 free text, stores '9' and
                            // 'hi'.
                            var answersObj = JsonConvert.DeserializeObject<Dictionary<string, List<string>>>(answersRaw);

                            SurveyAnswers answers = new SurveyAnswers();
                            answers.Answers = new List<Surveys.SurveyAnswer>();
                            answers.ID = activeSurvey.ID;
                            // Started is the time the answers arrived here, and TimeSpent is
                            // always 0.
                            answers.Started = DateTime.Now;
                            answers.TimeSpent = 0;
                            
                            foreach(var result in answersObj)
                            {
                                int resultId = 0;
                                foreach(var value in result.Value)
                                {
                                    var surveyAnswer = new Surveys.SurveyAnswer();
                                    surveyAnswer.ID = activeSurvey.Questions[resultId].ID;
                                    if(activeSurvey.Questions[resultId].Kind == SurveyQuestonType.SingleChoice)
                                    {
                                        surveyAnswer.Value = activeSurvey.Questions[resultId].Options[int.Parse(value)].ID.ToString(); //Compatability
                                    }
                                    else
                                    {
                                        surveyAnswer.Value = value;
                                    }
                                    resultId++;
                                    answers.Answers.Add(surveyAnswer);
                                }
                            }
                            SurveyManager.Instance.AddSurveyAnswers(answers);
                        }
                    }
                    catch(Exception)
                    {
                        // Any failure on the structured path stores the raw answers text instead.
                        // That includes bad JSON, more values than there are questions, and a
                        // non-numeric or out-of-range choice.
                        SurveyManager.Instance.AddSurveyAnswers(answersRaw);
                    }
                }
                catch (Exception)
                {
                    //clearly, we don't support the object, so ignore
                    return true;
                }
                
                // A new array is all zero, so the acknowledgement carries a length of zero.
                byte[] data = new byte[5];
                byte[] buf1 = new byte[] {ActiveSurveysAnswersPostResponse };
                Buffer.BlockCopy(buf1, 0, data, 0, 1);
                return Send(data, 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessActiveSurveysAnswersPostResponse() has failed");
                return false;
            }
        }

        //----------------------------------------------------
        private bool ProcessPhotoFiltersSettingsResponse()
        {
            byte[] data = new byte[5];
            try
            {
                byte[] _data = null;
                int len = 0;
                _data = Encoding.UTF8.GetBytes(ConfigManager.EnablePhotoFilters.ToString().ToCharArray());
                len = _data.Length;

                byte[] buf1 = new byte[] { PhotoFiltersSettingsResponse };
                Buffer.BlockCopy(buf1, 0, data, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(len), 0, data, 1, 4);
                if (!Send(data, 5))
                {
                    return false;
                }

                if (_data != null)
                {
                    if (!Send(_data, _data.Length))
                    {
                        return false;
                    }
                }


            }
            catch (Exception)
            {
                byte[] buf1 = new byte[] { PhotoFiltersSettingsResponse };
                Buffer.BlockCopy(buf1, 0, data, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, data, 1, 4);
                if (!Send(data, 5))
                    return false;
            }

            return true;
        }

        //-------------------------------------------------------
        private bool SendImageHostingResponse()
        {
            try
            {
                byte[] loginResponse = Encoding.UTF8.GetBytes(ConfigManager.CyriVikImageHosting.StringToSend());
                byte[] outbuffer = new byte[loginResponse.Length + 5];
                byte[] buf1 = new byte[] { ImageHostingResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(loginResponse.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(loginResponse, 0, outbuffer, 5, loginResponse.Length);

                return Send(outbuffer, loginResponse.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendImageHostingResponse() has failed");
                return false;
            }
        }
        //-------------------------------------------------------
        private bool SendDisclaimerResponse()
        {
            try
            {
                byte[] loginResponse = Encoding.UTF8.GetBytes(ConfigManager.DisclaimerStringToSend());
                byte[] outbuffer = new byte[loginResponse.Length + 5];
                byte[] buf1 = new byte[] { DisclaimerResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(loginResponse.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(loginResponse, 0, outbuffer, 5, loginResponse.Length);

                return Send(outbuffer, loginResponse.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendDisclaimerResponse() has failed");
                return false;
            }
        }

        //-------------------------------------------------------
        private bool SendInstagramResponse()
        {
            try
            {
                byte[] userInfo = Encoding.UTF8.GetBytes(ConfigManager.InstagramManager.StringToSend());
                byte[] outbuffer = new byte[userInfo.Length + 5];
                byte[] buf1 = new byte[] { InstagramResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(userInfo.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(userInfo, 0, outbuffer, 5, userInfo.Length);

                return Send(outbuffer, userInfo.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendInstagramResponse() has failed");
                return false;
            }
        }

        //-------------------------------------------------------
        private bool SendSettingsResponse()
        {
            try
            {
                byte[] settings = Encoding.UTF8.GetBytes(ConfigManager.GetSettingsJson());
                byte[] outbuffer = new byte[settings.Length + 5];
                byte[] buf1 = new byte[] { SetttingsResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(settings.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(settings, 0, outbuffer, 5, settings.Length);

                return Send(outbuffer, settings.Length + 5);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendSettingsResponse() has failed");
                return false;
            }
        }

        /// <summary>
        /// Decides whether a file may go out through a sharing type. In EventCloudServer mode, or
        /// with NoSharingRestrictions, any image, GIF or video is allowed. In DeviceServer mode a
        /// 360 image is refused. Facebook and Twitter then take images, GIFs and videos, while
        /// Instagram, email, MMS and print take still images only. Any other type, or any other app
        /// mode, gives false. shareType must already be lowercase, as ProcessSharingRequest makes
        /// it.
        /// </summary>
        private bool CanShare(string path, string shareType)
        {
            bool isImage = ImageHelper.IsImage(path);
            bool isGif = ImageHelper.IsGif(path);
            bool isVideo = ImageHelper.IsVideo(path);
            bool ret = false;

            if (ConfigManager.AppMode == AppModes.EventCloudServer
                 || ConfigManager.NoSharingRestrictions)
            {
                ret = isImage || isGif || isVideo;
            }
            else if (ConfigManager.AppMode == AppModes.DeviceServer)
            {
                // The 360 test comes first, so in DeviceServer mode it outranks every sharing
                // type.
                if (ImagingTools.Is360Image(path))
                {
                    ret = false;
                }
                else if (string.Equals(shareType, "facebook") || string.Equals(shareType, "twitter"))
                {
                    ret = isImage || isGif || isVideo;
                }
                else if (string.Equals(shareType, "instagram")
                        || string.Equals(shareType, "email")
                        || string.Equals(shareType, "mms")
                        || string.Equals(shareType, "print"))
                {
                    ret = isImage;
                }
            }
            return ret;
        }

        //-------------------------------------------------------
        private bool ProcessSharingRequest()
        {
            try
            {
                // The request is a base64 encoded JSON message whose size is sent in the first four bytes.
                byte[] buffer = new byte[1024 * 16];
                if (!Receive(buffer, 4))
                {
                    return false;
                }

                // A length of zero or less ends the connection before anything is queued.
                int msgLen = ConvertLittleEndian(buffer, 0, 4);
                if (msgLen <= 0)
                {
                    return false;
                }

                if (!Receive(buffer, msgLen))
                {
                    return false;
                }

                // Everything in this delegate runs after the acknowledgement has been sent. Its
                // failures are only logged and the client is not told. The closure keeps buffer
                // and msgLen, and a new buffer is allocated for every request.
                ThreadPool.QueueUserWorkItem(delegate(object p)
                {
                    try
                    {
                        /*
                        {
	                        "type" = "facebook",
	                        "token" = "abc",
	                        "files" =
	                        (
	                        ],
	                        "message" = "",
	                        "like" = false,
		                    "opt_in": "00"
                        }
                        */
                        byte[] data = Convert.FromBase64String(Encoding.UTF8.GetString(buffer, 0, msgLen));
                        string json = Encoding.UTF8.GetString(data);
                        JObject obj = JObject.Parse(json);
                        // The 'type' key is required and lowercased. The branches below and
                        // CanShare compare it against lowercase names.
                        string type = ((JValue)obj["type"]).ToString().ToLower();

                        List<string> files = new List<string>();
                        List<string> localFiles = new List<string>();
                        foreach (var file in (JArray)obj["files"])
                        {
                            // Slashes and backslashes are removed and the 360 prefix is stripped,
                            // as in GetFileUrl, before the name is looked up in the event status.
                            string sFileName = RemoveMetadataFromFileName(file.ToString().Replace("/", "").Replace("\\", ""));
                            string filePath = string.Empty;

                            // Only names that the event status knows are used, and unknown names
                            // are dropped without a log entry. When an entry has an
                            // AlternativeFile, that file takes its place. The list of logged names
                            // holds these final names even if a file is later refused.
                            EventFileInfo eventFileInfo = ConfigManager.EventStatus.GetFileByName(sFileName);
                            if (eventFileInfo != null)
                            {
                                if (eventFileInfo.AlternativeFile != null)
                                {
                                    eventFileInfo = eventFileInfo.AlternativeFile;
                                }
                                sFileName = eventFileInfo.Name;
                                files.Add(sFileName);

                                // With ShareOriginalFile on and an original recorded for the name,
                                // that original path is shared instead of the event copy.
                                if (ConfigManager.ShareOriginalFile
                                    && ConfigManager.OriginalFiles.ContainsKey(sFileName))
                                {
                                    filePath = ConfigManager.OriginalFiles[sFileName];
                                }

                                // Otherwise the file is looked for first in the event folder, then
                                // in the iPad cache.
                                if (string.IsNullOrEmpty(filePath))
                                {
                                    filePath = Path.Combine(ImageHelper.EventPath, sFileName);
                                    if (!File.Exists(filePath))
                                    {
                                        filePath = Path.Combine(ImageHelper.IPadCache, sFileName);
                                        if (!File.Exists(filePath))
                                        {
                                            filePath = string.Empty;
                                        }
                                    }
                                }
                                // Files that are not found, or that CanShare refuses for this
                                // type, are dropped.
                                if (!string.IsNullOrEmpty(filePath) && CanShare(filePath, type))
                                {
                                    localFiles.Add(filePath);
                                }
                            }
                        }

                        // The optional 'survey_answers' token is turned into text. It stays empty
                        // when the token is missing or has no values.
                        var survey_answers = obj.SelectToken("survey_answers");
                        string intentUrl = string.Empty;
                        if (survey_answers != null && survey_answers.HasValues)
                            intentUrl = survey_answers.ToString();
                        Logger.Info("ClientSocket.ProcessSharingRequest: Type: {0}, Files: {1}", type, string.Join(",", files));
                        // In DeviceServer mode the survey answers are stored right away and
                        // intentUrl is cleared, so every job below receives an empty string.
                        if (ConfigManager.AppMode == AppModes.DeviceServer)
                        {
                            SurveyManager.Instance.AddSurveyAnswers(intentUrl);
                            intentUrl = string.Empty;
                        }
                        // When no file survives, nothing is queued and the request ends after the
                        // log line.
                        if (localFiles.Count > 0)
                        {
                            if (string.Equals(type, "facebook"))
                            {
                                // Each branch reads its own required keys through
                                // (JValue)obj[...]. A missing key gives null, the ToString call
                                // throws, and the whole request is dropped after logging.
                                string message = ((JValue)obj["message"]).ToString();
                                string fbToken = ((JValue)obj["token"]).ToString();
                                bool like = false;
                                JToken likeToken = obj.GetValue("like");
                                // bool.Parse ignores case, so JSON true, serialized by Json.NET as
                                // 'True', parses. A missing 'like' key keeps false.
                                if (likeToken != null)
                                    like = bool.Parse(likeToken.ToString());
                                SharingQueue.Instance.AddFacebookJob(localFiles, fbToken, message, like, obj.GetValue("opt_in", ""), intentUrl);
                            }
                            else if (string.Equals(type, "twitter"))
                            {
                                string messageTwitter = ((JValue)obj["message"]).ToString();
                                string tokenTwitter = ((JValue)obj["token"]).ToString();
                                // Twitter also needs 'tokenSecret' and 'username'.
                                string tokenSecretTwitter = ((JValue)obj["tokenSecret"]).ToString();
                                string userTwitter = ((JValue)obj["username"]).ToString();
                                SharingQueue.Instance.AddTwitterJob(localFiles, tokenTwitter, tokenSecretTwitter, messageTwitter, userTwitter, obj.GetValue("opt_in", ""), false, intentUrl);
                            }
                            else if (string.Equals(type, "linkedin"))
                            {
                                string messageLinkedin = ((JValue)obj["message"]).ToString();
                                string tokenLinkedin = ((JValue)obj["token"]).ToString();
                                string userLinkedin = ((JValue)obj["username"]).ToString();
                                SharingQueue.Instance.AddLinkedInJob(localFiles, tokenLinkedin, messageLinkedin, userLinkedin, obj.GetValue("opt_in", ""), intentUrl);
                            }
                            else if (string.Equals(type, "instagram"))
                            {
                                string messageInstagram = ((JValue)obj["message"]).ToString();
                                string userInstagram = ((JValue)obj["username"]).ToString();
                                // Instagram reads a username and password instead of a token.
                                string passInstagram = ((JValue)obj["password"]).ToString();
                                SharingQueue.Instance.AddInstagramJob(localFiles, userInstagram, passInstagram, messageInstagram, obj.GetValue("opt_in", ""), intentUrl);
                            }
                            else if (string.Equals(type, "weibo"))
                            {
                                string message = ((JValue)obj["message"]).ToString();
                                string token = ((JValue)obj["token"]).ToString();
                                string user = ((JValue)obj["username"]).ToString();
                                SharingQueue.Instance.AddWeiboJob(localFiles, token, message, user, obj.GetValue("opt_in", ""), intentUrl);
                            }
                            else if (string.Equals(type, "email"))
                            {
                                // Each entry of 'emails' is either an object with 'email' and
                                // 'fullname', or a plain string taken as the address with an empty
                                // name.
                                List<EmailInfo> users = new List<EmailInfo>();
                                foreach (var user in (JArray)obj["emails"])
                                {
                                    if (user is JObject)
                                    {
                                        users.Add(new EmailInfo()
                                        {
                                            Email = (string)((JObject)user).GetValue("email"),
                                            FullName = (string)((JObject)user).GetValue("fullname")
                                        });
                                    }
                                    else
                                    {
                                        users.Add(new EmailInfo() { Email = user.ToString(), FullName = "" });
                                    }
                                }
                                string emailBody = string.Empty;
                                // The email body follows the configured service. Any service other
                                // than Sendgrid or SMTP gets an empty body.
                                if (ConfigManager.emailManager.EmailService == EmailManager.EmailServices.Sendgrid)
                                    emailBody = ConfigManager.emailManager.SendgridBody;
                                else if (ConfigManager.emailManager.EmailService == EmailManager.EmailServices.SMTP)
                                    emailBody = ConfigManager.emailManager.SMTPBody;
                                SharingQueue.Instance.AddEmailJob(localFiles, users, emailBody
                                    , obj.GetValue("opt_in", "")
                                    , ConfigManager.ShareOriginalFile, intentUrl);
                            }
                            else if (string.Equals(type, "mms"))
                            {
                                List<string> numbers = new List<string>();
                                // Each entry of 'numbers' is taken as text as it is.
                                foreach (var user in (JArray)obj["numbers"])
                                {
                                    numbers.Add(user.ToString());
                                }
                                SharingQueue.Instance.AddMMSJob(localFiles, numbers, obj.GetValue("opt_in", ""), intentUrl);
                            }
                            else if (string.Equals(type, "print"))
                            {
                                List<string> numbers = new List<string>();
                                // 'count' gives the number of copies and must fit a short.
                                short count = short.Parse(obj.GetValue("count", "1"));
                                List<PrintUserData> users = new List<PrintUserData>();
                                if (obj["emails"] != null)
                                {
                                    foreach (var user in (JArray)obj["emails"])
                                    {
                                        if (user is JObject)
                                        {
                                            // Every user gets a separate copy of the file list, so
                                            // later changes to one list do not touch the others.
                                            users.Add(new PrintUserData() { Email = user.Value<string>("email"), FullName = user.Value<string>("fullname"), Metadata = obj.GetValue("opt_in", ""), Files = new List<string>(localFiles) });
                                        }
                                        else
                                        {
                                            users.Add(new PrintUserData() { Email = user.Value<string>(), Metadata = obj.GetValue("opt_in", ""), Files = new List<string>(localFiles) });
                                        }
                                    }
                                }
                                else
                                {
                                    // With no 'emails' key, one user record without an address
                                    // still carries the metadata and files.
                                    users.Add(new PrintUserData() { Metadata = obj.GetValue("opt_in", ""), Files = new List<string>(localFiles) });
                                }
                                Track.Sharing(ConfigManager.SelectedEvent, ConfigManager.EventPublished, "Print", false);
                                // Each file is printed count times, directly on this pool thread,
                                // before any user data is recorded.
                                foreach (var file in localFiles)
                                {
                                    PrintHelper.IPadPrint(file, count);
                                }
                                foreach (var user in users)
                                {
                                    // Without survey answers, the user's data is captured once.
                                    // With them, one answers record is added per file, paired with
                                    // that file's cached URL.
                                    if (string.IsNullOrEmpty(intentUrl))
                                    {
                                        MainInterface.Instance.CapturedUserData(user, ConfigManager.AppMode == AppModes.EventCloudServer ? Modes.EventCloud : Modes.Device);
                                    }
                                    else
                                    {
                                        foreach (var file in user.Files)
                                        {
                                            SurveyManager.Instance.AddSurveyAnswers(SurveyManager.Instance.GetActiveSurveyAsJObject().ToString(), intentUrl, user, GetFileUrl(file), ConfigManager.AppMode, true, false, false, false);
                                        }
                                    }

                                }
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        Logger.Error(x, "ClientSocket.ProcessSharingRequest: Adding request to the queue has failed");
                    }
                });

                // The acknowledgement payload is the single byte 1: 34 00 00 00 01 01.
                byte[] buf = new byte[] { 1 };
                byte[] outbuffer = new byte[buf.Length + 5];
                byte[] buf1 = new byte[] { SharingResponse };
                Buffer.BlockCopy(buf1, 0, outbuffer, 0, 1);
                Buffer.BlockCopy(ConvertLittleEndianVice(buf.Length), 0, outbuffer, 1, 4);
                Buffer.BlockCopy(buf, 0, outbuffer, 5, buf.Length);

                return Send(outbuffer, buf.Length + 5);
            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.ProcessSharingRequest() has failed");
                return false;
            }
        }

        /// <summary>
        /// Pairs a path with its URL from UrlCache for the selected event and start, with S3 as the
        /// storage. A null or empty path gives null.
        /// </summary>
        private FileUrl GetFileUrl(string path)
        {
            if (string.IsNullOrEmpty(path))
                return null;

            return new FileUrl(path, UrlCache.Instance.Get(ConfigManager.SelectedEvent, ConfigManager.EventStart, path, FileStorage.S3));
        }

        /// <summary>
        /// The reply is Pong followed by a length of zero. Unlike the other handlers, an exception
        /// here is logged and then rethrown.
        /// </summary>
        private bool SendPong()
        {
            try
            {
                byte[] buf1 = new byte[5];
                buf1[0] = Pong;
                Buffer.BlockCopy(ConvertLittleEndianVice(0), 0, buf1, 1, 4);
                return Send(buf1, buf1.Length);

            }
            catch (Exception x)
            {
                Logger.Error(x, "ClientSocket.SendPong() has failed");
                throw;
            }
        }

        /// <summary>
        /// Maps a code to its constant name for RunLoop's log line. Pong (100) is not listed and,
        /// like any undefined code, gives 'Unknown code'.
        /// </summary>
        private string GetRequestType(int value)
        {
            if (value == LoginRequest) return "LoginRequest";
            if (value == LoginResponse) return "LoginResponse";
            if (value == ListRequest) return "ListRequest";
            if (value == ListResponse) return "ListResponse";
            if (value == FileRequest) return "FileRequest";
            if (value == FileResponse) return "FileResponse";
            if (value == PathRequest) return "PathRequest";
            if (value == PathResponse) return "PathResponse";
            if (value == FacebookUserRequest) return "FacebookUserRequest";
            if (value == FacebookUserResponse) return "FacebookUserResponse";
            if (value == TwitterRequest) return "TwitterRequest";
            if (value == TwitterResponse) return "TwitterResponse";
            if (value == EmailRequest) return "EmailRequest";
            if (value == EmailResponse) return "EmailResponse";
            if (value == PrinterRequest) return "PrinterRequest";
            if (value == PrinterResponse) return "PrinterResponse";
            if (value == PrintsFile) return "PrintsFile";
            if (value == MmsCredentialsRequest) return "MmsCredentialsRequest";
            if (value == MmsCredentialsResponse) return "MmsCredentialsResponse";
            if (value == SocialMediaUserInfoPost) return "SocialMediaUserInfoPost";
            if (value == SocialMediaUserInfoPostResponse) return "SocialMediaUserInfoPostResponse";
            if (value == EmailAddressUserInfoPost) return "EmailAddressUserInfoPost";
            if (value == EmailAddressUserInfoPostResponse) return "EmailAddressUserInfoPostResponse";
            if (value == DataCaptureSettingsRequest) return "DataCaptureSettingsRequest";
            if (value == DataCaptureSettingsResponse) return "DataCaptureSettingsResponse";
            if (value == MmsUserInfoPost) return "MmsUserInfoPost";
            if (value == MmsUserInfoPostResponse) return "MmsUserInfoPostResponse";
            if (value == CustomAppTitleRequest) return "CustomAppTitleRequest";
            if (value == CustomAppTitleResponse) return "CustomAppTitleResponse";
            if (value == CustomAppBackgroundRequest) return "CustomAppBackgroundRequest";
            if (value == CustomAppBackgroundResponse) return "CustomAppBackgroundResponse";
            if (value == ActiveSurveyRequest) return "ActiveSurveyRequest";
            if (value == ActiveSurveyResponse) return "ActiveSurveyResponse";
            if (value == ActiveSurveysAnswersPost) return "ActiveSurveysAnswersPost";
            if (value == ActiveSurveysAnswersPostResponse) return "ActiveSurveysAnswersPostResponse";
            if (value == PhotoFiltersSettingsRequest) return "PhotoFiltersSettingsRequest";
            if (value == PhotoFiltersSettingsResponse) return "PhotoFiltersSettingsResponse";
            if (value == PhotoModeRequest) return "PhotoModeRequest";
            if (value == PhotoModeResponse) return "PhotoModeResponse";
            if (value == PhotoAlbumListingRequest) return "PhotoAlbumListingRequest";
            if (value == PhotoAlbumListingResponse) return "PhotoAlbumListingResponse";
            if (value == CustomAppPortraitBackgroundRequest) return "CustomAppPortraitBackgroundRequest";
            if (value == CustomAppPortraitBackgroundResponse) return "CustomAppPortraitBackgroundResponse";
            if (value == ImageHostingRequest) return "ImageHostingRequest";
            if (value == ImageHostingResponse) return "ImageHostingResponse";
            if (value == DisclaimerRequest) return "DisclaimerRequest";
            if (value == DisclaimerResponse) return "DisclaimerResponse";
            if (value == InstagramRequest) return "InstagramRequest";
            if (value == InstagramResponse) return "InstagramResponse";
            if (value == SetttingsRequest) return "SetttingsRequest";
            if (value == SetttingsResponse) return "SetttingsResponse";
            if (value == SharingRequest) return "SharingRequest";
            if (value == SharingResponse) return "SharingResponse";
            if (value == CustomIdleScreenRequest) return "CustomIdleScreenRequest";
            if (value == CustomIdleScreenResponse) return "CustomIdleScreenResponse";
            if (value == CustomThankYouRequest) return "CustomThankYouRequest";
            if (value == CustomThankYouResponse) return "CustomThankYouResponse";
            if (value == CustomFileRequest) return "CustomFileRequest";
            if (value == CustomFileResponse) return "CustomFileResponse";
            if (value == FileUrl) return "FileUrl";
            if (value == FileUrlResponse) return "FileUrlResponse";
            if (value == FileUrl2) return "FileUrl2";
            if (value == FileUrl2Response) return "FileUrl2Response";
            if (value == Ping) return "Ping";
            return "Unknown code";
        }
        //##################################################
        private void RunLoop()
        {
            while (true)
            {
                // A new buffer is allocated on every pass. Only its first byte is used.
                byte[] bufferRead = new byte[1024];
                // A read failure returns without closing. StartCommunication closes the connection
                // afterwards.
                if (!Receive(bufferRead, 1))
                    return;
                Logger.Info(detailedlogging, string.Format("ClientSocket: Received {0} ({1})", GetRequestType(bufferRead[0]), bufferRead[0]));
                switch (bufferRead[0])
                {
                    // A second login in the middle of a session checks the password again. A wrong
                    // password closes the connection.
                    case LoginRequest:
                        if (!Authenticate(false))
                        {
                            CloseSocket();
                            return;
                        }
                        break;
                    case PhotoModeRequest:
                        if (!ProcessPhotoModeRequest())
                        {
                            CloseSocket();
                            return;
                        }
                        break;
                    // In albums mode this command is followed by an album name field, which
                    // SendFileList reads.
                    case ListRequest:
                        if (!SendFileList())
                        {
                            CloseSocket();
                            return;
                        }
                        break;
                    case PhotoAlbumListingRequest:
                        if (!SendAlbumsList())
                        {
                            CloseSocket();
                            return;
                        }
                        break;
                    // The file name field follows the code. A missing file still answers with a
                    // zero-length FileResponse.
                    case FileRequest:
                        if (!SendFile())
                        {
                            CloseSocket();
                            return;
                        }
                        break;
                    case PathRequest:
                        if (!SendPath())
                        {
                            CloseSocket();
                            return;
                        }
                        break;
                    case FacebookUserRequest:
                        if (!SendFacebookUser())
                        {
                            CloseSocket();
                            return;
                        }
                        break;
					case TwitterRequest:
						if (!SendTwitterUser ()) {
							CloseSocket ();
							return;
						}
						break;
                    case EmailRequest:
						if (!SendEmailUser ()) {
							CloseSocket ();
							return;
						}
						break;
                    case PrinterRequest:
						if (!SendPrinterUser ()) {
							CloseSocket ();
							return;
						}
						break;
                    // This command gets no reply on the wire.
                    case PrintsFile:
						if (!PrinterImage ()) {
							CloseSocket ();
							return;
						}
						break;
                    case MmsCredentialsRequest:
						if (!SendMmsCredentials ()) {
							CloseSocket ();
							return;
						}
						break;
                    case DataCaptureSettingsRequest:
						if (!SendDataCaptureSettings ()) {
							CloseSocket ();
							return;
						}
						break;
                    // Each of the three post commands reads a big-endian sized payload and answers
                    // with a zero-length response.
                    case SocialMediaUserInfoPost:
						if (!ProcessSocialMediaUserInfoPost ()) {
							CloseSocket ();
							return;
						}
						break;
                    case EmailAddressUserInfoPost:
						if (!ProcessEmailAddressUserInfoPost ()) {
							CloseSocket ();
							return;
						}
						break;
                    case MmsUserInfoPost:
						if (!ProcessMmsPhoneNumberUserInfoPost ()) {
							CloseSocket ();
							return;
						}
						break;
                    case CustomAppTitleRequest:
						if (!ProcessCustomAppTitleResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    // The portrait flag picks both the image and the response code.
                    case CustomAppBackgroundRequest:
						if (!ProcessCustomAppBackgroundResponse (false)) {
							CloseSocket ();
							return;
						}
						break;
                    case CustomAppPortraitBackgroundRequest:
						if (!ProcessCustomAppBackgroundResponse (true)) {
							CloseSocket ();
							return;
						}
						break;
                    case ActiveSurveyRequest:
						if (!ProcessActiveSurveySettingsResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    // The sizes and count in this request are all big-endian.
                    case ActiveSurveysAnswersPost:
						if (!ProcessActiveSurveysAnswersPostResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    case PhotoFiltersSettingsRequest:
						if (!ProcessPhotoFiltersSettingsResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    case ImageHostingRequest:
						if (!SendImageHostingResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    case DisclaimerRequest:
						if (!SendDisclaimerResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    case InstagramRequest:
						if (!SendInstagramResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    case SetttingsRequest:
						if (!SendSettingsResponse ()) {
							CloseSocket ();
							return;
						}
						break;
                    // Acknowledged before the sharing work runs.
                    case SharingRequest:
						if (!ProcessSharingRequest ()) {
							CloseSocket ();
							return;
						}
						break;
                    case CustomIdleScreenRequest:
						if (!ProcessCustomIdleScreen ()) {
							CloseSocket ();
							return;
						}
						break;
                    case CustomThankYouRequest:
						if (!ProcessCustomThankYouScreen ()) {
							CloseSocket ();
							return;
						}
						break;
                    // The requested name arrives base64-encoded inside the length-prefixed field.
                    case CustomFileRequest:
						if (!ProcessCustomFile ()) {
							CloseSocket ();
							return;
						}
						break;
                    // Both URL commands upload only in EventCloudServer mode. Otherwise they
                    // answer with a zero-length reply.
                    case FileUrl:
						if (!GetFileUrl ()) {
							CloseSocket ();
							return;
						}
						break;
                    case FileUrl2:
						if (!GetFileUrl2 ()) {
							CloseSocket ();
							return;
						}
						break;
                    // Keeps the session alive with a five-byte Pong.
                    case Ping:
						if (!SendPong ()) {
							CloseSocket ();
							return;
						}
						break;
				}
            }
        }
    }
}
