/*
 * Says whether a guest identifier is a badge ID or something else.
 */
namespace ValsaVik.SocialNetworking.Fish
{
    public enum GuestIdType { BadgeId, Other }
}
