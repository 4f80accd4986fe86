/*
 * Serializable exception type that adds nothing to Exception; each constructor passes its
 * arguments straight to the base.
 */
using System;

namespace ValsaVik.SocialNetworking.SharingQueue
{
    [Serializable]
    internal class NiceException : Exception
    {
        public NiceException()
        {
        }

        public NiceException(string message)
            : base(message)
        {
        }

        public NiceException(string message, Exception inner)
            : base(message, inner)
        {
        }

        /// <summary>
        /// Deserialization constructor, used to rebuild the exception from serialized data.
        /// </summary>
        protected NiceException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
        }
    }
}
