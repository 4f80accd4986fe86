// Stand-in for LinqToTwitter (the library is not served): application-only authorization, the
// OAuth2 client-credentials exchange of a consumer key and secret for a bearer token.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace LinqToTwitter
{
    /// <summary>
    /// The consumer key and secret of a Twitter app.
    /// </summary>
    public class InMemoryCredentialStore
    {
        public string ConsumerKey { get; set; }

        public string ConsumerSecret { get; set; }
    }

    /// <summary>
    /// Gets a bearer token for an app; TwitterContext sends it with every query.
    /// </summary>
    public class ApplicationOnlyAuthorizer
    {
        public InMemoryCredentialStore CredentialStore { get; set; }

        public string BearerToken { get; private set; }

        /// <summary>
        /// Fails (the task faults) when the credentials are missing or Twitter refuses them.
        /// </summary>
        public async Task AuthorizeAsync()
        {
            if (CredentialStore == null || string.IsNullOrEmpty(CredentialStore.ConsumerKey) || string.IsNullOrEmpty(CredentialStore.ConsumerSecret))
                throw new InvalidOperationException("Consumer key and secret are required.");

            string credentials = Uri.EscapeDataString(CredentialStore.ConsumerKey) + ":" + Uri.EscapeDataString(CredentialStore.ConsumerSecret);
            using (var client = new HttpClient())
            using (var request = new HttpRequestMessage(HttpMethod.Post, Properties.Settings.Default.TwitterOAuthUrl))
            {
                request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(credentials)));
                request.Content = new StringContent("grant_type=client_credentials", Encoding.UTF8, "application/x-www-form-urlencoded");

                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw new HttpRequestException(string.Format("Twitter authorization has failed ({0}): {1}", (int)response.StatusCode, body));

                    BearerToken = (string)JObject.Parse(body)["access_token"];
                }
            }
        }
    }
}
