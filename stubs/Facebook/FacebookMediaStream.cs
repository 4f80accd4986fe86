// Stand-in for the Facebook C# SDK's FacebookMediaStream (the package is not served): a file that a
// Post sends as a multipart part.
using System;
using System.IO;

namespace Facebook
{
    /// <summary>
    /// A file to upload: its content type, its name and the stream its bytes are read from.
    /// </summary>
    public class FacebookMediaStream : IDisposable
    {
        private Stream value;

        public string ContentType { get; set; }

        public string FileName { get; set; }

        public FacebookMediaStream SetValue(Stream value)
        {
            this.value = value;
            return this;
        }

        public Stream GetValue()
        {
            return value;
        }

        /// <summary>
        /// Lets go of the stream; the stream stays open for whoever opened it.
        /// </summary>
        public void Dispose()
        {
            value = null;
        }
    }

    /// <summary>
    /// The result of a Facebook sign-in: the access token it gave.
    /// </summary>
    public class FacebookOAuthResult
    {
        public FacebookOAuthResult(string accessToken)
        {
            AccessToken = accessToken;
        }

        public string AccessToken { get; private set; }
    }
}
