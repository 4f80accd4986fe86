using System;
using System.Collections.Generic;
using System.Threading;
using ValsaVik.Common.Logging;
using ValsaVik.SocialNetworking.Facebook;

namespace ValsaVik.Classes
{
    public delegate void FacebookPagesLoadedEventHandler(List<FacebookPage> pages);

    public delegate void FacebookPagesNotLoadedEventHandler(Exception error);

    /// <summary>
    /// Loads the Facebook pages the client's account manages, for the fan page uploads. The
    /// client's access token is kept in the registry; the pages are loaded on a worker thread and
    /// the result is reported through PagesLoaded or PagesNotLoaded.
    /// </summary>
    public class FacebookPageManager
    {
        private const string AccessTokenKey = "FacebookClientAccessToken";

        private static FacebookPageManager instance;

        private FacebookPageManager()
        {
        }

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public static FacebookPageManager Instance
        {
            get
            {
                if (instance == null)
                    instance = new FacebookPageManager();

                return instance;
            }
        }

        public event FacebookPagesLoadedEventHandler PagesLoaded;

        public event FacebookPagesNotLoadedEventHandler PagesNotLoaded;

        /// <summary>
        /// The client account's access token, stored encrypted.
        /// </summary>
        public string AccessToken
        {
            get { return RegistryHelper.GetFromRegistry(AccessTokenKey, string.Empty, true); }
            set { RegistryHelper.SaveToRegistry(AccessTokenKey, value, true); }
        }

        /// <summary>
        /// Without a stored access token the pages are reported as not loaded.
        /// </summary>
        public void LoadClientPages()
        {
            string accessToken = AccessToken;
            ThreadPool.QueueUserWorkItem(p =>
            {
                try
                {
                    if (string.IsNullOrEmpty(accessToken))
                        throw new InvalidOperationException("No Facebook account is signed in.");

                    var pages = new FacebookManager(accessToken).GetPages();
                    PagesLoaded?.Invoke(pages);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "FacebookPageManager: Loading the client's pages has failed");
                    PagesNotLoaded?.Invoke(ex);
                }
            });
        }
    }
}
