namespace ValsaVik.SocialNetworking.EventCloud
{
    /// <summary>
    /// Where an uploaded file can be seen, and its thumbnail.
    /// </summary>
    public class MediaUrl
    {
        public string Url { get; set; }

        public string ThumbnailUrl { get; set; }
    }
}
