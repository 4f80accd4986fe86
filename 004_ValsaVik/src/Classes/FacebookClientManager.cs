namespace ValsaVik.Classes
{
    /// <summary>
    /// Settings for uploading the event's photos to a Facebook fan page.
    /// </summary>
    public class FacebookClientManager : RegistrySettings
    {
        protected override string Prefix { get { return "FacebookClient."; } }

        protected override string[] Secrets { get { return new[] { "AppSecret" }; } }

        public bool UploadsEnabled { get; set; }
        public string FanPage { get; set; } = string.Empty;
        public string AlbumName { get; set; } = string.Empty;
        public string PhotoCaption { get; set; } = string.Empty;
        public bool UseDefaultfbApp { get; set; } = true;
        public string AppId { get; set; } = string.Empty;
        public string AppSecret { get; set; } = string.Empty;
    }
}
