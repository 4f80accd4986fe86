// Stand-in for the maker's Event Cloud server (its service is not rebuilt here): a console program
// that serves the calls 007's ApiClient and 004 make at the EventCloudUrl setting. It answers from a
// data folder (account.json, device_server.json, events.json, templates.json, surveys.json and the
// artwork under files/) and keeps what the program sends in that folder: uploaded photos and videos
// under uploads/, tracks under tracks/ and survey responses under responses/.
//     mono EventCloud.exe DATA_FOLDER [http://127.0.0.1:8740/]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace EventCloudStandIn
{
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: EventCloud.exe DATA_FOLDER [http://127.0.0.1:8740/]");
                return;
            }

            var server = new Server(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:8740/");
            server.Start();
            Console.WriteLine("Event Cloud stand-in at " + server.Url + ", data in " + Path.GetFullPath(args[0]));
            Thread.Sleep(Timeout.Infinite);
        }
    }

    /// <summary>
    /// The server. Access tokens last an hour and refresh tokens 30 days; both are JWTs signed with a
    /// secret of this run. Every call needs the access token it issued, except the token calls, the
    /// online check (device_server without aeskid), the time and the files it serves (artwork and
    /// uploads, fetched by plain downloads).
    /// </summary>
    public class Server : IDisposable
    {
        private readonly string folder;
        private readonly HttpListener listener = new HttpListener();
        private readonly byte[] secret = Guid.NewGuid().ToByteArray();
        private readonly object sync = new object();

        public string Url { get; }

        public Server(string folder, string url)
        {
            this.folder = Path.GetFullPath(folder);
            Url = url.EndsWith("/") ? url : url + "/";
            listener.Prefixes.Add(Url);
        }

        public void Start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = listener.GetContext(); }
                    catch { return; }
                    ThreadPool.QueueUserWorkItem(p => Handle(context));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Close();
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string path = context.Request.Url.AbsolutePath.Substring(new Uri(Url).AbsolutePath.Length).Trim('/');
                Console.WriteLine(context.Request.HttpMethod + " " + path + context.Request.Url.Query);
                if (context.Request.HttpMethod == "GET" && (path.StartsWith("files/") || path.StartsWith("uploads/")))
                {
                    string file = Path.GetFullPath(Path.Combine(folder, path));
                    if (!file.StartsWith(folder) || !File.Exists(file))
                        Send(response, 404, null);
                    else
                        Send(response, 200, File.ReadAllBytes(file), "application/octet-stream");
                    return;
                }

                JToken answer;
                int status = Route(context.Request.HttpMethod, path, context.Request, response, out answer);
                Send(response, status, answer == null ? new byte[0] : Encoding.UTF8.GetBytes(Expand(answer).ToString()), "application/json");
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                Send(response, 500, Encoding.UTF8.GetBytes(new JObject(new JProperty("error", ex.Message)).ToString()), "application/json");
            }
        }

        private int Route(string method, string path, HttpListenerRequest request, HttpListenerResponse response, out JToken answer)
        {
            answer = null;
            if (path == "token" && method == "POST")
            {
                var body = JObject.Parse(Read(request));
                var account = Load("account.json");
                if ((string)body["email"] != (string)account["email"] || (string)body["password"] != (string)account["password"])
                    return 401;
                response.Headers["Authorization"] = "Bearer " + NewToken((string)account["email"], "access", TimeSpan.FromHours(1));
                response.Headers["Refresh-Token"] = NewToken((string)account["email"], "refresh", TimeSpan.FromDays(30));
                return 200;
            }
            if (path == "token" && method == "PATCH")
            {
                string email = Subject(request.Headers["Refresh-Token"], "refresh");
                if (email == null)
                    return 401;
                response.Headers["Authorization"] = "Bearer " + NewToken(email, "access", TimeSpan.FromHours(1));
                return 200;
            }
            if (path == "subscription/time.json")
            {
                answer = new JObject(new JProperty("time", DateTime.UtcNow.ToString("o")));
                return 200;
            }
            if (path == "device_server" && request.QueryString["aeskid"] == null)
            {
                answer = new JObject();
                return 200;
            }
            if (Subject((request.Headers["Authorization"] ?? string.Empty).Replace("Bearer ", ""), "access") == null)
                return 401;

            string[] parts = path.Split('/');
            if (method == "GET")
            {
                switch (path)
                {
                    case "device_server": answer = Load("device_server.json"); return 200;
                    case "user": answer = Load("account.json")["user"]; return 200;
                    case "company": answer = Load("account.json")["company"]; return 200;
                    case "company/balance": answer = Load("account.json")["balance"]; return 200;
                    case "company/subscriptions": answer = Load("account.json")["subscriptions"]; return 200;
                    case "events":
                        int size = int.Parse(request.QueryString["page[size]"] ?? "100"), number = int.Parse(request.QueryString["page[number]"] ?? "1");
                        var page = ((JArray)Load("events.json")).Skip((number - 1) * size).Take(size).Select(e => (JObject)e.DeepClone()).ToList();
                        page.ForEach(e => { e.Remove("sharing_station"); e.Remove("booth_survey"); });
                        answer = new JArray(page);
                        return 200;
                }
                if (parts.Length == 2 && (parts[0] == "templates" || parts[0] == "surveys"))
                {
                    answer = Find(parts[0] + ".json", parts[1]);
                    return answer == null ? 404 : 200;
                }
                if (parts[0] == "events" && parts.Length <= 3 && Find("events.json", parts[1]) is JObject evnt)
                {
                    if (parts.Length == 3)
                    {
                        answer = parts[2] == "booth_survey" ? evnt["booth_survey"] : null;
                        return answer == null ? 404 : 200;
                    }
                    evnt.Remove("booth_survey");
                    if (request.QueryString["include"] != "settings")
                        evnt.Remove("sharing_station");
                    answer = evnt;
                    return 200;
                }
            }
            else if (parts.Length == 3 && parts[0] == "events" && Find("events.json", parts[1]) is JObject evnt)
            {
                if (method == "PUT" && parts[2] == "photos")
                {
                    answer = KeepPhoto(evnt, request);
                    return 201;
                }
                if (method == "POST" && parts[2] == "tracks")
                {
                    answer = new JObject(new JProperty("id", Keep("tracks", parts[1], Read(request))));
                    return 201;
                }
            }
            else if (method == "POST" && parts.Length == 3 && parts[0] == "surveys" && parts[2] == "responses" && Find("surveys.json", parts[1]) != null)
            {
                answer = new JObject(new JProperty("id", Keep("responses", parts[1], Read(request))));
                return 201;
            }
            return 404;
        }

        /// <summary>
        /// Keeps each file of a photo upload (photo[image], with photo[video] or photo[sphere]) in
        /// uploads/EVENT/PHOTO/ and answers the stored photo's addresses.
        /// </summary>
        private JObject KeepPhoto(JObject evnt, HttpListenerRequest request)
        {
            var files = Multipart(request);
            string eventFolder = Path.Combine(folder, "uploads", (string)evnt["id"]);
            int id;
            lock (sync)
            {
                Directory.CreateDirectory(eventFolder);
                id = Directory.GetDirectories(Path.Combine(folder, "uploads")).Sum(d => Directory.GetDirectories(d).Length) + 1;
                Directory.CreateDirectory(Path.Combine(eventFolder, id.ToString()));
            }

            var urls = new Dictionary<string, string>();
            foreach (var file in files)
            {
                string name = Path.GetFileName(file.Item2);
                File.WriteAllBytes(Path.Combine(eventFolder, id.ToString(), name), file.Item3);
                urls[file.Item1] = Url + "uploads/" + evnt["id"] + "/" + id + "/" + Uri.EscapeDataString(name);
            }

            string image;
            urls.TryGetValue("photo[image]", out image);
            string microsite = (string)evnt["microsite"]?["microsite_url"];
            return new JObject(
                new JProperty("id", id),
                new JProperty("image_file_name", Path.GetFileName(files.FirstOrDefault(f => f.Item1 == "photo[image]")?.Item2)),
                new JProperty("image_url", image),
                new JProperty("thumbnail_url", image),
                new JProperty("video_url", urls.ContainsKey("photo[video]") ? urls["photo[video]"] : null),
                new JProperty("microsite_photo_url", string.IsNullOrEmpty(microsite) ? image : microsite.TrimEnd('/') + "/photos/" + id));
        }

        /// <summary>
        /// Keeps a body the program sent as KIND/ID/N.json and answers N, its number there.
        /// </summary>
        private int Keep(string kind, string id, string body)
        {
            lock (sync)
            {
                string target = Path.Combine(folder, kind, id);
                Directory.CreateDirectory(target);
                int number = Directory.GetFiles(target, "*.json").Length + 1;
                File.WriteAllText(Path.Combine(target, number + ".json"), JToken.Parse(body).ToString());
                return number;
            }
        }

        private JToken Load(string name)
        {
            return JToken.Parse(File.ReadAllText(Path.Combine(folder, name)));
        }

        private JToken Find(string name, string id)
        {
            return ((JArray)Load(name)).FirstOrDefault(e => (string)e["id"] == id)?.DeepClone();
        }

        /// <summary>
        /// Artwork named in the data as files/NAME is answered by its address on this server.
        /// </summary>
        private JToken Expand(JToken token)
        {
            foreach (var value in (token is JContainer container ? container.Descendants() : new[] { token }).OfType<JValue>().Where(v => v.Type == JTokenType.String && ((string)v).StartsWith("files/")))
                value.Value = Url + (string)value;
            return token;
        }

        private static string Read(HttpListenerRequest request)
        {
            using (var reader = new StreamReader(request.InputStream, Encoding.UTF8))
                return reader.ReadToEnd();
        }

        private static void Send(HttpListenerResponse response, int status, byte[] body, string contentType = null)
        {
            try
            {
                response.StatusCode = status;
                if (body != null && body.Length > 0)
                {
                    response.ContentType = contentType;
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
                response.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        private string NewToken(string email, string kind, TimeSpan lifetime)
        {
            string content = Base64Url(Encoding.UTF8.GetBytes("{\"alg\":\"HS256\",\"typ\":\"JWT\"}")) + "." + Base64Url(Encoding.UTF8.GetBytes(new JObject(
                new JProperty("sub", email),
                new JProperty("kind", kind),
                new JProperty("jti", Guid.NewGuid().ToString("N")),
                new JProperty("exp", DateTimeOffset.UtcNow.Add(lifetime).ToUnixTimeSeconds())).ToString(Formatting.None)));
            return content + "." + Sign(content);
        }

        /// <summary>
        /// The e-mail of a token of this kind that this run signed and that has not expired, or null.
        /// </summary>
        private string Subject(string token, string kind)
        {
            string[] parts = (token ?? string.Empty).Split('.');
            if (parts.Length != 3 || Sign(parts[0] + "." + parts[1]) != parts[2])
                return null;
            string payload = parts[1].Replace('-', '+').Replace('_', '/');
            var claims = JObject.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(payload.PadRight(payload.Length + (4 - payload.Length % 4) % 4, '='))));
            if ((string)claims["kind"] != kind || (long)claims["exp"] < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                return null;
            return (string)claims["sub"];
        }

        private string Sign(string content)
        {
            using (var hmac = new HMACSHA256(secret))
                return Base64Url(hmac.ComputeHash(Encoding.UTF8.GetBytes(content)));
        }

        private static string Base64Url(byte[] data)
        {
            return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        /// <summary>
        /// The parts of a multipart/form-data body: name, file name and content.
        /// </summary>
        private static List<Tuple<string, string, byte[]>> Multipart(HttpListenerRequest request)
        {
            byte[] body;
            using (var memory = new MemoryStream())
            {
                request.InputStream.CopyTo(memory);
                body = memory.ToArray();
            }

            string boundary = "--" + Regex.Match(request.ContentType, "boundary=\"?([^\";]+)").Groups[1].Value;
            byte[] separator = Encoding.ASCII.GetBytes("\r\n" + boundary);
            var parts = new List<Tuple<string, string, byte[]>>();
            int start = IndexOf(body, Encoding.ASCII.GetBytes(boundary), 0) + boundary.Length + 2;
            for (int end; start >= boundary.Length + 2 && (end = IndexOf(body, separator, start)) >= 0; start = end + separator.Length + 2)
            {
                int headersEnd = IndexOf(body, Encoding.ASCII.GetBytes("\r\n\r\n"), start);
                string headers = Encoding.UTF8.GetString(body, start, headersEnd - start);
                parts.Add(Tuple.Create(
                    Regex.Match(headers, "name=\"([^\"]*)\"").Groups[1].Value,
                    Regex.Match(headers, "filename=\"([^\"]*)\"").Groups[1].Value,
                    body.Skip(headersEnd + 4).Take(end - headersEnd - 4).ToArray()));
            }
            return parts;
        }

        private static int IndexOf(byte[] data, byte[] value, int start)
        {
            for (int i = start; i <= data.Length - value.Length; i++)
            {
                int j = 0;
                while (j < value.Length && data[i + j] == value[j])
                    j++;
                if (j == value.Length)
                    return i;
            }
            return -1;
        }
    }
}
