using ValsaVik.Common.Helpers;
using ValsaVik.PCKiosk.Model;

namespace ValsaVik.PCKiosk.ViewModel
{
    /// <summary>
    /// The Instagram dialog: the guest's account, which the device server posts with, and the
    /// message, editable when the event allows it.
    /// </summary>
    public class InstagramLoginViewModel : DialogViewModel
    {
        /// <summary>
        /// The device server decrypts the password with Crypto2 and this same key.
        /// </summary>
        private const string PasswordKey = "PASSWORD_DECRYPTION_KEY_PLACEHOLDER";

        public InstagramLoginViewModel()
        {
            Message = ServiceProvider.Settings.InstagramSharing.Message ?? string.Empty;
        }

        public string Username { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public string Message { get; set; }

        public bool MessageReadOnly
        {
            get
            {
                return !ServiceProvider.Settings.InstagramSharing.MessageEditable;
            }
        }

        /// <summary>
        /// The password as the share request carries it.
        /// </summary>
        public string EncryptedPassword
        {
            get
            {
                return Crypto2.Encrypt(Password, PasswordKey);
            }
        }

        protected override bool Validate()
        {
            if (string.IsNullOrWhiteSpace(Username) || string.IsNullOrEmpty(Password))
            {
                Error = "Please enter your user name and password.";
                return false;
            }
            return true;
        }
    }
}
