namespace PictureAlbum.Model
{
    /// <summary>
    /// Font style of a label, kept free of WPF types so layouts serialize without WPF.
    /// </summary>
    public enum FontStyle
    {
        Normal,
        Italic,
        Oblique
    }
}
