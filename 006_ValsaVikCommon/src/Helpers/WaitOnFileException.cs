/*
 * Exception type with the standard constructors, including the protected serialization one, so it
 * can carry a message and an inner exception and be serialized like a base Exception.
 */
using System;
using System.Runtime.Serialization;

namespace ValsaVik.Common.Helpers
{
    public class WaitOnFileException : Exception
    {
        public WaitOnFileException() { }

        public WaitOnFileException(string message)
            : base(message) { }

        public WaitOnFileException(string message, Exception inner)
            : base(message, inner) { }

        protected WaitOnFileException(
          SerializationInfo info,
          StreamingContext context)
            : base(info, context) { }
    }
}
