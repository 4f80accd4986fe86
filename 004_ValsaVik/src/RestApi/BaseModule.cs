/*
 * Shared base for the Nancy REST modules: it adds CORS headers to every response, answers OPTIONS
 * preflight requests on any path, and wraps route bodies in DefaultHandler. DefaultHandler can
 * check the request's Token, which is AES-encrypted JSON in URL-safe base64 and must be unexpired,
 * issued for this machine and carry enough privileges. A token that passes is cached in
 * RestApiServer. DefaultHandler then runs the route body and turns exceptions into JSON error
 * responses of the shape built by CreateErrorResponse, and derived modules read raw JSON bodies
 * with JsonBody.
 */
namespace ValsaVik.RestApi
{
    using Nancy;
    using Nancy.ModelBinding;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using ValsaVik.Common.Helpers;
    using ValsaVik.Common.Logging;
    using System;
    using System.Text;

    public abstract class BaseModule : NancyModule
    {
        /// <summary>
        /// Route prefix that derived modules put in front of each of their paths.
        /// </summary>
        protected const string API_V1 = "/cyrivik/api/v1";

        /// <summary>
        /// Bound from the request only to read its Token, so any route handled with token
        /// validation must send a Token field.
        /// </summary>
        public class RequestBase
        {
            public string Token { get; set; }
        }

        public BaseModule() : base()
        {
            // Added to the After pipeline, so the headers also go on error responses, because
            // DefaultHandler returns those and does not throw them.
            this.After.AddItemToEndOfPipeline(ctx => ctx.Response.WithHeader("Access-Control-Allow-Origin", "*")
                                                        .WithHeader("Access-Control-Allow-Methods", "POST,GET,OPTIONS")
                                                        .WithHeader("Access-Control-Allow-Headers", "Accept, Origin, Content-type"));
            
            // The pattern matches every path, so any preflight request gets 200 with an Allow
            // header, without reaching the routes or the token check.
            Options["^(.*)$"] = p =>
            {
                var response = new Response();
                response.Headers["Allow"] = "POST,GET,OPTIONS";
                response.StatusCode = HttpStatusCode.OK; 
                return response;
            };
        }
        
        protected Response DefaultHandler(Func<Response> func)
        {
            // Validates the token and requires Basic privileges.
            return DefaultHandler(true, func);
        }

        protected Response DefaultHandler(bool validateToken, Func<Response> func)
        {
            return DefaultHandler(validateToken, Privileges.Basic, func);
        }

        protected Response DefaultHandler(bool validateToken, Privileges minPrivileges, Func<Response> func)
        {
            try
            {
                // With validateToken false the route body runs at once, but its exceptions are
                // still mapped to error responses below.
                if (validateToken)
                {
                    var req = this.Bind<RequestBase>();
                    if (string.IsNullOrEmpty(req.Token))
                        throw new ApiArgumentException("Token is missing");

                    //Check cache first
                    if (!RestApiServer.Instance.ContainsToken(req.Token) || minPrivileges > Privileges.Basic)
                    {
                        Token token = null;
                        try
                        {
                            //Decrypt the token
                            var decryptedString = Crypto.DecryptStringAES(UrlDecodeBase64(req.Token));
                            token = JsonConvert.DeserializeObject<Token>(decryptedString);
                        }
                        catch (Exception ex)
                        {
                            // Any decryption or JSON failure becomes a 400 "Invalid token", with
                            // the original exception kept as the inner one for the log.
                            throw new ApiArgumentException("Invalid token", ex);
                        }
                        if (token.ExpiresAt < DateTime.UtcNow)
                            throw new ApiArgumentException("Expired token");
                        if (!string.Equals(token.MachineID, RestApiServer.Instance.MachineID))
                            throw new ApiArgumentException("Invalid token");
                        // Privileges are compared by enum order, so a token passes for any level
                        // at or below its own.
                        if (token.Privileges < minPrivileges)
                            throw new ApiArgumentException("No sufficient privileges");
                        //Now cache the token
                        RestApiServer.Instance.AddToken(req.Token, token);
                    }
                }
                return func();
            }
            catch (ApiArgumentException ex)
            {
                Logger.Error(ex, "REST Service: Argument Exception");
                return CreateErrorResponse(ex.Message, HttpStatusCode.BadRequest);
            }
            catch (ApiException ex)
            {
                Logger.Error(ex, "REST Service: API Exception");
                return CreateErrorResponse(ex.Message, HttpStatusCode.BadRequest);
            }
            catch(Exception ex)
            {   
                // Unexpected exceptions are logged in full, but the client sees only "Internal
                // error" with status 500.
                Logger.Error(ex, "Rest Service: Internal error");
                return CreateErrorResponse("Internal error", HttpStatusCode.InternalServerError);
            }
        }

        protected Response CreateErrorResponse(string errorMessage, HttpStatusCode statusCode = HttpStatusCode.InternalServerError)
        {
            // Produces {"error": {"message": errorMessage}}.
            var jobject = new JObject(
                            new JProperty("error",
                                new JObject(
                                    new JProperty("message", errorMessage))));
            var response = CreateJsonResponse(jobject, statusCode);
            return response;
        }

        protected Response CreateJsonResponse(JObject jobject, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            // The JSON is encoded to UTF-8 bytes up front; the Contents delegate writes them to
            // the output stream when Nancy sends the response.
            var json = Encoding.UTF8.GetBytes(jobject.ToString(Formatting.Indented));
            var response = new Response();
            response.ContentType = "application/json";
            response.Contents = (stream) => stream.Write(json, 0, json.Length);
            response.StatusCode = statusCode;
            return response;
        }

        /// <summary>
        /// The request's JSON body, for records read by their JSON names (Nancy's binder matches
        /// property names and ignores JsonProperty, e.g. time_spent). An empty body is an empty object.
        /// </summary>
        protected JObject JsonBody()
        {
            // Rewound first because the body may already have been read, for example by Bind when
            // DefaultHandler checked the token.
            Request.Body.Position = 0;
            string body = new System.IO.StreamReader(Request.Body).ReadToEnd();
            return string.IsNullOrWhiteSpace(body) ? new JObject() : JObject.Parse(body);
        }

        protected string UrlEncodeBase64(string base64)
        {
            // Strips padding and swaps '+' and '/' for '-' and '_': "ab+/==" becomes "ab-_".
            return base64.TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }

        protected string UrlDecodeBase64(string encodedBase64)
        {
            var incoming = encodedBase64.Replace('_', '/').Replace('-', '+');
            // Padding is restored from the length: "YWI" (3) gains "=", "YQ" (2) gains "==", and a
            // length of 0 or 1 mod 4 gets none.
            switch (encodedBase64.Length % 4)
            {
                case 2: incoming += "=="; break;
                case 3: incoming += "="; break;
            }

            return incoming;
        }
    }
}
