namespace PictureAlbum.Model
{
    /// <summary>
    /// Layout of an Instagram hashtag print: the picture on the print.
    /// </summary>
    public class InstagramLayoutSettings : LayoutSettings
    {
        public InstagramLayoutSettings()
        {
        }

        /// <summary>
        /// A new layout with the size and picture placement of another one.
        /// </summary>
        public InstagramLayoutSettings(LayoutSettings other)
        {
            CopyFrom(other);
        }
    }
}
