/*
 * Storage locations numbered from 1. The later names are aliases sharing those values.
 */
namespace ValsaVik.SocialNetworking
{
    public enum FileStorage
    {
        EC = 1,
        AWS = 2,
        AWS_APSoutheast1 = 3,
        Device = 4,

        EventCloud = EC,
        EventCloudThumbnails = EC,
        S3 = AWS,
    }
}
