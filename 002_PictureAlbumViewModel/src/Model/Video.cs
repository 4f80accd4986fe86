namespace PictureAlbum.Model
{
    /// <summary>
    /// A video of the album: Path is its still image, VideoFile the video itself.
    /// </summary>
    public class Video : Picture
    {
        public string VideoFile { get; set; }
    }
}
