// Stand-in for the Facebook C# SDK's FacebookClient (the package is not served): the members that
// ValsaVik calls. It sends Graph API requests over HTTP to GraphUrl and turns the JSON answers into
// JsonObject, JsonArray and plain values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Facebook
{
    /// <summary>
    /// A Graph API client for one access token.
    /// </summary>
    public class FacebookClient
    {
        private static readonly HttpClient http = new HttpClient() { Timeout = TimeSpan.FromMinutes(10) };

        /// <summary>
        /// The Graph API version put before every path, such as "v2.7". Empty sends unversioned paths.
        /// </summary>
        public static string DefaultVersion { get; set; } = string.Empty;

        /// <summary>
        /// The Graph API address; callers set it from their own settings.
        /// </summary>
        public static string DefaultGraphUrl { get; set; } = "https://graph.facebook.com";

        public FacebookClient()
        {
        }

        public FacebookClient(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; set; }

        public object Get(string path)
        {
            return Get(path, null);
        }

        /// <summary>
        /// Sends the parameters in the query string, after any query the path already has.
        /// </summary>
        public object Get(string path, object parameters)
        {
            var query = ToDictionary(parameters)
                .Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(ToText(p.Value)));
            string url = GetUrl(path);
            string queryText = string.Join("&", query);
            if (queryText.Length > 0)
                url += (url.Contains("?") ? "&" : "?") + queryText;

            return Send(new HttpRequestMessage(HttpMethod.Get, url));
        }

        /// <summary>
        /// Sends the parameters as a form; when one of them is a FacebookMediaStream the form is
        /// multipart with that stream as a file.
        /// </summary>
        public object Post(string path, object parameters)
        {
            var values = ToDictionary(parameters);
            HttpContent content;
            if (values.Values.Any(v => v is FacebookMediaStream))
            {
                var multipart = new MultipartFormDataContent();
                foreach (var p in values)
                {
                    var media = p.Value as FacebookMediaStream;
                    if (media != null)
                    {
                        var file = new StreamContent(media.GetValue());
                        file.Headers.ContentType = MediaTypeHeaderValue.Parse(media.ContentType);
                        multipart.Add(file, p.Key, media.FileName);
                    }
                    else
                        multipart.Add(new StringContent(ToText(p.Value)), p.Key);
                }
                content = multipart;
            }
            else
                content = new FormUrlEncodedContent(values.Select(p => new KeyValuePair<string, string>(p.Key, ToText(p.Value))));

            return Send(new HttpRequestMessage(HttpMethod.Post, GetUrl(path)) { Content = content });
        }

        private string GetUrl(string path)
        {
            string url = DefaultGraphUrl.TrimEnd('/') + "/";
            if (!string.IsNullOrEmpty(DefaultVersion))
                url += DefaultVersion + "/";
            url += path.TrimStart('/');
            if (!string.IsNullOrEmpty(AccessToken))
                url += (url.Contains("?") ? "&" : "?") + "access_token=" + Uri.EscapeDataString(AccessToken);
            return url;
        }

        /// <summary>
        /// A reply that is not a success throws with the Graph API's error message when it has one.
        /// </summary>
        private static object Send(HttpRequestMessage request)
        {
            using (var response = http.SendAsync(request).Result)
            {
                string body = response.Content.ReadAsStringAsync().Result;
                JToken json = null;
                try
                {
                    json = string.IsNullOrWhiteSpace(body) ? null : JToken.Parse(body);
                }
                catch (JsonReaderException)
                {
                }

                if (!response.IsSuccessStatusCode)
                {
                    string message = (string)json?.SelectToken("error.message") ?? response.ReasonPhrase;
                    throw new Exception(string.Format("Facebook request has failed: {0} ({1})", message, (int)response.StatusCode));
                }

                // Graph answers that are not JSON, such as "access_token=...&expires=...", come back as
                // a JsonObject of their form fields.
                if (json == null)
                {
                    var form = new JsonObject();
                    foreach (var pair in body.Split('&').Where(p => p.Contains("=")))
                    {
                        var parts = pair.Split(new[] { '=' }, 2);
                        form[Uri.UnescapeDataString(parts[0])] = Uri.UnescapeDataString(parts[1]);
                    }
                    return form;
                }
                return Convert(json);
            }
        }

        internal static object Convert(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var obj = new JsonObject();
                    foreach (var property in ((JObject)token).Properties())
                        obj[property.Name] = Convert(property.Value);
                    return obj;
                case JTokenType.Array:
                    var array = new JsonArray();
                    array.AddRange(token.Select(Convert));
                    return array;
                case JTokenType.Null:
                case JTokenType.Undefined:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        private static IDictionary<string, object> ToDictionary(object parameters)
        {
            if (parameters == null)
                return new Dictionary<string, object>();
            var dictionary = parameters as IDictionary<string, object>;
            if (dictionary != null)
                return dictionary;
            return parameters.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(parameters, null));
        }

        private static string ToText(object value)
        {
            if (value == null)
                return string.Empty;
            if (value is bool)
                return (bool)value ? "true" : "false";
            if (value is string || value.GetType().IsPrimitive)
                return System.Convert.ToString(value, CultureInfo.InvariantCulture);
            if (value is IEnumerable || value.GetType().GetProperties().Length > 0)
                return JsonConvert.SerializeObject(value);
            return value.ToString();
        }
    }
}
