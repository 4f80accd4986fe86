namespace PictureAlbum.Model
{
    /// <summary>
    /// A picture of the album, by its file path.
    /// </summary>
    public class Picture
    {
        public string Path { get; set; }
    }
}
