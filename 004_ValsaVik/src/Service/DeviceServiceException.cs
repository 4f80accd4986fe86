/*
 * Device service exception that keeps a separate UserMessage for display next to the internal
 * Message; the one-string constructors use the same text for both.
 */
namespace ValsaVik.Service
{
    using System;

    public class DeviceServiceException : Exception
    {
        public DeviceServiceException(string userMessage) : this(userMessage, userMessage, null)
        {
        }

        public DeviceServiceException(string userMessage, Exception internalException) : this(userMessage, userMessage, internalException)
        {
        }

        public DeviceServiceException(string userMessage, string message) : this(userMessage, message, null)
        {
        }

        /// <summary>
        /// Every other constructor ends here, so UserMessage is always set.
        /// </summary>
        public DeviceServiceException(string userMessage, string message, Exception internalException) : base(message, internalException)
        {
            this.UserMessage = userMessage;
        }

        public string UserMessage { get; private set; }
    }
}
