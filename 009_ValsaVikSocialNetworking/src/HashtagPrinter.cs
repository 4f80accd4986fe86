/*
 * Internal list of hashtag-printer networks with display labels.
 */
using System.ComponentModel;

namespace ValsaVik.SocialNetworking
{
    enum HashtagPrinter
    {
        [Description("Instagram")]
        Instagram,

        [Description("Twitter")]
        Twitter,
    }
}
