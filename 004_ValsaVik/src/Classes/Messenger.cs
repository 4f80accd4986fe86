namespace ValsaVik.Classes
{
    /// <summary>
    /// Passes the raw photos the image sources fetch to whoever listens in this process (picture
    /// album and display windows). Handlers run synchronously on the caller's thread: the sender
    /// may delete the file once SendNewImage returns, so a handler copies what it keeps.
    /// </summary>
    public static class Messenger
    {
        public delegate void NewImageHandler(string sourceID, string path);

        public static event NewImageHandler NewImage;

        public static void SendNewImage(string sourceID, string path)
        {
            NewImage?.Invoke(sourceID, path);
        }
    }
}
