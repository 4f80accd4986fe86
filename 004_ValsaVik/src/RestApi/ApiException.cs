/*
 * Base exception for REST API errors: DefaultHandler turns one into a 400 response that carries
 * its message, while other exception types become a generic 500.
 */
namespace ValsaVik.RestApi
{
    using System;
    using System.Runtime.Serialization;

    public class ApiException : Exception
    {
        public ApiException() : base()
        {
        }

        public ApiException(string message) : base(message)
        {
        }

        public ApiException(string message, Exception innerException) : base(message, innerException)
        {
        }

        protected ApiException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
