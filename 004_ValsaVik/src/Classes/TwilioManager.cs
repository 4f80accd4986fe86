using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// MMS sharing through Twilio: the account, the sending number and the message.
    /// </summary>
    public class TwilioManager : RegistrySettings
    {
        protected override string Prefix { get { return "Twilio."; } }

        protected override string[] Secrets { get { return new[] { "AuthToken" }; } }

        public bool TwilioEnabled { get; set; } = true;
        public string AccountSid { get; set; } = string.Empty;
        public string AuthToken { get; set; } = string.Empty;
        public string FromNumber { get; set; } = string.Empty;
        public string Message { get; set; } = string.Empty;

        /// <summary>
        /// Whether MMS is offered and with which message; the account stays on the server.
        /// </summary>
        public string StringToSend()
        {
            return new JObject(
                new JProperty("enabled", TwilioEnabled && ConfigManager.MmsEnabled),
                new JProperty("country_default", ConfigManager.MmsCountryDefault),
                new JProperty("message", Message)).ToString();
        }
    }
}
