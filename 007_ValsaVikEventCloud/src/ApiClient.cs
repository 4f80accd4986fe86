/*
 * Wraps an HTTP JSON API with RestSharp. Most calls go through PerformRequest, which first
 * refreshes the access token if needed, then builds a request with client name and version
 * headers, executes it, and throws unless the status is in the caller's accepted list. Tokens come
 * either from CreateToken with credentials or from a refresh token passed to the constructor;
 * GetNewToken keeps _token fresh by PATCHing the token endpoint once less than two minutes remain.
 * Paged listings loop over page[number] queries. Uploads go through PostFile as multipart PUTs
 * that honour a cancellation token, and JSON bodies are deserialized with Json.NET into the model
 * classes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ValsaVik.Shared;
using RestSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;


namespace ValsaVik.EventCloud
{
    public class ApiClient
    {
        /// <summary>
        /// Access token exactly as returned in the Authorization response header; it is sent back
        /// unchanged as the Authorization header, so any scheme prefix it carries is kept.
        /// </summary>
        private string _token = String.Empty;
        /// <summary>
        /// Local-time expiry decoded from _token. MinValue means no token or an unreadable one,
        /// which forces a refresh on the next request when a refresh token is held.
        /// </summary>
        private DateTime _tokenExpiration = DateTime.MinValue;
        /// <summary>
        /// When this is empty, GetNewToken does nothing and requests go out with whatever _token
        /// holds.
        /// </summary>
        private string _refreshToken = String.Empty;
        /// <summary>
        /// Local-time expiry of the refresh token; only the two-argument constructor checks it.
        /// </summary>
        private DateTime _refreshTokenExpiration = DateTime.MinValue;
        private RestClient _restClient = null;
        /// <summary>
        /// Product name from the entry assembly's file version info, sent as X-Client-Name on every
        /// request and on token refreshes.
        /// </summary>
        private string _name = FileVersionInfo.GetVersionInfo(Assembly.GetEntryAssembly().Location).ProductName;
        /// <summary>
        /// Entry assembly version string, sent as X-Client-Version alongside _name.
        /// </summary>
        private string _version = Assembly.GetEntryAssembly().GetName().Version.ToString();

        /// <summary>
        /// Create an API client
        /// </summary>
        /// <param name="apiUrl">The base API url for the API</param>
        public ApiClient(string apiUrl)
        {
            // Without a refresh token, requests carry an empty Authorization header until
            // CreateToken succeeds.
            _restClient = new RestClient(apiUrl);
        }

        /// <summary>
        /// Create an API Client
        /// </summary>
        /// <param name="apiUrl">The base API url for the API</param>
        /// <param name="refreshToken">The refresh token to use on requests</param>
        public ApiClient(string apiUrl, string refreshToken)
        {
            _restClient = new RestClient(apiUrl);
            // An unreadable token decodes to DateTime.MinValue, so it is rejected below just like
            // an expired one.
            _refreshTokenExpiration = GetExpirationFromJwt(refreshToken);
            if (_refreshTokenExpiration < DateTime.Now) throw new Exception("Refresh token is expired");
            // _token stays empty with MinValue expiry, so the first request's GetNewToken
            // exchanges this refresh token for an access token.
            _refreshToken = refreshToken;
        }

        /// <summary>
        /// Create a token/refresh token set for the user
        /// </summary>
        /// <param name="email">The email for the EventCloud user</param>
        /// <param name="password">The password for the EventCloud user</param>
        /// <returns></returns>
        public bool CreateToken(string email, string password)
        {
            // 401 is accepted so that bad credentials return false instead of throwing;
            // includeToken is false because no access token exists yet.
            var response = PerformRequest(
                Method.POST,
                "token",
                model: new { email, password },
                responseCodes: new[] { HttpStatusCode.OK, HttpStatusCode.Unauthorized },
                includeToken: false
            );
            // Both tokens arrive as response headers, not in the body. On a 401 they are absent,
            // so the fields become null and their expiries MinValue, which also disables later
            // refreshes.
            _token = response.Headers.FirstOrDefault(h => h.Name == "Authorization")?.Value as string;
            _tokenExpiration = GetExpirationFromJwt(_token);
            _refreshToken = response.Headers.FirstOrDefault(h => h.Name == "Refresh-Token")?.Value as string;
            _refreshTokenExpiration = GetExpirationFromJwt(_refreshToken);
            // Success is judged only by whether an access token header came back.
            return !string.IsNullOrEmpty(_token);
        }

        /// <summary>
        /// Get the list of events for the current EventCloud user
        /// </summary>
        /// <returns></returns>
        public EventSettings[] GetEventList()
        {
            var list = new List<EventSettings>();
            EventSettings[] events = null;
            var pageSize = 100;
            // Incremented before each request, so the first page requested is 1.
            var pageNumber = 0;

            // Stops after the first page shorter than pageSize. For example, 250 events take pages
            // of 100, 100 and 50, so three requests; exactly 200 events need a third request that
            // returns 0.
            do
            {
                pageNumber += 1;
                events = PerformRequest<EventSettings[]>(
                    Method.GET,
                    "events",
                    new UrlParams
                    {
                        { "page[size]", $"{pageSize}" },
                        { "page[number]", $"{pageNumber.ToString()}" }
                    },
                    responseCodes: new[] { HttpStatusCode.OK }
                );                
                
                list.AddRange(events);
            } while (events.Length >= pageSize);

            return list.ToArray();
        }

       
        /// <summary>
        /// Get the details for a given event
        /// </summary>
        /// <param name="eventId">The Id of the event</param>
        /// <returns></returns>
        public EventSettings GetEvent(int eventId)
        {
            // The include=settings query asks for the event together with its settings in one
            // call.
            EventSettings data = PerformRequest<EventSettings>(
                Method.GET,
                $"events/{eventId}",
                new UrlParams
                {
                    { "include", "settings" }
                },
                responseCodes : new[] { HttpStatusCode.OK }
            );

            // Cleared first, so a survey_id from the event payload is kept only if the
            // booth_survey endpoint confirms an enabled survey.
            data.SurveyId = null;
            // 404 is accepted and means the event has no booth survey; SurveyId then stays null.
            var response = PerformRequest(
                Method.GET,
                $"events/{eventId}/booth_survey",
                responseCodes: new[] { HttpStatusCode.OK, HttpStatusCode.NotFound }
            );

            if (response?.StatusCode == HttpStatusCode.OK)
            {
                var survey = JObject.Parse(response.Content);
                // A missing enabled key counts as disabled.
                if (survey["enabled"]?.Value<bool>() ?? false)
                {
                    // If the survey is enabled but survey_id is absent, SurveyId stays null.
                    data.SurveyId = survey["survey_id"]?.Value<int>();
                }
            }

            return data;
        }

        /// <summary>
        /// Retrieve the details of a single survey
        /// </summary>
        /// <param name="surveyId">The Id of the desired survey</param>
        /// <returns></returns>
        public Survey GetSurvey(int surveyId)
        {
            Survey data = PerformRequest<Survey>(
                Method.GET,
                $"surveys/{surveyId}",
                responseCodes: new[] { HttpStatusCode.OK }
            );
            return data;
        }

        /// <summary>
        /// Retrieve a list of files for a given event
        /// </summary>
        /// <param name="eventId">The Id for the event</param>
        /// <returns></returns>
        public EventCloudFile[] GetEventFiles(int eventId)
        {
            List<EventCloudFile> files = new List<EventCloudFile>();
            int pageNumber = 0;
            const int pageSize = 50;
            // The loop ends only on an empty page, so a final full or partial page costs one more
            // request. For example, 120 files fetch pages 1 to 3 (50, 50, 20) and then an empty
            // page 4.
            while (true)
            {
                pageNumber += 1;
                var response = PerformRequest(
                    Method.GET,
                    $"events/{eventId}/photos",
                    new UrlParams
                    {
                        { "page[number]", $"{pageNumber}" },
                        { "page[size]", $"{pageSize}" }
                    },
                    responseCodes: new[] { HttpStatusCode.OK }
                );                
                // The body must be a JSON array; it is deserialized directly.
                var results = JsonConvert.DeserializeObject<EventCloudFile[]>(response.Content);
                if (!results.Any())
                {
                    break;
                }
                else
                {
                    files.AddRange(results);
                }
            }
            return files.ToArray();
        }

        /// <summary>
        /// Get the settings for a given template
        /// </summary>
        /// <param name="templateId">The template Id</param>
        /// <returns></returns>
        public Template GetTemplate(int templateId)
        {
            // Thin wrappers like this one accept only 200; any other status throws from
            // PerformRequest with the status description in the message.
            return PerformRequest<Template>(
                Method.GET,
                $"templates/{templateId}",
                responseCodes: new[] { HttpStatusCode.OK }
            );
        }

        /// <summary>
        /// Get the subscriptions associated with the current company
        /// </summary>
        /// <returns></returns>
        public List<Subscription> GetSubscriptions()
        {
            return PerformRequest<List<Subscription>>(
                Method.GET,
                "company/subscriptions",
                responseCodes: new[] { HttpStatusCode.OK }
            );
        }

        /// <summary>
        /// Get the funds and credits balances for the current company
        /// </summary>
        /// <returns></returns>
        public Balance GetBalance()
        {
            return PerformRequest<Balance>(
                Method.GET,
                "company/balance",
                responseCodes: new[] { HttpStatusCode.OK }
            );
        }

        /// <summary>
        /// Get the user settings for the current user
        /// </summary>
        /// <returns></returns>
        public User GetUser()
        {
            return PerformRequest<User>(
                Method.GET,
                "user",
                responseCodes: new[] { HttpStatusCode.OK }
            );
        }

        /// <summary>
        /// Get the settings for the actice compant
        /// </summary>
        /// <returns></returns>
        public Company GetCompany()
        {
            return PerformRequest<Company>(
                Method.GET,
                "company",
                responseCodes: new[] { HttpStatusCode.OK }
            );
        }

        /// <summary>
        /// Upload an image for the given event
        /// </summary>
        /// <param name="eventId">The id of the event to upload to</param>
        /// <param name="path">The path to a local image</param>
        /// <returns></returns>
        public EventCloudUploadResult PostImage(int eventId, string path, CancellationToken token)
        {
            // Single-part upload: the image is read from disk into form field photo[image], and
            // the MIME subtype comes from the path via GetExtension.
            EventCloudFile file = PostFile(
                    $"events/{eventId}/photos",
                    new FileDetails
                    {
                        Name = "photo[image]",
                        ContetType = $"image/{path.GetExtension()}",
                        Path = path
                    },
                    token
                );
            // Url maps to image_url here, whereas PostVideo maps it to video_url.
            return new EventCloudUploadResult
            {
                ID = file.ID,
                Url = file.ImageUrl,
                ThumbnailUrl = file.ThumbnailUrl,
                MicrositeUrl = file.MicrositeUrl
            };

        }

        /// <summary>
        /// Upload a 360 image
        /// </summary>
        /// <param name="eventId">The id of the event to upload to</param>
        /// <param name="path">The path of the image on disk</param>
        /// <param name="thumbnail">The thumbnail image as bytes</param>
        /// <param name="token">The cancellation token</param>
        /// <returns></returns>
        public EventCloudUploadResult PostImage360(int eventId, string path, byte[] thumbnail, CancellationToken token)
        {
            EventCloudFile file = PostFile(
                    $"events/{eventId}/photos",
                    new[] {
                        new FileDetails
                        {
                            // The panorama is sent from disk as photo[sphere], and the thumbnail
                            // bytes as photo[image] with a .jpg name built from the sphere's base
                            // name, e.g. pano.png gives pano.jpg.
                            Name = "photo[sphere]",
                            ContetType = $"image/{path.GetExtension()}",
                            Path = path
                        },
                        new FileDetails
                        {
                            Name = "photo[image]",
                            FileName = Path.GetFileNameWithoutExtension(path) + ".jpg",
                            ContetType = $"image/jpg",
                            Data = thumbnail
                        }
                    },
                    token
                );
            return new EventCloudUploadResult
            {
                ID = file.ID,
                Url = file.ImageUrl,
                ThumbnailUrl = file.ThumbnailUrl,
                MicrositeUrl = file.MicrositeUrl
            };
        }

        /// <summary>
        /// Upload a video for the given event
        /// </summary>
        /// <param name="eventId">The id of the event to upload to</param>
        /// <param name="path">The path to a local video</param>
        /// <param name="preview">The path to the accompanying preview image</param>
        /// <returns></returns>
        public EventCloudUploadResult PostVideo(int eventId, string path, string preview, CancellationToken token)
        {
            EventCloudFile file = PostFile(
                $"events/{eventId}/photos",
                new[] {
                    new FileDetails
                    {
                        // The video goes as photo[video] and its preview image as photo[image],
                        // both read from disk; the result's Url is the video_url field.
                        Name = "photo[video]",
                        ContetType = $"video/{path.GetExtension()}",
                        Path = path
                    },
                    new FileDetails
                    {
                        Name = "photo[image]",
                        ContetType = $"image/{preview.GetExtension()}",
                        Path = preview
                    }
                },
                token
            );
            return new EventCloudUploadResult
            {
                ID = file.ID,
                Url = file.VideoUrl,
                ThumbnailUrl = file.ThumbnailUrl,
                MicrositeUrl = file.MicrositeUrl
            };
        }

        /// <summary>
        /// Post analytical data
        /// </summary>
        /// <param name="trackedData">The details of the tracked data</param>
        public void PostTrack(TrackedData trackedData)
        {
            // The tracked data is nested under a track key; only 201 Created is accepted.
            var track = new JObject();
            track.Add("track", trackedData.GetJObject());
            var response = PerformRequest(
                Method.POST,
                $"events/{trackedData.EventId}/tracks",
                model: track,
                responseCodes: new[] { HttpStatusCode.Created }
            );
        }
       
        /// <summary>
        /// Attempt to charge guest device, for the cost of printing or texting
        /// </summary>
        public Charge PostCharge(string eventId, ChargeType chargeType, int amount, int priceCents, string descripton)
        {
            // The body carries price_cents, description and amount. A kind of text is added only
            // for ChargeType.Text, so other charge types send no kind at all.
            var track = new JObject();
            track.Add("price_cents", priceCents);
            track.Add("description", descripton);
            track.Add("amount", amount);
            if (chargeType == ChargeType.Text)
                track.Add("kind", "text");
            // Both 200 and 201 count as success; eventId is a string and is concatenated into the
            // path as given.
            return PerformRequest<Charge>(
                        Method.POST,
                        "events/" + eventId  + "/charge",
                        model: track,
                        responseCodes: new[] { HttpStatusCode.OK, HttpStatusCode.Created });
        }

        /// <summary>
        /// Given a surveyId, upload a survey response
        /// </summary>
        /// <param name="surveyId"></param>
        /// <param name="surveyResponse"></param>
        /// <returns></returns>
        public int PostSurveyResponse(int surveyId, SurveyResponse surveyResponse)
        {
            // The survey response is nested under a response key; the new record's id is read from
            // the 201 body and returned.
            var response = PerformRequest(
                Method.POST,
                $"surveys/{surveyId}/responses",
                model: new { response = surveyResponse },
                responseCodes: new[] { HttpStatusCode.Created }
            );            

            JObject responseObject = JObject.Parse(response.Content);
            int surveyResponseId = responseObject["id"].Value<int>();

            return surveyResponseId;
        }
       
        /// <summary>
        /// Get the global device server settings and text prices
        /// </summary>
        /// <returns></returns>
        public GlobalSettings GetGlobalSettings()
        {
            GlobalSettings globalSettings = new GlobalSettings();
            var response = PerformRequest(
                Method.GET,
                $"device_server",
                new UrlParams
                {
                    { 
                        "aeskid",
                        "r\u000C1"
                    }
                },
                responseCodes: new[] { HttpStatusCode.OK }
            );
            JObject responseObject = JObject.Parse(response.Content);
            // config is kept as its raw JSON text rather than deserialized.
            globalSettings.Config = (responseObject["config"]).ToString();
            // If the mms entry is missing or its price_cents does not parse, MMSPrice is left
            // null.
            if (int.TryParse(responseObject["prices"]["mms"]?["price_cents"].ToString(), out var mmsPrice))
                globalSettings.MMSPrice = new TextPrice()
                {
                    PriceCents = mmsPrice
                };
            else 
                globalSettings.MMSPrice = null;

            globalSettings.TextPrices = new List<TextPrice>();
            // text is an object whose properties are either a default entry, matched
            // case-insensitively, or groups of prefix entries.
            var textProperties = responseObject["prices"]?["text"];
            if (textProperties != null)
            {  
                foreach (var property in textProperties)
                {
                    var textProperty = property as JProperty;
                    // The default entry is added directly, with its own name as Prefix and its
                    // country unchanged; continue skips the group handling below.
                    if (textProperty != null && string.Equals(textProperty.Name, "default", StringComparison.OrdinalIgnoreCase))
                    {
                        // A failed parse leaves priceCents at 0, so a default entry without
                        // price_cents still yields a price of 0.
                        int.TryParse(textProperty.Value["price_cents"]?.ToString(), out var priceCents);
                        // Handle default text price 
                        globalSettings.TextPrices.Add(
                            new TextPrice() {  
                                Prefix = textProperty.Name,
                                Country = textProperty.Value["country"]?.ToString(), 
                                PriceCents = priceCents
                            }
                        );
                        continue;                        
                    }
                    // For a group property, the outer loop yields its value object and the inner
                    // loop that object's properties, each named by a prefix. For example, group
                    // containing 44 with country United Kingdom and price_cents 8 adds Prefix 44,
                    // Country UnitedKingdom (spaces removed), PriceCents 8.
                    foreach (var item in property)
                    {
                        foreach (var i in item)
                        {
                            // The cast holds when the group's value is a JSON object, whose
                            // children are all properties.
                            var textObject = (JProperty)i;
                            int.TryParse(textObject.Value["price_cents"]?.ToString(), out var priceCents);
                            globalSettings.TextPrices.Add(
                                new TextPrice()
                                {
                                    Prefix = textObject.Name,
                                    Country = textObject.Value["country"]?.ToString()?.Replace(" ", ""),
                                    PriceCents = priceCents
                                }
                            );
                        }
                    }

                }
            }
            return globalSettings;
        }

        /// <summary>
        /// Gets the refresh token used to create API tokens
        /// </summary>
        public string RefreshToken
        {
            // Lets a caller keep the refresh token and later build a client with the two-argument
            // constructor; it is null after a failed CreateToken.
            get => _refreshToken;
        }

        #region Helpers
        /// <summary>
        /// Same status check as the untyped overload, after which Json.NET deserializes the body
        /// into T.
        /// </summary>
        private T PerformRequest<T>(Method method, string endpoint, UrlParams urlParams = null, object model = null, HttpStatusCode[] responseCodes = null, bool includeToken = true, int timeout = 60000)
        {
            var response = PerformRequest(method, endpoint, urlParams, model, responseCodes, includeToken, timeout);
            return JsonConvert.DeserializeObject<T>(response.Content);
        }

        private IRestResponse PerformRequest(Method method, string endpoint, UrlParams urlParams = null, object model = null, HttpStatusCode[] responseCodes = null, bool includeToken = true, int timeout = 60000)
        {
            // The refresh runs before the request is built, so the Authorization header added by
            // CreateRequest carries the current token.
            GetNewToken();
            var request = CreateRequest(method, endpoint, urlParams, model, includeToken, timeout);
            var response = _restClient.Execute(request);

            // A null responseCodes accepts any status, errors included; otherwise the status must
            // match one of those listed.
            if (responseCodes == null || (responseCodes != null && responseCodes.Any(c => c == response.StatusCode)))
            {
                return response;
            } 
            throw GenerateException(response);
        }

        private EventCloudFile PostFile(string endpoint, FileDetails fileDetails, CancellationToken token)
        {
            return PostFile(endpoint, new[] { fileDetails }, token);
        }
        private EventCloudFile PostFile(string endpoint, FileDetails[] fileDetails, CancellationToken token)
        {
            // Same refresh-then-build order as PerformRequest, but uploads always use PUT, include
            // the token, use the 60-second default timeout, and send multipart file parts instead
            // of a JSON body.
            GetNewToken();
            var request = CreateRequest(Method.PUT, endpoint);
            foreach(var detail in fileDetails)
            {
                // A part with Data sends the in-memory bytes under FileName; otherwise the file is
                // read from Path.
                if(detail.Data == null)
                    request.AddFile(detail.Name, detail.Path, detail.ContetType);
                else
                    request.AddFile(detail.Name, detail.Data, detail.FileName, detail.ContetType);
            }
            IRestResponse response = null;
            try
            {
                // Waiting on the async call lets the cancellation token abort the upload while the
                // caller still gets a synchronous result.
                response = _restClient.ExecuteAsync(request, token).Result;
            }
            catch (Exception)
            {
                // If the failure came from cancellation, it surfaces as
                // OperationCanceledException; any other error is rethrown unchanged.
                token.ThrowIfCancellationRequested();
                throw;
            }
            // The upload succeeds on 201 or 200, and the body is the created file record.
            if (response.StatusCode == HttpStatusCode.Created || response.StatusCode == HttpStatusCode.OK)
            {
                return JsonConvert.DeserializeObject<EventCloudFile>(response.Content);
            }
            else
            {
                throw GenerateException(response);
            }
        }

        private void GetNewToken()
        {
            // No refresh token means no refresh: this covers the first constructor before
            // CreateToken, and any client after a failed CreateToken.
            if (string.IsNullOrEmpty(_refreshToken)) return;

            // Two-minute margin: a token expiring in 5 minutes is reused, while one expiring in 90
            // seconds, or with MinValue expiry, is renewed.
            if (_tokenExpiration > DateTime.Now.AddMinutes(2)) return;

            // The refresh is a PATCH to token carrying the refresh token as a header. It bypasses
            // PerformRequest, so it cannot recurse back into GetNewToken.
            var request = new RestRequest("token", Method.PATCH);
            request.AddHeader("X-Client-Name", _name);
            request.AddHeader("X-Client-Version",  _version);
            request.AddHeader("Refresh-Token", _refreshToken);
            var response = _restClient.Execute(request);
            // The status is not checked. If no Authorization header comes back, _token becomes
            // null with MinValue expiry, so the next request tries to refresh again.
            _token = response.Headers.FirstOrDefault(h => h.Name == "Authorization")?.Value as string;
            _tokenExpiration = GetExpirationFromJwt(_token);
        }

        private IRestRequest CreateRequest(Method method, string endpoint, UrlParams urlParams = null, object model = null, bool includeToken = true, int timeout = 60000)
        {
            var request = new RestRequest(endpoint, method);
            request.AddHeader("X-Client-Name", _name);
            request.AddHeader("X-Client-Version", _version);
            // Values are added without URL encoding, so keys such as page[size] and their values
            // go out literally.
            if (urlParams != null)
            {
                foreach (var param in urlParams)
                    request.AddParameter(param.Key, param.Value, ParameterType.QueryStringWithoutEncode);
            }

            if (includeToken)
            {
                // The header value is _token as stored, with no scheme prefix added.
                request.AddHeader("Authorization", _token);
            }
            if (model != null)
            {
                // The model is serialized with Json.NET rather than RestSharp's serializer, so
                // JsonProperty names and anonymous-object member names apply.
                request.RequestFormat = DataFormat.Json;
                request.AddParameter("application/json", JsonConvert.SerializeObject(model), ParameterType.RequestBody);
            }

            // Timeout is in milliseconds; the default 60000 is one minute.
            request.Timeout = timeout;
            return request;
        }

        private DateTime GetExpirationFromJwt(string token)
        {
            try
            {
                JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
                // Any Bearer prefix is stripped before parsing, and ReadJwtToken only decodes the
                // token.
                JwtSecurityToken jwtToken = handler.ReadJwtToken(token.Replace("Bearer ", ""));
                var expiry = jwtToken.Claims.FirstOrDefault(c => c.Type == "exp");
                // exp is in Unix seconds and is converted to local time to match the DateTime.Now
                // comparisons elsewhere.
                var expiryUTC = DateTimeOffset.FromUnixTimeSeconds(Int32.Parse(expiry.Value));
                DateTime expiryDate = expiryUTC.LocalDateTime;
                return expiryDate;
            }
            catch
            {                
            }
            // Any failure (null token, malformed JWT, missing exp) yields MinValue, which every
            // caller treats as already expired.
            return DateTime.MinValue;
        }

        private Exception GenerateException(IRestResponse response)
        {
            // The message is the transport error if one exists, else a generic text, followed by
            // the status description, e.g. Unexpected server response (Not Found).
            return new Exception($"{(string.IsNullOrEmpty(response.ErrorMessage) ? "Unexpected server response" : response.ErrorMessage)} ({response.StatusDescription})");
        }

        #endregion

        #region Models
       
        /// <summary>
        /// Query-string name and value pairs; dictionary keys keep names unique.
        /// </summary>
        private class UrlParams : Dictionary<string, string>
        {
        }

        /// <summary>
        /// One multipart part, given either as Data with FileName or as a Path to read from disk;
        /// ContetType is the part's MIME type.
        /// </summary>
        private class FileDetails
        {
            /// <summary>
            /// The name of the file to be uploaded, as it will appear to the server.
            /// </summary>
            public string Name { get; set; }

            /// <summary>
            /// Raw file data
            /// </summary>
            public byte[] Data { get; set; }
            
            /// <summary>
            /// The path to the file
            /// </summary>
            public string Path { get; set; }

            /// <summary>
            /// Used if addding data
            /// </summary>
            public string FileName { get; set; }

            /// <summary>
            /// The http mime type for the file
            /// </summary>
            public string ContetType { get; set; }

        }

        #endregion
    }
}
