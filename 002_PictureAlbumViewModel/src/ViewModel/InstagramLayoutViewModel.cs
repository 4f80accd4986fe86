namespace PictureAlbum.ViewModel
{
    /// <summary>
    /// Edits an InstagramLayoutSettings: only the picture is placed, as PrintViewModel does.
    /// </summary>
    public class InstagramLayoutViewModel : PrintViewModel
    {
    }
}
