namespace PictureAlbum.Model
{
    /// <summary>
    /// Size of a hashtag print in pixels and where its picture goes. The default is a 1200 by
    /// 1800 print (4x6 inches at 300 DPI).
    /// </summary>
    public abstract class LayoutSettings
    {
        protected LayoutSettings()
        {
            Width = 1200;
            Height = 1800;
            Image = new ImagePlaceholderSettings() { Left = 100, Top = 300, Width = 1000, Height = 1000 };
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public ImagePlaceholderSettings Image { get; set; }

        /// <summary>
        /// Copies size and picture placement of another layout (of any kind) into this one,
        /// keeping this object and its placeholders, which other code may hold.
        /// </summary>
        public virtual void CopyFrom(LayoutSettings other)
        {
            Width = other.Width;
            Height = other.Height;
            Image.CopyFrom(other.Image);
        }
    }
}
