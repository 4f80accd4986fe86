namespace ValsaVik.RestApi
{
    using Nancy;
    using Nancy.ModelBinding;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using ValsaVik.Classes;
    using ValsaVik.Common.Helpers;
    using System;

    /// <summary>
    /// Issues the API tokens the other modules ask for. The client sends the MD5 hex of the
    /// server password and gets back an encrypted Token bound to this machine.
    /// </summary>
    public class TokenModule : BaseModule
    {
        public TokenModule() : base()
        {
            Post[API_V1 + "/tokens"] = parameters => DefaultHandler(false, () =>
            {
                var request = this.Bind<Request_Post_Tokens>();
                return Post_Tokens(request);
            });
        }

        private Response Post_Tokens(Request_Post_Tokens request)
        {
            if (string.IsNullOrEmpty(request.Password))
                throw new ApiArgumentException("Password not specified");
            // The stored password is the MD5 hex too; hex digits compare without regard to case.
            if (!string.Equals(ConfigManager.password, request.Password, StringComparison.OrdinalIgnoreCase))
                throw new ApiArgumentException("Invalid password");

            var token = new Token
            {
                ExpiresAt = DateTime.UtcNow + RestApiServer.TokenLifetime,
                MachineID = RestApiServer.Instance.MachineID,
                Privileges = Privileges.FullTrust
            };
            var tokenString = UrlEncodeBase64(Crypto.EncryptStringAES(JsonConvert.SerializeObject(token)));
            RestApiServer.Instance.AddToken(tokenString, token);

            var json = new JObject(
                new JProperty("token", tokenString),
                new JProperty("expiration", token.ExpiresAt));
            return CreateJsonResponse(json, HttpStatusCode.Created);
        }

        private class Request_Post_Tokens
        {
            public string Password { get; set; }
        }
    }
}
