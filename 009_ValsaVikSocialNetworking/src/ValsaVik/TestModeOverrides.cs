/*
 * Static test flag; when true, email messages are built but never sent.
 */
using ValsaVik.SocialNetworking.SharingQueue;

namespace ValsaVik
{
    public static class TestModeOverrides
    {
        public static bool SkipSharing
        {
            get;
            set;
        }
    }
}
