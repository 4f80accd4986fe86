namespace PictureAlbum.Model
{
    /// <summary>
    /// Where a picture goes on a layout, with the width of the frame drawn around it.
    /// </summary>
    public class ImagePlaceholderSettings : ControlSettings
    {
        public double BorderWidth { get; set; }

        public override void CopyFrom(ControlSettings other)
        {
            base.CopyFrom(other);
            if (other is ImagePlaceholderSettings image)
                BorderWidth = image.BorderWidth;
        }
    }
}
