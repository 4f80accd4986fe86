/*
 * An ApiException subtype that DefaultHandler in BaseModule catches first, logging it as an
 * argument error and answering 400 Bad Request with its message.
 */
namespace ValsaVik.RestApi
{
    using System;
    using System.Runtime.Serialization;

    public class ApiArgumentException : ApiException
    {
        public ApiArgumentException() : base()
        {
        }

        public ApiArgumentException(string message) : base(message)
        {
        }

        public ApiArgumentException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ApiArgumentException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
