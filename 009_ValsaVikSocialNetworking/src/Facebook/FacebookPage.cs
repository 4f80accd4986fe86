using Facebook;

namespace ValsaVik.SocialNetworking.Facebook
{
    /// <summary>
    /// A Facebook page that the user manages, with the token that posts as the page.
    /// </summary>
    public class FacebookPage
    {
        public string PageId { get; set; }

        public string PageName { get; set; }

        public string PageAuthToken { get; set; }

        /// <summary>
        /// Reads one entry of /me/accounts: its id, name and access_token.
        /// </summary>
        public static FacebookPage FromJsonObject(JsonObject obj)
        {
            object value;
            var page = new FacebookPage();
            if (obj.TryGetValue("id", out value))
                page.PageId = System.Convert.ToString(value);
            if (obj.TryGetValue("name", out value))
                page.PageName = (string)value;
            if (obj.TryGetValue("access_token", out value))
                page.PageAuthToken = (string)value;
            return page;
        }
    }
}
