using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Twilio.Clients;
using Twilio.Http;
using Twilio.Rest.Api.V2010.Account;
using Twilio.Types;
using ValsaVik.SocialNetworking.AmazonWebServices;
using ValsaVik.SocialNetworking.Properties;

namespace ValsaVik.SocialNetworking.Twilio
{
    /// <summary>
    /// Sends text messages through Twilio, with the customer's own account or the product's. In
    /// test mode (TestModeOverrides.SkipSharing) the messages are built but not sent.
    /// </summary>
    public static class TwilioManager
    {
        private const string DefaultAccountSid = "YOUR_TWILIO_ACCOUNT_SID";
        private const string DefaultToken = "YOUR_TWILIO_AUTH_TOKEN";
        private const string DefaultFromNumber = "YOUR_TWILIO_FROM_NUMBER";

        /// <summary>
        /// Twilio takes at most 10 attachments per message.
        /// </summary>
        private const int MaxAttachments = 10;

        /// <summary>
        /// Sends one text message; each counts as a microsite link in the tracked data.
        /// </summary>
        public static void SendSMS(string micrositeToken, string eventID, bool customAccount, string accountSid, string token, string fromNumber, string number, string message, Dictionary<string, object> aditionalTrackedData)
        {
            Send(customAccount, accountSid, token, fromNumber, number, message, null);
            Increment(aditionalTrackedData, "MicrositeLinks", 1);
        }

        /// <summary>
        /// Puts the files in event storage and sends them, up to 10 per message, each message with
        /// the text. processedFiles lists the files sent; a failure throws after the messages
        /// already sent.
        /// </summary>
        public static void SendMMS(string micrositeToken, string eventID, bool customAccount, string accountSid, string token, string fromNumber, DateTime eventDate, DateTime eventStart, string number, string message, List<string> files, out List<string> processedFiles, Dictionary<string, object> aditionalTrackedData)
        {
            processedFiles = new List<string>();
            for (int i = 0; i < files.Count; i += MaxAttachments)
            {
                var batch = files.Skip(i).Take(MaxAttachments).ToList();
                var mediaUrls = batch.Select(f => new Uri(AWSManager.UploadEventFile(f, eventID, eventDate, eventStart))).ToList();
                Send(customAccount, accountSid, token, fromNumber, number, message, mediaUrls);
                processedFiles.AddRange(batch);
                Increment(aditionalTrackedData, "Attachments", batch.Count);
            }
        }

        private static void Send(bool customAccount, string accountSid, string token, string fromNumber, string number, string message, List<Uri> mediaUrls)
        {
            var options = new CreateMessageOptions(new PhoneNumber(number))
            {
                From = new PhoneNumber(customAccount ? fromNumber : DefaultFromNumber),
                Body = message,
                MediaUrl = mediaUrls
            };

            if (!TestModeOverrides.SkipSharing)
            {
                var client = new TwilioRestClient(customAccount ? accountSid : DefaultAccountSid, customAccount ? token : DefaultToken,
                    httpClient: new SystemNetHttpClient(new System.Net.Http.HttpClient(new ServiceAddressHandler())));
                MessageResource.Create(options, client);
            }
        }

        private static void Increment(Dictionary<string, object> trackedData, string key, int count)
        {
            object value;
            trackedData[key] = (trackedData.TryGetValue(key, out value) ? Convert.ToInt32(value) : 0) + count;
        }

        /// <summary>
        /// Sends the Twilio library's requests to the Twilio address from the settings, keeping
        /// their path and query.
        /// </summary>
        private class ServiceAddressHandler : DelegatingHandler
        {
            public ServiceAddressHandler()
                : base(new HttpClientHandler())
            {
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                request.RequestUri = new Uri(Settings.Default.TwilioApiUrl.TrimEnd('/') + request.RequestUri.PathAndQuery);
                return base.SendAsync(request, cancellationToken);
            }
        }
    }
}
