using System;
using System.Web;
using System.Windows.Forms;
using Facebook;
using ValsaVik.PCKiosk.Model;
using ValsaVik.PCKiosk.View;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The Facebook sign-in: the browser shows Facebook's login dialog for the event's app, and
    /// the access token is read from the redirect address (implicit flow, token in the fragment).
    /// The dialog and redirect addresses come from the settings.
    /// </summary>
    public class FacebookSharingViewModel : DialogViewModel
    {
        private readonly string redirectUrl;

        public FacebookSharingViewModel(ExtendedWebBrowser browser, string[] files)
        {
            Files = files;
            redirectUrl = Properties.Settings.Default.FacebookRedirectUrl;

            browser.Navigated += Browser_Navigated;
            browser.Closing += (s, e) => Close(false);
            browser.Navigate(Properties.Settings.Default.FacebookOAuthUrl
                + "?client_id=" + Uri.EscapeDataString(ServiceProvider.Settings.FacebookSharing.AppId ?? string.Empty)
                + "&redirect_uri=" + Uri.EscapeDataString(redirectUrl)
                + "&response_type=token&scope=publish_actions");
        }

        /// <summary>
        /// The files that will be posted.
        /// </summary>
        public string[] Files { get; private set; }

        /// <summary>
        /// Null until the redirect address has been reached; its AccessToken is null when the
        /// guest refused.
        /// </summary>
        public FacebookOAuthResult OAuth { get; private set; }

        private void Browser_Navigated(object sender, WebBrowserNavigatedEventArgs e)
        {
            if (!e.Url.AbsoluteUri.StartsWith(redirectUrl, StringComparison.OrdinalIgnoreCase))
                return;

            var fragment = HttpUtility.ParseQueryString(e.Url.Fragment.TrimStart('#'));
            OAuth = new FacebookOAuthResult(fragment["access_token"]);
            // A refusal comes back as ?error=access_denied with no token.
            Close(!string.IsNullOrEmpty(OAuth.AccessToken));
        }

        protected override bool Validate()
        {
            return !string.IsNullOrEmpty(OAuth?.AccessToken);
        }
    }
}
