/*
 * Holds the Instagram sharing settings, which use the Instagram. prefix in their RegistrySettings
 * base, and turns them into JSON for the clients.
 */
using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Instagram sharing settings.
    /// </summary>
    public class InstagramManager : RegistrySettings
    {
        protected override string Prefix { get { return "Instagram."; } }

        public bool InstagramEnabled { get; set; }
        public string WallMessage { get; set; } = string.Empty;
        public bool AllowUserMessage { get; set; } = true;

        /// <summary>
        /// With the defaults this yields an indented object: "enabled" false, "message_editable"
        /// true and "message" an empty string.
        /// </summary>
        public string StringToSend()
        {
            return new JObject(
                new JProperty("enabled", InstagramEnabled),
                new JProperty("message_editable", AllowUserMessage),
                new JProperty("message", WallMessage)).ToString();
        }
    }
}
