using Newtonsoft.Json.Linq;

namespace ValsaVik.Classes
{
    /// <summary>
    /// E-mail sharing settings: the service that sends (Sendgrid or SMTP), each service's sender
    /// and message, and the MailChimp list options.
    /// </summary>
    public class EmailManager : RegistrySettings
    {
        public enum EmailServices
        {
            Sendgrid,
            SMTP
        }

        protected override string Prefix { get { return "Email."; } }

        protected override string[] Secrets { get { return new[] { "SendgridApiKey", "SMTPPassword", "mailchimpApiKey" }; } }

        public bool emailEnabled { get; set; }
        public EmailServices EmailService { get; set; } = EmailServices.Sendgrid;
        public bool EmailAskName { get; set; }

        public string SendgridApiKey { get; set; } = string.Empty;
        public string SendgridFromEmail { get; set; } = string.Empty;
        public string SendgridFromName { get; set; } = string.Empty;
        public string SendgridSubject { get; set; } = string.Empty;
        public string SendgridBCC { get; set; } = string.Empty;
        public string SendgridBody { get; set; } = string.Empty;

        public string SMTPServer { get; set; } = string.Empty;
        public int SMTPPort { get; set; } = 25;
        public bool SMTPSSL { get; set; }
        public string SMTPUsername { get; set; } = string.Empty;
        public string SMTPPassword { get; set; } = string.Empty;
        public string SMTPFromEmail { get; set; } = string.Empty;
        public string SMTPFromName { get; set; } = string.Empty;
        public string SMTPSubject { get; set; } = string.Empty;
        public string SMTPBCC { get; set; } = string.Empty;
        public string SMTPBody { get; set; } = string.Empty;

        public string mailchimpApiKey { get; set; } = string.Empty;
        public bool mailchimpSendConfirmation { get; set; }
        public bool mailchimpSendWelcome { get; set; }

        /// <summary>
        /// What a kiosk needs to offer e-mail sharing; the service credentials stay on the server.
        /// </summary>
        public string StringToSend()
        {
            return new JObject(
                new JProperty("enabled", emailEnabled),
                new JProperty("ask_name", EmailAskName)).ToString();
        }
    }
}
