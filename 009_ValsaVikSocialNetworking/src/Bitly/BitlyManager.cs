using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using ValsaVik.SocialNetworking.Bitly.Response;
using ValsaVik.SocialNetworking.Properties;

namespace ValsaVik.SocialNetworking.Bitly
{
    /// <summary>
    /// Shortens URLs with Bitly, signed in with an API access token.
    /// </summary>
    public class BitlyManager : IUrlHandler
    {
        private string apiKey;

        public BitlyManager(string apiKey)
        {
            this.apiKey = apiKey;
        }

        /// <summary>
        /// Returns Bitly's short link; a failed request throws with Bitly's message.
        /// </summary>
        public string Shorten(string url)
        {
            var client = new RestClient(Settings.Default.BitlyApiUrl);
            var request = new RestRequest("shorten", Method.POST);
            request.AddHeader("Authorization", "Bearer " + apiKey);
            request.AddParameter("application/json", new JObject(new JProperty("long_url", url)).ToString(Formatting.None), ParameterType.RequestBody);

            IRestResponse response = client.Execute(request);
            if (!response.IsSuccessful)
                throw new Exception(string.Format("Shortening {0} has failed: {1} ({2})", url, response.Content, response.ErrorMessage ?? response.StatusDescription));

            return JsonConvert.DeserializeObject<ShortenResponse>(response.Content).Link;
        }
    }
}
