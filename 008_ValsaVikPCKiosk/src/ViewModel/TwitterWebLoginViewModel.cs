using System;
using System.Web;
using System.Windows.Forms;
using ValsaVik.Common.Logging;
using ValsaVik.PCKiosk.Model;
using ValsaVik.PCKiosk.View;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The Twitter web sign-in: the browser shows Twitter's authorize page, and when Twitter sends
    /// it on to the event's redirect address the verifier there is exchanged for the access token.
    /// </summary>
    public class TwitterWebLoginViewModel : DialogViewModel
    {
        private readonly ExtendedWebBrowser browser;
        private readonly TwitterOAuth oauth;
        private readonly string redirectUrl;
        private TwitterToken requestToken = null;

        public TwitterWebLoginViewModel(ExtendedWebBrowser browser)
        {
            var settings = ServiceProvider.Settings.TwitterSharing;
            this.browser = browser;
            this.oauth = new TwitterOAuth(settings.AppKey, settings.AppSecret);
            this.redirectUrl = settings.RedirectUrl;
            Message = settings.Message ?? string.Empty;

            browser.Navigating += Browser_Navigating;
            browser.Closing += (s, e) => Close(false);
            try
            {
                requestToken = oauth.GetRequestToken(redirectUrl);
                browser.Navigate(oauth.GetAuthorizeUrl(requestToken));
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Starting the Twitter login has failed.");
                Error = "Twitter cannot be reached now.";
            }
        }

        public string Message { get; private set; }

        /// <summary>
        /// Set once the sign-in has finished.
        /// </summary>
        public TwitterToken AccessToken { get; private set; }

        /// <summary>
        /// Only the redirect address is stopped and read: oauth_verifier on success, denied when
        /// the guest refused.
        /// </summary>
        private void Browser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {
            if (requestToken == null || string.IsNullOrEmpty(redirectUrl) || !e.Url.AbsoluteUri.StartsWith(redirectUrl, StringComparison.OrdinalIgnoreCase))
                return;

            e.Cancel = true;
            var query = HttpUtility.ParseQueryString(e.Url.Query);
            string verifier = query["oauth_verifier"];
            if (string.IsNullOrEmpty(verifier))
            {
                Close(false);
                return;
            }

            try
            {
                AccessToken = oauth.GetAccessToken(requestToken, verifier);
                Close(true);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Twitter login has failed.");
                Error = "Twitter login has failed.";
                Close(false);
            }
        }

        protected override bool Validate()
        {
            return AccessToken != null;
        }
    }
}
