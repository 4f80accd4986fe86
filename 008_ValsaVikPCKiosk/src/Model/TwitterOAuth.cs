/*
 * Sends OAuth 1.0a signed POSTs to Twitter's token endpoints and reads the form-encoded reply into
 * a TwitterToken. For the web sign-in, GetRequestToken comes first, the user then opens
 * GetAuthorizeUrl, and the same request token with the returned verifier goes to GetAccessToken;
 * xAuth asks for an access token at once. Each call goes through Post, which builds the oauth
 * fields, has Sign compute the signature and sends them in the Authorization header.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace ValsaVik.PCKiosk.Model
{
    /// <summary>
    /// A Twitter token pair and the account it belongs to.
    /// </summary>
    public class TwitterToken
    {
        public string Token { get; set; }

        public string TokenSecret { get; set; }

        public string ScreenName { get; set; }
    }

    /// <summary>
    /// Signs in to Twitter with OAuth 1.0a (HMAC-SHA1), with the event's app key and secret: the
    /// three-legged web sign-in (request token, authorize page, access token) and xAuth with a
    /// user name and password. The API address comes from Settings.TwitterApiUrl.
    /// </summary>
    public class TwitterOAuth
    {
        private readonly string consumerKey;
        private readonly string consumerSecret;
        private readonly string apiUrl;

        public TwitterOAuth(string consumerKey, string consumerSecret)
        {
            this.consumerKey = consumerKey;
            this.consumerSecret = consumerSecret;
            // Every path below starts with '/', so a trailing slash is cut to avoid '//oauth/...'.
            this.apiUrl = Properties.Settings.Default.TwitterApiUrl.TrimEnd('/');
        }

        public TwitterToken GetRequestToken(string callbackUrl)
        {
            // With no token, the signing key ends in '&' and no oauth_token is sent; the callback
            // is signed and goes in the header.
            return Post("/oauth/request_token", null, new Dictionary<string, string> { { "oauth_callback", callbackUrl } }, new Dictionary<string, string>());
        }

        public string GetAuthorizeUrl(TwitterToken requestToken)
        {
            return apiUrl + "/oauth/authorize?oauth_token=" + Uri.EscapeDataString(requestToken.Token);
        }

        public TwitterToken GetAccessToken(TwitterToken requestToken, string verifier)
        {
            return Post("/oauth/access_token", requestToken, new Dictionary<string, string> { { "oauth_verifier", verifier } }, new Dictionary<string, string>());
        }

        public TwitterToken GetXAuthAccessToken(string username, string password)
        {
            // The credentials go in the form body, which Sign still covers along with the oauth
            // fields.
            return Post("/oauth/access_token", null, new Dictionary<string, string>(), new Dictionary<string, string>
            {
                { "x_auth_username", username },
                { "x_auth_password", password },
                { "x_auth_mode", "client_auth" },
            });
        }

        /// <summary>
        /// Every oauth_* and body parameter is signed; the reply is form encoded.
        /// </summary>
        private TwitterToken Post(string path, TwitterToken token, Dictionary<string, string> oauthExtra, Dictionary<string, string> body)
        {
            string url = apiUrl + path;
            // The timestamp is whole seconds since the Unix epoch, cut by the long cast, and the
            // nonce a hyphen-free GUID, so each request signs differently.
            var oauth = new Dictionary<string, string>(oauthExtra)
            {
                { "oauth_consumer_key", consumerKey },
                { "oauth_nonce", Guid.NewGuid().ToString("N") },
                { "oauth_signature_method", "HMAC-SHA1" },
                { "oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString() },
                { "oauth_version", "1.0" },
            };
            if (token != null)
                oauth["oauth_token"] = token.Token;

            // The signature is computed before it is added, so it never signs itself, and the body
            // parameters are signed along with the oauth ones even though they are sent in the
            // body.
            oauth["oauth_signature"] = Sign("POST", url, oauth.Concat(body), token?.TokenSecret);

            // Only the oauth entries go in the header, sorted by key, each written as key="value"
            // with both parts escaped.
            string header = "OAuth " + string.Join(", ", oauth.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => Escape(p.Key) + "=\"" + Escape(p.Value) + "\""));
            string content = string.Join("&", body.Select(p => Escape(p.Key) + "=" + Escape(p.Value)));

            var request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.Headers[HttpRequestHeader.Authorization] = header;
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] data = Encoding.ASCII.GetBytes(content);
            request.ContentLength = data.Length;
            using (var stream = request.GetRequestStream())
                stream.Write(data, 0, data.Length);

            string reply;
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                reply = reader.ReadToEnd();

            var values = HttpUtility.ParseQueryString(reply);
            // GetResponse throws a WebException on an error status; a success reply without
            // oauth_token is refused here, while a missing secret or screen name stays null.
            if (string.IsNullOrEmpty(values["oauth_token"]))
                throw new InvalidOperationException("Twitter sent no token.");
            return new TwitterToken { Token = values["oauth_token"], TokenSecret = values["oauth_token_secret"], ScreenName = values["screen_name"] };
        }

        /// <summary>
        /// The signature base string is METHOD&amp;url&amp;sorted parameters, each part escaped; the
        /// key is the consumer secret and the token secret joined by "&amp;".
        /// </summary>
        private string Sign(string method, string url, IEnumerable<KeyValuePair<string, string>> parameters, string tokenSecret)
        {
            // Pairs are escaped first and then sorted by key and, for equal keys, by value, with
            // ordinal comparison, as OAuth's byte-order rule needs.
            string parameterString = string.Join("&", parameters
                .Select(p => new KeyValuePair<string, string>(Escape(p.Key), Escape(p.Value)))
                .OrderBy(p => p.Key, StringComparer.Ordinal).ThenBy(p => p.Value, StringComparer.Ordinal)
                .Select(p => p.Key + "=" + p.Value));
            // The parameter string is escaped a second time here, so an escaped space %20 in it
            // appears as %2520 in the base string.
            string baseString = method + "&" + Escape(url) + "&" + Escape(parameterString);
            string key = Escape(consumerSecret) + "&" + Escape(tokenSecret ?? string.Empty);
            using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(baseString)));
        }

        /// <summary>
        /// RFC 3986 escaping, which OAuth requires: only letters, digits and "-._~" stay.
        /// </summary>
        private static string Escape(string value)
        {
            var sb = new StringBuilder();
            // Works on UTF-8 bytes, so a non-ASCII character becomes several %XX groups: 'é' gives
            // %C3%A9; a space gives %20, never '+', and null counts as empty.
            foreach (byte b in Encoding.UTF8.GetBytes(value ?? string.Empty))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~')
                    sb.Append(c);
                else
                    sb.Append('%').Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
