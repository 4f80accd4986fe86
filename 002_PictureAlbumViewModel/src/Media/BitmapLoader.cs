using System.IO;
using System.Windows.Media.Imaging;

namespace PictureAlbum.Media
{
    /// <summary>
    /// Decodes pictures for the album's view models.
    /// </summary>
    public static class BitmapLoader
    {
        /// <summary>
        /// Decodes the whole stream from its current position into a frozen bitmap, so the
        /// stream may be disposed afterwards and the bitmap used from any thread.
        /// </summary>
        public static BitmapImage FromStream(Stream stream)
        {
            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.StreamSource = stream;
            bitmap.EndInit();
            bitmap.Freeze();
            return bitmap;
        }
    }
}
