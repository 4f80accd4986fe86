using System.Windows.Media.Imaging;

namespace ValsaVik.Common.Imaging 
{
    /// <summary>
    /// Simple interface for the thumb image load processor
    /// </summary>
    public delegate void LoadBitmapDelegate(BitmapSource bitmapSource);
}
