/*
 * Client for the event server's HTTP API, built on RestSharp, plus UDP discovery of that server on
 * the local network. The static Search broadcasts until a server answers; its Ip and Port feed the
 * constructor, which builds the base URL. Login must run first for most calls, because the stored
 * token is added as a query parameter to every request that includes it and to every file
 * download. JSON calls go through PerformRequest, which demands one expected status code and
 * deserializes the body; binary downloads go through GetFile, which maps 404 to null. Each call
 * creates a fresh RestClient for its full URL.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValsaVik.Common;
using ValsaVik.Client.Data;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ValsaVik.Client {
	class RestApiClient {
		/// <summary>
		/// Ordered name/value pairs used both for query parameters and, in RequestToken, as the
		/// JSON body.
		/// </summary>
		private class StringDictionary : Dictionary<string, string> { }

		private const string API_V1 = "/cyrivik/api/v1";
		private string _ip = null;
		private int _port = 0;
		/// <summary>
		/// Stays empty until Login succeeds, so calls made earlier send an empty token value.
		/// </summary>
		private string _token = String.Empty;
		private string _apiUrl = String.Empty;

		public RestApiClient(string ip, int port) {
			_ip = ip;
			_port = port;
			_apiUrl = String.Format("http://{0}:{1}{2}", _ip, _port, API_V1);
		}

		/// <summary>
		/// Each attempt waits one second, broadcasts a fixed payload to UDP port 19890 and waits up
		/// to 500 ms for one reply; any exception, from a receive timeout or from a reply that
		/// fails to decode, is swallowed and the attempt repeats. With autoRetry true the method
		/// returns only once a reply is decoded; with false it makes one attempt and may return
		/// null.
		/// </summary>
		public static SearchServerResult Search(bool autoRetry = true) {
			SearchServerResult result = null;
			var client = new UdpClient();
			client.Client.SendTimeout = 5000;
			client.Client.ReceiveTimeout = 500;

			bool keepSearching = false;
			while (!keepSearching) {
				try {
					Thread.Sleep(1000);

					Byte[] requestData = Encoding.UTF8.GetBytes("qya2342tzt1yl");

					// Receive overwrites this with the sender's address and port, which is how the
					// server's IP is learned.
					IPEndPoint endpoint = new IPEndPoint(IPAddress.Any, 0);
					client.EnableBroadcast = true;

					client.Send(requestData, requestData.Length, new IPEndPoint(IPAddress.Broadcast, 19890));
					Byte[] data = client.Receive(ref endpoint);
					string jsonString = Encoding.ASCII.GetString(data);

					result = JsonConvert.DeserializeObject<SearchServerResult>(jsonString);
					// A reply that decodes to null throws here and is handled like any other
					// failed attempt.
					result.Ip = endpoint.Address.ToString();
					keepSearching = true;
				}
				catch (Exception) {
				}
				if (!autoRetry) break;
			}

			client.Close();
			return result;
		}

		/// <summary>
		/// RequestToken throws when the server does not answer 201, leaving the previous token in
		/// place.
		/// </summary>
		public void Login(string password) {
			Token response = RequestToken(password);
			_token = response.ApiToken;
		}

		public Token RequestToken(string password) {
			// Sent without a token, and only 201 Created counts as success; the dictionary is
			// serialized as a JSON object holding the password.
			return PerformRequest<Token>(Method.POST, "tokens", null, new StringDictionary { { "password", password } }, HttpStatusCode.Created, false);
		}

		public EventStatus GetEventStatus() {
			return PerformRequest<EventStatus>(Method.GET, "event/status", null, null, HttpStatusCode.OK, false);
		}

		public Settings GetEventSettings() {
			return PerformRequest<Settings>(Method.GET, "event/settings");
		}

		/// <summary>
		/// The server answers an empty object when no survey is active: that is no survey.
		/// </summary>
		public Survey GetSurvey() {
			var survey = PerformRequest<JObject>(Method.GET, "event/survey");
			return survey.HasValues ? survey.ToObject<Survey>() : null;
		}

		public EventFile[] GetEventFiles(string fromId = null) {
			// preffer_gif is always "false"; from_id is added only when fromId is given.
			var response = fromId == null ? PerformRequest<EventFiles>(Method.GET, "event/files", new StringDictionary { { "preffer_gif", "false" } }) : PerformRequest<EventFiles>(Method.GET, "event/files", new StringDictionary { { "preffer_gif", "false" }, { "from_id", fromId } });
			return response.Files;
		}

		public byte[] GetEventFile(string id) {
			return GetFile("event/files", id);
		}

		public byte[] GetEventFileWithoutOverlay(string id) {
			// Same endpoint as GetEventFile with noOverlay=1 added to the query.
			return GetFile("event/files", id, new StringDictionary { { "noOverlay", "1" } });
		}

		public byte[] GetCustomFile(string id) {
			return GetFile("event/customfiles", id);
		}

		public byte[] GetThumbnail(string id) {
			return GetFile("event/thumbnails", id);
		}

		public void ShareRequest(ShareRequest shareRequest) {
			// Success is 201 Created; the reply body is parsed but discarded, and the body carries
			// the subclass's Type value.
			PerformRequest<JObject>(Method.POST, "event/share", null, shareRequest, HttpStatusCode.Created, true);
		}

		public string GetFileUrl(string id, string service) {
			// The service query parameter is added only when service is not null.
			var response = service == null ? PerformRequest<JObject>(Method.GET, "event/files" + $"/{id}/url") : PerformRequest<JObject>(Method.GET, "event/files" + $"/{id}/url", new StringDictionary { { "service", service } });
			return response["url"].Value<string>();
		}

		/// <summary>
		/// Builds the request in this order: query parameters, then the token unless includeToken
		/// is false, then the model as a JSON body when given. Only the exact responseCode counts
		/// as success, so a 200 where 201 is expected throws. A failure to connect becomes
		/// ServerDisconnectedException; any other failure throws a plain Exception carrying
		/// RestSharp's error message, or "Unexpected server response", with the status description.
		/// The timeout is in milliseconds.
		/// </summary>
		private T PerformRequest<T>(Method method, string endpoint, StringDictionary urlParams = null, object model = null, HttpStatusCode responseCode = HttpStatusCode.OK, bool includeToken = true, int timeout = 60 * 1000) {
			var restClient = new RestClient(_apiUrl + "/" + endpoint);

			var request = new RestRequest(method);
			if (urlParams != null) {
				foreach (var param in urlParams)
					request.AddParameter(param.Key, param.Value, ParameterType.QueryString);
			}
			if (includeToken) request.AddParameter("token", _token, ParameterType.QueryString);
			if (model != null) {
				request.RequestFormat = DataFormat.Json;
				request.AddParameter("application/json", JsonConvert.SerializeObject(model), ParameterType.RequestBody);
			}

			request.Timeout = timeout;
			IRestResponse response = restClient.Execute(request);

			if (response.StatusCode == responseCode) {
				return JsonConvert.DeserializeObject<T>(response.Content);
			}
			else {
				var webException = response.ErrorException as WebException;
				if (webException != null && webException.Status == WebExceptionStatus.ConnectFailure) {
					throw new ServerDisconnectedException();
				}
				else {
					throw new Exception($"{(String.IsNullOrEmpty(response.ErrorMessage) ? "Unexpected server response" : response.ErrorMessage)} ({response.StatusDescription})");
				}
			}
		}
		
		/// <summary>
		/// Always sends the token; returns the raw bytes on 200, null on 404, and throws a plain
		/// Exception on anything else, including connection failures, which here are not turned
		/// into ServerDisconnectedException.
		/// </summary>
		private byte[] GetFile(string endpoint, string id, StringDictionary urlParams = null, int timeout = 60 * 1000) {
			var restClient = new RestClient(_apiUrl + "/" + endpoint + "/" + id);

			var request = new RestRequest(Method.GET);
			request.AddParameter("token", _token, ParameterType.QueryString);
			request.Timeout = timeout;

			if (urlParams != null) {
				foreach (var param in urlParams)
					request.AddParameter(param.Key, param.Value, ParameterType.QueryString);
			}

			IRestResponse response = restClient.Execute(request);

			if (response.StatusCode == HttpStatusCode.OK) {
				return response.RawBytes;
			}
			else if (response.StatusCode == HttpStatusCode.NotFound) {
				return null;
			}
			else {
				throw new Exception($"{(String.IsNullOrEmpty(response.ErrorMessage) ? "Unexpected server response" : response.ErrorMessage)} ({response.StatusDescription})");
			}
		}
	}
}
