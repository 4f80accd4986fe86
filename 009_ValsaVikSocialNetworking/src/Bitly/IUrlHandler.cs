/*
 * Contract for turning a long URL into a shortened string.
 */
using ValsaVik.SocialNetworking.Bitly.Response;

namespace ValsaVik.SocialNetworking.Bitly
{
    public interface IUrlHandler
    {
        string Shorten(string url);
    }
}
