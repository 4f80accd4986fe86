using System;
using ValsaVik.Common.Logging;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The Twitter dialog with a user name and password, which are exchanged for an access token
    /// (xAuth) when OK is pressed; the password itself is not sent on.
    /// </summary>
    public class TwitterLoginViewModel : DialogViewModel
    {
        public TwitterLoginViewModel()
        {
            Message = ServiceProvider.Settings.TwitterSharing.Message ?? string.Empty;
        }

        public string Username { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public string Message { get; set; }

        public bool MessageReadOnly
        {
            get
            {
                return !ServiceProvider.Settings.TwitterSharing.MessageEditable;
            }
        }

        /// <summary>
        /// Set once OK has signed in.
        /// </summary>
        public TwitterToken AccessToken { get; private set; }

        protected override bool Validate()
        {
            if (string.IsNullOrWhiteSpace(Username) || string.IsNullOrEmpty(Password))
            {
                Error = "Please enter your user name and password.";
                return false;
            }

            try
            {
                var settings = ServiceProvider.Settings.TwitterSharing;
                AccessToken = new TwitterOAuth(settings.AppKey, settings.AppSecret).GetXAuthAccessToken(Username.Trim(), Password);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Twitter login has failed.");
                Error = "Login has failed. Please check your user name and password.";
                return false;
            }
        }
    }
}
