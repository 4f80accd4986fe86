/*
 * Pairs a file path with its URL; both are set only by the constructor.
 */
namespace ValsaVik.SocialNetworking
{
    public class FileUrl
    {
        public FileUrl(string path, string url)
        {
            Path = path;
            Url = url;
        }

        public string Path { get; private set; }

        public string Url { get; private set; }
    }
}
