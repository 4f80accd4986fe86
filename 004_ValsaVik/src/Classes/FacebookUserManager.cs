using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// Settings for guests posting to their own Facebook wall, including the like gate.
    /// </summary>
    public class FacebookUserManager : RegistrySettings
    {
        /// <summary>
        /// Ask offers liking the page; Require makes it a condition for posting.
        /// </summary>
        public enum LikeOption
        {
            Ask,
            Require
        }

        protected override string Prefix { get { return "FacebookUser."; } }

        public bool postsEnabled { get; set; }
        public string wallMessage { get; set; } = string.Empty;
        public bool disableUserWallMessage { get; set; }
        public bool likePage { get; set; }
        public LikeOption likeOption { get; set; } = LikeOption.Ask;
        public string pageURL { get; set; } = string.Empty;
        public string askMessage { get; set; } = string.Empty;
        public string albumName { get; set; } = string.Empty;
        public bool UseDefaultfbApp { get; set; } = true;
        public string fbAppID { get; set; } = string.Empty;
        public bool micrositeUpload { get; set; }

        public string StringToSend()
        {
            return new JObject(
                new JProperty("enabled", postsEnabled),
                new JProperty("app_id", UseDefaultfbApp ? string.Empty : fbAppID),
                new JProperty("album", albumName),
                new JProperty("message", wallMessage),
                new JProperty("message_editable", !disableUserWallMessage),
                new JProperty("like_gate", likePage),
                new JProperty("like_mode", likeOption.ToString()),
                new JProperty("like_webpage", pageURL),
                new JProperty("like_message", askMessage)).ToString();
        }
    }
}
