using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// The account for uploading to the CyriVik microsites (image hosting).
    /// </summary>
    public class CyriVikImageHostingManager : RegistrySettings
    {
        protected override string Prefix { get { return "ImageHosting."; } }

        protected override string[] Secrets { get { return new[] { "Password" }; } }

        public bool Enabled { get; set; }
        public string User { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;

        /// <summary>
        /// Whether the clients should offer microsite links.
        /// </summary>
        public string StringToSend()
        {
            return new JObject(new JProperty("enabled", Enabled)).ToString();
        }
    }
}
